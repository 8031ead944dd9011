/*
 * Wins at once, a single time, when _6 has been scaled to 1.5 or more on x, checked after each
 * frame's updates.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level306 : MonoBehaviour
{
    public bool over;
    public Transform _6;

    void LateUpdate()
    {
        if (over)
            return;

        if (_6.localScale.x >= 1.5f)
        {
            over = true;
            GameManager.WinGame(transform, 0f);
        }
    }
}
