/*
 * Moves an apple vertically every frame, downward when falling. A press plays its sound, invokes
 * the OnClicked listeners and destroys the apple. Init must run before the first LateUpdate
 * because it sets rt.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level7_Apple : MonoBehaviour
{
    public AudioClip deleteSound;

    RectTransform rt;

    UnityEvent Clicked = new UnityEvent();
    public Level7_Apple OnClicked(UnityAction action)
    {
        Clicked.AddListener(action);
        return this;
    }

    float speed;

    public Level7_Apple Init(bool falling)
    {
        // Integer Random.Range gives 1000 to 1099 units per second; falling negates it.
        speed = Random.Range(1000, 1100) * (falling ? -1f : 1f);
        rt = GetComponent<RectTransform>();
        GetComponent<ButtonExtended>().onPress.AddListener(() => {
            AudioManager.instance.Play(deleteSound);
            Clicked?.Invoke();
            Destroy(gameObject);
        });
        return this;
    }

    private void LateUpdate()
    {
        rt.anchoredPosition += Vector2.up * speed * Time.deltaTime;
    }
}
