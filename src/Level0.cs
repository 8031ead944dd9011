/*
 * Runs a pick-the-right-button level in which one button counts as correct and the rest only flash
 * a wrong mark. Start wires a click listener to each button. Pressing aslan disables it and spawns
 * the shared correct prefab from GameManager at its position, chained through WinOnDestroyed. Any
 * other button spawns a wrong icon over itself under this transform, which is removed one second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level0 : MonoBehaviour
{
    [SerializeField]
    private Transform wrongIconPrefab;
    
    [SerializeField]
    private Transform correctIconPrefab;

    [SerializeField]
    private Button fil;

    [SerializeField]
    private Button aslan;

    [SerializeField]
    private Button fare;

    [SerializeField]
    private Button slot;

    [SerializeField] private Button zebra;

    // Start is called before the first frame update
    void Start()
    {
        aslan.onClick.AddListener(() =>
        {
            // Disabling first keeps repeated clicks from spawning more correct prefabs.
            aslan.interactable = false;

            Instantiate(GameManager.instance.correctPrefab, transform)
                .WinOnDestroyed().transform
                .position = aslan.transform.position;
        });

        fil.onClick.AddListener(() =>
        {
            var wrongIcon = Instantiate(wrongIconPrefab, transform);

            wrongIcon.position = fil.transform.position;

            // Each click gets its own icon and timer, so quick repeated clicks stack icons that
            // each vanish one second after their own click.
            this.WaitAndDo(1f, () => { Destroy(wrongIcon.gameObject); });
        });

        fare.onClick.AddListener(() =>
        {
            var wrongIcon = Instantiate(wrongIconPrefab, transform);

            wrongIcon.position = fare.transform.position;

            this.WaitAndDo(1f, () => { Destroy(wrongIcon.gameObject); });
        });

        slot.onClick.AddListener(() =>
        {
            var wrongIcon = Instantiate(wrongIconPrefab, transform);

            wrongIcon.position = slot.transform.position;

            this.WaitAndDo(1f, () => { Destroy(wrongIcon.gameObject); });
        });

        // zebra may be left unassigned in the inspector, in which case no listener is added for
        // it.
        zebra?.onClick.AddListener(() =>
        {
            var wrongIcon = Instantiate(wrongIconPrefab, transform);

            wrongIcon.position = zebra.transform.position;

            this.WaitAndDo(1f, () => { Destroy(wrongIcon.gameObject); });
        });
    }
}
