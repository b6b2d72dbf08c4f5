/*
 * Moves a time power-up icon back and forth on X relative to its parent and toggles its draw order
 * every 1.1 seconds. When applied, it plays a sound, adds time to the Timer found in Start and
 * destroys itself.
 */
using UnityEngine;

public class TimePower : MonoBehaviour 
{
    public float posX = -2f;
    public float moveSpeed = 2;
    public float distance;
    public float pingpong;
	public Timer timer;
    bool hasInverted = false;
	int addTime = 5;
	public AudioClip clipPower;

	void Start () 
	{
		timer = (Timer) FindObjectOfType(typeof(Timer));
		// Start offsets the current position instead of setting an absolute one, and Update
		// rebuilds the position from the parent anyway.
		transform.position += new Vector3 (-1.4f, 0, 0);
		Invoke("Invert",0.1f+1f);
	}

    void Update()
    {
        Vector3 dir = ((transform.parent.position + new Vector3(posX, 0, 0)) - (transform.parent.position - new Vector3(posX, 0, 0))).normalized;
        // The distance is |2*posX|, so with posX = -2 the icon travels 4 units.
        distance = ((transform.parent.position + new Vector3(posX, 0, 0)) - (transform.parent.position - new Vector3(posX, 0, 0))).magnitude;
        pingpong = distance * Mathf.PingPong(Time.time * moveSpeed, 1);
        transform.position = transform.parent.position + new Vector3(-1f, 0, -0.1f) + dir * pingpong;

        transform.localScale = new Vector3(0.3f, 0.3f, 1);
    }

	void Invert()
	{
		hasInverted = !hasInverted;
		GetComponent<SpriteRenderer>().sortingOrder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder-1;
		
		if (hasInverted)
		{
			// On alternate calls the icon sits level with the parent's order instead of one step
			// behind it.
			GetComponent<SpriteRenderer>().sortingOrder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder;			
		}
		
		Invoke ("Invert", 0.1f + 1f);
	}

	public void ApplyPowerUP()
	{
        if (clipPower && !IStatic.isMute)
            AudioSource.PlayClipAtPoint(clipPower, transform.position, 1);

		// Always adds 5 seconds.
		timer.AddTime(addTime);
		Destroy(gameObject);
	}


}
