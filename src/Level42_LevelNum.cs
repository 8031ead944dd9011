/*
 * Shows the current level number in this object's own text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level42_LevelNum : MonoBehaviour
{
    private void Start()
    {
        GetComponent<TextMeshProUGUI>().text = GameManager.instance.currentLevel.ToString();
    }
}
