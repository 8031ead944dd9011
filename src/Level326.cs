/*
 * Makes every face lean toward the honey by placing it faceDist units from its start position in
 * the honey's direction, each frame. When the honey's trigger touches a face, that face's collider
 * turns off. The face named face1 turns sad and wins; any other face turns happy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level326 : MonoBehaviour
{
    public AudioClip happyAudio;
    public AudioClip blinkAudio;
    Vector2[] facePoses;
    public RectTransform[] faces;
    public float faceDist = 10;
    public TriggerEmitter honey;
    RectTransform honeyRT;
    public Sprite faceHappy;
    public Sprite faceSad;

    void Start()
    {
        honeyRT = honey.GetComponent<RectTransform>();
        facePoses = new Vector2[faces.Length];
        for (int i = 0; i < faces.Length; i++)
        {
            facePoses[i] = faces[i].anchoredPosition;
        }
        honey.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "face1")
            {
                coll.enabled = false;
                coll.GetComponent<Image>().sprite = faceSad;

                GameManager.WinGame(transform, 1f);
                blinkAudio.Play();
               // Returning here keeps face1 from also matching the Contains check below.
               return; 
            }
            if (coll.name.Contains("face"))
            {
                coll.enabled = false;
                coll.GetComponent<Image>().sprite = faceHappy;

                happyAudio.Play();
            }
        });
    }

    private void Update()
    {
        for (int i = 0; i < faces.Length; i++)
        {
            // Example: start (0,0), honey at (30,40) and faceDist 10 give (6,8). If the honey sits
            // exactly at the start point, normalized is zero and the face stays put.
            faces[i].anchoredPosition = facePoses[i] + (honeyRT.anchoredPosition - facePoses[i]).normalized * faceDist;
        }
    }
}
