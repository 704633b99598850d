/*
 * Connects the app to Firebase Cloud Messaging. Start registers message and token handlers,
 * subscribes to a fixed topic and asks for notification permission. The outcome of both async
 * calls is printed through LogTaskCompletion. Incoming messages are printed field by field and,
 * when they carry a notification, are shown again as a local Android notification. OnDestroy
 * removes the two handlers that Start added.
 */
using Firebase.Messaging;
using System;
using System.Threading.Tasks;
using UnityEngine;
using Assets.SimpleAndroidNotifications;


public class FirebaseCloudMessaging : MonoBehaviour
{

    string topic = "TestTopic";


    void Start()
    {

        // Enabled before the handlers are attached, so a registration token is requested when
        // messaging initializes and OnTokenReceived prints it.
        FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        FirebaseMessaging.TokenReceived += OnTokenReceived;

        // ContinueWith runs the logging after the subscription task ends, whether it succeeded,
        // failed or was canceled.
        FirebaseMessaging.SubscribeAsync(topic).ContinueWith(task =>
        {
            LogTaskCompletion(task, "SubscribeAsync");
        });
        print("Firebase Cloud Messaging Initialized");
        // 注册推送
        FirebaseMessaging.RequestPermissionAsync().ContinueWith(task =>
        {
            LogTaskCompletion(task, "RequestPermissionAsync");
        });

    }
    /// <summary>
    /// 消息详细数据
    /// </summary>
    void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        print("Received a new message.");
        var notification = e.Message.Notification;
        //设置推送头部信息
        if (notification != null)
        {
            print("title: " + notification.Title);
            print("body: " + notification.Body);
        }
        if (e.Message.From.Length > 0)
        {
            print("from: " + e.Message.From);
        }
        //设置推送链接信息
        if (e.Message.Link != null)
        {
            print("link: " + e.Message.Link.ToString());
        }
        //设置推送的具体数据格式
        if (e.Message.Data.Count > 0)
        {
            print("data: ");
            foreach (var iter in e.Message.Data)
            {
                print("  " + iter.Key + ": " + iter.Value);
            }
        }
        //设置安卓推送UI显示
        if (notification != null)
        {
            // Posts a local notification five seconds later with the message's title and body, an
            // orange-red accent colour and a bell icon.
            NotificationManager.Send(TimeSpan.FromSeconds(5), notification.Title, notification.Body, new Color(1f, 0.3f, 0.15f), NotificationIcon.Bell);
        }
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        print("Received Registration Token: " + token.Token);
    }

    /// <summary>
    /// Returns true only when the task completed without being canceled or faulted. Otherwise it
    /// prints the reason and returns false.
    /// </summary>
    protected bool LogTaskCompletion(Task task, string operation)
    {
        bool complete = false;
        if (task.IsCanceled)
        {
            print(operation + " canceled.");
        }
        else if (task.IsFaulted)
        {
            print(operation + " encounted an error.");
            // Flatten unwraps nested aggregate exceptions, so each underlying error is printed on
            // its own line. Firebase errors get a prefix naming their code as a Messaging Error
            // value.
            foreach (Exception exception in task.Exception.Flatten().InnerExceptions)
            {
                string errorCode = "";
                Firebase.FirebaseException firebaseEx = exception as Firebase.FirebaseException;
                if (firebaseEx != null)
                {
                    errorCode = String.Format("Error.{0}: ", ((Firebase.Messaging.Error)firebaseEx.ErrorCode).ToString());
                }

                print(errorCode + exception.ToString());
            }
        }
        else if (task.IsCompleted)
        {
            print(operation + " completed");
            complete = true;
        }
        return complete;
    }
    private void OnDestroy()
    {
        // Undoes the two subscriptions from Start so the static events no longer call into this
        // destroyed object.
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
    }
}
