/*
 * Gives shared code the Firebase push token by making an instance ID service and calling its data
 * method, which reads the token and attempts hub registration.
 */
using Firebase.Iid;
using TorreRio.Droid;
using TorreRio.Services;

[assembly: Xamarin.Forms.Dependency(typeof(DependecyFunctions))]
namespace TorreRio.Droid
{
    public class DependecyFunctions : IDependencyInterface
    {
        /// <summary>
        /// Task called on Token refresh.
        /// </summary>
        /// <returns>The refresh.</returns>
        public string OnTokenRefresh()
        {
            var fcm = new MyFirebaseIIDService();
            return fcm.data();
        }
    }

}
