/*
 * Lays out each layer's children as a row of equal cubes spanning the screen width, stacking later
 * layers nearer the camera along z by the height of the row before.
 */
using UnityEngine;

public class HurdleMove2 : MonoBehaviour
{


	public int totHur;
	public GameObject[] layers;

	// Use this for initialization
	public void Start ()
	{
		transform.localScale = new Vector3 (1f, 1f, 1f);
		fitObjectType0 ();
	}

	public void fitObjectType0 ()
	{
		float firstPos = Camera.main.ScreenToWorldPoint (new Vector3 (0.0f, 0, 0)).x;
		float endPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x;

		// Cube size is one share of the visible width; 10 units with totHur 5 gives 2.
		float localScale = (endPos - firstPos) / totHur;
		// Running z offset; each layer starts this far before z 25.
		float prevScale = 0.0f;

		for (int i = 0; i < layers.Length; i++) {
			Vector3 first = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
			// Every layer's first child is centered half a size in from the left screen edge,
			// shifted back by the layers already placed.
			Vector3 next = new Vector3 (first.x + localScale / 2.0f, 0, 25.0f - prevScale);
			layers [i].transform.GetChild (0).localScale = new Vector3 (localScale, localScale, localScale);
			layers [i].transform.GetChild (0).transform.position = new Vector3 (next.x, transform.position.y, next.z);

			// Later children copy the first child's position and scale, then step right by one
			// size plus a 0.05 gap from the previous child.
			for (int j = 1; j < layers [i].transform.childCount; j++) {
				layers [i].transform.GetChild (j).transform.position = layers [i].transform.GetChild (0).transform.position;
				layers [i].transform.GetChild (j).transform.localScale = new Vector3 (localScale, localScale, localScale);
				layers [i].transform.GetChild (j).transform.localPosition = new Vector3 (layers [i].transform.GetChild (j - 1).transform.position.x + localScale + 0.05f, layers [i].transform.GetChild (j - 1).transform.localPosition.y, layers [i].transform.GetChild (j).transform.localPosition.z);
			}
			// Next layer moves by this layer's cube height plus 0.05: with size 2, layers sit at z
			// 25, 22.95, 20.9.
			prevScale += layers [i].transform.GetChild (0).localScale.y + 0.05f;
		}
	}
	
}
