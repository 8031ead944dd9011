/*
 * Every button in buttons spawns the wrong prefab at itself. The _8 button wins only while the
 * device orientation is LandscapeLeft or LandscapeRight and shows the wrong prefab in any other
 * orientation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level92 : MonoBehaviour
{
    public Button[] buttons;
    public Button _8;
    /// <summary>
    /// Copied from GameManager.orientation every frame. It starts as Portrait, so a click before
    /// the first Update counts as portrait.
    /// </summary>
    DeviceOrientation or= DeviceOrientation.Portrait;
    
    // Start is called before the first frame update
    void Start()
    {
        foreach (Button btn in buttons)
        {
            btn.onClick.AddListener(() =>
            {
                 Instantiate(GameManager.instance.wrongPrefab, btn.transform.position, Quaternion.identity, transform);
            });
        }

        _8.onClick.AddListener(() =>
        {
            if (or == DeviceOrientation.LandscapeLeft || or == DeviceOrientation.LandscapeRight)
            {
                // Disabling the button stops repeated wins.
                _8.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, _8.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }else 
                Instantiate(GameManager.instance.wrongPrefab, _8.transform.position, Quaternion.identity, transform);
        });
    }

    // Update is called once per frame
    void Update()
    {
        or = GameManager.orientation;
    }
}
