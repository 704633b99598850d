/*
 * Static helpers: a colour builder taking 0–255 channel values, two Android intents launched
 * through the Java bridge (store page and feedback email), an install-age check and a
 * network-reachability check. The two intent helpers use AndroidJavaClass and AndroidJavaObject,
 * so they need an Android player. IsOldInstall reads RemoteConfig and SaveData, so both must be
 * loaded before it is called.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using Facebook.Unity;

public static class Universal
{
	/// <summary>
	/// Changes the color.
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="ColorRGBA">Color RGBA.</param>
	public static Color ChangeColor(params float[] ColorRGBA)
	{
		// Each channel is divided by 255 as a float; fewer than four values throws an index error.
		// Example: (255, 128, 0, 255) gives (1, about 0.502, 0, 1).
		return new Color(ColorRGBA[0]/255, ColorRGBA[1]/255, ColorRGBA[2]/255, ColorRGBA[3]/255);
	}

	/// <summary>
	/// Opens the app market.
	/// </summary>
	/// <param name="appid">Appid.</param>
	public static void OpenAppMarket(string appid)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    
		AndroidJavaClass intentClassAndroid = new AndroidJavaClass("android.content.Intent");    
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");  
		AndroidJavaObject uriString = new AndroidJavaObject("java.lang.String","market://details?id=" + appid);  
		AndroidJavaObject intentObjectAndroid = new AndroidJavaObject("android.content.Intent", new object[2]{ intentClassAndroid.GetStatic<AndroidJavaObject>("ACTION_VIEW"), uriClass.CallStatic<AndroidJavaObject>("parse",uriString)});  
		// setPackage limits which app can handle the intent to the com.android.vending package.
		intentObjectAndroid.Call<AndroidJavaObject>("setPackage","com.android.vending");  
		// The activity is taken from UnityPlayer.currentActivity, and startActivity is called on
		// it.
		AndroidJavaObject currentActivityObjectAndroid = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivityObjectAndroid.Call("startActivity",intentObjectAndroid); 
	}

	/// <summary>
	/// Sends the mail.
	/// </summary>
	public static void SendMail()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");  
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[0]);  

		// ACTION_SENDTO combined with a mailto: URI restricts handlers to email apps.
		intentObject.Call<AndroidJavaObject>("setAction", intentObject.GetStatic<string>("ACTION_SENDTO"));  

		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "mailto:feedback@studio.example");  

		intentObject.Call<AndroidJavaObject>("setData", uri);  

		// The subject joins the OS description, the app version and the current local time, so
		// each mail carries that device context.
		intentObject.Call<AndroidJavaObject>("putExtra", new object[] { intentObject.GetStatic<string>("EXTRA_SUBJECT"), "Andriod Game Feedback    " + SystemInfo.operatingSystem+"   "+Application.version+"    "+System.DateTime.Now});  

		AndroidJavaObject currentActivityObjectAndroid = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivityObjectAndroid.Call("startActivity", intentObject);  

	}

	/// <summary>
	/// Is the old install.
	/// </summary>
	/// <returns><c>true</c> if this instance is old install; otherwise, <c>false</c>.</returns>
	public static bool IsOldInstall()
	{
		// The remote "ads_for_new" value is read as a number of seconds; int.Parse throws if it is
		// not an integer string.
		int timeForNew = int.Parse(RemoteConfig.Instance().getDic()["ads_for_new"].ToString());
		DateTime now = DateTime.Now;
		// The result is old once now is at or past install time plus that delay (equality counts).
		// Example: 86400 makes a player old exactly one day after install.
		if(now.CompareTo(SaveData._instance.player.InstallTime.AddSeconds(timeForNew)) >= 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Determines whether this instance is network.
	/// </summary>
	/// <returns><c>true</c> if this instance is network; otherwise, <c>false</c>.</returns>
	public static bool IsNetwork()
	{
		// Any state other than NotReachable, whether carrier data or local network, counts as
		// online; this shows only that a network is available, not that a server can be reached.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
