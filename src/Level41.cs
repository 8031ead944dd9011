using TMPro;
using UnityEngine;

public class Level41 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Every label shows the current level number.
        for (int i = 0; i < levelNumber.Length; i++)
        {
            levelNumber[i].text = GameManager.instance.currentLevel.ToString();
        }
    }

    public TextMeshProUGUI[] levelNumber;
}
