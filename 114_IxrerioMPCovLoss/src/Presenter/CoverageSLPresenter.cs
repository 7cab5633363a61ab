/*
 * Drives a coverage smart-list dialog. It connects the list's add, edit, duplicate, OK and cancel
 * buttons to handlers, and those handlers open one of two child editors: a coverage options editor
 * or a plain coverage editor. The child editors are shown through delegates that the host assigns.
 * When a child presenter's close event fires, this class updates the row held in _rowEditing, or
 * adds a new row when that field is null. An estimate-only result from the plain editor selects
 * the affected row and confirms the whole dialog as if OK had been pressed.
 */
using System;
using System.Windows;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.MP.CovLoss.Model;
using Result = Core.MP.Model.Result;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class CoverageSLPresenter : PresenterDialog<CoverageSLModel>
    {
        /// <summary>
        /// Add/Edit Coverage Handler
        /// </summary>
        /// <param name="presenter">CoveragePresenter</param>
        /// <returns>bool</returns>
        public delegate bool AddEditCoverageHandler(CoveragePresenter presenter);

        /// <summary>
        /// Closed Event Handler
        /// </summary>
        public delegate void ClosedEventHandler();

        /// <summary>
        /// This is the row that the next close handler overwrites; null means the result is added
        /// as a new row. It is shared by every open path and both close handlers, so each add, edit
        /// or duplicate re-targets it just before its child editor is handed to the host.
        /// </summary>
        private CoverageSLRow? _rowEditing;

        public event Action<string> EventWarningMessage;
        public event Action<CoverageSLModel, EventArgs> OkClicked;
        public event Action<object, EventArgs> CancelClicked;
        /// <summary>
        /// The host assigns this callback to show the options editor. If it is unassigned, the
        /// presenter is still built and subscribed but never shown.
        /// </summary>
        public Action<AddEditCoverageOptionsPresenter> AddEditCoverageOptions;
        /// <summary>
        /// The host assigns this callback to show the plain coverage editor. The bool it returns is
        /// ignored here.
        /// </summary>
        public AddEditCoverageHandler AddEditCoverage;

        public SmartListPresenter SmartListPresenter { get; private set; }
        public bool IsReadOnly { get { return _model.IsReadOnly; } }

        public string EditTitle
        {
            get { return _model.EditTitle; }
            set
            {
                _model.EditTitle = value;
                OnChange("EditTitle");
            }
        }

        private bool OnDuplicate { get; set; }

        public CoverageSLPresenter(CoverageSLModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false);
            // Any list data change is reported with an empty property name, the usual way to
            // signal that every property may have changed.
            _model.ListDataChanged += () => OnChange(string.Empty);
            _model.EventWarningMessage += EventMessage;
            SmartListPresenter.AddButtonClick += AddButtonClick;
            SmartListPresenter.EditButtonClick += EditButtonClick;
            SmartListPresenter.DuplicateMenuClick += DuplicateMenuClick;
            SmartListPresenter.OkButtonClick += OkButtonClick;
            SmartListPresenter.CancelButtonClick += CancelButtonClick;
        }

        public override void Initialized()
        {
        }

        private bool AlreadyInUsed()
        {
            return _model.AlreadyInUsed();
        }

        private void CancelButtonClick(object? sender, EventArgs? e)
        {
            // The result is set before cancel listeners run, and the window closes only after they
            // return.
            _model.DialogResult = Result.Cancel;
            CancelClicked?.Invoke(sender, e);
            CloseWindow();
        }

        private void OkButtonClick(object? sender, EventArgs? e)
        {
            // If the model reports the coverage as already in use, OK does nothing: DialogResult
            // is not changed and the window stays open.
            if (AlreadyInUsed())
            {
                return;
            }

            _model.DialogResult = Result.OK;
            // Listeners see DialogResult already set to OK before the window is closed.
            OkClicked.RunAction(_model, e);
            CloseWindow();
        }

        private void EventMessage(string obj)
        {
            EventWarningMessage?.Invoke(obj);
        }

        private void AddButtonClick(object? sender, EventArgs? e)
        {
            var state = _model.State;
            var inContent = state.IsXactContentsOnline;
            // When the options add window is available, the add goes to the options editor in add
            // mode, with an empty code and an unknown type. Otherwise it goes to the plain editor.
            if (state.IsAvailable(AvailableEnum.CoveragesGroupAddWindow))
            {
                var model = new AddEditCoverageOptionsModel(_model.CovList, true, string.Empty, CovBaseType.Unknown,
                    _model.EstimateData.CoverageOptions, inContent);
                var presenter = new AddEditCoverageOptionsPresenter(model);
                presenter.WindowClosedEvent += CoverageOptionsAddEditClosed;
                _rowEditing = null;
                AddEditCoverageOptions?.Invoke(presenter);
            }
            else
            {
                // Estimate-only is offered only when content is offline and both the estimate-only
                // and report-only function buttons are available.
                var estOnly = !inContent && state.IsAvailable(AvailableEnum.CoveragesFunctionButtonEstimateOnly) && state.IsAvailable(AvailableEnum.CoveragesFunctionButtonReportOnly);
                var model = new CoverageModel(_model.CovList, SmartListPresenter.ListData, "", CovBaseType.Unknown, true, false,
                    _model.ReadOnly, true, false, estOnly, inContent);
                var presenter = new CoveragePresenter(model);
                presenter.WindowClosedEvent += CoverageAddEditClosed;
                // Cleared so that CoverageAddEditClosed adds the result as a new row.
                _rowEditing = null;
                AddEditCoverage?.Invoke(presenter);
            }
        }

        /// <summary>
        /// Edit Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void EditButtonClick(object? sender, EventArgs? e)
        {
            var currentRow = (CoverageSLRow?)SmartListPresenter.CurrentItem;
            if (currentRow is null)
            {
                return;
            }
            // A duplicate edits no row, so its result is added as a new row.
            var rowToEdit = OnDuplicate ? null : currentRow;

            // Rows that carry an options code open the options editor, but only when that window
            // is available. All other rows fall through to the plain editor.
            if (!string.IsNullOrEmpty(currentRow.CoverageOptionsCode) &&
                _model.State.IsAvailable(AvailableEnum.CoveragesGroupAddWindow))
            {
                var model = new AddEditCoverageOptionsModel(_model.CovList, false,
                    currentRow.CoverageOptionsCode, (CovBaseType)currentRow.Value, _model.EstimateData.CoverageOptions,
                    _model.State.IsXactContentsOnline);
                var presenter = new AddEditCoverageOptionsPresenter(model);
                presenter.WindowClosedEvent += CoverageOptionsAddEditClosed;
                _rowEditing = rowToEdit;
                AddEditCoverageOptions?.Invoke(presenter);
                return;
            }

            var oldCode = currentRow.Coverage;
            // The row's integer Value holds the coverage base type and is cast back here.
            var oldType = (CovBaseType)currentRow.Value;

            bool estOnly = true;
            bool estOnlyVisible = false;
            // The plain editor opens only when the existence check calls back. A coverage that
            // exists keeps estimate-only off and hidden. A missing one keeps estimate-only on and
            // makes it visible. rowToEdit is captured before the callback runs, so a late callback
            // still treats a duplicate as a new row.
            _model.CovList.ItemExistsAsync(oldCode, _model.Type, itemExisted =>
            {
                if (itemExisted)
                {
                    estOnly = false;
                }
                else
                {
                    estOnlyVisible = true;
                }

                var model = new CoverageModel(_model.CovList, SmartListPresenter.ListData, oldCode, oldType, estOnly, false,
                    _model.ReadOnly, estOnlyVisible, false, false, _model.State.IsXactContentsOnline);
                var presenter = new CoveragePresenter(model);

                presenter.WindowClosedEvent += CoverageAddEditClosed;
                // Set inside the callback, so _rowEditing points at this row only once the editor
                // is actually being handed to the host.
                _rowEditing = rowToEdit;
                AddEditCoverage?.Invoke(presenter);
            });

        }

        /// <summary>
        /// Duplicate Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DuplicateMenuClick(object? sender, EventArgs? e)
        {
            // The flag is only set for the synchronous part of the edit path. The edit path reads
            // it before any callback and leaves _rowEditing null for a duplicate, so the close
            // handlers treat the result as a new row even when they run after this returns.
            OnDuplicate = true;
            // The sender passed is this presenter rather than the list.
            EditButtonClick(this, new EventArgs());
            OnDuplicate = false;
        }

        private void CoverageAddEditClosed(CoverageModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                CoverageSLRow? newRow = null;
                if (_rowEditing is not null)
                {
                    // An edit in place writes the name, description and integer type into the
                    // existing row object.
                    _rowEditing.Coverage = model.CoverageName;
                    _rowEditing.Desc = model.SelectedCoverage;
                    _rowEditing.Value = (int)model.NewCoverageType;
                }
                else
                {
                    newRow = new CoverageSLRow(model.CoverageName, model.SelectedCoverage,
                        (int)model.NewCoverageType, model.SetRoofingFactorDefault, false);
                    _model.AddRow(newRow);
                }

                // For an estimate-only result, the selection is replaced by the single affected
                // row and pushed to the list. OK is then pressed in code, so the in-use check
                // still applies and can leave the dialog open.
                if (model.IsEstimateOnly)
                {
                    SmartListPresenter.SelectedKeys.Clear();
                    SmartListPresenter.SelectedKeys.Add(newRow is null
                        ? _rowEditing!.GetKeys()
                        : newRow.GetKeys());
                    SmartListPresenter.SetSelectKeys();

                    OkButtonClick(this, new EventArgs());
                }
            }
        }

        private void CoverageOptionsAddEditClosed(AddEditCoverageOptionsModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                CoverageSLRow? newRow = null;
                if (_rowEditing is not null)
                {
                    _rowEditing.Coverage = model.GetCombinedCoverageName();
                    _rowEditing.Desc = model.SelectedCoverageType;
                    // The stored type comes from the text description of the selected coverage
                    // type, through Coverage.GetTypeFromDescription.
                    _rowEditing.Value = (int)Coverage.GetTypeFromDescription(model.SelectedCoverageType);
                    _rowEditing.CoverageOptionsCode = model.GetCoverageOptionsDelimitedString();
                }
                else
                {
                    // In add or duplicate mode, a result flagged DuplicateAdd is dropped without
                    // adding any row.
                    if (model.DuplicateAdd)
                    {
                        return;
                    }  
                    // The new row takes the combined name and stores the options as a delimited
                    // code. Edit uses that code later to send the row back to the options editor.
                    newRow = new CoverageSLRow(
                        model.GetCombinedCoverageName(), 
                        model.SelectedCoverageType, 
                        (int)Coverage.GetTypeFromDescription(model.SelectedCoverageType),
                        false, false)
                    {
                        CoverageOptionsCode = model.GetCoverageOptionsDelimitedString()
                    };
                    _model.AddRow(newRow);
                }
            }
        }
        
        /// <summary>
        /// List Data Changed
        /// </summary>
        public void ListDataChanged()
        {
            // Passes the notification on to the model, which raises its ListDataChanged event and
            // so leads back to OnChange.
            _model.ListDataChanged();
        }

        /// <summary>
        /// Detaches the warning relay and the five list button handlers that the constructor
        /// attached. Each detach is guarded by a null check.
        /// </summary>
        public void CleanUpPresenter()
        {
            if (_model != null)
            {
                _model.EventWarningMessage -= EventMessage;
            }

            if (SmartListPresenter != null)
            {
                SmartListPresenter.AddButtonClick -= AddButtonClick;
                SmartListPresenter.EditButtonClick -= EditButtonClick;
                SmartListPresenter.DuplicateMenuClick -= DuplicateMenuClick;
                SmartListPresenter.OkButtonClick -= OkButtonClick;
                SmartListPresenter.CancelButtonClick -= CancelButtonClick;
            }
        }
    }
}
