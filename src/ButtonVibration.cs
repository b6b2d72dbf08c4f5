using UnityEngine;

/// <summary>
/// Vibration toggle. The stored ".vibrate" value is 1 when vibration is on and 0 when it is off.
/// </summary>
public class ButtonVibration : MonoBehaviour {
	public Sprite muted;
	private Sprite oldSprite;
	public AudioClip clipClick;
	public float scale = 1.0F;
	public float speed = 1.0F;


	// Use this for initialization
	void Start ()
	{
		oldSprite = GetComponent<SpriteRenderer> ().sprite;
		UpdateIcon ();
		
		//muted 라는 키가 존재하지 않으면 새로 생성해준다.
		if (!PlayerPrefs.HasKey (".vibrate")) 
		{
			PlayerPrefs.SetInt (".vibrate", 1);
		}
		
		//우리가 환경설정에서 설정했던 private int 포인트가 저장했다가 이제보니 음소거 해놓으셨네요
		//이전에 음소거 해놓으셨던 분들을 위해 저장한 값을 불러와준다.
		
		if (PlayerPrefs.GetInt (".vibrate", 0) == 0) 
		{
			IStatic.isVibration = true;
			Mute ();
		} else 
		{
			IStatic.isVibration = false;
			Mute ();
		}
	}

	void UpdateIcon ()
	{
		if (IStatic.isVibration) 
		{
			GetComponent<SpriteRenderer> ().sprite = oldSprite;
		}
		
		if (!IStatic.isVibration) 
		{
			GetComponent<SpriteRenderer> ().sprite = muted;
		}
	}

	void Mute () 
	{
		if (!IStatic.isVibration) 
		{
			IStatic.isVibration = true;
			
			UpdateIcon ();			
			PlayerPrefs.SetInt (".vibrate", 1);
		} 
		else if (IStatic.isVibration)
		{
			
			// The click plays as vibration is switched off, and only while sound effects are not
			// muted.
			if (clipClick && !IStatic.isMute) 
			{
				AudioSource.PlayClipAtPoint (clipClick, transform.position);
			}
			
			IStatic.isVibration = false;

			UpdateIcon ();
			
			//PlayerPrefs는 해당 변수값을 따로 저장해놓는 겁니다. 1로 하면 on 0으로 하면 off
			PlayerPrefs.SetInt (".vibrate", 0);
		}
	}

	void OnMouseDown ()
	{
		iTween.PunchScale (gameObject, iTween.Hash ("x", scale, "y", scale, "speed", speed));
		Mute ();
	}
}
