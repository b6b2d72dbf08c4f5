/*
 * Runs a paged plush gallery with a screenshot button. Next and Prev, called from NextButton,
 * shift the camera target by 20 units, step current and toggle the prev, next and capture buttons;
 * Update eases the camera toward the target. Clicking this object scales in the googlePlay
 * overlay, and when that tween ends TakeShot saves a PNG named after plushes[current]. One second
 * later Reenable starts the white fade and restores the buttons for the current page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DownloadPlush : MonoBehaviour
{

public TextAsset image;
public GameObject googlePlay;
public List<GameObject> plushes = new List<GameObject>();
public Camera cam;
public bool isCamMove;

	public GameObject next;
	public GameObject prev;
	public GameObject back;

/// <summary>
/// Direction of the current slide, set by Next or Prev; it decides which side of the target the
/// snap test checks.
/// </summary>
public bool isMovingRight =true;
public float camMove =5;
public float speed =1;

public AudioClip clipTake;
public AudioClip clipSwift;
public SpriteRenderer whiteSnapShot;
public bool isFade;
public float scaleSpeed = 1;
public float fadeSpeed = 1;
	// Use this for initialization
	void Start ()
	{
	}
	/// <summary>
	/// Index into plushes of the page shown; the gallery starts on page 1, which has no capture or
	/// prev button.
	/// </summary>
	public int current =1;
	// Update is called once per frame
	void Update ()
	{
		if(isCamMove)
		{
			// Lerp with speed * deltaTime closes a fixed share of the gap each frame and never
			// lands exactly, so the tests below snap the camera once it is within one unit. For
			// example, moving right to 25, it snaps at x >= 24.
			cam.transform.position = new Vector3(Mathf.Lerp(cam.transform.position.x,camMove,speed * Time.deltaTime),cam.transform.position.y,cam.transform.position.z);

			if(isMovingRight)
			{
				if(cam.transform.position.x >= camMove-1)
				{
					isCamMove = false;
					cam.transform.position = new Vector3(camMove,cam.transform.position.y,cam.transform.position.z);
					return;
				}
			}
			else
			{
				if(cam.transform.position.x <= camMove+1)
				{
					isCamMove = false;
					cam.transform.position = new Vector3(camMove,cam.transform.position.y,cam.transform.position.z);
					return;
				}
			}
		}

		CamFade();
	}

	public void Next()
	{
		if(clipSwift && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipSwift,transform.position);
		isCamMove =true;
		isMovingRight = true;
		// Each page is 20 units along x, so from the start values the target runs 5, 25, 45 for
		// current 1, 2, 3.
		camMove +=20;
		
		// Reaching the last plush hides the next button.
		if(current >= plushes.Count -2)
			next.SetActive(false);

		if(current >=0)
		{
			if(!prev.activeSelf)
				prev.SetActive(true);
		}
		
		current+=1;	

		// Leaving page 1 always shows the capture button again.
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<Collider2D>().enabled = true;

	}

	public void Prev()
	{
		if(clipSwift && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipSwift,transform.position);

		isCamMove =true;
		isMovingRight =false;
		camMove -=20;	
		current-=1;
		
		// Going back to the intro page hides this capture button along with the prev button.
		if(current <=1)
		{
			prev.SetActive(false);
			GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<Collider2D>().enabled = false;
		}

		if(!next.activeSelf)
			next.SetActive(true);

	}



	/// <summary>
	/// The overlay scales in from 8 times its size, and TakeShot runs when that tween ends.
	/// Meanwhile, the punch on this object ends in Hide, which hides it and the navigation buttons.
	/// </summary>
	void OnMouseDown()
	{
		googlePlay.SetActive(true);
		
		iTween.ScaleFrom(googlePlay,iTween.Hash("x",8,"y",8,"time",scaleSpeed,"oncomplete","TakeShot","oncompletetarget",gameObject));
		
		iTween.PunchScale(gameObject,iTween.Hash("x",0.4f,"y",0.4f,"time",0.5f,"oncomplete","Hide"));



	}

	void Hide()
	{
		GetComponent<SpriteRenderer>().enabled = false;
		

		prev.SetActive(false);
		next.SetActive(false);
		back.SetActive(false);
	}
void TakeShot()
	{
		if(Application.isEditor)
		{
		if(!Directory.Exists(Application.dataPath+"/screenshots/"))
		{
			Directory.CreateDirectory(Application.dataPath+"/screenshots/");
			
		}

		// In the editor the PNG path is absolute, under the project's Assets folder.
		Application.CaptureScreenshot(Application.dataPath+"/screenshots/"+plushes[current].name+".png");
		}
	else if(Application.platform == RuntimePlatform.Android)
	{
		if(!Directory.Exists(Application.persistentDataPath+"/screenshots/"))
		{
			Directory.CreateDirectory(Application.persistentDataPath+"/screenshots/");
		}
			
			// On the device the file name is relative to the persistent data path.
			Application.CaptureScreenshot("screenshots/"+plushes[current].name+".png");
			
	}


		// On any other platform no shot is taken, but the sound and the re-enable still follow.
		if(clipTake && !IStatic.isMute)
			AudioSource.PlayClipAtPoint(clipTake,transform.position);


		print("ScreenShot Taken");
		Invoke("Reenable",1);


	}
void CamFade()
	{
		if(!isFade)
			return;
		// The alpha loses a share fadeSpeed * deltaTime of itself each frame; at fadeSpeed 1 and
		// 60 frames a second, it falls from 1 to 0.01 in about 4.6 seconds.
		whiteSnapShot.color = new Color(1,1,1,Mathf.Lerp(whiteSnapShot.color.a,0,fadeSpeed*Time.deltaTime));
		
		if(whiteSnapShot.color.a <=0.01f)
			isFade = false;
}
/// <summary>
/// Sets the buttons from current alone: capture and prev only past page 1, next only before the
/// last index, back always. The white sprite set here is what CamFade fades out.
/// </summary>
void Reenable()
	{
		isFade = true;
		whiteSnapShot.color = Color.white;
		GetComponent<SpriteRenderer>().enabled = current > 1;
		
		prev.SetActive(current > 1);
	next.SetActive(current < plushes.Count -1);
	back.SetActive(true);
	googlePlay.SetActive(false);

	}
}
