/*
 * Plays a click sound and opens a store page with Application.OpenURL when its ButtonExtended is
 * pressed.
 */
using UnityEngine;
public class BrainTest2PromoPanel : MonoBehaviour
{
    public ButtonExtended btn;
    void Awake()
    {
      btn.onPress.AddListener(() =>
        {
             AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
             Application.OpenURL("market://details?id=com.jalvora.braintest2");
        });
    }
}
