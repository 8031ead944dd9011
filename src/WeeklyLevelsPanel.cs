/*
 * Builds the weekly puzzle menu as pages of five level buttons each, one button per entry in
 * WeeklyManager.weeklyPuzzles. Each page's back and forward buttons call OpenPage, which shows one
 * page from the shared pages list and hides the rest. The first page shown is the one holding the
 * current week's button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeeklyLevelsPanel : MonoBehaviour {
	[SerializeField]
	WeeklyLevelPage levelPagePrefab;
	List<GameObject> pages;
	void Start () {
		pages = new List<GameObject>();
		// For example, 13 puzzles give 13/5f = 2.6, which rounds up to 3 pages.
		int pageCount = Mathf.CeilToInt(WeeklyManager.weeklyPuzzles.Count/5f);
		for (int p = 0; p < pageCount; p++) { //Page loop
			// Each lambda captures its own copy of the page index, because every iteration shares
			// the loop variable p.
			int curInd = p;
			var page = Instantiate(levelPagePrefab, transform,false);
			if (p == 0)
			{
				page.backButton.gameObject.SetActive(false);
			}
			else 
			{
				page.backButton.onClick.AddListener(() => {
					OpenPage(curInd-1);
				});
			}
			if (p == pageCount-1)
			{
				page.forwardButton.gameObject.SetActive(false);
			}
			else 
			{
				page.forwardButton.onClick.AddListener(() => {
					OpenPage(curInd+1);
				});
			}
			//Buttons
			for (int i = 0; i < 5; i++)
			{
				// Slots past the end of the list are hidden. With 13 puzzles, page 2 covers
				// indices 10 to 14, so slots 13 and 14 are switched off.
				if (p*5+i > WeeklyManager.weeklyPuzzles.Count-1)
					page.buttons[i].gameObject.SetActive(false);
				else 
					page.buttons[i].Init(p*5+i);
			}
			
			pages.Add(page.gameObject);
		}
		// Week 7 gives floor(7/5) = page 1. A week past the last page is clamped to the last page.
		int startPage = Mathf.Clamp(Mathf.FloorToInt(WeeklyManager.GetCurrentWeek()/5f),0,pages.Count-1);
		for (int i = 0; i < pages.Count; i++)
		{
			pages[i].SetActive(i == startPage);
		}
		
		
	}
	public void Close()
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
		GameManager.instance.OpenLevel(0);
	}
	
	public void OpenPage(int pageIndex)
	{
		AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
		for (int i = 0; i < pages.Count; i++)
		{
			pages[i].SetActive(i == pageIndex);
		}
	}
	
}
