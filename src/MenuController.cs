/*
 * Handles the main menu buttons. Play loads the scene at build index 1. Rate opens the app's store
 * page by its identifier. Exit quits. Share sends a text share intent on Android.
 */
using UnityEngine;
using System.Collections;
public class MenuController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Uses the device's own sleep timeout instead of keeping the screen awake.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	//method called on clicking "Play" Button
	public void playBtnScript() {
		Application.LoadLevel(1);
	}
	//method called on clicking "Rate" Button
	public void rateBtnScript() {
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
	}
	//method called on clicking "More Apps" Button
	public void moreBtnScript() {
	}
	public void ExitBtn(){
		Application.Quit ();		
	}
	/// <summary>
	/// Waits for the end of the frame, then builds an ACTION_SEND intent with a plain-text subject
	/// and body and starts it from Unity's current Android activity. On other platforms it does
	/// nothing.
	/// </summary>
	IEnumerator sharedata(){
		yield return new WaitForEndOfFrame ();
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			// Each putExtra/setAction call returns the intent, so the return value is typed as
			// AndroidJavaObject.
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),"space shoot homeland defenders");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Please download this amazing game\nhttp://play.google.com/store/apps/details?id="+Application.identifier);
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
		
	}
	public void ShareBtn(){
		StartCoroutine (sharedata ());
	}
	
}
