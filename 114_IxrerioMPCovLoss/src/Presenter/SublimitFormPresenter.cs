/*
 * Drives a single sublimit add/edit dialog. The view binds to SublimitName and the OK and Cancel
 * commands, and the model runs the OK check. The model reports through a callback whether the
 * dialog may close, and the presenter then marks it accepted and closes it. Warning and field-name
 * handlers reach the model through HookUpEvents.
 */
namespace Ixrerio.MP.CovLoss.Presenter
{
    using System;
    using System.Windows.Input;
    using Core.Sys;
    using Model;

    public class SublimitFormPresenter : PresenterDialog<SublimitFormModel>
    {
        public Action<string> ShowWarning;

        public SublimitFormModel.GetFieldNameHandler GetFieldName;

        [NotNull]
        public ICommand OkCommand { get; private set; }

        [NotNull]
        public ICommand CancelCommand { get; private set; }

        public SublimitFormPresenter(SublimitFormModel model)
            : base(model)
        {
            _model.PropertyChanged += OnChange;
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
            // Runs in the constructor, so it adds whatever ShowWarning and GetFieldName hold at
            // this moment, which is nothing unless they were already set.
            HookUpEvents();
        }

        public override void Initialized()
        {
        }

        public string SublimitName
        {
            get
            {
                return _model.SublimitName;
            }
            set
            {
                _model.SublimitName = value;
                // Raises a change notification so bindings to SublimitName refresh after the model
                // is set.
                OnChange("SublimitName");
            }
        }

        public string EditTitle
        {
            get
            {
                return _model.EditTitle;
            }
            set
            {
                _model.EditTitle = value;
            }
        }

        /// <summary>
        /// Delegates are immutable, so handlers assigned to these fields later are not passed on
        /// unless this is called again.
        /// </summary>
        public void HookUpEvents()
        {
            _model.ShowWarning += ShowWarning;
            _model.GetFieldName += GetFieldName;
        }

        internal void OnCancelCommand()
        {
            CloseWindow();
        }

        internal void OnOkCommand()
        {
            _model.OkPressed(
                (bool needToClose) =>
                {
                    // DialogAccepted is set before CloseWindow so that window-closed handlers,
                    // such as SublimitSLPresenter.SublimitAddEditClosed, see the dialog as
                    // accepted.
                    if (needToClose)
                    {
                        _model.DialogAccepted = true;
                        CloseWindow();
                    }
                });
        }
    }
}
