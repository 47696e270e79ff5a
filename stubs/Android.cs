// Stands in for Mono.Android: the Android types that the app calls, on one static device whose
// network, shown dialogs and posted notifications the host sets and reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard error instead of logcat, and Error goes the same way.
        /// </summary>
        public static void Debug(string tag, string message) => Console.Error.WriteLine(tag + ": " + message);
        public static void Error(string tag, string message) => Debug(tag, message);
    }
}

namespace Android.Net
{
    public class ConnectivityManager
    {
        public static bool IsOnline { get; set; } = true;
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Reads AndroidManifest.xml from beside the binaries again on every access.
        /// </summary>
        internal static XElement Manifest => XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));
        public string PackageName => (string)Manifest.Attribute("package");
        public PackageManager PackageManager { get; } = new PackageManager();
    }

    public enum ActivityFlags { ClearTop = 0x4000000 }

    public class Intent
    {
        public Intent(Context context, Type type) { }
        public Intent AddFlags(ActivityFlags flags) => this;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public class PackageInfo
    {
        public int VersionCode { get; set; }
    }

    public class PackageManager
    {
        /// <summary>
        /// Ignores both arguments and reads versionCode from that manifest, whereas Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo
        {
            VersionCode = (int)Context.Manifest.Attribute(XName.Get("versionCode", "http://schemas.android.com/apk/res/android"))
        };
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class ServiceAttribute : Attribute { }

    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }
        public void PerformCreate(Bundle bundle) => OnCreate(bundle);
        protected virtual void OnCreate(Bundle bundle) { }
        /// <summary>
        /// Only sets IsFinishing; no activity is actually finished.
        /// </summary>
        public void FinishAffinity() => IsFinishing = true;
    }

    public class Service : Context { }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class AlertDialog
    {
        public static List<AlertDialog> Shown { get; } = new List<AlertDialog>();
        public string Title { get; set; }
        public EventHandler PositiveButtonHandler { get; set; }
        public bool Cancelable { get; set; } = true;

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler handler) { dialog.PositiveButtonHandler = handler; return this; }
            /// <summary>
            /// Records the dialog in the static Shown list instead of drawing it.
            /// </summary>
            public AlertDialog Show() { Shown.Add(dialog); return dialog; }
        }
    }

    public class Notification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public Bitmap Picture { get; set; }

        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetStyle(BigPictureStyle style) { notification.Picture = style.Picture; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Notification Build() => notification;
        }

        public class BigPictureStyle
        {
            public Bitmap Picture { get; set; }
            public BigPictureStyle BigPicture(Bitmap picture) { Picture = picture; return this; }
        }
    }

    public class NotificationManager
    {
        public static Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();
        public static NotificationManager FromContext(Context context) => new NotificationManager();
        public void Notify(int id, Notification notification) => Posted[id] = notification;
    }

    public enum PendingIntentFlags { OneShot = 0x40000000 }

    public class PendingIntent
    {
        /// <summary>
        /// Ignores all its arguments and returns an empty intent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(Stream stream)
        {
            try
            {
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                var image = StbImageSharp.ImageResult.FromMemory(bytes.ToArray());
                // Keeps only the size of the decoded image, not its pixels.
                return new Bitmap { Width = image.Width, Height = image.Height };
            }
            catch
            {
                return null;
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }
}

namespace Android.Views
{
    public class View
    {
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int[] Padding { get; set; } = new int[4];
        public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };
    }

    public class ViewGroup : View
    {
        public class LayoutParams { }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(LayoutParams source) { }
            public int[] Margins { get; set; } = new int[4];
            public void SetMargins(int left, int top, int right, int bottom) => Margins = new[] { left, top, right, bottom };
        }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View { }
}
