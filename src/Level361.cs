/*
 * Each sock, once swiped, tweens over half a second to the position and rotation of its matching
 * sockTargets entry and bumps count. The eighth counted swipe waits one second, then swaps buy1
 * for buy2 and wins.
 */
using UnityEngine;
using DG.Tweening;

public class Level361 : LevelBase
{
    public AudioClip smileAudio;
    public AudioClip removeAudio;
    public SwipeableItem[] socks;
    public RectTransform[] sockTargets;
    public int count;

    public GameObject buy1;
    public GameObject buy2;

	void Start () 
    {
        for (int i = 0; i < socks.Length; i++)
        {
            // curInd is copied so that each callback uses its own sock and target pair.
            int curInd = i;
            socks[i].onSwiped.AddListenerOnce(()=>{
                removeAudio.Play();
                socks[curInd].GetComponent<RectTransform>().DOAnchorPos(sockTargets[curInd].anchoredPosition,.5f);
                socks[curInd].transform.DORotate(sockTargets[curInd].rotation.eulerAngles,.5f);
                count++;
                if (count == 8)
                {
                    this.WaitAndDo(1,()=>{
                        buy1.ReplaceWith(buy2);
                        smileAudio.Play();
                        Win();
                    });
                }
            });
        }
	}
}
