// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications.NotificationManager): records scheduled notifications.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>Each scheduled notification as "DELAY_SECONDS|TITLE|MESSAGE". Cleared on reset.</summary>
        public static readonly List<string> Sent = new List<string>();

        private static int lastId;

        static NotificationManager()
        {
            Engine.Resetting += () =>
            {
                lock (Sent)
                {
                    Sent.Clear();
                    lastId = 0;
                }
            };
        }

        /// <summary>smallIcon is the game's NotificationIcon (it lives in src, which stubs cannot see).</summary>
        public static int Send(TimeSpan delay, string title, string message, Color smallIconColor, Enum smallIcon)
        {
            string entry = delay.TotalSeconds.ToString(CultureInfo.InvariantCulture) + "|" + title + "|" + message;
            Console.WriteLine("[Notification] in " + delay.TotalSeconds.ToString(CultureInfo.InvariantCulture) + " s: "
                + title + " - " + message + " (icon " + smallIcon + ")");
            lock (Sent)
            {
                Sent.Add(entry);
                return ++lastId;
            }
        }
    }
}
