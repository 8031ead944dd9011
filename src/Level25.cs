using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level25 : MonoBehaviour
{
    public AutoDestroySelf wrong;
    public AutoDestroySelf corr;
    public Image bottle;
    public Sprite bottleOpen;
    public Transform kapak;
    private bool shaked;

    // High-Pass Filter Sample
    // https://docs.unity3d.com/ScriptReference/Input.html
    // Code forked from the above example.

    float accelerometerUpdateInterval = 1.0f / 60.0f;
    // The greater the value of LowPassKernelWidthInSeconds, the slower the
    // filtered value will converge towards current input sample (and vice versa).
    float lowPassKernelWidthInSeconds = 1.0f;

    // This next parameter is initialized to 2.0 per Apple's recommendation.
    float shakeDetectionThreshold = 2.0f;
    /// <summary>
    /// Starting lowPassValue at the current reading keeps a steady tilt at start from counting as a
    /// shake.
    /// </summary>
    private float lowPassFilterFactor;
    private Vector3 lowPassValue;

    private void Start() {
        // With 1/60 and 1.0 the factor is about 0.0167, so each frame moves the average about 1.7%
        // toward the new reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once so it can be compared with sqrMagnitude without a square root; 2.0 becomes
        // 4.0.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
    }

    private void Update() {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        Vector3 deltaAcceleration = acceleration - lowPassValue;

        if(deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
            // The flag makes the win sequence start only on the first shake.
            if(shaked == false) {
                shaked = true;
                bottle.sprite = bottleOpen;
                GetComponent<AudioSource>().Play();
                // Speed-based: the cap travels toward Y 5000 at 400 units per second.
                kapak.DOMoveY(5000, 400, false).SetSpeedBased(true).SetEase(Ease.Linear);
                this.WaitAndDo(2, () => {
                    Instantiate(corr, transform.position, Quaternion.identity, 
                        this.transform).WinOnDestroyed();
                });
            }
        }
    }
}
