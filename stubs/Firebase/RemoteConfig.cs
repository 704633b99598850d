// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): defaults, an instant fetch of ServerValues, activation.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Invalid,
        Throttled,
        Error
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    /// <summary>Locked: the game reads it from a task continuation, on a thread-pool thread.</summary>
    public static class FirebaseRemoteConfig
    {
        /// <summary>The "server" values; empty by default, a host or test may fill them. Cleared on reset.</summary>
        public static readonly Dictionary<string, string> ServerValues = new Dictionary<string, string>();

        /// <summary>Every call: "SetDefaults COUNT", "FetchAsync", "ActivateFetched True|False". Cleared on reset.</summary>
        public static readonly List<string> Calls = new List<string>();

        private static readonly object gate = new object();
        private static Dictionary<string, object> defaults = new Dictionary<string, object>();
        private static Dictionary<string, string> active = new Dictionary<string, string>();

        static FirebaseRemoteConfig()
        {
            Engine.Resetting += () =>
            {
                lock (gate)
                {
                    ServerValues.Clear();
                    Calls.Clear();
                    defaults = new Dictionary<string, object>();
                    active = new Dictionary<string, string>();
                    Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };
                }
            };
        }

        /// <summary>Pending until the first fetch, then Success with the fetch time.</summary>
        public static ConfigInfo Info { get; private set; } = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        /// <summary>The keys of the activated server values.</summary>
        public static IEnumerable<string> Keys
        {
            get
            {
                lock (gate)
                {
                    return new List<string>(active.Keys);
                }
            }
        }

        public static void SetDefaults(IDictionary<string, object> defaultValues)
        {
            Record("SetDefaults " + defaultValues.Count, () => defaults = new Dictionary<string, object>(defaultValues));
        }

        /// <summary>An already completed task (ContinueWith still runs its continuation on the thread pool).</summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            Record("FetchAsync", () => Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success, FetchTime = DateTime.Now });
            return Task.FromResult(true);
        }

        /// <summary>True when the server has values; they become the active ones (Keys, GetValue).</summary>
        public static bool ActivateFetched()
        {
            lock (gate)
            {
                bool any = ServerValues.Count > 0;
                Record("ActivateFetched " + any, () => active = any ? new Dictionary<string, string>(ServerValues) : active);
                return any;
            }
        }

        /// <summary>The activated server value, else the default's ToString(), else "".</summary>
        public static ConfigValue GetValue(string key)
        {
            lock (gate)
            {
                string value;
                object fallback;
                if (!active.TryGetValue(key, out value))
                {
                    value = defaults.TryGetValue(key, out fallback) && fallback != null ? fallback.ToString() : string.Empty;
                }
                return new ConfigValue { StringValue = value };
            }
        }

        private static void Record(string call, Action change)
        {
            Console.WriteLine("[Firebase] RemoteConfig." + call);
            lock (gate)
            {
                change();
                Calls.Add(call);
            }
        }
    }
}
