/*
 * Moves the object along its local z by hurdleSpeed units per second, scaled by frame time.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;

	void Update ()
	{
		transform.Translate(0,0,Global.hurdleSpeed * Time.deltaTime);
	}
}
