/*
 * Shakes the RectTransform's position without end by starting a new shake each time one finishes.
 * Each shake is tagged with id so DOTween can kill it by that id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class DoTweenRandomShake : MonoBehaviour
{
    public string id = null;

    RectTransform rt;

    /// <summary>
    /// Default: 1
    /// </summary>
    public float duration = 1;
    /// <summary>
    /// Default: Ease.OutQuad
    /// </summary>
    public Ease ease = Ease.OutQuad;
    public float strength = 5;
    public int vibrato = 1;
    /// <summary>
    /// Default: 90; min: 0, max: 180
    /// </summary>
    public float randomness = 90;

    void Start()
    {
        rt = GetComponent<RectTransform>();
        Shake();
    }

    void Shake()
    {
        // OnComplete calls Shake again, so the loop runs until the tween is killed or the object
        // is gone. Each pass uses the current public settings.
        rt.DOShakePosition(duration, strength, vibrato, randomness).SetEase(ease).SetId(id)
            .OnComplete(Shake);
    }
}
