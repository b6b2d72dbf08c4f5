/*
 * Fills a Text with saved game, time and unlock statistics when the object starts, then hides the
 * main menu. FreePlush's unlocked list is shown before unlockCount is read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour 
{
	public Text t;
	public GameObject mainMenu;
    
    
	public void Start () 
	{
        FreePlush.instance.ShowUnlockedList();
		t.text = "\n\n_____GAME_____\n" +
		"\nPlayed Games: " + PlayerPrefs.GetInt( ".playedgames",0) +
		"\nHigh score: " + PlayerPrefs.GetFloat(".highscore",0) +
		"\nHighest streak: " + PlayerPrefs.GetInt(".streak") +

		"\n\n_____TIME_____\n" +
		"\nTotal Time: " + IStatic.TotalTimePlayed() +
		"\nLongest Play Time: " + IStatic.Convert2MinLongestPlayTime() +

		"\n\n_____Unlocks_____\n" +
		"\nUnlocked: " + FreePlush.instance.unlockCount;
        mainMenu.SetActive(false);
	}

}
