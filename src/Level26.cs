/*
 * A single click plays the attached AudioSource, shows the open fridge, enables the fridge
 * collider and then disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level26 : MonoBehaviour
{
    public Image fridge;
    public Sprite fridgeOpen;
    public Button btn;
    public BoxCollider2D fridgeColl;

    void Start()
    {
        btn.onClick.AddListener(() => {
            GetComponent<AudioSource>().Play();
            fridge.sprite = fridgeOpen;
            fridgeColl.enabled = true;
            btn.interactable = false;
        });
    }
}
