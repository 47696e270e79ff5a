// Stands in for the Android half of Xamarin.Forms: Forms.Init joins the real Forms core to this
// device, and the entry renderer draws into a stand-in Android text field.
using System;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            // The proxy answers only four members and throws NotSupportedException for any other.
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, PlatformServices>();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "get_RuntimePlatform": return Device.Android;
                    case "get_RequestedTheme": return OSAppTheme.Unspecified;
                    case "GetAssemblies": return AppDomain.CurrentDomain.GetAssemblies();
                    // Runs the action at once on the calling thread, instead of posting it to the
                    // main thread.
                    case "BeginInvokeOnMainThread": ((Action)args[0])(); return null;
                    default: throw new NotSupportedException();
                }
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        /// <summary>
        /// The new element is dropped, and these args have no NewElement.
        /// </summary>
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; }
        public TElement OldElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }
        public Application LoadedApplication { get; private set; }
        protected void LoadApplication(Application application) => LoadedApplication = application;
    }

    public class EntryRenderer : global::Android.Views.ViewGroup, IVisualElementRenderer
    {
        public EditText Control { get; } = new EditText
        {
            Background = new Drawable(),
            LayoutParameters = new MarginLayoutParams(new LayoutParams()) { Margins = new[] { 8, 8, 8, 8 } },
            Padding = new[] { 12, 16, 12, 16 }
        };
        public Entry Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (Entry)element;
            OnElementChanged(new ElementChangedEventArgs<Entry>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Entry> e) { }
    }

    public static class Platform
    {
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element);
            renderer.SetElement(element);
            return renderer;
        }
    }
}
