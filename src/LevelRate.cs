/*
 * Star rating: clicking star i sets curStar to i+1 and fills stars 0 to i. Submit locks itself and
 * sends ratings of 4 or more to the store page. It then spawns the correct prefab and opens the
 * level that follows the rate level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRate : MonoBehaviour {
    public AutoDestroySelf correctPrefab;
    public Button submitButton;

    public Button[] stars;

    public Sprite starEmpty;
    public Sprite starFull;

    public int curStar;
    void Start() {
        for (int i = 0; i < stars.Length; i++) {
            int curInd = i;
            stars[i].onClick.AddListener(() => {
                curStar = curInd + 1;
                for (int j = 0; j < stars.Length; j++) {
                    stars[j].image.sprite = j <= curInd ? starFull : starEmpty;
                }
            });
        }
        submitButton.onClick.AddListener(() => {
            submitButton.interactable = false;
            if (curStar >= 4) {
                Application.OpenURL($"market://details?id={Application.identifier}");
            }
            // The prefab is placed at the third star, so stars needs at least three entries.
            Instantiate(correctPrefab, stars[2].transform.position, Quaternion.identity, transform).OnDestroyed(() => {
                GameManager.instance.OpenLevel(RemoteConfigController.GetRateAfterLevel() + 1);
            });
        });
    }
}
