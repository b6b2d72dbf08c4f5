using UnityEngine;

/// <summary>
/// Music toggle. The stored ".mutemusic" value is 1 while music plays and 0 while it is muted.
/// </summary>
public class ButtonMusic : MonoBehaviour {
	public Sprite muted;
	private Sprite oldSprite;
	public AudioClip clipUnMuted;
	public float scale = 1.0F;
	public float speed = 1.0F;
	public AudioSource musicSource;

	// Use this for initialization
	void Start ()
	{
		oldSprite = GetComponent<SpriteRenderer> ().sprite;
		// This runs before the stored value is read, so the icon first reflects whatever static
		// state is already set.
		UpdateIcon ();
		
		//muted music 이라는 키가 존재하지 않으면 새로 생성해준다.
		if (!PlayerPrefs.HasKey (".mutemusic")) 
		{
			// On first run the key defaults to 1, so music starts playing.
			PlayerPrefs.SetInt (".mutemusic", 1);
		}
		
		//우리가 환경설정에서 설정했던 private int 포인트가 저장했다가 이제보니 음소거 해놓으셨네요
		//이전에 음소거 해놓으셨던 분들을 위해 저장한 값을 불러와준다.
		
		if (PlayerPrefs.GetInt (".mutemusic", 0) == 0) 
		{
			IStatic.isMuteMusic = false;
			Mute ();
		} else 
		{
			IStatic.isMuteMusic = true;
			Mute ();
		}
	}

	void UpdateIcon ()
	{
		if (IStatic.isMuteMusic) 
		{
			GetComponent<SpriteRenderer> ().sprite = muted;
		}
		
		if (!IStatic.isMuteMusic) 
		{
			GetComponent<SpriteRenderer> ().sprite = oldSprite;
		}
	}

	void Mute () 
	{
		if (!IStatic.isMuteMusic) 
		{
			IStatic.isMuteMusic = true;
			
			musicSource.enabled = false;
			UpdateIcon ();
			PlayerPrefs.SetInt (".mutemusic", 0);
		} 
		else if (IStatic.isMuteMusic)
		{
			
			// The unmute clip follows the speaker setting, so it stays silent while sound effects
			// are muted.
			if (clipUnMuted && !IStatic.isMute) 
			{
				AudioSource.PlayClipAtPoint (clipUnMuted, transform.position);
			}
			
			IStatic.isMuteMusic = false;
			
			musicSource.enabled = true;
			UpdateIcon ();
			
			//PlayerPrefs는 해당 변수값을 따로 저장해놓는 겁니다. 1로 하면 on 0으로 하면 off
			PlayerPrefs.SetInt (".mutemusic", 1);
		}
	}

	/// <summary>
	/// The punch animation runs on every tap, and the state flips each time.
	/// </summary>
	void OnMouseDown ()
	{
		iTween.PunchScale (gameObject, iTween.Hash ("x", scale, "y", scale, "speed", speed));
		Mute ();
	}
}
