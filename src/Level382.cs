/*
 * Runs a two-step carpet level. Swiping the first carpet swaps in the second and makes the sofa
 * draggable. The second carpet accepts swipes only after the sofa has been dragged above y = -80,
 * and swiping it swaps in the third carpet and wins the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level382 : LevelBase
{
    public AudioClip katlaAudio;
    
    public SwipeableItem carpet1;
    public SwipeableItem carpet2;
    public GameObject carpet3;
    public RectTransform sofa;

    private void Start()
    {
        carpet1.onSwiped.AddListener(
            () =>
            {
                katlaAudio.Play();
                
                carpet1.gameObject.ReplaceWith(carpet2.gameObject);

                sofa.GetComponent<DraggableItemV2>().Enable();
            });

        carpet2.onSwiped.AddListener(
            () =>
            {
                katlaAudio.Play();

                carpet2.gameObject.ReplaceWith(carpet3);

                Win(null, 2.5f);
            });
    }

    void Update()
    {
        // Enables carpet2's swipe component on the first frame the sofa is high enough.
        if (!carpet2.enabled && sofa.anchoredPosition.y > -80)
        {
            carpet2.enabled = true;
        }
    }
}
