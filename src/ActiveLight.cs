/*
 * Drives the color of a child SpriteRenderer every frame. ChangeColor sets isWrong and isFade, so
 * Update lerps green and blue toward 0 and the sprite turns red. After resetTime, Reset clears
 * isWrong, and the same branch lerps them back toward 1. FadeIn and FadeAway change only alpha and
 * force RGB to white. Start must run first, because it caches iRen.
 */
using UnityEngine;
using System.Collections;

public class ActiveLight : MonoBehaviour {
	public float speed;
	public bool isWrong;
	public float speedColor = 2;

	SpriteRenderer iRen;

	public bool isFade;
    public bool isFadeOut;
    public bool isFadeIn;

    public float resetTime = 2;

	// Use this for initialization
	void Start () {
		iRen = GetComponentInChildren<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {

		// While the tint runs, both alpha fades are switched off. Each Lerp closes a fraction
		// speedColor*deltaTime of the gap, for example 2*0.02 = 4% per frame, so values approach
		// their target without reaching it.
		if (isFade) {
            isFadeIn = false;
            isFadeOut = false;

			if (isWrong)
				iRen.color = new Color (1, Mathf.Lerp (iRen.color.g, 0, speedColor * Time.deltaTime), Mathf.Lerp (iRen.color.b, 0, speedColor * Time.deltaTime));

			if(!isWrong){
				// Blue is read before this frame's lerp, so one more step still runs after the
				// tint is marked finished.
				if(iRen.color.b > .95F)
					isFade =false;
					
				iRen.color = new Color (1,Mathf.Lerp (iRen.color.g, 1, speedColor * Time.deltaTime),Mathf.Lerp (iRen.color.b, 1, speedColor * Time.deltaTime));
			}
		}
        FadeIn();
        FadeAway ();
	}

    public void Fader()
    {
        // isFade is cleared here so that Update's tint branch does not reset isFadeOut on the next
        // frame.
        isFade = false;
        isFadeIn = false;
        isFadeOut = true;
    }

    public void FadeAway()
    {
        if (!isFadeOut) {
            return;
        }

        iRen.color = new Color(1, 1, 1, Mathf.Lerp(iRen.color.a, 0, speedColor * Time.deltaTime));
    }

    public void FadeIn ()
    {
        if (!isFadeIn) {
            return;
        }

        iRen.color = new Color(1, 1, 1, Mathf.Lerp(iRen.color.a, 1, speedColor * Time.deltaTime));
    }

	/// <summary>
	/// Each call restarts Reset, so isWrong clears resetTime after the latest call.
	/// </summary>
	public void ChangeColor(){
		isWrong = true;
		isFade = true;
		StopCoroutine ("Reset");
		StartCoroutine ("Reset");
	}

	IEnumerator Reset(){
		yield return new WaitForSeconds (resetTime);
		isWrong = false;
	}
}
