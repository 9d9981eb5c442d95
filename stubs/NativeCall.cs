// Stand-ins for the ad service and the achievement service: no network, they keep what was asked.
using System.Collections.Generic;

public class NativeCall_AdMobAction
{
	public static NativeCall_AdMobAction I = new NativeCall_AdMobAction ();
	public int loaded;
	public int shown;

	public void LoadInterstitial ()
	{
		loaded++;
	}

	public void ShowInterstitial ()
	{
		shown++;
	}
}

public class NativeCall_GameCenter
{
	public static NativeCall_GameCenter I = new NativeCall_GameCenter ();
	public List<string> unlocked = new List<string> ();

	public void AchievementUnLock (string key)
	{
		unlocked.Add (key);
	}
}
