/*
 * Initializes GameAnalytics in Start and sends design events through DesignEvent, printing each
 * event name first when SdkManager reports that logging is on.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class GameAnalyticsHelper : MonoBehaviour
{
    public static GameAnalyticsHelper instance;

    private GameObject GameAnalyticsPrefab;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Finds the scene object named GameAnalytics and keeps it alive across scene loads.
        GameAnalyticsPrefab = GameObject.Find("GameAnalytics");
        DontDestroyOnLoad(GameAnalyticsPrefab);
    }
    void Start()
    {
        Init();
    }

    private void Init()
    {
        GameAnalytics.Initialize();
    }
    /// <summary>
    /// 设计事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="eventValue">传值</param>
    public void DesignEvent(string eventName, float eventValue = 0)
    {
        if (SdkManager.instance.GetIsLog())
        {
            Debug.Log("[GameAnalytics] : " + eventName);
        }
        // Callers that pass only a name send a value of 0.
        GameAnalytics.NewDesignEvent(eventName, eventValue);
    }
}
