/*
 * Keeps a weekly puzzle list for each language, where the list position is the week index and the
 * value is the number appended to "Level" to form a scene name. Init stores the first-open date
 * once, and GetCurrentWeek counts whole weeks from it. OpenWeekly records the index in
 * currentLevel and loads the scene. LevelPassed then marks that index completed and loads
 * "NextLevel" with flags set on NextLevelPanel. Opened and completed state is kept in PlayerPrefs,
 * keyed by list index rather than by puzzle number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
public class WeeklyManager {
	/// <summary>
	/// Index into weeklyPuzzles, not a scene number. It stays -1 until OpenWeekly sets it, and
	/// LevelPassed reads it.
	/// </summary>
	public static int currentLevel = -1;
	/// <summary>
	/// List lengths differ by language, so the same week index can exist in one language and not in
	/// another.
	/// </summary>
	public static readonly Dictionary<Strings.Language, List<int>> weeklyPuzzlesLanguages = new Dictionary<Strings.Language, List<int>>() {
		{Strings.Language.EN,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338, 54, 112, 232, 359, 76, 93, 153, 25, 22, 40, 377, 378, 381, 383, 384, 385, 388}},
		{Strings.Language.TR,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338, 54, 112, 232, 359, 76, 93, 153, 25, 22, 40, 377, 378, 381, 383, 384, 385, 388}},
		{Strings.Language.AR,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.CNS,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.DE,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.ES,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.FR,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.IN,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.IT,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.JP,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.KR,new List<int>() {299,306,307,308,312,318,322,323,324,332}},
		{Strings.Language.MS,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.PL,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.PT,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.RU,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.TH,new List<int>() {299,306,307,308,312,318,322,323,324,332}},
		{Strings.Language.VN,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.CNT,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.CZ,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
		{Strings.Language.HI,new List<int>() {299,306,307,308,312,318,322,323,324,332,325,330,338}},
	};
	/// <summary>
	/// HasUnplayedWeekly returns false for any language missing here. HI has a puzzle list but is
	/// not in this list.
	/// </summary>
	public static readonly List<Strings.Language> availableLanguages = new List<Strings.Language> {
		Strings.Language.EN,Strings.Language.TR,Strings.Language.AR,Strings.Language.CNS,Strings.Language.DE,Strings.Language.ES,Strings.Language.FR,Strings.Language.IN,Strings.Language.IT,Strings.Language.JP,Strings.Language.KR,Strings.Language.MS,Strings.Language.PL,Strings.Language.PT,Strings.Language.RU,Strings.Language.TH,Strings.Language.VN,Strings.Language.CNT,Strings.Language.CZ
	};
	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException if the current language has no entry.
	/// </summary>
	public static List<int> weeklyPuzzles { get {return weeklyPuzzlesLanguages[Strings.curLang]; } }
	public static int reward { get;} = 20;
	/// <summary>
	/// When nothing is stored yet, the fallback is now, so GetCurrentWeek returns 0.
	/// </summary>
	public static DateTime firstGameOpen { get { return PlayerPrefsExtended.GetDateTime("weekly_first_game_open",DateTime.Now); } }
	public static void Init()
	{
		// The date is written only once, so later calls never move the start of week 0.
		if (!PlayerPrefs.HasKey("weekly_first_game_open"))
		{
			PlayerPrefsExtended.SetDateTime("weekly_first_game_open",DateTime.Now);

		}
	}
	public static void OpenWeekly(int levelIndex)
	{
		SetLevelOpened(levelIndex);
		currentLevel = levelIndex;
		// levelIndex must be within the current language's list, or the indexer throws.
		int puzzleId = weeklyPuzzles[levelIndex];
		SceneManager.LoadSceneAsync("Level"+puzzleId);
	}
	public static bool IsThisWeeklyLevel()
	{
		return GetPuzzleNo() >= 0;
	}
	
	public static int GetPuzzleNo()
	{
		string scene = SceneManager.GetActiveScene().name;
		// For example, "Level322" parses to 322, which is returned only if the current language's
		// list contains it. Any other name gives -1.
		if (scene != "Levels" && scene.Length > 5 && scene.Substring(0,5) == "Level") {
			if (int.TryParse(scene.Substring(5),out int ind)) {
				if (weeklyPuzzles.Contains(ind)) {
					return ind;
				} else 
					return -1;	
			} else 
				return -1;
		} else {
			return -1;
		}
	}
	public static void LevelPassed()
	{
		// The reward flag is set only on the first completion, so it has to be checked before
		// SetLevelCompleted runs.
		if (!GetLevelCompleted(currentLevel))
		{
			NextLevelPanel.giveWeeklyRewarded = true;
		}
		SetLevelCompleted(currentLevel);
		NextLevelPanel.comingFromWeekly = true;
		SceneManager.LoadSceneAsync("NextLevel");
	}
	public static int GetCurrentWeek()
	{
		
		// For example, 20 days gives floor(20) / 7 = 2.86, which floors to week 2. If the clock is
		// set back, the result is negative and is then raised to 0.
		int weekCount = Mathf.FloorToInt((float)(Math.Floor((DateTime.Now - firstGameOpen).TotalDays)/7f));
		return Mathf.Max(weekCount,0);
	}
	public static bool HasUnplayedWeekly()
	{
		if (!availableLanguages.Contains(Strings.curLang)) { //Language is not supported
			return false;
		}
		int curWeek = GetCurrentWeek();
		// The loop is inclusive, so weeks 0 through the current week count as available, and any
		// one of them left uncompleted returns true.
		for (int i = 0; i <= curWeek; i++)
		{
			if (!GetLevelCompleted(i)) {
				return true;
			}
		}
		return false;
	}
	//PlayerPrefs for levels
	public static void SetLevelOpened(int level)
	{
		PlayerPrefsExtended.SetBool("weekly_level_opened_"+level,true);
	}
	public static void SetLevelCompleted(int level)
	{
		PlayerPrefsExtended.SetBool("weekly_level_completed_"+level,true);
	}
	public static bool GetLevelOpened(int level)
	{
		return PlayerPrefsExtended.GetBool("weekly_level_opened_"+level,false);
	}
	public static bool GetLevelCompleted(int level)
	{
		return PlayerPrefsExtended.GetBool("weekly_level_completed_"+level,false);
	}
}
