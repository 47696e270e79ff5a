/*
 * Turns incoming Firebase messages into a local notification that reopens MainActivity when
 * tapped. OnMessageReceived takes the text from the notification part if there is one, and
 * otherwise the first data value. SendNotification splits that text on '|' to get the shown text
 * and an optional picture address, which getBitmapFromURL downloads.
 */
using System;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Firebase.Messaging;

namespace TorreRio.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public partial class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";

        /// <summary>
        /// Ons the message received.
        /// </summary>
        /// <param name="message">Message.</param>
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);
            // The notification body takes priority; the early return means data values are ignored
            // when both are present.
            if (message.GetNotification() != null)
            {
                Log.Debug(TAG, "Notification Message Body: " + message.GetNotification().Body);
                SendNotification(message.GetNotification().Body);
                return;
            }

            // A message with neither a notification nor data shows nothing.
            if (message.Data.Count > 0)
                SendNotification(message.Data.Values.First());
        }

        /// <summary>
        /// Sends the notification.
        /// </summary>
        /// <param name="messageBody">Message body.</param>
        private void SendNotification(string messageBody)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);

            // Request code 0 and the OneShot flag let this pending intent fire only once.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

            // For a body of "Hello|x|pic", parts[0] "Hello" is the text and parts[2] "pic" is
            // downloaded as the picture; parts[1] is not used, and a body with fewer than three
            // parts gets no picture.
            string[] parts = messageBody.Split('|');
            Android.Graphics.Bitmap picture = parts.Length > 2 ? getBitmapFromURL(parts[2]) : null;

            var notificationBuilder = new Notification.Builder(this)
                .SetContentTitle("Rudraskha-Ratna")
                .SetSmallIcon(Resource.Drawable.appi)
                .SetContentText(parts[0])
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .SetStyle(new Notification.BigPictureStyle().BigPicture(picture));

            var notificationManager = NotificationManager.FromContext(this);

            // Notification id 0 is reused, so each new message replaces the one shown before.
            notificationManager.Notify(0, notificationBuilder.Build());
        }

        /// <summary>
        /// Downloads the picture at the address.
        /// </summary>
        /// <returns>The picture, or null when it can't be downloaded or decoded.</returns>
        /// <param name="src">The picture's address.</param>
        public Android.Graphics.Bitmap getBitmapFromURL(string src)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // Waits on the download; DecodeStream gives null if the bytes are not an
                    // image.
                    return Android.Graphics.BitmapFactory.DecodeStream(client.GetStreamAsync(src).Result);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(TAG, "Picture not downloaded: " + ex.Message);
                return null;
            }
        }
    }
}
