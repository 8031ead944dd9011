/*
 * Runs a card-arrangement battle with three cards, three slots and three enemies. Each Slot pairs
 * a position with the card it holds, and at the start card i is in slot i. Dragging a card empties
 * its slot. The dragged card pushes any card it touches into the free slot, and dropping it moves
 * it to the first empty slot. The battle button is usable only while no card is held. A battle
 * slides every card and enemy to the centre and resolves each hit. After 1.5 s, it either wins or
 * restarts, depending on whether the cards are in the right order.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level386 : LevelBase
{
    public AudioClip hitAudio;
    public Transform expPrefab;
    public AudioClip slideSound;
    public Button battleButton;
    public System.Collections.Generic.List<Transform> cards;
    public System.Collections.Generic.List<Transform> cardPlaces;
    System.Collections.Generic.List<Slot> slots;
    public System.Collections.Generic.List<RectTransform> enemies;

    Transform _cardInHand;
    /// <summary>
    /// The setter ties the battle button to the hand, so starting a drag disables it and dropping
    /// the card enables it again.
    /// </summary>
    Transform cardInHand
    {
        get
        {
            return _cardInHand;
        }
        set
        {
            _cardInHand = value;

            battleButton.interactable = value == null;
        }
    }

    /// <summary>
    /// The empty slot is looked up before the card's own slot is freed, so a card that already sits
    /// in a slot moves to a different empty one.
    /// </summary>
    void PutCardToEmptyPlace(Transform card)
    {
        var curSlot = slots.FirstOrDefault(v => v.cardIn == card);
        var another = GetEmptySlot();

        if (curSlot != null)
        {
            curSlot.cardIn = null;
        }

        another.cardIn = card;
        
        // Dragging is off during the 0.5 s move, so the card cannot be picked up while it is still
        // moving.
        card.GetComponent<DraggableItemV2>().enabled = false;
        
        AudioManager.instance.Play(slideSound);
        
        card.DOMove(another.pos.position, 0.5f).OnComplete(() =>
        {
            card.GetComponent<DraggableItemV2>().enabled = true;
        });
    }

    /// <summary>
    /// Returns the first slot without a card, in slot order, or null when all three slots are
    /// filled.
    /// </summary>
    Slot GetEmptySlot()
    {
        for (int i = 0; i < 3; i++)
        {
            if (slots[i].cardIn == null)
            {
                return slots[i];
            }
        }

        return null;
    }

    void Start()
    {
        slots = new System.Collections.Generic.List<Slot>();

        for (int i = 0; i < 3; i++)
        {
            slots.Add(new Slot() { pos = cardPlaces[i], cardIn = cards[i] });
        }

        for (int i = 0; i < cards.Count; i++)
        {
            var curCard = cards[i];

            // Only the held card reacts. For example, when card 0 is dragged from slot 0 onto card
            // 2 in slot 2, card 2 moves into the empty slot 0, and on drop card 0 takes slot 2.
            curCard.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(coll =>
            {
                if (cardInHand != curCard)
                {
                    return;
                }
                
                PutCardToEmptyPlace(coll.transform);
            });

            curCard.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() =>
            {
                // If a second drag starts while a card is still held, the held card is put back in
                // a slot first.
                if (cardInHand != null)
                {
                    PutCardToEmptyPlace(cardInHand);
                }

                cardInHand = curCard;

                var curSlot = slots.Find(v => v.cardIn == curCard);

                // Clearing this slot leaves exactly one empty slot, which is where a touched card
                // is pushed and where the dragged card lands if nothing else fills it.
                curSlot.cardIn = null;
            });

            curCard.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() =>
            {
                PutCardToEmptyPlace(curCard);

                cardInHand = null;
            });
        }

        battleButton.onClick.AddListener(() =>
        {
            battleButton.interactable = false;
            
            if (over)
            {
                return;
            }
            
            for (int i=0; i<3; i++)
            {
                int curInd = i;

                cards[i].GetComponent<DraggableItemV2>().enabled = false;

                cards[i].GetComponent<RectTransform>().DOAnchorPosX(0, 1f).SetEase(Ease.InQuad).OnComplete(() =>
                {
                    // The slot is looked up when the tween ends. Each card beats the enemy in one
                    // slot only: card 0 in slot 2, card 1 in slot 0, card 2 in slot 1. Otherwise
                    // the card itself is hidden.
                    var curSlot = slots.FindIndex(v => v.cardIn == cards[curInd]);

                    if (curInd == 0)
                    {
                        if (curSlot == 2)
                        {
                            enemies[curSlot].gameObject.SetActive(false);
                        }
                        else
                        {
                            cards[curInd].gameObject.SetActive(false);
                        }
                    }

                    if (curInd == 1)
                    {
                        if (curSlot == 0)
                        {
                            enemies[curSlot].gameObject.SetActive(false);
                        }
                        else
                        {
                            cards[curInd].gameObject.SetActive(false);
                        }
                    }
                    
                    if (curInd == 2)
                    {
                        if (curSlot == 1)
                        {
                            enemies[curSlot].gameObject.SetActive(false);
                        }
                        else
                        {
                            cards[curInd].gameObject.SetActive(false);
                        }
                    }

                    // The explosion appears at the enemy in the card's slot, whether or not that
                    // enemy was removed.
                    Instantiate(expPrefab, enemies[curSlot].transform.position, Quaternion.identity, transform);

                    if (curInd == 0)
                    {
                        hitAudio.Play();
                    }
                });
                
                enemies[i].DOAnchorPosX(0, 1f).SetEase(Ease.InQuad);
            }

            // Waits until the one-second slide tweens have finished. The order checked here is the
            // same card-to-slot pairing that removes enemies above.
            this.WaitAndDo(1.5f, () =>
            {
                if (slots[0].cardIn == cards[1] && slots[1].cardIn == cards[2] && slots[2].cardIn == cards[0])
                {
                    over = true;
                    
                    for (int i=0; i<3; i++)
                    {
                        cards[i].GetComponent<DraggableItemV2>().enabled = false;
                    }
                    
                    // The correct marker is spawned, and the level counts as won once the marker
                    // is destroyed.
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
                else
                {
                    Res();
                }
            });
        });
    }
    
    class Slot
    {
        public Transform pos;
        public Transform cardIn;
    }
}
