/*
 * Opening the closet reveals the blue paint. Dropping blue on red hides both and makes purple
 * appear where red was. The hair trigger reacts to the name of each paint dropped on it. Every
 * colour except purple tints the hair, sends the paint back and shows the angry face. Purple tints
 * the hair, shows the smiling face, ends the level and wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level253 : LevelBase
{
    public AudioClip smileAudio, birlesAudio, openAudio, angryAudio, boyaAudio;
    public Image hair, face;
    public Sprite[] faces;
    public ButtonExtended closet1;
    public GameObject closet2;

    public TriggerEmitter blue;
    public Transform purple;

    private void Start() {
        closet1.onPress.AddListener(() => {
            // Blue becomes active only here, so purple cannot be mixed before the closet is
            // opened.
            closet1.gameObject.ReplaceWith(closet2);
            blue.gameObject.SetActive(true);
            openAudio.Play();
        });

        blue.OnTriggerEnter2d.AddListener((coll) => {
            if(coll.name == "red") {
                birlesAudio.Play();
                coll.gameObject.SetActive(false);
                blue.gameObject.SetActive(false);
                // Purple takes red's place and grows from zero to full size over 0.5 seconds, with
                // OutBack giving a slight overshoot.
                purple.position = coll.transform.position;
                purple.gameObject.SetActive(true);
                purple.transform.localScale = Vector3.zero;
                purple.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
            }
        });

        hair.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => {
            // Only the purple branch sets over, so drops after the win are ignored.
            if(over) {
                return;
            }
            if(coll.name == "green") {
                boyaAudio.Play();
                Color newCol = Color.white;
                // The out parameter overwrites the white starting value with the parsed colour.
                ColorUtility.TryParseHtmlString("#42bdad", out newCol);
                hair.color = newCol;
                // Each wrong paint returns to its start so it can be dragged again.
                coll.GetComponent<DraggableItemV2>().ResetPosition();
                face.sprite = faces[1];
                angryAudio.Play();
            }
            if(coll.name == "red") {
                Color newCol = Color.white;
                ColorUtility.TryParseHtmlString("#c9373e", out newCol);
                hair.color = newCol;
                coll.GetComponent<DraggableItemV2>().ResetPosition();
                face.sprite = faces[1];
                angryAudio.Play();
                boyaAudio.Play();
            }
            if(coll.name == "yellow") {
                Color newCol = Color.white;
                ColorUtility.TryParseHtmlString("#ffd741", out newCol);
                hair.color = newCol;
                coll.GetComponent<DraggableItemV2>().ResetPosition();
                boyaAudio.Play();
                face.sprite = faces[1];
                angryAudio.Play();
            }
            if(coll.name == "blue") {
                Color newCol = Color.white;
                ColorUtility.TryParseHtmlString("#00bcff", out newCol);
                hair.color = newCol;
                coll.GetComponent<DraggableItemV2>().ResetPosition();
                boyaAudio.Play();
                face.sprite = faces[1];
                angryAudio.Play();
            }
            if(coll.name == "purple") {
                Color newCol = Color.white;
                ColorUtility.TryParseHtmlString("#aa37c0", out newCol);
                hair.color = newCol;
                coll.GetComponent<DraggableItemV2>().ResetPosition();
                boyaAudio.Play();
                // faces[1] is the angry face and faces[2] the smiling one, so faces needs at least
                // three sprites.
                face.sprite = faces[2];
                smileAudio.Play();
                over = true;
                Win(null, 1.5f);
            }
        });
    }
}
