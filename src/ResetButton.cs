/*
 * Resets stored statistics on demand: it punches the button's scale and zeroes the game count,
 * high score, streak, play-time values and the per-plush keys in PlayerPrefs. The stats field is
 * not read here.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour 
{
    public Statistics stats;
           
	public void Reset()
	{
        iTween.PunchScale(gameObject, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1));
        PlayerPrefs.SetInt(".playedgames", 0);
        PlayerPrefs.SetFloat(".highscore", 0);
        PlayerPrefs.SetInt(".streak", 0);
        PlayerPrefs.SetInt(".totalplayedgametime", 0);
        PlayerPrefs.SetInt(".longestplaytime", 0);
        PlayerPrefs.SetInt(".P_Ted", 0);
        PlayerPrefs.SetInt(".P_Turtle", 0);
        PlayerPrefs.SetInt(".P_Pengu", 0);
        PlayerPrefs.SetInt(".P_Monkey", 0);
        PlayerPrefs.SetInt(".P_Elk", 0);
        PlayerPrefs.SetInt(".P_Ladybug", 0);
        PlayerPrefs.SetInt(".P_Elephant", 0);
        PlayerPrefs.SetInt(".P_Rat", 0);
        PlayerPrefs.SetInt(".P_Fox", 0);
        PlayerPrefs.SetInt(".P_Ham", 0);
        PlayerPrefs.SetInt(".P_Sheep", 0);
        PlayerPrefs.SetInt(".P_Bunny", 0);
	}
}
