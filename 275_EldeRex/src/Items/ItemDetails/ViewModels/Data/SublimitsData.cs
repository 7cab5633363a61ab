/*
 * Holds a list of sublimit names and a selected sublimit name.
 */
using System.Collections.Generic;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class SublimitsData : ISublimitsData
    {
        public List<string> SublimitNames { get; set; }
        public string SelectedSublimitName { get; set; }
    }
}
