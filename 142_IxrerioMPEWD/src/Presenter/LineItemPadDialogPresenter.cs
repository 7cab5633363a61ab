/*
 * Shows the line item pad as a modal dialog. The constructor builds an inner LineItemPadPresenter
 * on the same model, hooks its OK and Cancel events, records the Add or Edit mode that picks the
 * window title, and fills the pad. Either button sets DialogResult, closes the window and then
 * reports the outcome through OnDialogClosed. OnClosing unhooks the inner presenter's events
 * before the base class closes.
 */
using System;
using System.Windows.Threading;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LineItemPadDialogPresenter : PresenterDialog<LineItemPadModel>
    {
        private readonly LineItemPadMode _mode;
        private readonly Dispatcher _dispatcher;

        public LineItemPadPresenter LineItemPadPresenter { get; private set; }

        public Action<bool> OnDialogClosed;

        public LineItemPadDialogPresenter(LineItemPadModel model, LineItemPadMode mode, Dispatcher dispatcher) : base(model)
        {
            _dispatcher = dispatcher;
            LineItemPadPresenter = new LineItemPadPresenter(model, dispatcher, false);
            LineItemPadPresenter.OKClicked += OnOk;
            LineItemPadPresenter.CancelClicked += OnCancel;

            _mode = mode;
            LineItemPadPresenter.SetPadData();
        }

        /// Handles initialization after the model has been created
        public override void Initialized()
        {
        }

        public string Title
        {
            get
            {
                // Only Add gets the add text; Edit, or any other value, gets the edit text.
                return _mode == LineItemPadMode.Add ? RS.EWD2_ADD_LIN_ITEM : RS.EWD2_EDIT_LIN_ITEM;
            }
        }

        private void OnCancel()
        {
            DialogResult = false;
            CloseWindow();
            // The callback is optional and runs after CloseWindow, so the listener sees the dialog
            // already closed; false means the user cancelled.
            if (OnDialogClosed != null)
            {
                OnDialogClosed.Invoke(false);
            }
        }

        private void OnOk()
        {
            DialogResult = true;
            CloseWindow();
            if (OnDialogClosed != null)
            {
                OnDialogClosed.Invoke(true);
            }
        }

        public override bool OnClosing()
        {
            // Unhooking removes the inner presenter's references to this dialog, so no OK or
            // Cancel raised after closing reaches these handlers again.
            LineItemPadPresenter.OKClicked -= OnOk;
            LineItemPadPresenter.CancelClicked -= OnCancel;
            return base.OnClosing();
        }

        public enum LineItemPadMode
        {
            Add,
            Edit,
        }
    }
}
