/*
 * Read-only list of ListsSelectionItem unit names, with the selected unit held as a string.
 */
using System.Collections.Generic;
using Core.Interface.ITables;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IUnitData
    {
        List<ListsSelectionItem> UnitNames { get; }
        string SelectedUnitName { get; }
    }
}
