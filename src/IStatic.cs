/*
 * Holds static settings and session values shared by the buttons, plus helpers that accumulate
 * statistics in PlayerPrefs and report them through the Social API. Each helper reads the stored
 * value, updates it and writes it back, so currentTime and currentStreak must be set before the
 * matching helper is called.
 */
using UnityEngine;

public class IStatic : MonoBehaviour {
	public static bool isMute;
	public static bool isMuteMusic;
	public static int selectedPlush;
	public static int currentTime;
	public static bool IMADEVELOPER;
	public static bool isVibration = true;
	
	public static int currentStreak;
	
	public static bool NO_ADS;
	
	public static void SavePlayedGames ()
	{
		PlayerPrefs.SetInt (".playedgames", (PlayerPrefs.GetInt (".playedgames", 0) + 1));
	}
	
	public static void SaveLongestPlayTime ()
	{
		print ("playtime: " + PlayerPrefs.GetInt (".longestplaytime", 0) + "Current: " + currentTime);
		
		// Only a longer time replaces the stored record, while the total grows on every call.
		if (PlayerPrefs.GetInt (".longestplaytime", 0) < currentTime) 
		{
			PlayerPrefs.SetInt (".longestplaytime", currentTime);
		}
		PlayerPrefs.SetInt (".totalplayedgametime", PlayerPrefs.GetInt (".totalplayedgametime", 0) + currentTime);
		
		// Once the total reaches 3599, the achievement is reported as complete on every call, not
		// just the first time.
		if (PlayerPrefs.GetInt (".totalplayedgametime", 0) >= 3599) 
		{
			//Play Services
			Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_PLAY_TIME", 100.0f, (bool success) => {
			});
		}
		}
	
	public static string Convert2MinLongestPlayTime ()
	{
		int time = PlayerPrefs.GetInt (".longestplaytime", 0);
		// The stored time is split by 60; for example, 125 becomes "2m 5s".
		int min = time / 60;
		int sec = time % 60;
		
		return min + "m " + sec + "s";
	}
	
	public static string TotalTimePlayed ()
	{
		int time = PlayerPrefs.GetInt (".totalplayedgametime", 0);
		int min = time / 60;
		int sec = time % 60;
		
		return min + "m " + sec + "s";
	}
	
	public static void SaveStreak ()
	{
		// Stores and reports the streak only when it beats the saved best.
		if (PlayerPrefs.GetInt (".streak", 0) < currentStreak) 
		{
			PlayerPrefs.SetInt (".streak", currentStreak);
			//Play Services
			Social.ReportScore(currentStreak, "LEADERBOARD_ID_STREAK", (bool succes) => {   
			});
		}
	}
	
	public static void TotalSavedPlushes ()
	{
		PlayerPrefs.SetInt (".savedplushes", (PlayerPrefs.GetInt (".savedplushes", 0) + 1));
		
		if (PlayerPrefs.GetInt (".savedplushes", 0) >= 10000) 
		{
			//Play Services
			Social.ReportProgress("ACHIEVEMENT_ID_SAVED_PLUSHES", 100.0f, (bool success) => {
			});
		}
	}
}
