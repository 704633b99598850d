/*
 * Keeps one lasting object that adds the analytics helper components and collects named event
 * parameters. AddMessage stores one key and value per call under an event name. SendMessages
 * forwards the collected set through FacebookHelper.instance.LogLevelStatisticsEvent and logs it
 * first when isLog is set. Stored values are never cleared, so a later send of the same event
 * repeats them unless they are overwritten.
 */
using System.Collections.Generic;
using UnityEngine;

public class SdkManager : MonoBehaviour
{
    public static SdkManager instance = null;
    Dictionary<string, Dictionary<string, object>> statisticsDic;
    /// <summary>
    /// Only gates Debug.Log output; events are sent either way.
    /// </summary>
    bool isLog = false;
    /// <summary>
    /// A later duplicate destroys itself, so only the first adds the helpers.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Init();
        // The dictionary is made in Start, so AddMessage before Start throws.
        StatisticsDicInit();
    }
    
    void StatisticsDicInit()
    {
        if(statisticsDic == null)
        {
            statisticsDic = new Dictionary<string, Dictionary<string, object>>();
        }
    }
    void Init()
    {
        gameObject.AddComponent<GameAnalyticsEvent>();
        gameObject.AddComponent<FacebookEvent>();
        gameObject.AddComponent<FacebookHelper>();
        gameObject.AddComponent<GameAnalyticsHelper>();
        gameObject.AddComponent<GooglePlayHelper>();
    }

    /// <summary>
    /// data is read as a pair, with data[0] as the key string and data[1] as the value; later items
    /// are ignored. AddMessage("level", "score", 120) stores score = 120 under level, and a
    /// repeated key overwrites. A call with no data passes an empty array, and data[0] then throws.
    /// </summary>
    public void AddMessage(string _eventName,params object[] data)
    {
        if (!statisticsDic.ContainsKey(_eventName))
        {
            statisticsDic.Add(_eventName, new Dictionary<string, object>());
        }
        if(data != null)
        {
            string key = data[0] as string;
            
            if (!statisticsDic[_eventName].ContainsKey(key))
            {
                statisticsDic[_eventName].Add(key,data[1]);
            }
            else
            {
                statisticsDic[_eventName][key] = data[1];
            }
        }
    }

    public void SendMessages(string eventName,float levelTime)
    {
        if (isLog)
        {
            string log = "[FaceBookEvent]:  " + eventName + " " ;

            // Throws KeyNotFoundException if no AddMessage was made for eventName.
            foreach (KeyValuePair<string, object> keyValues in statisticsDic[eventName])
            {
                    log = log +" "+ keyValues.Key + ":" + keyValues.Value + " ";
            }
            Debug.Log(log);
        }
        // An event with no stored values is sent with null parameters.
        if (statisticsDic.ContainsKey(eventName))
        {
            FacebookHelper.instance.LogLevelStatisticsEvent(eventName, levelTime, statisticsDic[eventName]);
        }
        else
        {
            FacebookHelper.instance.LogLevelStatisticsEvent(eventName, levelTime, null);
        }
    }

    /// <summary>
    /// Sends with time 0 and no parameters, even if values were stored.
    /// </summary>
    public void SendMessages(string eventName)
    {
        if (isLog)
        {
            string log = "[FaceBookEvent]:  " + eventName ;
            Debug.Log (log);
        }
        FacebookHelper.instance.LogLevelStatisticsEvent(eventName, 0, null);
    }
    public bool GetIsLog()
    {
        return isLog;
    }
}
