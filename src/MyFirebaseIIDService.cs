using System;
using Android.App;
using Android.Util;
using Firebase.Iid;
using WindowsAzure.Messaging;

namespace TorreRio.Droid
{
    /// <summary>
    /// Registered to receive Firebase instance ID events, so Android calls OnTokenRefresh whenever
    /// the token changes.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        NotificationHub hub;
        string refreshedToken;

        /// <summary>
        /// Ons the token refresh.
        /// </summary>
        public override void OnTokenRefresh()
        {
            try
            {
                // The token can be null if Firebase has not issued one yet. It is stored in the
                // field so that data can return it.
                refreshedToken = FirebaseInstanceId.Instance.Token;
                Log.Debug(TAG, "FCM token: " + refreshedToken);
                // A failure while reading or registering is logged, and the token may stay null.
                SendRegistrationToServer(refreshedToken);
            }     
            catch(Exception ex)
            {
                Log.Error(TAG, ex.ToString());
            }
        }

        /// <summary>
        /// Data this instance.
        /// </summary>
        /// <returns>The data.</returns>
        public string data()
        {
            // Calling data triggers a full refresh and hub registration before the token is
            // returned.
            OnTokenRefresh();
            return refreshedToken;
        }

        /// <summary>
        /// Sends the registration to server.
        /// </summary>
        /// <param name="token">Token.</param>
        void SendRegistrationToServer(string token)
        {

            try
            {


                // Register with Notification Hubs
                hub = new NotificationHub("DravatroRatnaHub",
                                          "Endpoint=sb://your-namespace.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<your-shared-access-key>",
                                          Application.Context);

                var tags = new System.Collections.Generic.List<string>();
                // The registration uses an empty tag list, so this device only receives messages
                // sent to all devices.
                var regID = hub.Register(token, tags.ToArray()).RegistrationId;
                Log.Debug(TAG, $"Successful registration of ID {regID}");
            }

            catch(Exception ex)
            {
                Log.Error(TAG, ex.ToString());
            }

        }
    }
}
