// Stand-in for the app store (namespace Stores) the remove-ads purchase goes through: answers "not paid".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stores
{
    public static class AppStore
    {
        /// <summary>Product ids of every purchase request. Cleared on reset.</summary>
        public static readonly List<string> Requests = new List<string>();

        private static bool answerPaid;

        static AppStore()
        {
            Engine.Resetting += () =>
            {
                Requests.Clear();
                answerPaid = false;
            };
        }

        /// <summary>Answers at once: false (not paid), unless a test has called AnswerPaidForTest since the last reset.</summary>
        public static void Purchase(string productId, Action<bool> onAnswer)
        {
            Requests.Add(productId);
            bool paid = answerPaid;
            Console.WriteLine("[Store] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
            onAnswer?.Invoke(paid);
        }

        /// <summary>For tests only: later purchases answer paid until the next Engine.Reset.</summary>
        public static void AnswerPaidForTest()
        {
            answerPaid = true;
        }
    }
}
