using Core.Sys.NoRes;

namespace Core.Busi
{
    /// <summary>
    /// Holds the connection status shared by the whole app; it must be set before any reader uses
    /// it.
    /// </summary>
    public class InternetConnection
    {
        /// <summary>
        /// Current connection is the file that is created when we get internet status from the web
        /// </summary>
        [NotNull]public static IInternetConnection Current { get; set; }
    }
}
