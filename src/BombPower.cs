/*
 * Moves a power-up icon back and forth along X relative to its parent object and periodically
 * toggles its draw order against the parent. When applied, it hands control to the scene's
 * Critter. Start caches the Critter and schedules the first Invert, which then keeps rescheduling
 * itself every 1.1 seconds.
 */
using UnityEngine;

public class BombPower : MonoBehaviour 
{
	Critter crit;
	public GameObject particleExplode;
	public AudioClip clipExplode;
    public bool hasInverted;
    public float posX = -2f;
    public float moveSpeed = 2;
    public float distance;
    public float pingpong;

    void Start () 
	{
		crit = (Critter) FindObjectOfType(typeof(Critter));
        transform.position = new Vector3(-1.4f, 0, 0);
		Invoke ("Invert", 0.1f + 1f);
	}

    void Update()
    {
        // The two points differ by (2*posX, 0, 0), so with posX = -2 the direction is (-1, 0, 0)
        // and the distance is 4.
        Vector3 dir = ((transform.parent.position + new Vector3(posX, 0, 0)) - (transform.parent.position - new Vector3(posX, 0, 0))).normalized;
        distance = ((transform.parent.position + new Vector3(posX, 0, 0)) - (transform.parent.position - new Vector3(posX, 0, 0))).magnitude;
        // PingPong runs from 0 to 1 and back, so the offset sweeps between 0 and the full distance
        // at a rate set by moveSpeed.
        pingpong = distance * Mathf.PingPong(Time.time * moveSpeed, 1);
        // Position is rebuilt from the parent every frame, so the position set in Start is
        // overridden on the first Update.
        transform.position = transform.parent.position + new Vector3(-1f, 0, -0.1f) + dir * pingpong;

        transform.localScale = new Vector3(0.3f, 0.3f, 1);
    }

	void Invert()
	{
        hasInverted = !hasInverted;
        // The icon is first put one step behind the parent and raised to the parent's own order
        // only on alternate calls, so it flips between the two states.
        GetComponent<SpriteRenderer>().sortingOrder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder - 1;

        if (hasInverted)
        {
            GetComponent<SpriteRenderer>().sortingOrder = transform.parent.GetComponent<SpriteRenderer>().sortingOrder;
        }

		Invoke ("Invert", 0.1f + 1f);
	}

	public void ApplyPowerUP()
	{
		// The effect is delegated entirely to the Critter found in Start.
		crit.CorutineStarter();
	}

}
