/// <summary>
/// The run's state, shared by the scripts as static fields. Each starts at the value that
/// Done_GameController.Start gives a new run.
/// </summary>
public class Global
{
	public static bool gameOver;
	public static bool levelFailed;
	public static int lastScore;
	public static int dbScore;
	public static float spawnWait = 4.5f;
	public static bool showSpeedBar;
	public static bool showMSBar;
	public static float fireRate = 0.19f;
	public static float hurdleSpeed = -5f;
	public static bool multiShot;
	public static float speedTimer;
	public static float msTimer;
	public static bool showVideoAd;
}
