/*
 * On click, calls lm.Paused(true); no sound or animation is played.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	public LevelManager lm;
	void OnMouseDown ()
	{
		lm.Paused (true);
	}
}
