namespace TorreRio.Services
{
    /// <summary>
    /// Platform functions that shared code asks for.
    /// </summary>
    public interface IDependencyInterface
    {
        /// <summary>
        /// Registers the push token and returns it.
        /// </summary>
        /// <returns>The token.</returns>
        string OnTokenRefresh();
    }
}
