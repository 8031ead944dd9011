/*
 * A toggle-grid puzzle: each button flips between white and yellow, and submit checks whether the
 * lit buttons in each row and column of a 5x5 grid match fixed counts. buttonStates mirrors the
 * buttons by index. It changes only through SetButtonState, which also plays the matching sound
 * and swaps the sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level53 : MonoBehaviour
{
    public AudioClip turnOnSound;
    public AudioClip turnOffSound;
    public Button submit;
    public Sprite white;
    public Sprite yellow;
    public Button[] buttons;

    private bool[] buttonStates;
    
    void Start()
    {
        buttonStates = new bool[buttons.Length];

        for(int j = 0; j < buttons.Length; j++)
        {
            // Copies the loop index so each listener captures its own value rather than the final
            // one.
            int curInd = j;
            buttons[j].onClick.AddListener(() => 
            {
                SetButtonState(curInd, !buttonStates[curInd]);
            });
        }

        submit.onClick.AddListener(() =>
        {
            if (CheckGameOver())
            {
                submit.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, submit.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, submit.transform.position, Quaternion.identity, transform);
            }
        });
    }

    void SetButtonState(int button, bool state)
    {
        AudioManager.instance.Play(state ? turnOnSound : turnOffSound);
        
        buttonStates[button] = state;
        buttons[button].image.sprite = state ? yellow : white;
    }


    List<int> correctAnswer = new List<int>() { 1,4,5,6,7,8,12,14,15,16,17,20,21,22 };
    private bool CheckGameOver()
    {
        bool[,] grid = new bool[5,5];
        int[] yArr = new int[] {3,4,4,1,2};
        int[] xArr = new int[] {2,4,2,3,3};
        
        for (int i = 0; i < buttonStates.Length; i++)
        {
            // Buttons fill the grid row by row: index i lands at column i%5 and row i/5, so index
            // 7 is column 2, row 1. More than 25 buttons would index outside the grid.
            grid[i%5, Mathf.FloorToInt(i/5f) ] = buttonStates[i]; 
        }

        // This pass fixes the second index, so it counts row i (buttons 5i to 5i+4) against
        // xArr[i]; for example, buttons 0 to 4 need 2 lit.
        for (int i = 0; i < 5; i++)
        {
            int count = 0;
            for (int y = 0; y < 5; y++)
            {
                count += grid[y, i] ? 1 : 0;
            }
            if (count != xArr[i]) return false;
        }

        // This pass fixes the first index, so it counts column i (buttons i, i+5, up to i+20)
        // against yArr[i]; for example, column 0 needs 3 lit.
        for (int i = 0; i < 5; i++)
        {
            int count = 0;
            for (int x = 0; x < 5; x++)
            {
                count += grid[i, x] ? 1 : 0;
            }
            if (count != yArr[i]) return false;
        }

        return true;
    }
}
