// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): init, app activation and app events, printed and recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        /// <summary>Every call: "Init", "ActivateApp", "LogAppEvent NAME VALUE {key: value, ...}". Cleared on reset.</summary>
        public static readonly List<string> Calls = new List<string>();

        static FB()
        {
            Engine.Resetting += () =>
            {
                Calls.Clear();
                IsInitialized = false;
            };
        }

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Record("Init");
            // Init completes at once here: the callback runs inside Init and onHideUnity is
            // ignored, whereas the real SDK finishes initialising asynchronously.
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Record("ActivateApp");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string value = valueToSum.HasValue ? valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "-";
            string args = parameters == null ? "{}"
                : "{" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value).ToArray()) + "}";
            Record("LogAppEvent " + logEvent + " " + value + " " + args);
        }

        private static void Record(string call)
        {
            Console.WriteLine("[FB] " + call);
            Calls.Add(call);
        }
    }
}
