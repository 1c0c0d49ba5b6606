using UnityEngine;

public class SelfRotationInZ : MonoBehaviour
{
	public float rotationSpeed = 10;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Frame-rate independent: rotationSpeed degrees per second about local Z, so 10 takes 36 s
		// per full turn.
		transform.Rotate (0, 0, Time.deltaTime*rotationSpeed);
	}
}
