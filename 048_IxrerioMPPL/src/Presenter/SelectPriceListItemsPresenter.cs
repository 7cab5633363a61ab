/*
 * Runs the item selection dialog on top of a smart list presenter and turns the user's OK or
 * Cancel into the model's SelectedItemCodes and a dialog result. Initialized must be called to
 * hook up the OK and Cancel buttons before either can act.
 */
namespace Ixrerio.MP.PL.Presenter
{
    using Core.Sys;
    using Ixrerio.MP.PL.Model;
    using System;
    using Core.MP.Presenter;

    public class SelectPriceListItemsPresenter : PresenterDialog<SelectPriceListItemsModel>
    {
        public SmartListPresenter SmartListPresenter { get; private set; }

        public SelectPriceListItemsPresenter(SelectPriceListItemsModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false);
        }

        public override void CloseWindow() 
        {
            // A null DialogResult means the window is closing without OK or Cancel, so any earlier
            // selection is dropped.
            if (DialogResult == null) {
                _model.SelectedItemCodes = null;
            }
            base.CloseWindow();
        }

        public override void Initialized()
        {
            SmartListPresenter.Initialized();
            SmartListPresenter.OkButtonClick += OnOkClicked;
            SmartListPresenter.CancelButtonClick += OnCancelClicked;
        }

        internal void OnOkClicked(object sender, EventArgs eventArgs)
        {
            // GetSelectedRows is checked for null before it is called. Each selected row is cast
            // to SelectPriceListItemsRow to read its code, and with no rows selected the codes are
            // left as they were.
            if(_model.GetSelectedRows != null) {
                System.Collections.Generic.List<Core.Data.SmartListRow> rows = _model.GetSelectedRows();
                if(rows != null && rows.Count > 0) {
                    _model.SelectedItemCodes = new System.Collections.Generic.List<string>(rows.Count);
                    foreach(Ixrerio.Data.SmartListRows.SelectPriceListItemsRow item in rows) {
                        _model.SelectedItemCodes.Add(item.Code);
                    }
                }
            }
            else {
                _model.SelectedItemCodes = null;
            }

            DialogResult = true;
            CloseWindow();
        }

        internal void OnCancelClicked(object sender, EventArgs eventArgs)
        {
            _model.SelectedItemCodes = null;
            DialogResult = false;
            CloseWindow();
        }
    }
}
