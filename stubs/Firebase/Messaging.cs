// Stand-in for Firebase Cloud Messaging (Firebase.Messaging) and Firebase.FirebaseException: events, topics, host "push".
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public class FirebaseException : Exception
    {
        public int ErrorCode { get; set; }
    }
}

namespace Firebase.Messaging
{
    public enum Error
    {
        None,
        Unknown,
        InvalidTopicName
    }

    public class FirebaseNotification
    {
        public string Title { get; internal set; }
        public string Body { get; internal set; }
    }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; internal set; }
        public string From { get; internal set; }
        public Uri Link { get; internal set; }
        public IDictionary<string, string> Data { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        /// <summary>Every call: "SubscribeAsync TOPIC", "RequestPermissionAsync", "Deliver TITLE|BODY". Cleared on reset.</summary>
        public static readonly List<string> Calls = new List<string>();

        static FirebaseMessaging()
        {
            Engine.Resetting += () =>
            {
                lock (Calls)
                {
                    Calls.Clear();
                }
                MessageReceived = null;
                TokenReceived = null;
                TokenRegistrationOnInitEnabled = false;
            };
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

#pragma warning disable 67, 414 // no token is ever issued here
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
#pragma warning restore 67, 414

        public static bool TokenRegistrationOnInitEnabled { get; set; }

        public static Task SubscribeAsync(string topic)
        {
            Record("SubscribeAsync " + topic);
            // Returns an already completed task for any topic name, whereas real Firebase
            // subscribes over the network and its task can fail.
            return Task.FromResult(true);
        }

        public static Task RequestPermissionAsync()
        {
            Record("RequestPermissionAsync");
            // Completes at once with no prompt, whereas on iOS the real call asks the user for
            // notification permission.
            return Task.FromResult(true);
        }

        /// <summary>The host's "push": a notification message from /topics/TestTopic, as the push server would send.</summary>
        public static void Deliver(string title, string body)
        {
            Record("Deliver " + title + "|" + body);
            FirebaseMessage message = new FirebaseMessage
            {
                Notification = new FirebaseNotification { Title = title, Body = body },
                From = "/topics/TestTopic",
                Link = null,
                Data = new Dictionary<string, string>()
            };
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = message });
        }

        private static void Record(string call)
        {
            Console.WriteLine("[Firebase] Messaging." + call);
            lock (Calls)
            {
                Calls.Add(call);
            }
        }
    }
}
