/*
 * On click, shows an explanatory message through lm.ShowInfo, but only while isFirstStart is set;
 * otherwise nothing happens.
 */
using UnityEngine;

public class EveryPlayButton : MonoBehaviour {
	public LevelManager lm;
	public bool isFirstStart;

	void OnMouseDown()
	{
		if (isFirstStart) 
		{
			lm.ShowInfo("This is Everyplay. Here you can watch and share your best moments during gameplay.\n\n" +
				"Please play the game first to watch the replay !!!");
		}
	}
}
