/*
 * Closes the app on request from shared code by finishing the current activity and the activities
 * beneath it that share its affinity.
 */
using Android.App;
using TorreRio.Droid;
using TorreRio.Services;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(CloseApplication))]
namespace TorreRio.Droid
{
    public class CloseApplication : ICloseApplication
    {
        /// <summary>
        /// Closes the application.
        /// </summary>
        public void closeApplication()
        {
            var activity = (Activity)Forms.Context;
            activity.FinishAffinity();
        }
    }
}
