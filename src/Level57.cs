/*
 * On the first trigger contact, plays ses and fades the black overlay to transparent over 3 s at
 * constant speed. When the fade ends, it turns every text black, hides the overlay and this image,
 * and spawns the correct marker at cat.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level57 : MonoBehaviour {
    public AudioClip ses;
    public TextMeshProUGUI[] texts;
    public Button cat;
    public Image black;
    private bool whited;

    void Start() {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (whited) return;
        whited = true;
        AudioManager.instance.Play(ses);
        black.DOColor(new Color(0, 0, 0, 0), 3).SetEase(Ease.Linear).OnComplete(() => {
            for (int i = 0; i < texts.Length; i++) {
                texts[i].color = Color.black;
            }
            black.gameObject.SetActive(false);
            GetComponent<Image>().enabled = false;
            Instantiate(GameManager.instance.correctPrefab, cat.transform.position, Quaternion.identity, cat.transform.parent).WinOnDestroyed();
        });
    }
}
