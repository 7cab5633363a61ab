using System.Linq;
using Core.Data;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Class to capture previous install settings before they are changed at startup post-install/upgrade
    /// for use in subsequent startup logic to determine what has changed since the last launch.
    /// </summary>
    class PreviousInstallSettings
    {
        /// <summary>
        /// This is the local database Versions Doc from the previous install before it was overwritten with the Versions Doc from the new install
        /// Therefore this is our saved/previous install info
        /// </summary>
        internal LiveProfileVersionsDoc LpvDoc;
    }
}
