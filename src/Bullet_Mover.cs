using UnityEngine;

public class Bullet_Mover : MonoBehaviour {
	public float speed;
	
	// Update is called once per frame
	void Update () {
		// Velocity is reassigned every frame, so the bullet keeps a constant speed along its
		// facing.
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
