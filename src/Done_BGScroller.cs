/*
 * Slides the background along z from its start position, wrapping every tileSizeZ units as
 * Time.time times hurdleSpeed grows.
 */
using UnityEngine;

public class Done_BGScroller : MonoBehaviour
{
	public float tileSizeZ;

	private Vector3 startPosition;

	void Start ()
	{
		startPosition = transform.position;
	}

	void Update ()
	{
		// Mathf.Repeat keeps the offset within 0 to tileSizeZ even though hurdleSpeed is negative,
		// so the tile steps back to its start once a full length has scrolled.
		float newPosition = Mathf.Repeat(Time.time * Global.hurdleSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.forward * newPosition;
	}
}
