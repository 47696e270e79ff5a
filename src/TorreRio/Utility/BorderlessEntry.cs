using Xamarin.Forms;

namespace TorreRio.Utility
{
    /// <summary>
    /// An entry drawn with no border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
