/*
 * Wins when the device is turned face down: a sound plays, the button sprite changes, and 1.5
 * seconds later it spawns the correct marker, whose destruction wins. Tapping the button before
 * that spawns the wrong marker.
 */
using UnityEngine;

public class Level32 : MonoBehaviour
{
    public UnityEngine.UI.Button a;
    public Sprite b;
    bool over;

    private void Start()
    {
        a.onClick.AddListener(() =>
        {
            if (!over)
            {
                Instantiate(GameManager.instance.wrongPrefab, a.transform.position, Quaternion.identity, transform);
            }

        });
    }

    private void Update()
    {
        if (over)
        {
            return;
        }
        if (GameManager.orientation == DeviceOrientation.FaceDown)
        {
            // over stops both this check and the wrong-tap feedback.
            over = true;
            GetComponent<AudioSource>().Play();
            a.image.sprite = b;
            this.WaitAndDo(1.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).WinOnDestroyed();
            });
        }

    }


}
