/*
 * Sets auto-rotation every physics step. When the app is paused during a started game, it marks
 * the level manager paused and calls its Pause, then its Resume.
 */
using UnityEngine;

public class DeviceControl : MonoBehaviour
{
	public LevelManager lm;

	
	void FixedUpdate ()
	{
		Screen.orientation =  ScreenOrientation.AutoRotation;
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			if(!LevelManager.hasGameStarted)
				return;
		lm.paused = pause;
		lm.Pause();
		lm.Resume();
		}
		

	}
}
