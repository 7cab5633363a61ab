/*
 * Shows a smart list of estimate selectors and, on View, opens the item-activity view for the
 * first selected row. ViewPressed turns the row's displayed selector into a code, looks the item
 * up in the price list, and builds a transfer item against the estimate's first group mark. It
 * then picks the activity named by that transfer item. If any step finds nothing, the handler
 * returns without a message. The resulting ItemActivityPresenter is raised through
 * OpenItemActivityView for the host to display. Model refreshes re-raise change notification until
 * OK or Cancel unsubscribes and closes the window.
 */
using System;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Core.Interface.ITables;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class EstimateSelectorSmartListPresenter : PresenterDialog<EstimateSelectorSmartListModel>
    {
        public SmartListPresenter SmartListPresenter { get; private set; }

        public event Action<ItemActivityPresenter> OpenItemActivityView;

        public EstimateSelectorSmartListPresenter(EstimateSelectorSmartListModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false) { ComboBoxWidth = 100 };
            SmartListPresenter.OkButtonClick += CloseDialog;
            SmartListPresenter.CancelButtonClick += CloseDialog;

            SmartListPresenter.ViewButtonClick += ViewPressed;

            _model = model;
            _model.OnDataRefreshed += RefreshBindings;
        }

        private void RefreshBindings()
        {
            // An empty property name follows the INotifyPropertyChanged convention for all
            // properties having changed.
            OnChange(string.Empty);
        }

        private void ViewPressed(object sender, EventArgs e)
        {
            var sel = "";
            var cat = _model.RealCat;
            var tr = _model.Translator;
            // Rows are read only from a SelectedRowEventArg, and any other argument type ends the
            // handler.
            var args = e as SelectedRowEventArg;
            if (args == null || args.Rows == null)
            {
                return;
            }
            // The break after the first row means a multi-row selection views only that first row.
            foreach (var o in args.Rows)
            {
                sel = ((Ixrerio.Data.SmartListRows.EstimateSelectorSLRow)o).Selector;
                // The list shows display text, so it is mapped back to the selector code for the
                // category before the price-list lookup.
                sel = tr.SelCodeFromDisplay(cat, sel);
                break;
            }

            if (string.IsNullOrEmpty(sel))
            {
                return;
            }

            TransferItemDoc tid = Ixrerio.Busi.Transfer.TransferItemDoc.Create();

            if (_model.PriceList == null)
            {
                return;
            }

            ItemDoc item;
            var pc = _model.PriceList;
            if (pc.GetItem(cat, sel, out item))
            {
                // The transfer item is built against the first group mark, so an estimate with no
                // marks cannot open the view.
                if (_model.EstData.EstItemsGroupMarks == null || _model.EstData.EstItemsGroupMarks.Count < 1)
                {
                    return;
                }
                tid = _model.EstData.GetFromPLAsUsedInEstimate(pc, _model.EstData.EstItemsGroupMarks[0], item, _model.EDPL.GetDefaultActivity(item), ItemFlags.LinFill /* 091 has no DefaultAll; the estimate-line fill the other GetFromPLAsUsedInEstimate callers pass */);
            }
            else
            {
                return;
            }

            if (tid == null || string.IsNullOrEmpty(tid.Act))
            {
                return;
            }
            string act = tid.Act;
            // An activity code of "&" is looked up under "+" in the item's activity list.
            if (act == "&")
            {
                act = "+";
            }

            if (tid.ItemActivities == null || tid.ItemActivities.Count < 1)
            {
                return;
            }
            Ixrerio.Busi.Transfer.TransferItemActivityDoc tiad;
            // Get reports through its return value whether the activity exists; if it does not, no
            // view opens.
            if (!tid.ItemActivities.Get(act, out tiad))
            {
                return;
            }

            var vmodel = new ItemActivityModel(_model.EstData.Xm8State, true, tid, tiad, pc, _model.EDPL);

            var presenter = new ItemActivityPresenter(vmodel);

            // A local copy guards against the event being cleared between the null check and the
            // call.
            var action = OpenItemActivityView;
            if (action != null)
            {
                action(presenter);
            }
        }

        private void CloseDialog(object sender, EventArgs e)
        {
            // Unsubscribing before closing stops the closed dialog from reacting to later
            // refreshes of the model.
            _model.OnDataRefreshed -= RefreshBindings;
            CloseWindow();
        }

        public override void Initialized()
        {
            // Replays the current combo-box selection into the model's change handler, passing an
            // empty string when nothing is selected.
            var item = _model.SmartComboBoxSelectedValue;
            _model.SmartComboBoxSelectionChanged(item == null ? string.Empty : item.Content, string.Empty);
        }
    }
}
