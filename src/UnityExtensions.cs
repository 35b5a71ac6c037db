using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class UnityExtensions
{
	/// <summary>
	/// Platform of currently executed code
	/// </summary>
	public static RuntimePlatform platform
	{
		get
		{
			return Application.platform;
		}
	}

	/// <summary>
	/// Returns true if app with given bundleId is installed
	/// </summary>
	public static bool IsAppInstalled(string bundleID)
	{
		var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		var pm = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;
		try
		{
			launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		}
		catch (Exception)
		{
			return false;
		}
		return (launchIntent != null);
	}
}
