using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	
	public bool gravity =false;
	Vector3 dir;
	public float speed=30;
	public Vector3 rotation=Vector3.forward;

	public Vector3 axis=Vector3.forward;

	// Use this for initialization
	void Start () {
		// Random angle per axis; Scale keeps only axes nonzero in rotation, so the default spins Z
		// only.
		dir=new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		
		dir.Scale(rotation);
		
        // Moves along the local axis, so the random orientation sets the direction.
        transform.localEulerAngles= dir;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(axis*speed*Time.deltaTime,Space.Self);
	}
}
