using UnityEngine;

public class RotateOnZ : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Adds 8 degrees about y every frame, so the speed follows frame rate: 480 degrees per
		// second at 60 fps.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 8, transform.eulerAngles.z);
	}
}
