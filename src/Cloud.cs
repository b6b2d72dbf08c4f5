/*
 * Moves the object along local x at speed units per second on each physics step. When its world-x
 * offset from startPos passes maxDistance, in the direction of that value's sign, the object snaps
 * back to startPos. With maxDistance 0 it never wraps.
 */
using UnityEngine;

public class Cloud : MonoBehaviour 
{
	public float speed = -5f;
	public float distance;
	public Vector3 startPos;
	public bool customStartPos;
	public float maxDistance;
	
	void Start () 
	{
		if (!customStartPos) 
		{
			startPos = transform.position;
		}
	}
	
	void FixedUpdate () 
	{
		transform.Translate(new Vector3(speed*Time.deltaTime,0,0));
		
		distance = transform.position.x - startPos.x;
		
		if(maxDistance>0&&distance>maxDistance)
		{
			distance=0;
			transform.position = startPos;
		}
		
		// For example, with speed -5 and maxDistance -20, the offset drops below -20 after about
		// four seconds and the cloud resets.
		if(maxDistance<0&&distance<maxDistance)
		{
			distance=0;
			transform.position = startPos;
		}
	}
}
