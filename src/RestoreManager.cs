/*
 * Keeps the first RestoreManager as the static instance and destroys the GameObject of any later
 * one.
 */
using UnityEngine;

public class RestoreManager : MonoBehaviour
{
    private static RestoreManager instance;
    
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }
}
