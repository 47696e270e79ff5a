using Prism;
using Prism.Ioc;

namespace TorreRio.Droid
{
    /// <summary>
    /// Android initializer.
    /// </summary>
    public class AndroidInitializer : IPlatformInitializer
    {
        /// <summary>
        /// No Android-specific types are registered with the Prism container.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register any platform specific implementations
        }
    }
}
