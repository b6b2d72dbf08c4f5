/*
 * Runs a timed intro: it records the first-start flag, triggers a fly-in animation after 5
 * seconds, shows the text effect 5 seconds after that, and flies back out when clicked.
 */
using UnityEngine;

public class Muallim : MonoBehaviour
{
	private bool adviseSunTap;
	public EffectManager em;
	public Animator anim;

	// Use this for initialization
	void Start ()
	{
		adviseSunTap = true;
        
        PlayerPrefs.SetInt(".firststart",1);
		Invoke("DoAnim", 5);
	}

	void Update ()
	{
	}

	void DoAnim ()
	{
		anim.SetTrigger(".flyin");
		Invoke("ShowText", 5);
	}

	void ShowText ()
	{
		em.PlayAnimation(0);
	}

	void OnMouseDown ()
	{
		// Clicking clears the text effect and plays the fly-out, even if the timed steps have not
		// run yet.
		em.ResetAnimation();
		anim.SetTrigger(".flyout");
	}
}
