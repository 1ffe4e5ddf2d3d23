/*
 * Exercises the menu scene through the Play helpers: its music, the rate, share, exit and play
 * buttons, dragging the ship by touch, the title gradient, and the garage's cash store with unpaid
 * and approved purchases. Results come from the log that Play.Run returns and from engine state
 * such as Application, SceneManager, Input and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuPlaysItsMusicAndItsButtonsRateShareExitAndPlay ()
	{
		Play.Menu ();
		Assert.Contains ("Music (0.00, 0.00, 0.00) playing menu theme", Play.Run ("show Music"));
		string log = Play.Run ("click rateBtnScript", "click ShareBtn");
		// Rate opens the store page and Share sends a plain-text intent carrying the message and
		// the store link.
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.hurdleshooter\n", log);
		Assert.Contains ("startActivity android.intent.action.SEND text/plain", log);
		Assert.Contains ("android.intent.extra.TEXT: Please download this amazing game\nhttp://play.google.com/store/apps/details?id=com.example.hurdleshooter", log);
		Play.Run ("click ExitBtn");
		Assert.True (Application.quitRequested);
		Play.Run ("click playBtnScript");
		// Exit asks the application to quit and Play loads build index 1.
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void OneFingerDragsTheShipKeepingTheGrabOffsetAndTwoLetGo ()
	{
		Play.Menu ();
		Transform ship = GameObject.Find ("Ship").transform;
		Play.Run ("touch 560 960", "move 776 960");
		// A 216-pixel drag leaves the ship at x 1.125.
		Assert.Equal (1.125, ship.position.x, 0.001);
		// While a second finger is down, moves are ignored; after it lifts, the first finger's
		// moves still leave the ship alone, and a fresh touch at (100, 100) moves nothing.
		Input.SetTouch (1, TouchPhase.Began, new Vector2 (100, 100));
		Play.Run ("move 884 960");
		Input.SetTouch (1, TouchPhase.Ended, new Vector2 (100, 100));
		Play.Run ("move 992 960");
		Assert.Equal (1.125, ship.position.x, 0.001);
		Play.Run ("release", "touch 100 100", "move 300 300");
		Assert.Equal (1.125, ship.position.x, 0.001);
	}

	[Fact]
	public void TitleShadesFromBottomColourToTopColour ()
	{
		Play.Menu ();
		GradienText gradient = Play.Get<GradienText> ("Title");
		// Only the bottom colour changes; the top stays blue, (0, 0, 255, 255) after the Color to
		// Color32 conversion.
		gradient.bottomColor = new Color32 (200, 0, 0, 255);
		Assert.Contains ("bottom RGBA(200, 0, 0, 255) top RGBA(0, 0, 255, 255)", Play.Run ("show Title"));
	}

	[Fact]
	public void BuyCashOpensTheStoreOfTheNoCashDialogThatShowsAndShowAdHidesItsPanel ()
	{
		Play.Menu ();
		GardgeController garage = Play.Get<GardgeController> ("Garage");
		Play.Run ("click buyCash");
		// The first click opens the p store; with the parent of pNoCashDialog switched off, the
		// second opens the f store instead.
		Assert.True (garage.pStoreDailog.activeSelf && !garage.pNoCashDialog.activeSelf && !garage.fStoreDailog.activeSelf);
		garage.pNoCashDialog.transform.parent.gameObject.SetActive (false);
		Play.Run ("click buyCash");
		Assert.True (garage.fStoreDailog.activeSelf && !garage.fNoCashDialog.activeSelf);
		// Show Ad requests an ad, and the Show Ad Panel is no longer found active.
		Assert.Contains ("ad requested", Play.Run ("click ShowAdbtn"));
		Assert.Null (GameObject.Find ("Show Ad Panel"));
	}

	[Fact]
	public void UnpaidStoreLeavesCashAsItWasAndClosesTheStores ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Cash", 7);
		GardgeController garage = Play.Get<GardgeController> ("Garage");
		string log = Play.Run ("click buyCash", "click buy5000Cash");
		Assert.Contains ("OnPurchaseFailed", log);
		// Without approved purchases the buy fails, cash stays 7 and both store dialogs close.
		Assert.Equal (7, PlayerPrefs.GetInt ("Cash"));
		Assert.False (garage.pStoreDailog.activeSelf || garage.fStoreDailog.activeSelf);
	}

	[Fact]
	public void PaidPackTwoAddsFiftyThousandCash ()
	{
		Play.Menu ();
		PlayerPrefs.SetInt ("Cash", 7);
		UnityPurchasing.approvePurchases = true;
		Play.Run ("click buy10000Cash");
		// With purchases approved, buy10000Cash adds 50000: 7 + 50000 = 50007, shown in the Cash
		// text too.
		Assert.Equal (50007, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal ("50007", Play.Get<UnityEngine.UI.Text> ("Cash").text);
	}
}
