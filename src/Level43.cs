/*
 * Detects a device shake by comparing each frame's accelerometer reading with a slow low-pass
 * average of that reading. The first shake breaks the image, reveals the button and wires it to
 * win.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level43 : MonoBehaviour
{
    private float accelerometerUpdateInterval = 1.0f / 60.0f;

    // The greater the value of LowPassKernelWidthInSeconds, the slower the
    // filtered value will converge towards current input sample (and vice versa).
    private float lowPassKernelWidthInSeconds = 5.0f;

    private float shakeDetectionThreshold = 3.0f;
    private float lowPassFilterFactor;

    private Vector3 lowPassValue;

    private bool shaked = false;

    private void Start()
    {
        // (1/60)/5 gives a factor of 1/300, so each frame moves the average only about 0.3% toward
        // the new reading.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squaring lets Update compare sqrMagnitude without taking a square root, so a deviation
        // of length 3 becomes 9.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
    }

    private void Update()
    {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        Vector3 deltaAcceleration = acceleration - lowPassValue;

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            Shake();
        }
    }

    private void Shake()
    {
        // The flag keeps the win listener from being added again on later shakes.
        if (!shaked)
        {
            GetComponent<AudioSource>().Play();

            shaked = true;

            b.sprite = broke;
            btn.gameObject.SetActive(true);
            btn.onClick.AddListener(() =>
            {
                btn.interactable = false;
                var x = Instantiate(GameManager.instance.correctPrefab, btn.transform.position, Quaternion.identity, transform);
                x.WinOnDestroyed();
            });
        }
    }
	
    public Image b;
    public Sprite broke;
    public Button btn;
}
