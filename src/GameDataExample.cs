using UnityEngine;

/// <summary>
/// The game's counters in PlayerPrefs: games, wins, and the wheel's and card game's plays of the
/// day (the date as SceneSlotGame compares it, and the day's index).
/// </summary>
public static class GameDataExample
{
	public static void SetUpLevels()
	{
		if (!PlayerPrefs.HasKey("GameCount"))
		{
			PlayerPrefs.SetInt("GameCount", 0);
			PlayerPrefs.SetInt("Wins", 0);
		}
	}

	public static int GetGameCount()
	{
		return PlayerPrefs.GetInt("GameCount");
	}

	public static void AddToGameCount(int count)
	{
		PlayerPrefs.SetInt("GameCount", GetGameCount() + count);
	}

	public static void AddToWins(int count)
	{
		PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins") + count);
	}

	public static string GetLastPlayDate()
	{
		return PlayerPrefs.GetString("LastPlayDate");
	}

	public static int GetDayPlayIndex()
	{
		return PlayerPrefs.GetInt("DayPlayIndex");
	}

	public static string GetLastCardGamePlayDate()
	{
		return PlayerPrefs.GetString("LastCardGamePlayDate");
	}

	public static int GetCardGameDayPlayIndex()
	{
		return PlayerPrefs.GetInt("CardGameDayPlayIndex");
	}

	public static void AddCardGamePlay()
	{
		string today = System.DateTime.Today.ToString().Split(' ')[0];
		PlayerPrefs.SetInt("CardGameDayPlayIndex", today == GetLastCardGamePlayDate() ? GetCardGameDayPlayIndex() + 1 : 1);
		PlayerPrefs.SetString("LastCardGamePlayDate", today);
		PlayerPrefs.Save();
	}
}
