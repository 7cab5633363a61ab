/*
 * Drives the Items tab of the purchase order dialog by wrapping a smart list and reacting to its
 * edit button and its gather-items request. Neither dialog is opened here; each is handed out
 * through an event for the view layer to show. Rows are refreshed or the list rebuilt only when
 * the dialog closes with a true result. Gathering rebuilds the purchase order's components from
 * the project's material components, filtered by their contractor-supplied flag, then repopulates
 * the list. CleanUp must be called to detach the two handlers the constructor subscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter
{
    public class SFPurchaseOrderItemsPresenter : Presenter<SFPurchaseOrderItemsModel>, ISFPurchaseOrderTabPresenter
    {
        /// <summary>
        /// Each event carries a ready-made dialog presenter; if no handler is attached, no dialog
        /// is shown.
        /// </summary>
        public event Action<SFPurchaseOrderItemEditPresenter> OpenSFPurchaseOrderItemEdit;
        public event Action<SFPurchaseOrderGatherItemsTypePresenter> OpenSFPurchaseOrderGatherItemsType;

        public SFPurchaseOrderTab Tab
        {
            get { return SFPurchaseOrderTab.Items; }
        }

        public string HeaderContent
        {
            get { return "Items"; }
        }

        public SFPurchaseOrderItemsSmartListPresenter SmartListPresenter { get; private set; }

        public SFPurchaseOrderItemsPresenter(SFPurchaseOrderItemsModel model)
            : base(model)
        {
            var smartListModel = _model.SmartListModel;
            SmartListPresenter = new SFPurchaseOrderItemsSmartListPresenter(smartListModel);
            SmartListPresenter.SmartListPresenter.EditButtonClick += SmartListPresenter_EditButtonClick;
            smartListModel.GatherItems += SmartListModel_GatherItems;
        }

        private void OnOpenSFPurchaseOrderItemEdit(SFPurchaseOrderItemEditPresenter presenter)
        {
            // Copying the delegate to a local before the null check keeps it from turning null
            // between the check and the call.
            Action<SFPurchaseOrderItemEditPresenter> handler = OpenSFPurchaseOrderItemEdit;
            if (handler != null)
            {
                handler(presenter);
            }
        }

        private void OnOpenSFPurchaseOrderGatherItemsType(SFPurchaseOrderGatherItemsTypePresenter presenter)
        {
            Action<SFPurchaseOrderGatherItemsTypePresenter> handler = OpenSFPurchaseOrderGatherItemsType;
            if (handler != null)
            {
                handler(presenter);
            }
        }

        public override void Initialized()
        {
        }

        private void SmartListPresenter_EditButtonClick(object sender, EventArgs args)
        {
            // Edit only runs when exactly one row is selected; zero or several selected rows are
            // ignored.
            var selectedRows = SmartListPresenter.SelectedRows.ToList();
            if (selectedRows.Count != 1)
                return;

            var selectedRow = selectedRows[0];
            var model = new SFPurchaseOrderItemEditModel(selectedRow.ItemDoc);
            var presenter = new SFPurchaseOrderItemEditPresenter(model);
            // DialogResult is nullable, so only a true result refreshes the row to show the edited
            // values; false or null leave it as it was.
            presenter.WindowClosedEvent += modifiedModel =>
            {
                if (presenter.DialogResult != null)
                {
                    if (presenter.DialogResult.Value)
                    {
                        selectedRow.Refresh();
                    }
                }
            };
            OnOpenSFPurchaseOrderItemEdit(presenter);
        }

        private void SmartListModel_GatherItems()
        {
            var model = new SFPurchaseOrderGatherItemsTypeModel();
            var presenter = new SFPurchaseOrderGatherItemsTypePresenter(model);
            // Only a true result gathers items, using the component type chosen in the dialog.
            presenter.WindowClosedEvent += modifiedModel =>
            {
                if (presenter.DialogResult != null)
                {
                    if (presenter.DialogResult.Value)
                    {
                        GatherItems(modifiedModel.SelectedComponentType);
                    }
                }
            };
            OnOpenSFPurchaseOrderGatherItemsType(presenter);
        }

        /// <summary>
        /// At most one flag can be true, since all three compare the same value; a type other than
        /// these three selects nothing, leaving the list empty after the clear below.
        /// </summary>
        private void GatherItems(SFPurchaseOrderGatherItemsTypeModel.ComponentType componentType)
        {
            var c = componentType == SFPurchaseOrderGatherItemsTypeModel.ComponentType.Contractor;
            var nc = componentType == SFPurchaseOrderGatherItemsTypeModel.ComponentType.NonContractor;
            var all = componentType == SFPurchaseOrderGatherItemsTypeModel.ComponentType.Both;

            // One empty dictionary is shared by every GetQty call in the loop.
            var transfer = new Dictionary<int, Ixrerio.Busi.Transfer.TransferItemDoc>();
            var estData = _model.EstData;
            var purchaseOrderDoc = ((ProjectDoc)estData.EstimateDoc).SFPurchaseOrder;
            var poItems = purchaseOrderDoc.Components;
            // Existing items are cleared first, so gathering replaces the list rather than
            // appending, and earlier edits to items are lost.
            poItems.Items.Clear();
            var quickLookupCmps = estData.QuickLookup.QLCmps;
            var matComps = ((ProjectDoc)estData.EstimateDoc).EmbeddedPL.Components.MatComponents;
            // The material list walks its entries as ComponentDoc (Ixrerio.Data.ProjDoc's ComponentDivDoc).
            ComponentDoc cmpDoc;
            // GetFirst and GetNext return false once no entry remains, which ends the loop; an
            // empty material list adds no items.
            var bRetval = matComps.GetFirst(out cmpDoc);

            while (bRetval)
            {
                var matCompDoc = (MatComponentDoc)cmpDoc;
                // For example, with Contractor chosen, c is true and all and nc are false, so a
                // component whose ContractorSupplied is false fails every clause and is skipped.
                if (all || (c && matCompDoc.ContractorSupplied) || (nc && !matCompDoc.ContractorSupplied))
                {
                    var poItemDoc = new PurchaseOrderItemDoc();
                    poItemDoc.ID = matCompDoc.ID;
                    // Quantity is rounded to two decimals, so 3.14159 becomes 3.14; SKU and
                    // comment are left unset.
                    poItemDoc.Quantity = SysMath.Round(quickLookupCmps.GetQty(matCompDoc.ID, transfer), 2);
                    poItemDoc.Unit = matCompDoc.Unit;
                    poItemDoc.Description = matCompDoc.Desc;
                    poItemDoc.Price = matCompDoc.Base;
                    poItems.Add(poItemDoc);
                }

                bRetval = matComps.GetNext(ref cmpDoc);
            }

            // The list data is repopulated so the grid shows the rebuilt item set.
            _model.SmartListModel.PopulateListData();
        }

        public void CleanUp()
        {
            SmartListPresenter.SmartListPresenter.EditButtonClick -= SmartListPresenter_EditButtonClick;
            _model.SmartListModel.GatherItems -= SmartListModel_GatherItems;
        }
    }

    /// <summary>
    /// Wraps the core smart list presenter over the same model and exposes the selected rows as
    /// typed items; Cast throws when the enumeration reaches a row of another type.
    /// </summary>
    public class SFPurchaseOrderItemsSmartListPresenter : Presenter<SFPurchaseOrderItemsSmartListModel>
    {
        public Core.MP.Presenter.SmartListPresenter SmartListPresenter { get; private set; }
        public IEnumerable<SFPurchaseOrderItemsSmartListRow> SelectedRows
        {
            get { return _model.GetSelectedRows().Cast<SFPurchaseOrderItemsSmartListRow>(); }
        }

        public SFPurchaseOrderItemsSmartListPresenter(SFPurchaseOrderItemsSmartListModel model)
            : base(model)
        {
            SmartListPresenter = new Core.MP.Presenter.SmartListPresenter(_model, false);
        }

        public override void Initialized()
        {
        }
    }
}
