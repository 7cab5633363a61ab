using System;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    /// <summary>
    /// Presenter for the dialog that names an additional coverage.
    /// </summary>
    public class AddCovFormPresenter: PresenterDialog<AddCovFormModel>
    {
        /// <summary>
        /// Creates a new presenter for the given model.
        /// </summary>
        public AddCovFormPresenter(AddCovFormModel model)
          : base(model)
        {
            _model.PropertyChanged += OnChange;
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
            // HookUpEvents is called from the constructor, before any caller can assign
            // ShowWarning and GetFieldName. The model therefore receives the values those fields
            // hold at this point.
            HookUpEvents();
        }

        #region ICommand members
        /// <summary>
        /// Gets or sets the command for the OK button.
        /// </summary>
        [NotNull]
        public ICommand OkCommand { get; private set; }
        /// <summary>
        /// Gets or sets the command for the cancel button.
        /// </summary>
        [NotNull]
        public ICommand CancelCommand { get; private set; }
        #endregion
        #region Event Handlers for ICommands
        /// <summary>
        /// Handles the OK button
        /// </summary>
        internal void OnOkCommand()
        {
            // The model decides asynchronously whether the dialog may close. The result is marked
            // accepted and the window closed only when it reports true, so a rejected name keeps
            // the dialog open.
            _model.OkPressed(needToClose =>
                {
                    if (needToClose)
                    {
                        _model.DialogAccepted = true;
                        CloseWindow();
                    }
                });
        }
        /// <summary>
        /// Handles the Cancel button.
        /// </summary>
        internal void OnCancelCommand()
        {
            // Cancel closes the window without changing DialogAccepted.
            CloseWindow();
        }
        #endregion

        public string AddlCovName
        {
            get { return _model.AddlCovName; }
            set
            {
                _model.AddlCovName = value;
                OnChange("AddlCovName");
            }
        }

        /// <summary>
        /// Returns the original coverage type to be presented on the form
        /// </summary>
        public AdditionalCovType OrigCovType
        {
            get { return _model.OrigCovType; }
        }

        public string NewCov
        {
            get { return _model.NewCov; }
            set
            {
                _model.NewCov = value;
                OnChange("NewCov");
            }
        }

        public string EditTitle
        {
            get { return _model.EditTitle; }
            set
            {
                _model.EditTitle = value;
                OnChange("EditTitle");
            }
        }

        public Action<string> ShowWarning;

        public AddCovFormModel.GetFieldNameHandler GetFieldName;

        #region Other
        public override void Initialized()
        {
        }
        /// <summary>
        /// Hook up the events on the presenters
        /// </summary>
        public void HookUpEvents()
        {
            // Delegates are added by value, so assigning these fields after HookUpEvents has run
            // does not reach the model.
            _model.ShowWarning += ShowWarning;
            _model.GetFieldName += GetFieldName;
        }
        #endregion
    }
}
