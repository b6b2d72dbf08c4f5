/*
 * On click, plays a sound unless muted, punches the button's scale and fades the camera over 2
 * seconds. levelName is loaded when the fade completes.
 */
using UnityEngine;

public class SceneChangeButton : MonoBehaviour 
{
	public AudioClip clipClick;
	public string levelName = string.Empty;
	
	void OnMouseDown ()
	{		
		if (clipClick && !IStatic.isMute) 
		{
			AudioSource.PlayClipAtPoint(clipClick, transform.position);
		}
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "LoadLevel", "oncompletetarget", gameObject));
		iTween.PunchScale(gameObject, iTween.Hash("x", 0.4f, "y", 0.4f, "speed", 0.5f));
	}
	
	void LoadLevel () 
	{
		Application.LoadLevel (levelName);
	}
}
