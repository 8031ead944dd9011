/*
 * Raises onShake on every frame in which the device's acceleration differs sharply from a slow
 * running average of itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShakeDetector : MonoBehaviour
{
    public UnityEvent onShake = new UnityEvent();

    private float accelerometerUpdateInterval = 1.0f / 60.0f;
    public float lowPassKernelWidthInSeconds = 5.0f;
    public float shakeDetectionThreshold = 3.0f;

    private float lowPassFilterFactor;
    private Vector3 lowPassValue;

    void Start ()
    {
        // With a 1/60 s step and a 5 s kernel the factor is 1/300, so the average moves about 0.3%
        // toward each new sample.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once so Update can compare against sqrMagnitude directly: 3 becomes 9.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
    }
	
    void Update ()
    {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp (lowPassValue, acceleration, lowPassFilterFactor);
        Vector3 deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            onShake?.Invoke();
        }
    }
}
