using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace TorreRio
{
    /// <summary>
    /// The shared application, built with the platform's initializer.
    /// </summary>
    public class App : PrismApplication
    {
        /// <summary>
        /// Builds the app with the platform's registrations.
        /// </summary>
        public App(IPlatformInitializer initializer) : base(initializer) { }

        /// <summary>
        /// No shared types are registered with the Prism container.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry) { }

        /// <summary>
        /// Shows the main page.
        /// </summary>
        protected override void OnInitialized()
        {
            MainPage = new ContentPage();
        }
    }
}
