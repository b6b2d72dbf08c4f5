/*
 * Shows the leaderboard or achievements directly when already signed in. Otherwise it opens
 * info_Frame and tells its components which screen to show after login.
 */
using UnityEngine;

public class SignIn : MonoBehaviour {
	public GameObject info_Frame;
	public bool isLeaderBoard = true;
	
	public void OnMouseDown () 
	{
		if (!Social.localUser.authenticated) 
		{
			info_Frame.SetActive (true);
			info_Frame.SendMessage ("WhoOpened", isLeaderBoard, SendMessageOptions.DontRequireReceiver);
		} 
		else 
		{
			if (isLeaderBoard)
			{
				Social.ShowLeaderboardUI ();
			} 
			else 
			{
				Social.ShowAchievementsUI ();
			}
		}
	}
}
