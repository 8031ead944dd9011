/*
 * The closet and counter buttons each open once, swapping closed art for open art and hiding
 * themselves. A clean plate touched by a "Player"-tagged collider reveals the next placed clean
 * plate. A dirty plate needs an "Enemy" tag and is accepted only while fewer dirty than clean
 * plates are down. The third placed dirty plate wins the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level258 : MonoBehaviour
{
    public AudioClip openSound;
    public AudioClip openSound2;
    public AudioClip smileSound;
    public TriggerEmitter[] cleanPlates;
    public GameObject[] placedCleanPlates;
    public TriggerEmitter[] dirtyPlates;
    public GameObject[] placedDirtyPlates;
    public Image woman;
    public Sprite womanHappySprite;

    //closet
    public ButtonExtended closet;
    public GameObject closetClosed;
    public GameObject closetOpen;

    //counter
    public ButtonExtended counter;
    public GameObject counterClosed;
    public GameObject counterOpen;

    /// <summary>
    /// These counters are also the next index into placedCleanPlates and placedDirtyPlates, so
    /// placed plates appear in array order whichever source plate was used.
    /// </summary>
    int placedCleanPlateCount;
    int placedDirtyPlateCount;

    void Start()
    {
        //closet
        closet.onPress.AddListener(() => {
            openSound2.Play();
            closet.gameObject.SetActive(false);
            closetClosed.SetActive(false);
            closetOpen.SetActive(true);
        });

        //counter
        counter.onPress.AddListener(() => {
            openSound.Play();
            counter.gameObject.SetActive(false);
            counterClosed.SetActive(false);
            counterOpen.SetActive(true);
        });

        //clean
        foreach (var cleanPlate in cleanPlates)
        {
            cleanPlate.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Player") == false) { return; }
                AudioManager.PlaySnap();
                // Post-increment: the first accepted plate shows element 0 and the count becomes
                // 1.
                placedCleanPlates[placedCleanPlateCount++].SetActive(true);
                cleanPlate.gameObject.SetActive(false);
            });
        }

        //dirty
        foreach (var dirtyPlate in dirtyPlates)
        {
            dirtyPlate.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Enemy") == false) { return; }
                // Example: with 2 clean and 2 dirty plates placed, every dirty plate is ignored
                // until a third clean one goes down.
                if(placedDirtyPlateCount >= placedCleanPlateCount) { return; }

                placedDirtyPlates[placedDirtyPlateCount++].SetActive(true);
                AudioManager.PlaySnap();
                dirtyPlate.gameObject.SetActive(false);

                // The source plate is deactivated on acceptance, so each plate can add to the
                // count at most once.
                if(placedDirtyPlateCount == 3)
                {
                    woman.sprite = womanHappySprite;
                    smileSound.Play();
                    this.WaitAndDo(0.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                }
            });
        }
    }
}
