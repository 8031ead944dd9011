using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is an empty MonoBehaviour with no behaviour in either callback.
/// </summary>
public class Level4 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
