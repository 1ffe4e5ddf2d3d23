/*
 * Arranges the objects in obj into a zigzag column that runs back along z. obj[0] sits one
 * half-cell in from the left edge. Each later object sits one row further back and jumps across
 * the screen, alternating right and left. The cell width is the world screen width divided by
 * totHur.
 */
using UnityEngine;

public class HurdleMove1Script : MonoBehaviour {
	public int totHur;
	public GameObject[] obj;
	/// <summary>
	/// Running depth offset; it is never reset, so calling fitObject again continues from the last
	/// depth.
	/// </summary>
	float topY;
	Vector3 v3ViewPort;
	Vector3 v3View;
	/// <summary>
	/// Direction of the next horizontal jump; it flips after each object and keeps its value
	/// between calls.
	/// </summary>
	int side = 1;
	// Use this for initialization
	public void Start () {
		transform.localScale = new Vector3 (1, 1, 1);
		v3ViewPort = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height, 0f));
		fitObject();
	}
	
	public void fitObject(){
		float vpxL = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0, 0f)).x;
		float vpxR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f)).x;
		float objWidth = (vpxR - vpxL) / totHur;
		v3View = new Vector3(v3ViewPort.x + objWidth / 2, 0f, 25f);
		obj [0].transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
		obj [0].transform.position = new Vector3 (v3View.x, transform.position.y, v3View.z);

		for (int i = 1; i < obj.Length; i++) {
			topY += (obj [0].transform.localScale.y + 0.05f);
			v3View = new Vector3(v3ViewPort.x + objWidth / 2, 0f, 25f - topY);
			Vector3 newSpawnPos = new Vector3(v3View.x, transform.position.y, v3View.z);
			obj [i].transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
			// Example: with a cell of 2 and totHur 5, object 1 is 8.05 right of object 0, and
			// object 2 is 7.95 left of object 1.
			obj [i].transform.position = new Vector3 (obj [i - 1].transform.position.x + (objWidth * (totHur - 1) * side) + 0.05f, newSpawnPos.y, newSpawnPos.z);
			side *= (-1);
		}
	}
}
