/*
 * Strips the native border and spacing from the Android control shown for a BorderlessEditor. When
 * the renderer is first attached to an element, it clears the control's background and zeroes the
 * margins and padding of both the renderer view and its inner control.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using TorreRio.Droid;
using TorreRio.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessEditor), typeof(BorderlessEditorRenderer))]
namespace TorreRio.Droid
{
    public class BorderlessEditorRenderer : EntryRenderer
    {
        /// <summary>
        /// Init this instance.
        /// </summary>
        public static void Init() { 
        }
        /// <summary>
        /// on Element Changed event, initialize control
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // OldElement is null only on the first attachment, so this setup runs once rather than
            // on every element swap.
            if (e.OldElement == null)
            {
                this.Control.Background = null;

                var materialEntryLayoutParams = new ViewGroup.MarginLayoutParams(this.Control.LayoutParameters);
                materialEntryLayoutParams.SetMargins(0, 0, 0, 0);
                this.LayoutParameters = materialEntryLayoutParams;

                this.Control.LayoutParameters = materialEntryLayoutParams;
                this.Control.SetPadding(0, 0, 0, 0);
                this.SetPadding(0, 0, 0, 0);
            }
        }
    }
}
