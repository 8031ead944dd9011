/*
 * Plays a petal-plucking scene. Each swipe on the daisy sends the next of eight leaves flying out
 * and fading, plays a sound, and flips both characters' sprites. After the eighth swipe, the leaf
 * in the girl's hair becomes swipeable and ends the level. The count field links the two handlers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level196 : MonoBehaviour
{
    public AudioClip leafSound;
    public AudioClip laughSound;
    public AudioClip girlLaughSound;

    public SwipeableItem daisy;
    public SwipeableItem hairLeaf;

    public RectTransform[] leaves;

    public Image boy;
    public Image girl;

    public Sprite[] botSprite;
    public Sprite[] girlSprite;



    private int count;

    void Start()
    {
        // Kept off until all eight daisy leaves are gone.
        hairLeaf.enabled = false;

        daisy.onSwiped.AddListener(() => 
        {
            if (count == 8)
            {
                return;
            }

            // Each leaf flies 200 units along its own angle, 45 degrees apart starting from 90.
            // Multiplying by (-1, 1) mirrors the x part, so the leaves spread the other way round.
            leaves[count].DOAnchorPos(ExtensionMethods.DegreeToVector2(count * 45f + 90f) * 200f * new Vector2(-1,1), 1f).SetRelative();
            leaves[count].GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), 1f);

            // The sound is chosen from the sprite before the toggle below, so laughter and leaf
            // sounds alternate.
            if (boy.sprite == botSprite[0])
            {
                AudioManager.instance.Play(laughSound);
            }
            else
            {
                AudioManager.instance.Play(leafSound);
            }

            boy.sprite = boy.sprite == botSprite[0] ? botSprite[1] : botSprite[0];
            girl.sprite = girl.sprite == girlSprite[0] ? girlSprite[1] : girlSprite[0];
            count++;

            if (count == 8)
            {
                hairLeaf.enabled = true;
            }
        });
        
        hairLeaf.onSwiped.AddListener(() => 
        {
            hairLeaf.GetComponent<RectTransform>().DOAnchorPos(ExtensionMethods.DegreeToVector2(45f) * 200f, 1f).SetRelative();
            hairLeaf.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), 1f);

            AudioManager.instance.Play(leafSound);
            AudioManager.instance.Play(girlLaughSound);

            // Disabling right away stops a second swipe from replaying the ending.
            hairLeaf.enabled = false;

            boy.sprite = botSprite[1];
            girl.sprite = girlSprite[1];

            this.WaitAndDo(1.5f, () => 
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
