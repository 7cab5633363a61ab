/*
 * Presents the sublimit smart list and handles its buttons. Add and Edit each build a
 * SublimitFormModel and SublimitFormPresenter and pass the presenter to AddEditSublimit to show.
 * OK raises OkClicked and closes unless the model reports the entry as already in use, and Cancel
 * closes. When an add/edit dialog closes accepted, the edited row takes the new name, or a new row
 * is added and selected. _rowEditing records which of these two cases applies between opening and
 * closing the dialog.
 */
namespace Ixrerio.MP.CovLoss.Presenter
{
    using System;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;
    using Model;

    public class SublimitSLPresenter : PresenterDialog<SublimitSLModel>
    {

        public delegate bool AddEditSublimitHandler(SublimitFormPresenter presenter);

        public SmartListPresenter SmartListPresenter { get; private set; }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
        }

        public string EditTitle
        {
            get
            {
                return _model.EditTitle;
            }
        }

        public IProfileLists TblSublimitList
        {
            get
            {
                return _model.TblSublimitList;
            }
        }

        public bool DialogAccepted
        {
            get
            {
                return _model.DialogAccepted;
            }
            set
            {
                _model.DialogAccepted = value;
            }
        }

        public AddEditSublimitHandler AddEditSublimit;

        public SublimitSLPresenter(SublimitSLModel model) : base(model)
        {
            SmartListPresenter = new SmartListPresenter(model, false);

            // A list change raises OnChange with an empty name, notifying listeners for all
            // properties.
            _model.ListDataChanged += () => OnChange(string.Empty);
            // Model warnings are passed on through EventWarningMessage.
            _model.EventWarningMessage += EventMessage;

            SmartListPresenter.AddButtonClick += AddButtonClick;
            SmartListPresenter.EditButtonClick += EditButtonClick;
            SmartListPresenter.OkButtonClick += OkButtonClick;
            SmartListPresenter.CancelButtonClick += CancelButtonClick;
        }

        public override void Initialized()
        {
        }

        [Core.Sys.NoRes.CanBeNull]
        public event Action<string> EventWarningMessage;

        public event Action<object, EventArgs> OkClicked;

        public override void CleanUpMemory()
        {
            // Drops the subscriptions made in the constructor before base cleanup.
            _model.EventWarningMessage -= EventMessage;

            SmartListPresenter.AddButtonClick -= AddButtonClick;
            SmartListPresenter.EditButtonClick -= EditButtonClick;
            SmartListPresenter.OkButtonClick -= OkButtonClick;
            SmartListPresenter.CancelButtonClick -= CancelButtonClick;

            base.CleanUpMemory();
        }

        private bool AlreadyInUsed()
        {
            return _model.AlreadyInUsed();
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // The window stays open when the model reports the entry as already in use, and
            // OkClicked is not raised.
            var alreadyExists = AlreadyInUsed();

            if (!alreadyExists)
            {
                if (OkClicked != null)
                {
                    OkClicked(sender, e);
                }

                CloseWindow();
            }
        }

        private void EventMessage(string obj)
        {
            // Forwards the message only when something is subscribed.
            if (EventWarningMessage != null)
            {
                EventWarningMessage(obj);
            }
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            // Unlike Edit, the name argument is empty and the last argument is false rather than
            // IsReadOnly.
            var model = new SublimitFormModel(_model.State, _model.TblSublimitList, _model.ProfileLstType, string.Empty, false, false);
            var presenter = new SublimitFormPresenter(model);
            presenter.WindowClosedEvent += SublimitAddEditClosed;
            // A null _rowEditing marks add mode for SublimitAddEditClosed.
            _rowEditing = null;

            if (AddEditSublimit != null)
            {
                AddEditSublimit(presenter);
            }
        }

        private SublimitSLRow _rowEditing;

        public void EditButtonClick(object sender, EventArgs e)
        {
            // Nothing happens when no row is current.
            var row = (SublimitSLRow)SmartListPresenter.CurrentItem;

            if (row != null)
            {
                var model = new SublimitFormModel(_model.State, _model.TblSublimitList, _model.ProfileLstType, row.Coverage, false, IsReadOnly);
                var presenter = new SublimitFormPresenter(model);
                presenter.WindowClosedEvent += SublimitAddEditClosed;

                // Remembered so the closed handler renames this row instead of adding a new one.
                _rowEditing = row;

                if (AddEditSublimit != null)
                {
                    AddEditSublimit(presenter);
                }
            }
        }

        private void SublimitAddEditClosed([NotNull] SublimitFormModel model)
        {
            // Only accepted dialogs change the list; SublimitFormPresenter sets DialogAccepted
            // just before closing.
            if (model.DialogAccepted)
            {
                if (_rowEditing != null)
                {
                    _rowEditing.Coverage = model.SublimitName;
                }
                else
                {
                    var newData = new SublimitSLRow(model.SublimitName);
                    _model.AddRow(newData);
                    // Selects the new row by setting its Coverage as the single selection key,
                    // then applies the selection with SetSelectKeys.
                    _model.SelectedKeys = new System.Collections.Generic.List<object[]>() { new object[] { newData.Coverage } };
                    _model.SetSelectKeys();
                }
            }
        }

        public void ListDataChanged()
        {
            _model.ListDataChanged();
        }

    }
}
