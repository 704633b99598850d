// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): init and design events, printed and recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>Every call: "Initialize", "NewDesignEvent NAME VALUE". Cleared on reset.</summary>
        public static readonly List<string> Calls = new List<string>();

        static GameAnalytics()
        {
            Engine.Resetting += () => Calls.Clear();
        }

        public static void Initialize() => Record("Initialize");

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Record("NewDesignEvent " + eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        private static void Record(string call)
        {
            Console.WriteLine("[GameAnalytics] " + call);
            Calls.Add(call);
        }
    }
}
