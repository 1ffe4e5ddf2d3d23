/*
 * Sizes and positions the children of each object in layers so that each layer forms a row
 * spanning the screen width, with rows stacked back along z. Every layout method computes a cell
 * width as the world-space screen width divided by totHur. Child 0 of a layer goes at the left
 * edge, and each later child is placed one cell plus a 0.05 gap to the right of the one before.
 * fitObjectType1 and fitObjectType2 also deactivate alternate children in a checkerboard pattern.
 * Start resets this object's scale and then uses the plain layout.
 */
using UnityEngine;

public class Hurdle6Script : MonoBehaviour {
	/// <summary>
	/// Number of cells that fit across the screen; the cell width divides by it, so it must be
	/// nonzero.
	/// </summary>
	public int totHur;
	/// <summary>
	/// Each entry is one row, and its children are the cells; every row needs at least one child.
	/// </summary>
	public GameObject[] layers;
	// Use this for initialization
	public void Start () {
		// Scale is reset before layout because cells are sized and placed in world units.
		transform.localScale = new Vector3 (1, 1, 1);
		fitObjectType4();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Lays out the rows without hiding anything. Example: with a world screen width of 10 and
	/// totHur 5, cells are 2 wide, row 0 sits at z 25 and row 1 sits at z 22.95.
	/// </summary>
	public void fitObjectType0(){
		float vpxL = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0, 0f)).x;
		float vpxR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f)).x;
		// Both screen edges are projected at screen y 0, so only the horizontal extent matters.
		float objWidth = (vpxR - vpxL) / totHur;
		float bottomY = 0f;
		for (int i = 0; i < layers.Length; i++) {
			Vector3 v3ViewPort = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height, 0f));
			// Rows go back from z 25 by the depth used so far; half a cell is added so that the
			// first cell's centre lands inside the left edge.
			Vector3 v3View = new Vector3 (v3ViewPort.x + objWidth / 2, 0f, 25f - bottomY);
			layers [i].transform.GetChild (0).localScale = new Vector3 (objWidth, objWidth, objWidth);
			// The row keeps this object's world y, so only x and z vary within the grid.
			layers [i].transform.GetChild (0).transform.position = new Vector3 (v3View.x, transform.position.y, v3View.z);
			for (int j = 1; j < layers [i].transform.childCount; j++) {
				layers [i].transform.GetChild (j).transform.position = layers [i].transform.GetChild (0).transform.position;
				layers [i].transform.GetChild (j).transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
				// The previous sibling's world x is used as a local x, so cells are spaced exactly
				// cell + 0.05 apart only when the row's transform has no offset or scale.
				layers [i].transform.GetChild (j).transform.localPosition = new Vector3 (layers [i].transform.GetChild (j - 1).transform.position.x + objWidth + 0.05f, 
					layers [i].transform.GetChild (j - 1).transform.localPosition.y, layers [i].transform.GetChild (j).transform.localPosition.z);
			}
			// Child 0 was just scaled to the cell width, so each row moves the next one back by
			// one cell plus 0.05.
			bottomY += layers [i].transform.GetChild (0).localScale.y + 0.05f;
		}
	}

	public void fitObjectType1(){
		float vpxL = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0, 0f)).x;
		float vpxR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f)).x;
		float objWidth = (vpxR - vpxL) / totHur;
		float bottomY = 0f;
		for (int i = 0; i < layers.Length; i++) {
			Vector3 v3ViewPort = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height, 0f));
			Vector3 v3View = new Vector3 (v3ViewPort.x + objWidth / 2, 0f, 25f - bottomY);
			layers [i].transform.GetChild (0).localScale = new Vector3 (objWidth, objWidth, objWidth);
			layers [i].transform.GetChild (0).transform.position = new Vector3 (v3View.x, transform.position.y, v3View.z);
			for (int j = 1; j < layers [i].transform.childCount; j++) {
				layers [i].transform.GetChild (j).transform.position = layers [i].transform.GetChild (0).transform.position;
				layers [i].transform.GetChild (j).transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
				layers [i].transform.GetChild (j).transform.localPosition = new Vector3 (layers [i].transform.GetChild (j - 1).transform.position.x + objWidth + 0.05f, 
					layers [i].transform.GetChild (j - 1).transform.localPosition.y, layers [i].transform.GetChild (j).transform.localPosition.z);
			}
			bottomY += layers [i].transform.GetChild (0).localScale.y + 0.05f;
			// Runs after the row is laid out, so hidden cells still take their place in the
			// spacing.
			for (int j = 0; j < layers [i].transform.childCount; j++) {
				// A cell is hidden when its row index and cell index have the same parity, which
				// gives a checkerboard that starts with row 0, cell 0 hidden.
				if (i % 2 == 0) {
					if (j % 2 == 0) {
						// Getting the MeshRenderer requires every cell to have one; its gameObject
						// is the cell itself, so the whole cell is deactivated.
						layers [i].transform.GetChild (j).transform.GetComponent<MeshRenderer> ().gameObject.SetActive(false);
					}
				} else {
					if (j % 2 == 1) {
						layers [i].transform.GetChild (j).transform.GetComponent<MeshRenderer> ().gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public void fitObjectType2(){
		float vpxL = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0, 0f)).x;
		float vpxR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f)).x;
		float objWidth = (vpxR - vpxL) / totHur;
		float bottomY = 0f;
		for (int i = 0; i < layers.Length; i++) {
			Vector3 v3ViewPort = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height, 0f));
			Vector3 v3View = new Vector3 (v3ViewPort.x + objWidth / 2, 0f, 25f - bottomY);
			layers [i].transform.GetChild (0).localScale = new Vector3 (objWidth, objWidth, objWidth);
			layers [i].transform.GetChild (0).transform.position = new Vector3 (v3View.x, transform.position.y, v3View.z);
			for (int j = 1; j < layers [i].transform.childCount; j++) {
				layers [i].transform.GetChild (j).transform.position = layers [i].transform.GetChild (0).transform.position;
				layers [i].transform.GetChild (j).transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
				layers [i].transform.GetChild (j).transform.localPosition = new Vector3 (layers [i].transform.GetChild (j - 1).transform.position.x + objWidth + 0.05f, 
					layers [i].transform.GetChild (j - 1).transform.localPosition.y, layers [i].transform.GetChild (j).transform.localPosition.z);
			}
			bottomY += layers [i].transform.GetChild (0).localScale.y + 0.05f;
			for (int j = 0; j < layers [i].transform.childCount; j++) {
				// This is the opposite checkerboard to fitObjectType1: a cell is hidden when the
				// parities differ, so row 0, cell 0 stays visible.
				if (i % 2 == 0) {
					if (j % 2 == 1) {
						layers [i].transform.GetChild (j).transform.GetComponent<MeshRenderer> ().gameObject.SetActive(false);
					}
				} else {
					if (j % 2 == 0) {
						layers [i].transform.GetChild (j).transform.GetComponent<MeshRenderer> ().gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Has the same steps as fitObjectType0; Start uses this one.
	/// </summary>
	public void fitObjectType4(){
		float vpxL = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0, 0f)).x;
		float vpxR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f)).x;
		float objWidth = (vpxR - vpxL) / totHur;
		float bottomY = 0f;
		for (int i = 0; i < layers.Length; i++) {
			Vector3 v3ViewPort = Camera.main.ScreenToWorldPoint (new Vector3 (0f, Screen.height, 0f));
			Vector3 v3View = new Vector3 (v3ViewPort.x + objWidth / 2, 0f, 25f - bottomY);
			layers [i].transform.GetChild (0).localScale = new Vector3 (objWidth, objWidth, objWidth);
			layers [i].transform.GetChild (0).transform.position = new Vector3 (v3View.x, transform.position.y, v3View.z);
			for (int j = 1; j < layers [i].transform.childCount; j++) {
				layers [i].transform.GetChild (j).transform.position = layers [i].transform.GetChild (0).transform.position;
				layers [i].transform.GetChild (j).transform.localScale = new Vector3 (objWidth, objWidth, objWidth);
				layers [i].transform.GetChild (j).transform.localPosition = new Vector3 (layers [i].transform.GetChild (j - 1).transform.position.x + objWidth + 0.05f, 
					layers [i].transform.GetChild (j - 1).transform.localPosition.y, layers [i].transform.GetChild (j).transform.localPosition.z);
			}
			bottomY += layers [i].transform.GetChild (0).localScale.y + 0.05f;
		}
	}
}
