/*
 * Runs a dialog that lists additional coverages through a SmartListPresenter, routing its Add,
 * Edit, Ok and Cancel buttons to handlers here. Add and Edit each build an AddCovFormModel and
 * AddCovFormPresenter and hand the presenter to the AddEditAddlCoverage delegate. _rowEditing
 * records which row the form targets, or null for a new row. When the form closes accepted,
 * AddlCoverageAddEditClosed either updates that row or adds and selects a new one. Ok is refused
 * while the model reports the coverage already in use, and model warnings are relayed through
 * EventWarningMessage.
 */
using System.Collections.Generic;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class AddlCoverageSLPresenter : PresenterDialog<AddlCoverageSLModel>
    {
        // Delegate for AddEdit window is shown.
        public delegate bool AddEditAddlCoverageHandler(AddCovFormPresenter presenter);

        /// <summary>
        /// Row the open add/edit form applies to, or null when the form adds a new row. Add and
        /// Edit set it before calling the delegate so the close handler sees the right target. It
        /// is a single field, so opening another form replaces the target.
        /// </summary>
        private AddlCoverageSLRow _rowEditing;
        public AddEditAddlCoverageHandler AddEditAddlCoverage;
        /// <summary>
        /// Event that gets thrown with messages to show a user
        /// </summary>
        public event System.Action<string> EventWarningMessage;

        #region public
        /// <summary>
        /// Initializes a new instance of the <see cref="AddlCoverageSLPresenter"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public AddlCoverageSLPresenter(AddlCoverageSLModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false);
            // Reports a change with an empty property name whenever the model's list data changes.
            _model.ListDataChanged += () => OnChange(string.Empty);
            _model.EventWarningMessage += EventMessage;
            SmartListPresenter.AddButtonClick += AddButtonClick;
            SmartListPresenter.EditButtonClick += EditButtonClick;
            SmartListPresenter.OkButtonClick += OkButtonClick;
            SmartListPresenter.CancelButtonClick += CancelButtonClick;
        }
        /// <summary>
        /// An event that gets fired when you click ok on the dialog
        /// </summary>
        public event System.Action<object, System.EventArgs> OkClicked;

        public SmartListPresenter SmartListPresenter { get; private set; }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }

        public string EditTitle
        {
            get { return _model.EditTitle; }
        }
        public Core.Interface.ITables.IProfileLists AddlCovList
        {
            get { return _model.AddlCovList; }
        }

        public bool DialogAccepted
        {
            get { return _model.DialogAccepted; }
            set { _model.DialogAccepted = value; }
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// This method cleans references within this class and calls it's parent
        /// </summary>
        public override void CleanUpMemory()
        {
            // The null checks let cleanup run after the model or list presenter is gone. Detaching
            // the handlers stops the model and list presenter from holding references back to this
            // presenter.
            if (null != _model)
            {
                _model.EventWarningMessage -= EventMessage;
            }
            if (null != SmartListPresenter)
            {
                SmartListPresenter.AddButtonClick -= AddButtonClick;
                SmartListPresenter.EditButtonClick -= EditButtonClick;
                SmartListPresenter.OkButtonClick -= OkButtonClick;
                SmartListPresenter.CancelButtonClick -= CancelButtonClick;
            }
            base.CleanUpMemory();
        }

        #endregion

        #region protected

        /// <summary>
        /// Asks the model. With no model it returns false, so Ok goes ahead.
        /// </summary>
        private bool AlreadyInUsed()
        {
            if (null != _model)
                return _model.AlreadyInUsed();
            return false;
        }

        private void CancelButtonClick(object sender, System.EventArgs e)
        {
            CloseWindow();
        }

        private void OkButtonClick(object sender, System.EventArgs e)
        {
            // An in-use result returns before OkClicked and CloseWindow, so the dialog stays open.
            if (AlreadyInUsed())
            {
                // Don't allow the user to close the dialog.
                return;
            }
            // OkClicked listeners run before the window is closed.
            if (OkClicked != null)
                OkClicked(sender, e);

            CloseWindow();
        }

        /// <summary>
        /// Events the message.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void EventMessage(string obj)
        {
            if (EventWarningMessage != null)
                EventWarningMessage(obj);
        }

        private void AddButtonClick(object sender, System.EventArgs e)
        {
            // A new entry opens with an empty code, AdditionalCovType.None and false for both
            // trailing flags. Unlike Edit, it passes false rather than IsReadOnly.
            var model = new AddCovFormModel(_model.State, _model.AddlCovList,
                _model.Type, string.Empty, Ixrerio.Data.AdditionalCovType.None, false, false);

            var presenter = new AddCovFormPresenter(model);
            presenter.WindowClosedEvent += AddlCoverageAddEditClosed;

            // Clearing the target makes the close handler add a row instead of overwriting the
            // last edited one.
            _rowEditing = null;

            if (AddEditAddlCoverage != null)
                AddEditAddlCoverage(presenter);
            
        }

        public void EditButtonClick(object sender, System.EventArgs e)
        {
            // With no current item the cast yields null and nothing happens. A current item of
            // another type would throw InvalidCastException.
            var dataRow = (AddlCoverageSLRow)SmartListPresenter.CurrentItem;
            if (null != dataRow)
            {
                // The row's Type description is turned back into an AddlCovType so the form opens
                // on the row's current type. The dialog's IsReadOnly is passed as the last flag.
                var model = new AddCovFormModel(_model.State, _model.AddlCovList, 
                    _model.Type, dataRow.Code, Ixrerio.Data.Coverage.GetAddlCovTypeFromDescription(dataRow.Type), false,IsReadOnly);
                var presenter = new AddCovFormPresenter(model);
                presenter.WindowClosedEvent += AddlCoverageAddEditClosed;
                _rowEditing = dataRow;

            if (AddEditAddlCoverage != null)
                AddEditAddlCoverage(presenter);

            }
        }

        /// <summary>
        /// This event gets called when the Add/Edit window gets closed
        /// </summary>
        /// <param name="model"></param>
        void AddlCoverageAddEditClosed([NotNull]AddCovFormModel model)
        {
            // A cancelled form changes nothing.
            if (model.DialogAccepted)
            {
                if (null != _rowEditing)
                {
                    // An edit writes into the existing row object, so no row is added.
                    _rowEditing.Code = model.AddlCovName;
                    _rowEditing.Type = model.NewCov;
                }
                else
                {
                    var newRow = new AddlCoverageSLRow(model.AddlCovName, model.NewCov);
                    _model.AddRow(newRow);
                    // The new row's Code is its selection key. SetSelectKeys then applies that key
                    // so the added row becomes the selection.
                    _model.SelectedKeys = new List<object[]> { new object[] { newRow.Code } };
                    _model.SetSelectKeys();
                }

            }
        }

        /// <summary>
        /// Lists the data changed.
        /// </summary>
        public void ListDataChanged()
        {
            _model.ListDataChanged();
        }

        #endregion

        /// <summary>
        /// Shows help only when the given id differs from this presenter's _helpId.
        /// </summary>
        public void ShowHelpHelper(int presenter_helpId)
        {
            if (presenter_helpId != _helpId)
                ShowHelp();
        }
    }
}
