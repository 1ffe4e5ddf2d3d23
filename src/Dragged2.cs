/*
 * Lets a single touch drag an object tagged Draggable, keeping it at the depth it was grabbed at
 * and keeping the touch-to-object offset.
 */
using UnityEngine;

public class Dragged2 : MonoBehaviour
{
	private float dist;
	
	private bool dragging = false;
	
	private Vector3 offset;
	
	private Transform toDrag;

	void Update ()
	{
		// Any touch count other than one cancels the drag.
		if(Input.touchCount != 1)
		{
			dragging = false;
			return;
		}
			Vector3 v3;
			Touch touch = Input.touches[0];
			Vector3 pos = touch.position;

			if (touch.phase == TouchPhase.Began)
			{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(pos);
				if (Physics.Raycast(ray, out hit)&& hit.collider.tag == "Draggable")
			{
				    Debug.Log ("Here");
					toDrag = hit.transform;
					// Depth from the camera is stored so later screen points project back to the
					// same plane.
					dist = hit.transform.position.z - Camera.main.transform.position.z;
					v3 = new Vector3(pos.x, pos.y, dist);
					v3 = Camera.main.ScreenToWorldPoint(v3);
					// Offset between object and touch point keeps the object from snapping its
					// center to the finger.
					offset = toDrag.position - v3;
					dragging = true;
				}
			}

			if (dragging && touch.phase == TouchPhase.Moved)
			{
				// Re-projects the pointer at the stored depth and adds the grab offset back.
				v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
				v3 = Camera.main.ScreenToWorldPoint(v3);
				toDrag.position = v3 + offset;
			}
			if (dragging)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			  	dragging = false;
			}
	}
}
