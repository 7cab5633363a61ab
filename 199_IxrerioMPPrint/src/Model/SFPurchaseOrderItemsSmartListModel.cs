/*
 * Shows the purchase order's component items in a smart list with quantity, unit, description, SKU
 * and price columns. The constructor removes the standard buttons and clipboard actions, adds the
 * columns and a gather-items options-menu entry, and then loads the rows. The menu entry only
 * raises the GatherItems event, so the gathering is left to whoever subscribes. PopulateListData
 * rebuilds the whole row set from the current components and can be called again after they
 * change.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using System.Windows;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderItemsSmartListModel: SmartListModel {
        /// <summary>
        /// Raised with no arguments when the menu entry is chosen; nothing happens if no handler is
        /// attached.
        /// </summary>
        public event Action GatherItems;

        public EstData EstData {
            get;
            private set;
        }

        public SFPurchaseOrderItemsSmartListModel([NotNull] EstData estData) {
            if (estData == null) {
                throw new ArgumentNullException(nameof(estData));
            }

            EstData = estData;

            SetUpSmartListButtons();
            SetUpSmartListOptions();
            SetUpSmartListColumns();
            SetUpSmartListContextMenu();
            SetUpSmartListVisiblePieces();
            PopulateListData();
        }

        private void OnGatherItems() {
            GatherItems?.Invoke();
        }

        private void SetUpSmartListButtons() {
            RemoveButtons(new[] { AddButton, OpenButton, OkButton, DeleteButton, CancelButton, ViewButton });
        }

        private void SetUpSmartListOptions() {
            RemoveCutCopyPasteDuplicate();
        }

        private void SetUpSmartListColumns() {
            // Quantity and price show formatted text but sort on the raw numbers through
            // SortMemberPath, so 9.00 sorts before 10.00; compared as text, 10.00 would come
            // first.
            SmartListColumn qtyColumn = new SmartListColumn("QuantityFormatted", RS.PRINT_UI_SFPO_QTY, typeof(int)) {
                AutoWidth = true,
                SortMemberPath = "Quantity"
            };
            ColumnsList.Add(qtyColumn);

            SmartListColumn unitColumn = new SmartListColumn("Unit", RS.PRINT_UI_SFPO_UNIT, typeof(string)) {
                AutoWidth = true
            };
            ColumnsList.Add(unitColumn);

            // Description takes the width left over by the auto-sized columns.
            SmartListColumn descColumn = new SmartListColumn("Description", RS.PRINT_UI_SFPO_DESC, typeof(string)) {
                FillWidthProportion = 1
            };
            ColumnsList.Add(descColumn);

            SmartListColumn skuColumn = new SmartListColumn("SkuNumber", RS.PRINT_UI_SFPO_SKU, typeof(string)) {
                AutoWidth = true
            };
            ColumnsList.Add(skuColumn);

            SmartListColumn priceColumn = new SmartListColumn("PriceFormatted", RS.PRINT_UI_SFPO_PRICE, typeof(string)) {
                AutoWidth = true,
                SortMemberPath = "Price",
                TextAlignment = TextAlignment.Right
            };
            ColumnsList.Add(priceColumn);
        }

        private void SetUpSmartListContextMenu() {
            ContextMenuController gatherItemController = new ContextMenuController("GatherItems", RS.PRINT_UI_SFPO_GATHER_ITEM_MI, OnGatherItems, "_menuPrintUISFPOGatherItem");
            OptionsMenu.Add(gatherItemController);
        }

        private void SetUpSmartListVisiblePieces() {
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = true;
        }

        public void PopulateListData() {
            PurchaseOrderItems itemsDoc = EstData.EstimateDoc.SFPurchaseOrder.Components;
            // Rows follow document order, and each wraps the item document itself, so a row reads
            // the item's current values.
            List<SmartListRow> rows = new List<SmartListRow>(itemsDoc.Items.Count);

            foreach (PurchaseOrderItemDoc itemDoc in itemsDoc.Items) {
                rows.Add(new SFPurchaseOrderItemsSmartListRow(itemDoc));
            }

            SetListData(rows);
        }
    }
}
