using UnityEngine;
using UnityEngine.UI;

public class Level13 : MonoBehaviour
{
    public AutoDestroySelf wrong, corr;
    public Button march, feb, may;
    void Start()
    {
        // March and May stay clickable, so every click spawns another wrong instance at that
        // button, parented under this object.
        march.onClick.AddListener(()=>Instantiate(wrong, march.transform.position, Quaternion.identity, transform));
        // Disabling Feb first lets only one correct instance spawn, and WinOnDestroyed is called
        // on that instance.
        feb.onClick.AddListener(()=> { feb.interactable = false; Instantiate(corr, feb.transform.position, Quaternion.identity, transform).WinOnDestroyed(); });
        may.onClick.AddListener(()=>Instantiate(wrong, may.transform.position, Quaternion.identity, transform));
    }
}
