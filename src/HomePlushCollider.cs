/*
 * Gives each home target a 2D trigger that takes in matching plushes. Start sizes the trigger and
 * grows the object in from 0.1 scale. Any entering object with both a Rigidbody2D and a Plush
 * plays the enter sound, but only a plush of the targetPlush type is destroyed.
 */
using UnityEngine;

public class HomePlushCollider : MonoBehaviour 
{
	public PLUSHTYPE targetPlush;
	public AudioClip clipEnter;

	void Start ()
	{
		clipEnter = Resources.Load ("PlushSound/s_plushenterhome") as AudioClip;
		transform.localScale = new Vector3 (2,2,1);
		gameObject.AddComponent<BoxCollider2D> ();
		GetComponent<BoxCollider2D> ().size = new Vector2 (1,1);
		GetComponent<BoxCollider2D> ().isTrigger = true;
		gameObject.layer = 8;
		
		iTween.ScaleFrom(gameObject,iTween.Hash("x",0.1f,"y",0.1f, "time", 2));
	}

	void OnTriggerEnter2D (Collider2D other) 
	{
		if (!other.GetComponent<Rigidbody2D>())
			return;
		
		if (other.GetComponent<Plush>() == null)
			return;
		

		if (clipEnter && !IStatic.isMute) 
		{
			AudioSource.PlayClipAtPoint(clipEnter, transform.position);
		}

		
		if (targetPlush == other.GetComponent<Plush>().plush) 
		{
			Destroy (other.gameObject);
			iTween.PunchScale(gameObject, iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f));
		}
	}
}
