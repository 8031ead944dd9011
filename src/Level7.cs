/*
 * Runs a catching game in which a coroutine spawns an apple every 0.5 to 1.5 seconds until the
 * game ends. Tapping a falling apple lowers the remaining count and tapping a rising one raises
 * it. Each change rewrites the question text with the new count, and reaching zero stops spawning
 * and spawns the correct prefab, which wins when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class Level7 : MonoBehaviour
{
    public AutoDestroySelf correctPrefab;
    public Level7_Apple applePrefab;
    public TextMeshProUGUI questionTextField;

    private int _catchReq = 5;
    private int catchReq
    {
        get => _catchReq;
        set
        {
            _catchReq = value;
            Strings.SetText(questionTextField, string.Format(Strings.cur["question_" + GameManager.instance.currentLevelLocal.ToString()], value));
        }
    }

    RectTransform rt;
    bool gameOver;

    private void Start()
    {
        rt = GetComponent<RectTransform>();
        StartCoroutine(InstantiateApple());
        Strings.SetText(questionTextField, string.Format(Strings.cur["question_" + GameManager.instance.currentLevelLocal.ToString()], catchReq));
    }

    IEnumerator InstantiateApple()
    {
        while (!gameOver)
        {
            bool falling = Random.value <= 0.5f;
            // x stays 150 inside each side; y is 150 past the top or bottom edge, e.g. height 1000
            // gives 650 or -650.
            var spawnPos = new Vector3(Random.Range(150f, rt.rect.width - 150f), falling ? rt.rect.height / 2f + 150f : -rt.rect.height / 2f - 150f);
            Instantiate(applePrefab, spawnPos, Quaternion.identity, transform).Init(falling).OnClicked(() => {
                if (gameOver)
                    return;
                catchReq += falling ? -1 : 1;
                // Only exactly zero ends it: from 5, one rising tap makes 6, so six falling taps
                // are then needed.
                if (catchReq == 0)
                {
                    gameOver = true;
                    var correct = Instantiate(correctPrefab, transform.position, Quaternion.identity, transform);
                    correct.WinOnDestroyed();
                }
            }).GetComponent<RectTransform>().anchoredPosition = spawnPos;
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
    }
}
