/*
 * Clicking the car drives it right over 3 seconds toward a correct marker. Touching any trigger on
 * the way kills that drive, shows the broken bridge and swaps the sound. When the wrong marker is
 * destroyed, the level is rebuilt through Level51.instance.Inst.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level51_car : MonoBehaviour {
    public AudioClip kopruUpdated;
    public GameObject bridge;
    public GameObject broken;

    private void Start() {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            btn.interactable = false;
            GetComponent<AudioSource>().Play();
            // The "car" id lets OnTriggerEnter2D kill this tween. A killed tween doesn't run
            // OnComplete, so no correct marker appears after a crash.
            GetComponent<RectTransform>().DOAnchorPosX(375, 3, false).OnComplete(() => {
                // Parented two levels up, with worldPositionStays false.
                Instantiate(GameManager.instance.correctPrefab, transform.parent.parent, false).WinOnDestroyed();
            }).SetId("car");
        });
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        DOTween.Kill("car");
        this.WaitAndDo(.5f, () => {
            Instantiate(GameManager.instance.wrongPrefab, transform.parent.position, Quaternion.identity, transform.parent).OnDestroyed(() => {
                Level51.instance.Inst();
            });
        });
        GetComponent<Image>().enabled = false;
        
        bridge.SetActive(false);
        broken.SetActive(true);

        AudioSource source = GetComponent<AudioSource>();
        source.Stop();
        source.clip = kopruUpdated;
        source.Play();
    }
}
