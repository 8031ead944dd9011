/*
 * A counter level: plus and minus buttons change a non-negative count shown in inputField.
 * Submitting exactly 10 shows the correct marker and wins, and any other value shows the wrong
 * marker. Turning the device upside down plays the "level37" animation once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level36 : MonoBehaviour
{
    int _currentCount = 0;
    public TextMeshProUGUI inputField;
    public Button plusButton;
    public Button minusButton;
    public Button submitButton;
    bool isCompleted;
    bool over;
    int currentCount 
    {
        set
        {
            // Negative values are dropped, so pressing minus at 0 leaves both the count and the
            // text at 0.
            if (value < 0)
                return;
            _currentCount = value;
            inputField.text = value.ToString();
        }
        get
        {
            return _currentCount;
        }
    }
	void Start () 
    {
        // Assigning through the property writes "0" into inputField at start.
        currentCount = 0;
        plusButton.onClick.AddListener(()=>{
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount++;
        });
        minusButton.onClick.AddListener(()=>{
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount--;
        });
        submitButton.onClick.AddListener(()=>{
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (currentCount == 10)
            {
                submitButton.interactable = false;
                // isCompleted keeps a repeated submit from spawning a second correct marker.
                if (!isCompleted)
                {
                    isCompleted = true;
                    Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
                }
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });
	}
	void Update () 
    {
        DeviceOrientation orientation = GameManager.orientation;
        // over makes the animation start only on the first upside-down frame.
        if (!over && orientation == DeviceOrientation.PortraitUpsideDown)
        {
            over = true;
            GetComponent<Animator>().Play("level37");
        }
	}
}
