/*
 * Holds the unit choices as ListsSelectionItem entries and the selected unit name.
 */
using System.Collections.Generic;
using Core.Interface.ITables;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class UnitData : IUnitData
    {
        public List<ListsSelectionItem> UnitNames { get; set; }
        public string SelectedUnitName { get; set; }
    }
}
