namespace TorreRio.Services
{
    /// <summary>
    /// Closes the app from shared code.
    /// </summary>
    public interface ICloseApplication
    {
        /// <summary>
        /// Closes the application.
        /// </summary>
        void closeApplication();
    }
}
