using UnityEngine;

public class RotateOnZNew : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Subtracts 8 degrees about z every frame, so the speed follows frame rate: 480 degrees
		// per second at 60 fps.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 8);
	}
}
