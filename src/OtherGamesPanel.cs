/*
 * Shows language-dependent content, opens links, and on back plays a click sound and loads the
 * Settings scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OtherGamesPanel : MonoBehaviour
{
    public Image btImage;
    public Sprite btSpriteIOS;
    public GameObject wp;
    public GameObject ki;
    void Awake()
    {
        // EN shows only wp, TR shows only ki, and every other language hides both.
        if(Strings.curLang == Strings.Language.EN)
        {
            wp.SetActive(true);
            ki.SetActive(false);
        }
        else if (Strings.curLang == Strings.Language.TR)
        {
            wp.SetActive(false);
            ki.SetActive(true);
        }
        else
        {
            wp.SetActive(false);
            ki.SetActive(false);
        }
    }
    public void OpenLink(string link)
    {
        Application.OpenURL(link);
    }

    public void GoBack()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        SceneManager.LoadSceneAsync("Settings");
    }
}
