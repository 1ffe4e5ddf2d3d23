// Stand-in for the game's ad service, which is not rebuilt here: it only tells that an ad was requested.
using UnityEngine;

public class AdManager
{
	public static void showAdMob ()
	{
		Debug.Log ("AdManager: ad requested");
	}
}
