/*
 * Shows a splash image for 3 seconds, swaps in a random title logo, fades the camera out after 3
 * more seconds and then loads the game scene. A click or ended touch skips straight to the fade.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public Sprite[] gametitlelogo;
    public GameObject company;
	// Use this for initialization
	void Start () 
	{
		Invoke("SwitchLogo", 3);
	}	

	
	void SwitchLogo()
	{
        company.SetActive(false);
		// Random.Range with ints excludes the upper bound, so one of the first three sprites is
		// picked.
		GetComponent<SpriteRenderer>().sprite = gametitlelogo[Random.Range(0,3)];
 		Invoke("Fade", 3);
	}
	
	void Fade()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount",1, "time",2,"oncomplete", "LoadLevel", "oncompletetarget",this.gameObject));
	}
	
	void LoadLevel()
	{		
		Application.LoadLevel("GameScene_Web");
	}
	

	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonUp("Fire1") || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			// Cancels the pending logo switch or fade before fading at once.
			CancelInvoke();
			Fade();
		}
	}
}
