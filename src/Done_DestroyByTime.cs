/*
 * Destroys its object lifetime seconds after it starts.
 */
using UnityEngine;

public class Done_DestroyByTime : MonoBehaviour
{
	public float lifetime;

	void Start ()
	{
		Destroy (gameObject, lifetime);
	}
}
