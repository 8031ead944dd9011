/*
 * A three-choice level that uses its own wrong and correct prefabs rather than GameManager's. Sun
 * and cloud spawn a wrong marker, while ay disables itself, spawns the correct marker with
 * SetTime(3) and reveals the explainer half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5 : MonoBehaviour {
    public AutoDestroySelf wrongPrefab;
    public AutoDestroySelf correctPrefab;
    public GameObject explainer;

    public Button sun;
    public Button cloud;
    public Button ay;

    private void Start() {
        sun.onClick.AddListener(() => {
            Instantiate(wrongPrefab, sun.transform.position, Quaternion.identity, transform);
        });
        cloud.onClick.AddListener(() => {
            Instantiate(wrongPrefab, cloud.transform.position, Quaternion.identity, transform);
        });
        ay.onClick.AddListener(() => {
            // Disabled first so that repeated taps can't stack correct markers.
            ay.interactable = false;
            Instantiate(correctPrefab, ay.transform.position, Quaternion.identity, transform).SetTime(3).WinOnDestroyed();
            this.WaitAndDo(.5f, () => {
                explainer.SetActive(true);
            });
        });
    }
}
