/*
 * Stretches each platform to follow the height of its drag button. It wins once the three buttons
 * have held a fixed order for one second: button 1 above button 0, and button 0 above button 2,
 * each by more than minHeightDiff.
 */
using UnityEngine;

public class Level331 : MonoBehaviour
{
    public AudioClip releaseAudio;
    public AudioClip pressAudio;
    public float defaultHeight = 452.8f;
    public float minHeightDiff = 100f;
    public RectTransform[] btns;
    public RectTransform[] platforms;
    public bool over = false;
    public GameObject[] faces1;
    public GameObject[] faces2;
    public float winning = 0f;

    // Use this for initialization
    void Start()
    {
        foreach (var btn in btns)
        {
            btn.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() => ExtensionMethods.Play(pressAudio));
            btn.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(() => ExtensionMethods.Play(releaseAudio));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (over) return;

        for (int i = 0; i < btns.Length; i++)
        {
            // platforms and btns are paired by index, so platforms needs at least as many entries
            // as btns.
            platforms[i].sizeDelta = new Vector2(platforms[i].sizeDelta.x, defaultHeight + btns[i].anchoredPosition.y);
        }

        // With minHeightDiff 100, y values of 300, 150 and 0 for buttons 0, 1 and 2 fail, while
        // 150, 300 and 0 pass.
        if (btns[1].anchoredPosition.y - btns[0].anchoredPosition.y > minHeightDiff && btns[0].anchoredPosition.y - btns[2].anchoredPosition.y > minHeightDiff)
        {
            winning += Time.deltaTime;
        }
        else
        {
            // Any frame out of order restarts the one-second hold.
            winning = 0f;
        }

        if (winning >= 1f)
        {
            over = true;

            foreach (var btn in btns) { btn.GetComponent<DraggableItemV2>().enabled = false; }
            foreach (var face in faces1) face.SetActive(false);
            foreach (var face in faces2) face.SetActive(true);

            GameManager.WinGame(transform, 1f);
        }
    }
}
