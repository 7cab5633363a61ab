using Core.Rpt.Data;
using Core.Sys.ScaledXML;
using Core.UI;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Handler for events raised when an item property changes.
    /// </summary>
    delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}
