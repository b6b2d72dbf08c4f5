/*
 * A spinning sky object that toggles day and night on click. Each toggle recolours the object,
 * swaps the extra sprite, tints every sky renderer and calls lm.SwitchMusicDayNight. Clicks stop
 * working once Disable runs.
 */
using UnityEngine;

public class Moon : MonoBehaviour {
	private SpriteRenderer iRenderer;
	public Sprite moon;
	private Sprite sun;
	public bool hasSwitched;
	public SpriteRenderer[] sky;
	public SpriteRenderer extra;
	public Sprite activeLight;
	private Sprite old;
	private bool canSwitch = true;
	public LevelManager lm;
	public float speed;

	// Use this for initialization
	void Start () 
	{
		iRenderer = GetComponent<SpriteRenderer>();
		sun = iRenderer.sprite;
		
		// Keeps extra's starting sprite so the day branch can restore it.
		old = extra.sprite;
	}

	
	// Update is called once per frame
	void FixedUpdate () 
	{	
		// Turns speed degrees about z on each physics step.
		transform.Rotate(new Vector3(0, 0, speed));
	}
	
	public void Disable ()
	{
		canSwitch = false;
		// Removing the collider stops OnMouseDown from firing at all.
		Destroy (GetComponent<Collider2D>());
	}
	
	void OnMouseDown ()
	{
		if (!canSwitch)
			return;
		
		hasSwitched = !hasSwitched;
		
		if (hasSwitched) 
		{
			iRenderer.color = Color.white;
			extra.sprite = activeLight;
			extra.color = Color.white;
			
			lm.SwitchMusicDayNight ();
			
			foreach (SpriteRenderer sr in sky) 
			{
				sr.color = new Color (0.2f,0.4f,0.7f);
			}
		} 
		else 
		{
			iRenderer.color = Color.yellow;
			extra.sprite = old;
			extra.color = Color.yellow;
			
			lm.SwitchMusicDayNight ();
			
			foreach (SpriteRenderer sr in sky) 
			{
				sr.color = Color.white;
			}
		}
	}
}
