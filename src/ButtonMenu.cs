/*
 * Returns to the main menu. A press tweens the camera to camMovePos, and only once the tween
 * completes does Hide show the menu and call Return2MainMenu on the level manager.
 */
using UnityEngine;

public class ButtonMenu : MonoBehaviour
{
public LevelManager lm;
public Animator menuAnim;

public GameObject menu;
public float camMovePos;
public float movetime=1f;

void OnMouseDown()
{
	iTween.MoveTo(Camera.main.gameObject,iTween.Hash("y",camMovePos,"time",movetime,"oncomplete","Hide"
		,"oncompletetarget",gameObject,"easetype","easeinoutexpo"));
}	
	
	void Hide()
	{
		menu.SetActive(true);
		lm.Return2MainMenu();
	}


}
