using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Initialises the Facebook SDK and logs app activation events.
/// </summary>
public class FacebookHelper : MonoBehaviour
{
    public static FacebookHelper instance;

    public void Awake()
    {
        // Always overwritten, so the most recently awakened helper is the one used.
        instance = this;
        if (!FB.IsInitialized)
        {
            // 初始化FB SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // 已经初始化过
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.LogError("Init Error");
        }
    }

    /// <summary>
    /// Pauses the game while Facebook UI covers it and resumes with timeScale 1, which overrides
    /// any other pause in effect.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (isGameShown)
        {
            //恢复到调用Facebook登录之前的时候
            Time.timeScale = 1;
        }
        else
        {
            //暂停游戏，等待Facebook登录
            Time.timeScale = 0;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // Runs when the app gains focus, so an activation is logged each time the player returns
        // to the app.
        if (focus)
        {
            if (FB.IsInitialized)
            {
                // 检查是否应该发送归因事件
                FB.ActivateApp();
            }
            else
            {
                // 初始化facebook SDK
                FB.Init(() => { FB.ActivateApp(); });
            }
        }
    }
    /// <summary>
    /// 统计线上数据
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="levelTime">时间段</param>
    /// <param name="parameters">参数</param>
    public void LogLevelStatisticsEvent(string eventName, float levelTime, Dictionary<string, object> parameters)
    {
        FB.LogAppEvent(eventName, levelTime, parameters);
    }
}
