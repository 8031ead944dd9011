/*
 * Clicking the button disables it, shows the explainer and spawns the correct prefab here, which
 * wins when destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level74 : MonoBehaviour
{
    public Button btn;
    public GameObject explainer;

    private void Start()
    {
        btn.onClick.AddListener(() =>
        {
            btn.interactable = false;
            explainer.SetActive(true);
            var correct = Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform);
            correct.WinOnDestroyed();
        });
    }
}
