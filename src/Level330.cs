/*
 * Spawns birds at random intervals, half falling in from above and half rising from below, and
 * asks the player to click a required number of them. A click counts only on a rising bird while
 * the orientation copied each frame from GameManager is LandscapeRight; every other click raises
 * the requirement again. The catchReq setter rewrites the question text on each change. Reaching
 * zero stops spawning and shows the correct prefab, whose destruction wins.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level330 : MonoBehaviour
{
    public AutoDestroySelf correctPrefab;
    public Level7_Apple applePrefab;
    public Sprite[] birdSprites;
    public TextMeshProUGUI questionTextField;
    private bool gameOver;
    private int catchReq
    {
        get { return _catchReq; }
        set
        {
            _catchReq = value;
            Strings.SetText(questionTextField, string.Format(Strings.cur["question_" + WeeklyManager.GetPuzzleNo()], value));
        }
    }
    private int _catchReq = 5;
    public DeviceOrientation or = DeviceOrientation.LandscapeRight;
    private RectTransform rt;
    private void Start()
    {
        rt = GetComponent<RectTransform>();
        StartCoroutine(InstantiateApple());

        Strings.SetText(questionTextField, string.Format(Strings.cur["question_" + WeeklyManager.GetPuzzleNo()], catchReq));
        
    }

    IEnumerator InstantiateApple()
    {
        while (!gameOver)
        {
            bool falling = Random.value <= 0.5f;
            // x keeps 150 units in from each side of the rect width; y is 150 past half the rect
            // height, above for falling birds and below for rising ones.
            Vector2 spawnPos = new Vector2(Random.Range(150, rt.rect.width - 150), falling ? rt.rect.height / 2 + 150 : -rt.rect.height / 2 - 150);
            var apple = Instantiate(applePrefab, spawnPos, applePrefab.transform.rotation, transform)
                .Init(falling)
                .OnClicked(() =>
            {
                if (gameOver) return;
                // Example: from 5, a valid click gives 4 and a click on a falling bird gives 6, so
                // the player needs five more valid clicks than invalid ones.
                catchReq -= (!falling && or == DeviceOrientation.LandscapeRight) ? 1 : -1;
                if (catchReq == 0)
                {
                    gameOver = true;
                    Instantiate(correctPrefab, transform.position, Quaternion.identity, transform)
                    .WinOnDestroyed();
                }
            });
            apple.GetComponent<RectTransform>().anchoredPosition = spawnPos;
            apple.GetComponent<Image>().sprite = birdSprites[Random.Range(0, birdSprites.Length)];
            apple.transform.localScale = falling ? Vector3.one : new Vector3(-1, 1, 1);
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
    }
    private void Update()
    {
        or = GameManager.orientation;
    }
}
