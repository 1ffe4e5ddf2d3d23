/*
 * Fires the player's shots on a timer from Global.fireRate, with three spawn points under
 * multishot, and moves the player sideways by dragging the first touch, clamped to x between 0.5
 * and 10.5.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Done_Boundary 
{
	/// <summary>
	/// Limits of the play area on x and z.
	/// </summary>
	public float xMin, xMax, zMin, zMax;
}

public class Done_PlayerController : MonoBehaviour
{
	public float speed;
	public float tilt;
	public Done_Boundary boundary;

	public GameObject[] shot;
	public Transform shotSpawn;

	public Transform shotSpawn1;
	public Transform shotSpawn2;

	private float startX;
	private float finalX;
	private float deltaX;
	private float nextFire;
	public Text xUi;
	private bool isDown;
	private int shotIndex;
	public Sprite[] planeSprite;

	public void Start(){
		// Saved shot index chooses the bullet prefab and must lie within shot.
		shotIndex = PlayerPrefs.GetInt ("Fire", 0);
	}
		
	void  Update (){
		// Fire is automatic; nextFire sets the gap, so fireRate 0.19 gives about five volleys a
		// second.
		if ((Time.time > nextFire)) {
			nextFire = Time.time + Global.fireRate;

			if (!Global.multiShot) {
				Instantiate (shot [shotIndex], shotSpawn.position, shotSpawn.rotation);	
			} else {
				Instantiate (shot [shotIndex], shotSpawn.position, shotSpawn.rotation);
				Instantiate (shot [shotIndex], shotSpawn1.position, shotSpawn1.rotation);
				Instantiate (shot [shotIndex], shotSpawn2.position, shotSpawn2.rotation);
			}
			GetComponent<AudioSource>().Play();
		}

		if (Input.touchCount == 0)
			return;

		Touch touch = Input.touches[0]; //find the first touch.
		
		Vector3 touchPosition = touch.position;
		
		if (touch.phase == TouchPhase.Began)  
		{
			// Screen x is mapped onto a 10.7-unit span, so the drag works the same at any screen
			// width.
			startX =  10.7f / Screen.width * touchPosition.x;
		}
		
		if(touch.phase == TouchPhase.Moved)
		{
			// Moving right gives a negative deltaX: at width 1080 a move from 540 to 640 px gives
			// 5.35 minus 6.34, so -0.99, and the player moves 0.99 right.
			deltaX = startX - 10.7f / Screen.width * touchPosition.x;
			
			float fingerX = transform.position.x - deltaX;
			
			if(fingerX < 0.5f)
				fingerX = 0.5f;
			else if(fingerX > 10.5f)
				fingerX = 10.5f;
			
			transform.position = new Vector3 (fingerX, transform.position.y, transform.position.z);
			
			// The reference is reset each move, so every frame applies only the change since the
			// last one.
			startX = 10.7f / Screen.width * touchPosition.x;
		}
	}

	void FixedUpdate ()
	{	
	}
}
