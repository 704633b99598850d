/*
 * Loads default settings from RemoteConfig.Instance(), registers them with Firebase Remote Config
 * and starts a fetch. When the fetch finishes, FetchComplete prints its outcome. On success it
 * activates the fetched values and copies each key's string value into the defaults dictionary.
 */
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class FirebaseRemoteConfig : MonoBehaviour
{
    Dictionary<string, object> defaults;


    void Start()
    {
        defaults = RemoteConfig.Instance().getDic();
        foreach (KeyValuePair<string, object> item in defaults)
        {
            print("default item: key:" + item.Key + ", value: " + item.Value);
        }

        Firebase.RemoteConfig.FirebaseRemoteConfig.SetDefaults(defaults);
        print("Firebase RemoteConfig configured and ready!");

        FetchDataAsync();
    }
    /// <summary>
    /// 同步获取数据
    /// </summary>
    public Task FetchDataAsync()
    {
        print("Fetching data...");
        // A zero cache expiration requests fresh values instead of reusing ones cached by an
        // earlier fetch.
        Task fetchTask = Firebase.RemoteConfig.FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
        return fetchTask.ContinueWith(FetchComplete);
    }
    /// <summary>
    /// 数据获取后
    /// </summary>
    private void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled)
        {
            print("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            print("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            print("Fetch completed successfully!");
        }

        var info = Firebase.RemoteConfig.FirebaseRemoteConfig.Info;
        // The branches follow the last fetch status reported by Info rather than the task's own
        // state. A pending status does nothing.
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                if (Firebase.RemoteConfig.FirebaseRemoteConfig.ActivateFetched())
                {
                    foreach (string key in Firebase.RemoteConfig.FirebaseRemoteConfig.Keys)
                    {
                        // Remote values are stored as strings and replace any default of another
                        // type under the same key.
                        defaults[key] = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(key).StringValue;
                    }
                }
                print(string.Format("Remote data loaded and ready(last fetch time {0}).",
                               info.FetchTime));
                break;
            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        print("Fetch failed for unknown reason.");
                        break;
                    case FetchFailureReason.Throttled:
                        print("Fetch throttled until" + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                break;
        }
    }
}
