/*
 * Runs a level where a knife cuts a figure's body, leg and arm into halves that drop to the floor,
 * become draggable and must be placed on three slots. The knife's trigger starts each cut; each
 * piece's enter and exit triggers record in tabaks which piece sits on which slot. Check then sets
 * three faces from that record and wins when all three slots hold the wanted kind of piece. The
 * indices passed in Start must match the order of items.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class Level394 : LevelBase
{
    public AudioClip cut2;
    public AudioClip cut1;
    public GameObject face11;
    public GameObject face12;
    public GameObject face21;
    public GameObject face22;
    public GameObject face31;
    public GameObject face32;
    public TriggerEmitter knife;
    public TriggerEmitter leg1;
    public TriggerEmitter leg2;
    public TriggerEmitter arm1;
    public TriggerEmitter arm2;
    public TriggerEmitter body1;
    public TriggerEmitter body2;
    public GameObject legCut;
    public GameObject armCut;
    public GameObject bodyCut;

    public float floorY = -255;
    /// <summary>
    /// One entry per slot, holding the index into items of the piece on it, or -1 when the slot is
    /// empty.
    /// </summary>
    public int[] tabaks = new int[3] { -1, -1, -1 };
    public List<TriggerEmitter> items = new List<TriggerEmitter>();
    private void Start()
    {
        // Order fixes the piece indices used below: arm1=0, arm2=1, leg1=2, leg2=3, body1=4,
        // body2=5.
        items = new List<TriggerEmitter>() { arm1, arm2, leg1, leg2, body1, body2 };

        // Each cut is chosen by the name of the collider the knife touches and runs once, guarded
        // by whether its cut object is already active.
        knife.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.name == "bodyTrig" && !bodyCut.activeSelf)
            {
                cut1.Play();
                // Only the body cut disables the touched collider and activates its two halves;
                // the leg and arm halves are not activated here.
                coll.enabled = false;
                bodyCut.SetActive(true);
                body1.gameObject.SetActive(true);
                body2.gameObject.SetActive(true);
                // Each half slides to floorY over 1 second and becomes draggable only when that
                // slide completes, so it cannot be grabbed mid-fall.
                body1.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    body1.GetComponent<DraggableItemV2>().Enable();
                });
                body2.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    body2.GetComponent<DraggableItemV2>().Enable();
                });

                // Moving the halves last among their siblings draws them above the rest of the UI.
                body1.transform.SetAsLastSibling();
                body2.transform.SetAsLastSibling();
            }
            if (coll.name == "leg2" && !legCut.activeSelf)
            {
                cut2.Play();
                legCut.SetActive(true);

                leg1.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    leg1.GetComponent<DraggableItemV2>().Enable();
                });
                leg2.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    leg2.GetComponent<DraggableItemV2>().Enable();
                });
                
                leg1.transform.SetAsLastSibling();
                leg2.transform.SetAsLastSibling();
            }
            if (coll.name == "arm2" && !armCut.activeSelf)
            {
                cut2.Play();
                armCut.SetActive(true);

                arm1.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    arm1.GetComponent<DraggableItemV2>().Enable();
                });
                arm2.GetComponent<RectTransform>().DOAnchorPosY(floorY, 1).OnComplete(() =>
                {
                    arm2.GetComponent<DraggableItemV2>().Enable();
                });

                arm1.transform.SetAsLastSibling();
                arm2.transform.SetAsLastSibling();
            }
        });


        // Each listener passes its piece's index in items so the slot record and Check can tell
        // which kind of piece arrived.
        arm1.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(arm1, coll, 0); });
        arm2.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(arm2, coll, 1); });
        leg1.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(leg1, coll, 2); });
        leg2.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(leg2, coll, 3); });
        body1.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(body1, coll, 4); });
        body2.OnTriggerEnter2d.AddListener((coll) => { OnTrigEnt(body2, coll, 5); });

        arm1.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(arm1, coll, 0); });
        arm2.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(arm2, coll, 1); });
        leg1.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(leg1, coll, 2); });
        leg2.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(leg2, coll, 3); });
        body1.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(body1, coll, 4); });
        body2.OnTriggerExit2d.AddListener((coll) => { OnTrigExit(body2, coll, 5); });
    }

    private void OnTrigEnt(TriggerEmitter item, Collider2D coll, int itemInd)
    {
        if (coll.name.Contains("tabak"))
        {
            // "tabak1" maps to slot 0, "tabak2" to slot 1, and any other name containing "tabak"
            // to slot 2.
            var ind = coll.name == "tabak1" ? 0 : coll.name == "tabak2" ? 1 : 2;
            // The piece snaps to the slot's position, and OnPointerUp is called with null, as if
            // the pointer were released.
            item.transform.position = coll.transform.position;
            AudioManager.PlaySnap();
            item.GetComponent<DraggableItemV2>().OnPointerUp(null);

            // A piece already on the slot is sent back down to floorY. Example: tabaks[1]=0 (arm1)
            // when leg1 lands there, so arm1 drops and tabaks[1] becomes 2.
            if (tabaks[ind] != -1)
            {
                items[tabaks[ind]].GetComponent<RectTransform>().DOAnchorPosY(floorY, 1);
            }
            tabaks[ind] = itemInd;

            Check();
        }
    }
    private void OnTrigExit(TriggerEmitter item, Collider2D coll, int itemInd)
    {
        // A slot is cleared only when the leaving piece is its recorded occupant, so a displaced
        // piece sliding away does not empty a slot that now holds another piece.
        if (coll.name.Contains("tabak"))
        {
            var ind = coll.name == "tabak1" ? 0 : coll.name == "tabak2" ? 1 : 2;
            if (tabaks[ind] == itemInd)
            {
                tabaks[ind] = -1;
            }
        }
    }

    /// <summary>
    /// Slot 0 wants a leg (2 or 3), slot 1 an arm (0 or 1) and slot 2 a body half (4 or 5); each
    /// face is set both ways, so moving a piece off reverts it.
    /// </summary>
    private void Check()
    {
        if (tabaks[0] == 2 || tabaks[0] == 3)
            face11.ReplaceWith(face12);
        else
            face12.ReplaceWith(face11);

        if (tabaks[1] == 0 || tabaks[1] == 1)
            face21.ReplaceWith(face22);
        else
            face22.ReplaceWith(face21);


        if (tabaks[2] == 4 || tabaks[2] == 5)
            face31.ReplaceWith(face32);
        else
            face32.ReplaceWith(face31);

        // The win test reads face12, face22 and face32 being active, which marks all three slots
        // as correctly filled.
        if (face12.activeSelf && face22.activeSelf && face32.activeSelf)
        {
            // Every piece's dragging is switched off before Win so nothing can be moved
            // afterwards.
            arm1.GetComponent<DraggableItemV2>().enabled = false;
            arm2.GetComponent<DraggableItemV2>().enabled = false;

            leg1.GetComponent<DraggableItemV2>().enabled = false;
            leg2.GetComponent<DraggableItemV2>().enabled = false;
            
            body1.GetComponent<DraggableItemV2>().enabled = false;
            body2.GetComponent<DraggableItemV2>().enabled = false;

            Win();
        }
    }
}
