/*
 * Exposes a list of labor-minimum strings, an int SelectedLaborMinimumIndex, and show and
 * multi-value flags, all read-only.
 */
using System.Collections.Generic;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ILaborMinimumsData
    {
        bool ShowLaborMinimums { get; }

        bool IsMultiValue { get; }

        List<string> LaborMinimums { get; }

        int SelectedLaborMinimumIndex { get; }
    }
}
