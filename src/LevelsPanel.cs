/*
 * Builds one page per five levels and hides buttons past the last level. It wires back and forward
 * buttons between neighbouring pages and shows the page holding the last unlocked level. Close
 * reopens the current level.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsPanel : MonoBehaviour {
    [SerializeField] LevelPage levelPagePrefab;

    List<GameObject> pages;
    private void Start() {
        pages = new List<GameObject>();

        // The last two list entries get no buttons: with 27 entries, 25 levels make 5 pages; with
        // 28 entries, 26 levels make 6 pages, and the last page holds one button.
        int pagesCount = Mathf.CeilToInt((GameManager.instance.currentLanguageLevelList.Count - 2) / 5f);
        
        for (int i = 0; i < pagesCount; i++) {
            int curInd = i;
            var page = Instantiate(levelPagePrefab, transform, false);
            if (i == 0) {
                page.backButton.gameObject.SetActive(false);
            } else {
                page.backButton.onClick.AddListener(() => {
                    OpenPage(curInd - 1);
                });
            }

            if (i == pagesCount - 1) {
                page.forwardButton.gameObject.SetActive(false);
            } else {
                page.forwardButton.onClick.AddListener(() => {
                    OpenPage(curInd + 1);
                });
            }
            for (int j = 0; j < 5; j++) {
                // Button j on page i is level 5i+j+1 and is shown only while 5i+j is at most
                // Count-3, so the highest level shown is Count-2.
                if (i * 5 + j > GameManager.instance.currentLanguageLevelList.Count - 3) {
                    page.buttons[j].gameObject.SetActive(false);
                } else {
                    page.buttons[j].Init(i * 5 + j + 1);
                }
            }
            pages.Add(page.gameObject);
        }

        // Opens on the page of the last unlocked level, clamped to a valid page; page p holds levels
        // 5p+1 to 5p+5, so 7 and 10 give page 1.
        int curPage = Mathf.Clamp((GameManager.instance.lastUnlockedLevel - 1) / 5, 0, pages.Count - 1);
        for (int i = 0; i < pages.Count; i++) {
            pages[i].SetActive(i == curPage);
        }
    }
    
    public void Close() {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel);
    }

    /// <summary>
    /// Shows only the page at pageIndex; an index outside the range hides every page.
    /// </summary>
    public void OpenPage(int pageIndex) {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        for (int i = 0; i < pages.Count; i++) {
            pages[i].SetActive(i == pageIndex);
        }
    }
}
