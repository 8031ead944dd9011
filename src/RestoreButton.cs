using UnityEngine;
using UnityEngine.UI;

public class RestoreButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This adds only the click sound to the button.
        GetComponent<Button>().onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            });
    }

}
