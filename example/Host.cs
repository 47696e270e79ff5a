/*
 * Runs the TorreRio.Droid assembly without a device. It finds the launcher activity and the
 * services by the attributes on their types, creates them by reflection and calls their entry
 * points as Android would. Main reads its arguments in order as a script of events, and prints
 * what the stubbed platform recorded in its static lists of shown dialogs, posted notifications
 * and hub registrations. Those lists last for the whole process, so each event sees what earlier
 * events left behind. "ok" needs an earlier "launch", and "push" and "data" each take the
 * following argument as their text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Net;
using Firebase.Iid;
using Firebase.Messaging;
using WindowsAzure.Messaging;
using Xamarin.Forms.Platform.Android;

/// <summary>
/// Plays the device: drives the app's parts that its attributes name and prints what it shows.
/// </summary>
public static class Host
{
    /// <summary>
    /// Loaded once, when Host is first used; every lookup below searches these types.
    /// </summary>
    static readonly Type[] types = Assembly.Load("TorreRio.Droid").GetTypes();

    /// <summary>
    /// Starts the activity marked MainLauncher.
    /// </summary>
    public static FormsAppCompatActivity Launch()
    {
        // Single throws unless exactly one type is marked MainLauncher.
        var activity = (FormsAppCompatActivity)Activator.CreateInstance(types.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        activity.PerformCreate(null);
        return activity;
    }

    /// <summary>
    /// Creates the service whose intent filter names the action.
    /// </summary>
    public static T Service<T>(string action) =>
        (T)Activator.CreateInstance(types.Single(t => t.GetCustomAttribute<IntentFilterAttribute>()?.Actions.Contains(action) == true));

    /// <summary>
    /// Delivers a push message to the messaging service.
    /// </summary>
    public static void Push(IDictionary<string, string> data, string body) =>
        Service<FirebaseMessagingService>("com.google.firebase.MESSAGING_EVENT").OnMessageReceived(new RemoteMessage("host", data, body));

    /// <summary>
    /// Plays the events in order.
    /// </summary>
    static void Main(string[] args)
    {
        FormsAppCompatActivity activity = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "offline":
                    ConnectivityManager.IsOnline = false;
                    break;
                case "launch":
                    activity = Launch();
                    AlertDialog.Shown.ForEach(shown => Console.WriteLine($"dialog: {shown.Title} (cancelable: {shown.Cancelable})"));
                    Console.WriteLine("application: " + activity.LoadedApplication.GetType());
                    break;
                case "ok":
                    // Throws if no dialog has been shown yet; calling the handler directly stands
                    // in for tapping OK.
                    var dialog = AlertDialog.Shown.Last();
                    dialog.PositiveButtonHandler(dialog, EventArgs.Empty);
                    Console.WriteLine("finishing: " + activity.IsFinishing);
                    break;
                case "push":
                case "data":
                    var data = new Dictionary<string, string>();
                    if (args[i] == "data")
                        data["message"] = args[i + 1];
                    // For example, "data hi" sends data message=hi with no notification body,
                    // while "push hi" sends body hi with empty data.
                    Push(data, args[i] == "push" ? args[i + 1] : null);
                    var posted = NotificationManager.Posted[0];
                    Console.WriteLine($"notification 0: {posted.Title} | {posted.Text} | picture: "
                        + (posted.Picture == null ? "none" : posted.Picture.Width + "x" + posted.Picture.Height));
                    // Skips the argument just used as text.
                    i++;
                    break;
                case "token":
                    Service<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT").OnTokenRefresh();
                    var registration = NotificationHub.Registrations.Last();
                    Console.WriteLine($"hub {registration.Hub}: token {registration.Token}, tags: [{string.Join(",", registration.Tags)}]");
                    break;
            }
        }
    }
}
