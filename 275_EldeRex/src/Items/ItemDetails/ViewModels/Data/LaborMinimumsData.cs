/*
 * Snapshot posted by ItemPricingViewModel: whether labor minimums are shown, the list of entries,
 * the selected index and a multi-value flag.
 */
using System.Collections.Generic;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class LaborMinimumsData : ILaborMinimumsData
    {
        public bool ShowLaborMinimums { get; set; }
        public bool IsMultiValue { get; set; }
        public List<string> LaborMinimums { get; set; }
        public int SelectedLaborMinimumIndex { get; set; }
    }
}
