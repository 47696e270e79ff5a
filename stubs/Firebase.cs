// Stands in for Firebase Cloud Messaging and Azure Notification Hubs: a token issued once, the
// push services, and a hub that keeps its registrations instead of calling the network.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        /// <summary>
        /// One token for the whole process, and it never changes.
        /// </summary>
        public string Token { get; } = Guid.NewGuid().ToString("N");
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        public RemoteMessage(string from, IDictionary<string, string> data, string body)
        {
            From = from;
            Data = data;
            notification = body == null ? null : new Notification { Body = body };
        }

        public string From { get; }
        public IDictionary<string, string> Data { get; }
        public Notification GetNotification() => notification;

        public class Notification
        {
            public string Body { get; set; }
        }
    }
}

namespace WindowsAzure.Messaging
{
    public class Registration
    {
        public string RegistrationId { get; set; }
        public string Hub { get; set; }
        public string Token { get; set; }
        public string[] Tags { get; set; }
    }

    public class NotificationHub
    {
        readonly string path;

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            path = notificationHubPath;
        }

        public static List<Registration> Registrations { get; } = new List<Registration>();

        public Registration Register(string pnsHandle, params string[] tags)
        {
            if (string.IsNullOrEmpty(pnsHandle))
                throw new ArgumentException("No token to register.", nameof(pnsHandle));
            // Stores the registration in the static list instead of calling the hub service.
            var registration = new Registration { RegistrationId = Guid.NewGuid().ToString(), Hub = path, Token = pnsHandle, Tags = tags };
            Registrations.Add(registration);
            return registration;
        }
    }
}
