/*
 * Each mouse press plays clipClick at volume, unless the clip is null or IStatic.isMute is true.
 * It then punches the button's scale through iTween and asks critter to remove a critter on the
 * side that isLeftArrow selects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowButton : MonoBehaviour {

	public Critter critter;
	public bool isLeftArrow = true;	//True = left, False = right
	public Button playbutton;

	public AudioClip clipClick;
	public float volume = 1;
	public float scale = 0.2f;
	public float scaleTime=0.2f;
	public bool canPress = true;

	// Use this for initialization
	void Start () {
		if (critter == null)
        {
			Debug.LogWarning ("Critter script missing! Arrow Buttons disabled.");
			canPress = false;
		}
	}

	void OnMouseDown()
    {
		if (clipClick != null && IStatic.isMute != true)
        {
			AudioSource.PlayClipAtPoint (clipClick, transform.position, volume);
		}

		iTween.PunchScale(gameObject,iTween.Hash("x",scale,"y",scale,"time",scaleTime));

		critter.RemoveCritter (isLeftArrow);
	}
}
