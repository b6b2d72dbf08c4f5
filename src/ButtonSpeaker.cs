using UnityEngine;

/// <summary>
/// Sound effect toggle. The stored ".mute" value is 1 when sound is on and 0 when it is muted.
/// </summary>
public class ButtonSpeaker : MonoBehaviour {	
	public Sprite muted;
	private Sprite oldSprite;
	public AudioClip clipUnMuted;
	public float scale = 1.0F;
	public float speed = 1.0F;

	// Use this for initialization
	void Start ()
	{
		oldSprite = GetComponent<SpriteRenderer> ().sprite;
		UpdateIcon ();
		
		//muted 라는 키가 존재하지 않으면 새로 생성해준다.
		if (!PlayerPrefs.HasKey (".mute")) 
		{
			PlayerPrefs.SetInt (".mute", 1);
		}
		
		//우리가 환경설정에서 설정했던 private int 포인트가 저장했다가 이제보니 음소거 해놓으셨네요
		//이전에 음소거 해놓으셨던 분들을 위해 저장한 값을 불러와준다.
		
		if (PlayerPrefs.GetInt (".mute", 0) == 0) 
		{
			IStatic.isMute = false;
			Mute ();
		}
	}
	
	void UpdateIcon ()
	{
		if (IStatic.isMute) 
		{
			GetComponent<SpriteRenderer> ().sprite = muted;
		}
		
		if (!IStatic.isMute) 
		{
			GetComponent<SpriteRenderer> ().sprite = oldSprite;
		}
	}
	
	void Mute () 
	{
		if (!IStatic.isMute) 
		{
			IStatic.isMute = true;
			UpdateIcon ();
			PlayerPrefs.SetInt (".mute", 0);
		} 
		else if (IStatic.isMute) 
		{
			// This clip plays while the state is still muted, which is the moment sound is turned
			// back on.
			if (clipUnMuted) 
			{
				AudioSource.PlayClipAtPoint (clipUnMuted, transform.position);
			}
			
			IStatic.isMute = false;
			UpdateIcon ();
			
			//PlayerPrefs는 해당 변수값을 따로 저장해놓는 겁니다.
			//1로 하면 활성화되어있는 상태 0으로 하면 비활성화 되어있는 상태에요
			PlayerPrefs.SetInt (".mute", 1);
		}
		
	}

	void OnMouseDown ()
	{
		iTween.PunchScale (gameObject, iTween.Hash ("x", scale, "y", scale, "speed", speed));
		Mute ();
	}
}
