using Xamarin.Forms;

namespace TorreRio.Utility
{
    /// <summary>
    /// An editor drawn with no border; its renderer is an entry renderer, so it is an entry.
    /// </summary>
    public class BorderlessEditor : Entry
    {
    }
}
