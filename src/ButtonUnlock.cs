/*
 * On click, plays the click sound unless muted, shows unlockScreen when one is assigned, then
 * deactivates this button's grandparent object.
 */
using UnityEngine;

public class ButtonUnlock : MonoBehaviour {
	public AudioClip clipClick;
	public GameObject unlockScreen;

	void OnMouseDown ()
	{
		if (clipClick && !IStatic.isMute) 
		{
			AudioSource.PlayClipAtPoint(clipClick, transform.position);
		}
		
		if (unlockScreen) 
		{
			unlockScreen.SetActive (true);
		}
		
		transform.parent.parent.gameObject.SetActive (false);
	}
}
