/*
 * Closes a panel on press: plays the back sound unless muted, punches this button's scale,
 * reactivates showMenu and deactivates the parent panel.
 */
using UnityEngine;

public class ButtonBackCredits : MonoBehaviour
{
	public AudioClip clipBack;
	public GameObject showMenu;
	
	void OnMouseDown()
	{
		if(clipBack && !IStatic.isMute)
				AudioSource.PlayClipAtPoint(clipBack,transform.position);
		
		iTween.PunchScale(gameObject,new Vector3(0.5f,0.5f,0.5f),0.5f);
		showMenu.SetActive(true);
		transform.parent.gameObject.SetActive(false);
	}
}
