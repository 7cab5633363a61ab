/*
 * Read-only list of sublimit names, with the selection held as a name string.
 */
using System.Collections.Generic;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ISublimitsData
    {
        List<string> SublimitNames { get; }
        string SelectedSublimitName { get; }
    }
}
