/*
 * On click, plays the click sound unless muted, calls lm.Paused(true), then deactivates this
 * button's parent object.
 */
using UnityEngine;

public class ButtonNext : MonoBehaviour {
	public LevelManager lm;
	public AudioClip clipClick;

	void OnMouseDown ()
	{
		if (clipClick && !IStatic.isMute) 
		{
			AudioSource.PlayClipAtPoint(clipClick, transform.position);
		}
		
		lm.Paused (true);
		transform.parent.gameObject.SetActive (false);
	}
}
