/*
 * Holds the item rows of a work order list, with lookups from an int key to a row and from a
 * string key to a group, plus original and new totals. The constructor starts all collections
 * empty and decides whether the addon column is shown and how its header reads.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class ItemsListModel : WorkOrderDataModel
    {

        public bool DisplayAddonColumn { get; private set; }

        public string AddonColumnHeader { get; private set; }

        [NotNull]
        public ObservableCollection<ItemsListRow> RowCollection { get; private set; }

        [NotNull]
        public IDictionary<int, ItemsListRow> RowLookup { get; private set; }

        [NotNull]
        public IDictionary<string, ItemsListGroup> GroupLookup { get; private set; }

        public double OriginalTotal { get; set; }

        public double NewTotal { get; set; }

        public ItemsListModel(WorkOrderData data)
            : base(data)
        {
            RowCollection = new ObservableCollection<ItemsListRow>();
            RowLookup = new Dictionary<int, ItemsListRow>();
            GroupLookup = new Dictionary<string, ItemsListGroup>();
            InitializeAddonColumn();
        }

        private void InitializeAddonColumn()
        {
            var woData = Data;
            var addonsPopulated = !woData.WorkOrderEDPL.ED.IsAddonsAllZero();
            // The column shows when any addon value is nonzero, or when rebuild cost is available
            // even if every addon is zero.
            var enableAddon = addonsPopulated || woData.IsAvailable(Core.Interface.ITables.AvailableEnum.XM_REBUILD_COST);
            DisplayAddonColumn = enableAddon;
            AddonColumnHeader = woData.IsAvailable(Core.Interface.ITables.AvailableEnum.PRICE_LST_MKT) ? RS.WO_UI_ADDON_MM : RS.WO_UI_ADDON_OP;
        }
    }
}
