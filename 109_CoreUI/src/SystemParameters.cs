using System.Windows;
using System.Windows.Interop;

namespace Core.UI
{
    /// <summary>
    /// Exposes the work area reported by the WPF SystemParameters class.
    /// </summary>
    public static class SystemParameters
    {
        /// <summary>
        /// Inside Core.UI this name hides the WPF class, so only WorkArea is reachable through it.
        /// </summary>
        public static Rect WorkArea => System.Windows.SystemParameters.WorkArea;
    }
}
