/*
 * Replays the miyav clip every three seconds until the orientation reported by GameManager becomes
 * LandscapeLeft. On the first frame that orientation is seen, Update opens the door, enables its
 * collider, swaps the kedi sprite and stops the repeating clip. The opened flag then ends both the
 * Update check and the Miyavla loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level33 : MonoBehaviour
{
    public Image door;
    public Sprite doorOpen;
    public Image kedi;
    public Sprite kediSmile;
    public AudioClip miyav;
    private AudioSource miyavSource;

    private bool opened;

    void Start()
    {
        miyavSource = gameObject.AddComponent<AudioSource>();
        miyavSource.playOnAwake = false;
        miyavSource.outputAudioMixerGroup = GameManager.instance.soundMixer;
        miyavSource.clip = miyav;
        StartCoroutine(Miyavla());
    }
    void Update()
    {
        if (opened) return;
        if (GameManager.orientation == DeviceOrientation.LandscapeLeft)
        {
            GetComponent<AudioSource>().Play();
            opened = true;
            door.sprite = doorOpen;
            door.GetComponent<BoxCollider2D>().enabled = true;
            kedi.sprite = kediSmile;
            miyavSource.Stop();
        }
    }

    /// <summary>
    /// Converts orientation from quaternion to Unity provided transform which is the closest to the oriented object
    /// </summary>
    private static Quaternion GyroToUnity(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
    IEnumerator Miyavla()
    {
        while (!opened)
        {
            miyavSource.Play();
            // opened is checked only after each wait, so the loop ends at most three seconds after
            // opening without playing again.
            yield return new WaitForSeconds(3);
        }

    }
}
