/*
 * Shows a wrong marker at a wrong button on every press of it. The first press of corr spawns the
 * correct marker under it, and that marker triggers the win when destroyed.
 */
using UnityEngine;

public class Level318 : MonoBehaviour
{
    public ButtonExtended corr;
    public ButtonExtended[] btns;
    // Start is called before the first frame update
    void Start()
    {

        foreach (var btn in btns)
        {
            btn.onPress.AddListener(()=>
            {
                Instantiate(GameManager.instance.wrongPrefab,btn.transform.position,Quaternion.identity,transform);
            });
        }

        corr.onPress.AddListenerOnce(()=>
        {
            Instantiate(GameManager.instance.correctPrefab,corr.transform.position,Quaternion.identity,corr.transform).WinOnDestroyed();
        });
    }
}
