using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks whether kulak, burun and goz are each snapped; their scripts report through the static
/// instance set in Awake. Each report plays the snap sound when snapping and schedules a check half
/// a second later that wins if all three are snapped.
/// </summary>
public class Level8 : MonoBehaviour
{
    public AudioClip snapSound;
    public AutoDestroySelf correctPrefab;

    public static Level8 instance;

    public DraggableItemV2 kulak, burun, goz;
    private bool kulakSnapped, burunSnapped, gozSnapped;

    private void Awake()
    {
        instance = this;
    }

    public void SetKulakSnapped(bool snapped)
    {
        kulakSnapped = snapped;
        if (snapped)
            AudioManager.instance.Play(snapSound);
        CheckComplete();
    }
    public void SetBurunSnapped(bool snapped)
    {
        burunSnapped = snapped;
        if (snapped)
            AudioManager.instance.Play(snapSound);
        CheckComplete();
    }
    public void SetGozSnapped(bool snapped)
    {
        gozSnapped = snapped;
        if (snapped)
            AudioManager.instance.Play(snapSound);
        CheckComplete();
    }


    void CheckComplete()
    {
        this.WaitAndDo(0.5f, () => {
            // kulak.enabled serves as a not-yet-won flag, since several pending checks may all see
            // every part snapped.
            if (kulak.enabled && kulakSnapped && burunSnapped && gozSnapped)
            {
                kulak.enabled = false;
                burun.enabled = false;
                goz.enabled = false;
                var correct = Instantiate(correctPrefab, transform.position, Quaternion.identity, transform);
                correct.WinOnDestroyed();
            }
        });
    }
}
