/*
 * Starts a game from the menu. A click plays a sound, fires the animator trigger, calls
 * IStatic.SavePlayedGames and tweens the camera to camMovePos. When that tween completes, iTween
 * calls InformLevelManager on this object, which moves the moon, shows the arrows, zeroes the time
 * and streak, begins the level and hides the parent menu.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public static bool firstStart =true;
    public AudioClip clipClick;
    public GameObject Arrows;
    public LevelManager lm;
    public Animator anim;
    public Transform moon;
    public float camMovePos, camZoom;
    public float movetime = 1f;

	

	void OnMouseUp()
    {
        if(clipClick && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipClick,transform.position);

        if(anim)
        anim.SetTrigger(".dissemble");
		IStatic.SavePlayedGames();
        iTween.MoveTo(Camera.main.gameObject,iTween.Hash("y",camMovePos,
            "time",movetime,"oncomplete","InformLevelManager",
            "oncompletetarget",gameObject,"easetype","easeinoutexpo"));
        lm.StopMusic();
	}

    /// <summary>
    /// Runs only as the camera tween's oncomplete callback, so the level begins after the camera
    /// arrives. The parent is deactivated last, which also turns this button off.
    /// </summary>
    void InformLevelManager()
    {
		moon.localScale = new Vector3(0.8f, 0.8f, 1f);
		iTween.MoveTo(moon.gameObject, iTween.Hash( "x", 7.5f, "y", 1.4f,
            "time",2,"oncomplete", "Disable"));
		Arrows.SetActive(true);
		IStatic.currentTime = 0;
		IStatic.currentStreak = 0;
		lm.BeginGame();
		transform.parent.gameObject.SetActive(false);
	}
}
