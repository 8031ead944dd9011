/*
 * Owns the level's items object and rebuilds it from the prefab on demand; the first instance to
 * wake becomes the static instance that other scripts call Inst on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level51 : MonoBehaviour {
    public GameObject itemsPrefab;

    public static Level51 instance;

    private GameObject curItems;

    private void Awake() {
        if (instance == null)
            instance = this;
    }

    private void Start() {
        Inst();
    }

    public void Inst() {
        // Destroy takes effect at frame end, so the old and new items briefly coexist.
        if (curItems != null) Destroy(curItems);
        curItems = Instantiate(itemsPrefab, transform, false);
    }
}
