/*
 * Each of three swipeable items can be swiped away once, gliding and turning to its matching
 * target while count tracks how many are gone. The button wins only when all three are cleared,
 * and earlier presses do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level392 : LevelBase
{
    public AudioClip girlGiggleAudio;
    public AudioClip giggleAudio;
    public AudioClip removeAudio;
    
    private void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            var curInd = i;
            items[i].onSwiped.AddListenerOnce(() =>
            {
                if (curInd == 0)
                {
                    giggleAudio.Play(0.75f);
                }
                else
                {
                    girlGiggleAudio.Play(0.75f);
                }

                removeAudio.Play();
                
                // Turning off raycasts stops the moving item from catching further pointer input.
                // Item 0 plays a different giggle from items 1 and 2.
                items[curInd].GetComponent<Image>().raycastTarget = false;
                items[curInd].GetComponent<RectTransform>().DOAnchorPos(targets[curInd].anchoredPosition, 1f);
                items[curInd].transform.DORotate(new Vector3(0f, 0f, targets[curInd].rotation.eulerAngles.z), 1f);

                count++;
            });
        }

        btn.onPress.AddListener(() =>
        {
            if (count == 3)
            {
                Win(null, 0f);
            }
        });
    }

    public SwipeableItem[] items;
    public RectTransform[] targets;

    public ButtonExtended btn;

    public int count = 0;
}
