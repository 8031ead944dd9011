/*
 * The button must be clicked 100 times to win. Starting to drag the zero cuts the remaining count
 * to one, so the next click wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level88 : MonoBehaviour
{
    public Button btn;
    public DraggableItemV2 zero;
    int clicksLeft = 100;
    
    // Start is called before the first frame update
    void Start()
    {
        zero.DragStartedEvent.AddListener(() =>
        {
            // Only lowers the count. Once it is at 1 or below, dragging changes nothing.
            if (clicksLeft > 1)
            {
                clicksLeft = 1;
            }
        });
        
        btn.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            clicksLeft--;
            // Clicks after the win push the count below zero and never equal 0 again, so the win
            // spawns once.
            if (clicksLeft == 0)
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            }
        });
    }
}
