using UnityEngine;

public class Vibration : MonoBehaviour
{
	/// <summary>
	/// Resolved once, when the class is first used, and shared by every call.
	/// </summary>
	public static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	public static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	public static AndroidJavaObject vibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");

	/// <summary>
	/// Is the current platform android.
	/// </summary>
	/// <returns></returns>
	private static bool IsAndroid()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
		
	/// <summary>
	/// Makes the device vibrate.
	/// </summary>
	public static void Vibrate()
	{
		if (IsAndroid())
		{
			vibrator.Call("vibrate");
		}
		else
		{
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// Makes the device vibrate for the specified milliseconds.
	/// Does not work on iOS.
	/// </summary>
	/// <param name="milliseconds">Milliseconds.</param>
	public static void Vibrate(long milliseconds)
	{
		// The only overload that honours the player's vibration setting; it does nothing off
		// Android.
		if (IsAndroid() && SaveData._instance.player.IsVibration)
		{
			vibrator.Call("vibrate", milliseconds);
		}
	}
	/// <summary>
	/// Makes the device vibrate for a certain amount of time.
	/// Vibrates as a continuous buzz that repeats the vibration pattern from 
	/// the beginning until the method Cancel is called.
	/// Does not work on iOS.
	/// </summary>
	/// <param name="pattern">Pattern.</param>
	/// <param name="repeat">Repeat.</param>
	public static void Vibrate(long[] pattern, int repeat)
	{
		// repeat is the index in pattern to loop from, -1 plays once; off Android the pattern is
		// ignored.
		if (IsAndroid())
		{
			vibrator.Call("vibrate", pattern, repeat);
		}
		else
		{
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// Checks if the device has a vibrator.
	/// </summary>
	/// <returns><c>true</c>, if the device has a vibrator, <c>false</c> otherwise.</returns>
	public static bool HasVibrator()
	{
		// No platform check, so this always goes through the Android vibrator.
		return vibrator.Call<bool>("hasVibrator");
	}

	/// <summary>
	/// Cancels the vibration. Used in combination with Vibrate(long[] pattern, int repeat).
	/// Does not work on iOS.
	/// </summary>
	public static void Cancel()
	{
		// Stops a repeating pattern started by Vibrate(long[], int).
		if (IsAndroid())
		{
			vibrator.Call("cancel");
		}
	}
}
