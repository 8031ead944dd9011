/*
 * The cat is positioned by dragging. The jump button then locks dragging and compares the cat's
 * anchored x with catMinXToWin. At or above that value the cat follows the win path and the level
 * is won. Below it the cat follows the fail path and the wrong prefab appears. When that prefab is
 * destroyed, the cat returns to its start position and both the button and dragging work again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level249 : MonoBehaviour
{
    public AudioClip failSound, jumpSound;

    public RectTransform cat;
    public Button btnJump;
    public float catMinXToWin = 100;
    public Transform[] failPosesT;
    public Transform[] winPosesT;
    public float jumpDur = 2;

    private Vector3[] failPoses;

    private void Start() {
        // The start position is read once, so every failed jump resets the cat to where the level
        // began, not to where it was dragged.
        catStartPos = cat.GetComponent<RectTransform>().anchoredPosition;
        DraggableItemV2 catDI = cat.GetComponent<DraggableItemV2>();

        btnJump.onClick.AddListener(() => {
            btnJump.interactable = false;
            catDI.dragging = false;
            catDI.enabled = false;
            // The check uses anchored UI units, but the paths use world positions. With the
            // default of 100, an x of 99.9 fails.
            if(cat.anchoredPosition.x >= catMinXToWin) {
                jumpSound.Play();
                // Only the first two win transforms are read, so winPosesT needs at least two
                // entries.
                Vector3[] path = new Vector3[2];
                for (int i = 0; i < 2; i++)
                {
                    path[i] = winPosesT[i].position;
                }
                // The winning jump takes half of jumpDur, which is 1 second at the default of 2.
                cat.DOPath(path, jumpDur/2, PathType.CatmullRom, PathMode.Sidescroller2D, 10).SetEase(Ease.Linear)
                    .OnComplete(() => {
                        AutoDestroySelf winner = Instantiate(GameManager.instance.correctPrefab, this.transform);
                        winner.WinOnDestroyed();
                });
            }
            else {
                failSound.Play();
                // The fail path is rebuilt from the current world positions of failPosesT on every
                // failed jump.
                failPoses = new Vector3[failPosesT.Length];
                for (int i = 0; i < failPosesT.Length; i++)
                {
                    failPoses[i] = failPosesT[i].position;
                }
                cat.DOPath(failPoses, jumpDur, PathType.CatmullRom, PathMode.Sidescroller2D, 10)
                    .OnComplete(() => {
                        AutoDestroySelf wrong = Instantiate(GameManager.instance.wrongPrefab, this.transform);
                        wrong.OnDestroyed(() => {
                            cat.GetComponent<RectTransform>().anchoredPosition = catStartPos;
                            btnJump.interactable = true;
                            // The component is enabled again, but dragging stays as it was cleared
                            // at the jump.
                            catDI.enabled = true;
                        });
                }).SetEase(Ease.Linear);
            }
        });
    }

    private Vector2 catStartPos = Vector2.zero;
}
