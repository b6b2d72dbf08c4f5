/*
 * Signs in to Google Play Games, then opens the leaderboard or achievements screen, whichever
 * WhoOpened last chose. Hides info_Frame 0.25 seconds after either success or failure.
 */
using UnityEngine;

using GooglePlayGames;

public class PlayServiceButton : MonoBehaviour {
	public GameObject info_Frame;

	private bool opendByLeaderBoard = true;
	
	public void LogIn() {
		PlayGamesPlatform.Activate ();
		
		Social.localUser.Authenticate ((bool succes) => {
			if (succes) 
			{
				if (opendByLeaderBoard)
				{
					Social.ShowLeaderboardUI ();
				} 
				else 
				{
					Social.ShowAchievementsUI ();
				}
				Debug.Log ("You have successfully logged in");
				Invoke ("Close_Frame", 0.25f);
			} 
			else 
			{
				Debug.Log ("Login failed");
				Invoke ("Close_Frame", 0.25f);
			}
		});
	}
	
	private void Close_Frame()
	{
		info_Frame.SetActive (false);
	}
	
	/// <summary>
	/// Receives the choice that SignIn sends by SendMessage.
	/// </summary>
	private void WhoOpened (bool leaderBoard)
	{
		opendByLeaderBoard = leaderBoard;
	}
}
