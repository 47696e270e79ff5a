/*
 * Starts the app: it sets the tab and toolbar layouts, initialises the dialog, image, calendar and
 * carousel libraries and Xamarin.Forms, then checks the network. When online, it fetches the
 * latest Android version code from the server, and if the installed version is older it shows a
 * dialog that can't be dismissed and whose OK button closes the app. When offline, it shows a
 * dialog whose OK button also closes the app. The Forms application is loaded in every case, after
 * any dialog is shown.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content;
using System;
using WindowsAzure.Messaging;
using Acr.UserDialogs;
using static Android.Net.ConnectivityManager;
using System.Net.Http;
using Newtonsoft.Json;

namespace TorreRio.Droid
{
    [Activity(Label = "Dravatro Centre", MainLauncher = true, Icon = "@drawable/appi", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Ons the create.
        /// </summary>
        /// <param name="bundle">The bundle.</param>
        protected override void OnCreate(Bundle bundle)
        {
            // The layout resources must be set before base.OnCreate, which uses them to build the
            // tab bar and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(bundle);
            UserDialogs.Init(this);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
            XamForms.Controls.Droid.Calendar.Init();
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();
            Xamarin.Forms.Forms.Init(this, bundle);

            AlertDialog.Builder alert = new AlertDialog.Builder(this);

            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                 long latestVersion = CheckVersion();

                // The installed versionCode is compared with the server value, so 5 < 6 asks for
                // an update. A failed request returns 0 and never triggers the dialog.
                if (AppVersionCode() < latestVersion)
                {
                    alert.SetTitle("Alert,We have a new version.Please Update");
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        var activity = (Activity)Xamarin.Forms.Forms.Context;
                        activity.FinishAffinity();
                    });
                    alert.SetCancelable(false);
                    alert.Show();

                }

              
            }
            else {
                alert.SetTitle("Alert,You need active internet to use this app.");
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    var activity = (Activity)Xamarin.Forms.Forms.Context;
                    activity.FinishAffinity();
                });
                alert.Show();
            }

            // Runs even while a dialog is open, so the app's pages load behind it until OK is
            // pressed.
            LoadApplication(new App(new AndroidInitializer()));
        }

        public int AppVersionCode()
        {
            var context = Xamarin.Forms.Forms.Context;
            var manager = context.PackageManager;
            // Reads the versionCode of this installed package; flag 0 asks for no extra package
            // details.
            return manager.GetPackageInfo(context.PackageName, 0).VersionCode;
        }
        /// <summary>
        /// Blocks on the HTTP request and reads the body as one JSON number, so a body of 7 returns
        /// 7; a non-success status, an unparsable body or any thrown error gives 0.
        /// </summary>
        public long CheckVersion()
        {

            try
            {
                var apiUrl = (Environment.GetEnvironmentVariable("DRAVATRO_API_URL") ?? "http://203.0.113.10/DravatroApi") + "/Dravatro_Masters/GetAndroidVersion";
                using HttpClient httpClient = new HttpClient();

                using HttpResponseMessage response = httpClient.GetAsync(apiUrl).Result;
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<long>(response.Content.ReadAsStringAsync().Result);
                }
                else
                    return 0;

            }
            catch (Exception)
            {
                return 0;
            }
        }

    }
}
