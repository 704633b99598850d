/*
 * Answers platform questions by comparing Application.platform with one runtime value per check;
 * IsMobile is true only for the Android or iOS player.
 */
using UnityEngine;


public static class PlatformConfig {
    public static bool IsMobile() {
        if (IsAndroid() || IsIOS()) {
            return true;
        }

        return false;
    }


    public static bool IsAndroid() {
        if (Application.platform == RuntimePlatform.Android) {
            return true;
        }

        return false;
    }

    public static bool IsIOS() {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// In the Unity Editor, Application.platform reports an editor value, so every check except
    /// IsWindowsEditor is false there, even when the build target is mobile.
    /// </summary>
    public static bool IsWindowsEditor() {
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            return true;
        }

        return false;
    }
}
