/*
 * Spins a light each frame and tints it when a wrong answer is reported. ChangeColor turns it red,
 * and after resetTime seconds it eases back to white. Separate flags fade its alpha in or out, and
 * an active colour fade cancels both flags.
 */
using UnityEngine;
using System.Collections;

public class RotateShinyLight : MonoBehaviour 
{
	SpriteRenderer iRen;
	public float speed;
	public bool isWrong = false;

	public float speedColor = 2f;
	public float resetTime = 2f;

	public bool isFade = false;
	public bool isFadeOut = false,isFadeIn = false;
    
	// Use this for initialization
	void Start () 
	{
		iRen = GetComponentInChildren<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rotates by speed degrees per frame, so spin speed follows frame rate.
		transform.Rotate (new Vector3(0,0,speed));

		if(isFade)
		{
			isFadeIn = false;
	        isFadeOut = false;

			if(isWrong)
			{
				// A three-argument Color has alpha 1, so tinting also restores full opacity.
				iRen.color = new Color(
					1f,
					Mathf.Lerp(iRen.color.g, 0f, speedColor * Time.deltaTime),                                        
					Mathf.Lerp(iRen.color.b, 0f, speedColor * Time.deltaTime));
			}
			if(!isWrong)
			{
				// The fade ends once blue is back above 0.95; the colour is still nudged toward
				// white on that frame.
				if(iRen.color.b > 0.95f)
				{
					isFade = false;
				}
				iRen.color = new Color(
					1f,
					Mathf.Lerp(iRen.color.g, 1f, speedColor * Time.deltaTime),                                        
					Mathf.Lerp(iRen.color.b, 1f, speedColor * Time.deltaTime));
			}
		}

        FadeIn();
        FadeAway();
	}

	public void Fader()
	{
		isFade = false;
		isFadeIn = false;
        isFadeOut = true;
	}
	
	public void FadeAway()
	{
		if (!isFadeOut) return;        
        iRen.color = new Color(1, 1, 1, Mathf.Lerp(iRen.color.a, 0, speedColor * Time.deltaTime));
	}

    public void FadeIn()
    {
        if (!isFadeIn) return;
        iRen.color = new Color(1,1,1, Mathf.Lerp(iRen.color.a, 1, speedColor * Time.deltaTime));
    }

	public void ChangeColor()
	{
		isWrong = true;
		isFade = true;
		// Restarting the coroutine makes each new wrong answer extend the red period to a full
		// resetTime again.
		StopCoroutine("Reset");
		StartCoroutine("Reset");
	}
	
	IEnumerator Reset()
	{
        yield return new WaitForSeconds(resetTime);
		isWrong = false;
	}

}
