namespace TorreRio.Droid
{
    /// <summary>
    /// Ids of the app's resources, in aapt's numbering.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int appi = 0x7f020000;
        }

        public partial class Layout
        {
            public const int Tabbar = 0x7f030000;
            public const int Toolbar = 0x7f030001;
        }
    }
}
