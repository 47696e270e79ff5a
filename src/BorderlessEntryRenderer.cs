/*
 * Gives a BorderlessEntry a plain Android text field with no underline, margins or padding. The
 * setup runs in OnElementChanged after the base renderer has created the control, so Control
 * exists and can be changed.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TorreRio.Droid;
using TorreRio.Utility;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(BorderlessEntry), typeof(BorderlessEntryRenderer))]
namespace TorreRio.Droid
{
	public class BorderlessEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Init this instance.
        /// </summary>
        public static void Init() { }

        /// <summary>
        /// on Element Changed event, initialize control
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement == null)
            {
                this.Control.Background = null;

                // Copies the control's current layout parameters, keeping its width and height, so
                // only the margins change; the same object is then set on both the renderer view
                // and the control.
                var materialEntryLayoutParams = new ViewGroup.MarginLayoutParams(this.Control.LayoutParameters);
                materialEntryLayoutParams.SetMargins(0,0,0,0);
                this.LayoutParameters = materialEntryLayoutParams;

                this.Control.LayoutParameters = materialEntryLayoutParams;
                this.Control.SetPadding(0,0,0,0);
                this.SetPadding(0,0,0,0);
            }
        }
    }
}
