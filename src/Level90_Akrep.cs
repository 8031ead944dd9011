/*
 * Turns a knob by dragging. A press starts a loop sound and sets the dragging flag. Each frame
 * while held, the object's z rotation follows the pointer's direction around the object's screen
 * position. Reaching -45 degrees or beyond completes the puzzle: the burn is hidden, the pan
 * sprite changes, the girl smiles with a sound after one second, and the win spawns after 1.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level90_Akrep : MonoBehaviour
{
    Vector2 dragStartPos = Vector2.zero;
    public Transform corrParent;
    public GameObject yanik;
    public Image tava;
    public Sprite tavaNice;
    public Image girl;
    public Sprite girlSmile;
    public AudioClip tamSes, gulSes;

    AudioSource _as;
    ButtonExtended btn;
    bool dragging, over;
    float startAngle;
    
    // Start is called before the first frame update
    void Start()
    {
        _as = GetComponent<AudioSource>();
        btn = GetComponent<ButtonExtended>();
        // The pivot is captured once, in screen pixels, from the object's position at Start.
        dragStartPos = Camera.main.WorldToScreenPoint(transform.position);
        btn.onPress.AddListener(() =>
        {
            dragging = true;
            _as.Play();
            startAngle = transform.localRotation.eulerAngles.z;
        });
        btn.onRelease.AddListener(() =>
        {
            _as.Stop();
            dragging = false;
        });
    }

    private void Update()
    {
        if (over) return;
        if (dragging)
        {
            // Signed angle from straight up to the pointer, positive counterclockwise. A pointer
            // to the right gives -90 and one up-right at 45 degrees gives -45. Positive angles,
            // pointers on the left, are ignored so the knob only follows on the right half.
            var angle = Vector2.SignedAngle(Vector2.up, (Vector2)Input.mousePosition - dragStartPos);
            if (angle > 0f || angle < -180)
            {
                return;
            }
            transform.localRotation = Quaternion.Euler(0, 0, angle);
            if (angle >= -45)
            {
                // Setting over stops Update, so the delayed actions are scheduled only once.
                over = true;
                AudioManager.instance.Play(tamSes);
                this.WaitAndDo(1, () =>
                {
                    girl.sprite = girlSmile;
                    AudioManager.instance.Play(gulSes);
                });
                yanik.SetActive(false);
                tava.sprite = tavaNice;
                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, corrParent).WinOnDestroyed();
                });
            }
        }
    }
}
