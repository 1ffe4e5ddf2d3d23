/*
 * Sizes and lines up a row of hurdle objects so totHur of them span the screen width at the
 * camera's view, placed side by side at z 25.
 */
using UnityEngine;

public class Hurdle1Script : MonoBehaviour
{


	public int totHur;
	public GameObject[] obj;

	// Use this for initialization
	public void Start ()
	{
		transform.localScale = new Vector3 (1f, 1f, 1f);
		fitObject ();
	}

	public void fitObject ()
	{
		// World x of the left and right screen edges gives the visible width.
		float firstPos = Camera.main.ScreenToWorldPoint (new Vector3 (0.0f, 0, 0)).x;
		float endPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x;

		// Each hurdle's size is one share of that width: a 10-unit view with totHur 4 gives 2.5.
		float localScale = (endPos - firstPos) / totHur;
		Vector3 first = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
		// First hurdle is centered half a width in from the left edge, e.g. at -5 plus 1.25, so
		// -3.75.
		Vector3 next = new Vector3 (first.x + localScale / 2.0f, 0, 25.0f);
		obj [0].transform.localScale = new Vector3 (localScale, localScale, localScale);
		obj [0].transform.position = new Vector3 (next.x, transform.position.y, next.z);
		for (int i = 1; i < obj.Length; i++) {
			obj [i].transform.position = obj [0].transform.position;
			obj [i].transform.localScale = new Vector3 (localScale, localScale, localScale);
			// Each next hurdle sits one width plus a 0.05 gap to the right of the previous one's
			// x.
			obj [i].transform.localPosition = new Vector3 (obj [i - 1].transform.position.x + localScale + 0.05f, obj [i].transform.localPosition.y, obj [i].transform.localPosition.z);
		}

	}
	
}
