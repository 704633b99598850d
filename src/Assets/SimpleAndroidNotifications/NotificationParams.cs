/*
 * Settings for one notification, filled in field by field by the caller; Sound, Vibrate and Light
 * start true and every other field starts at its type default.
 */
using UnityEngine;
using System;

namespace Assets.SimpleAndroidNotifications
{
	public class NotificationParams
	{
		public int Id;

		public TimeSpan Delay;

		public string Title;

		public string Message;

		public string Ticker;

		public NotificationIcon SmallIcon;

		public Color SmallIconColor;

		public string LargeIcon;

		public bool Sound = true;

		public bool Vibrate = true;

		public bool Light = true;
	}
}
