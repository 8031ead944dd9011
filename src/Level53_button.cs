/*
 * Declares a component whose Start and Update have empty bodies.
 */
using UnityEngine;


public class Level53_button : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
    }
}
