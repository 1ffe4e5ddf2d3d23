using UnityEngine;

public class RotateHurdle : MonoBehaviour {
	float RandRot;
	float RandSca;
	// Use this for initialization
	void Start () {
		RandRot = Random.Range (2f, 3f);
		// Uniform random scale between 2.4 and 3. The collider radius is set in local units, so it
		// scales with the object.
		RandSca = Random.Range (2.4f, 3f);
		transform.GetComponent<CapsuleCollider> ().radius = 0.25f;
		transform.localScale = new Vector3 (RandSca, RandSca, RandSca);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
