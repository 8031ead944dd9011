/*
 * Runs a 15-second survival timer around a six-second hourglass. timeLeft drains every frame and
 * drives the sand sprite, a red face tint and a frown, while turning sandButton nearly upside down
 * flips the hourglass. Reaching 15 seconds wins and resets the face; letting timeLeft reach zero
 * first fails the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level372 : LevelBase
{
    public AudioSource writeAudio;
    public float timeLeft = 6f;
    public float timePassed = 0f;
    
    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }

        timeLeft -= Time.deltaTime;
        timePassed += Time.deltaTime;

        if (timePassed >= 15f)
        {
            over = true;
            writeAudio.Stop();

            DOTween.Kill("hand");
            
            eyebrows.SetActive(false);
            mouth.localScale = new Vector3(1f, 1f, 1f);
            faceRed.color = new Color(1f, 1f, 1f, 0f);
            
            Win();
            return;
        }
        
        // FloorToInt picks one of six sand sprites, so timeLeft 4.7 gives index 4. Values of 5 or
        // more clamp to 5 and negative values clamp to 0, so sprites needs six entries.
        int sInd = Mathf.Clamp(Mathf.FloorToInt(timeLeft), 0, 5);

        sand.sprite = sprites[sInd];
        // Alpha rises as the sand runs out: timeLeft 6 gives 0, 3 gives 0.5 and 0 gives 1.
        faceRed.color = new Color(1f, 1f, 1f, 1f - (timeLeft / 6f));

        if (sandButton.isPressing)
        {
            if (Mathf.Abs(sandButton.transform.localRotation.eulerAngles.z.ClampAngle_180()) > 175f)
            {
                AudioManager.PlaySnap();

                // Clearing the press and the rotation keeps one turn from being counted again on
                // the next frame.
                sandButton.isPressing = false;
                sandButton.transform.localRotation = Quaternion.identity;
                
                // Flipping swaps the full and empty halves, so 1.5 seconds left becomes 4.5.
                timeLeft = 6f - timeLeft;
            }
        }

        if (timeLeft < 2f)
        {
            mouth.localScale = new Vector3(1f, -1f, 1f);
        }
        else
        {
            mouth.localScale = new Vector3(1f, 1f, 1f);
        }
        
        eyebrows.SetActive(timeLeft < 2f);

        // Running out of sand fails the level; over is set so the lost round stays lost and the
        // early return stops repeats.
        if (timeLeft <= 0f)
        {
            over = true;
            Res(0f);
        }
    }

    public Image sand;

    public Sprite[] sprites;

    public ButtonExtended sandButton;

    public bool snapped;

    public Image faceRed;
    public GameObject eyebrows;
    public Transform mouth;
}
