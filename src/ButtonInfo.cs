/*
 * Opens the credits object on press with a sound and a scale punch. With statsButton set it also
 * sends Start to that object's components, so their Start code runs again on each opening.
 */
using UnityEngine;

public class ButtonInfo : MonoBehaviour
{
	public AudioClip clipClick;
	public GameObject credits;
	public GameObject hideMenu;
	public bool statsButton;
	void OnMouseDown()
	{
		if(clipClick && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipClick,transform.position);
		iTween.PunchScale(gameObject,new Vector3(0.5f,0.5f,0.5f),0.5f);
		credits.SetActive(true);
		if(statsButton)
			credits.SendMessage("Start",SendMessageOptions.DontRequireReceiver);
	}
}
