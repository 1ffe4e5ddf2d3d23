/*
 * When a collider whose name contains "hur" leaves this trigger, its grandparent object is
 * destroyed.
 */
using UnityEngine;

public class Done_DestroyByBoundary : MonoBehaviour
{
	void OnTriggerExit (Collider other) 
	{
		if (other.name.Contains ("hur")) {
			Destroy (other.transform.parent.parent.gameObject);
		}
	}
}
