/*
 * Moves the rocket back and forth between its start and rocketTargetPos without end, 5 s each way
 * at constant speed. The first button press, registered with AddListenerOnce, plays a click and
 * wins with no delay.
 */
using DG.Tweening;
using UnityEngine;

public class Level310 : MonoBehaviour
{
    public ButtonExtended btn;
    public RectTransform rocket;
    public RectTransform rocketTargetPos;

    private void Start() 
    {
        rocket.DOAnchorPos(rocketTargetPos.anchoredPosition,5f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        btn.onPress.AddListenerOnce(()=>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            GameManager.WinGame(transform,0);
        });
    }    
}
