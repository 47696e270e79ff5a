// Stands in for Prism, Plugin.Connectivity (the device's network) and the start-up calls of
// Acr.UserDialogs, FFImageLoading, XamForms.Controls and CarouselView, which nothing shown uses.
using Android.App;
using Prism.Ioc;

namespace Prism.Ioc
{
    public interface IContainerRegistry { }
}

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplication : Xamarin.Forms.Application
    {
        protected PrismApplication(IPlatformInitializer initializer)
        {
            var containerRegistry = new ContainerRegistry();
            // Runs the platform's registrations, then the app's, then OnInitialized, all inside
            // the constructor, with a container that holds nothing.
            initializer.RegisterTypes(containerRegistry);
            RegisterTypes(containerRegistry);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
        protected abstract void OnInitialized();

        class ContainerRegistry : IContainerRegistry { }
    }
}

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();
        public bool IsConnected => Android.Net.ConnectivityManager.IsOnline;
    }
}

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static void Init(Activity activity) { }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer) { }
    }
}

namespace XamForms.Controls.Droid
{
    public static class Calendar
    {
        public static void Init() { }
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public static class CarouselViewRenderer
    {
        public static void Init() { }
    }
}
