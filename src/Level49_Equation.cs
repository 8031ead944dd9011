/*
 * Writes the equation text once at start; at level 49 the result reads "5950".
 */
using TMPro;
using UnityEngine;

public class Level49_Equation : MonoBehaviour
{
    void Start()
    {
        GetComponent<TextMeshProUGUI>().text = string.Format("1000  +  50  =  {0}50", GameManager.instance.currentLevel + 10); //dont localize
    }
}
