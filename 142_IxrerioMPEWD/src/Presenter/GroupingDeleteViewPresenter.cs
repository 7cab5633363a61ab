/*
 * Runs a delete dialog that offers two options, deleting the grouping and deleting only its line
 * items. The option values and their enabled flags are stored on the GroupingDeleteViewModel, and
 * each setter writes to the model and then calls OnChange. Initialized sets permissive defaults
 * and then narrows them according to _model.Options. OK and Cancel record the outcome in
 * _model.DialogAccepted before closing, so the caller reads the user's choice back from the model.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class GroupingDeleteViewPresenter : PresenterDialog<GroupingDeleteViewModel>
    {
        public RelayCommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public bool DeleteGrouping
        {
            get { return _model.DeleteGrouping; }
            set
            {
                _model.DeleteGrouping = value;
                OnChange(() => DeleteGrouping);
            }
        }
        public bool IsDeleteGroupingEnabled
        {
            get { return _model.IsDeleteGroupingEnabled; }
            set
            {
                _model.IsDeleteGroupingEnabled = value;
                OnChange(() => IsDeleteGroupingEnabled);
            }
        }
        public bool DeleteLineItemsOnly
        {
            get { return _model.DeleteLineItemsOnly; }
            set
            {
                _model.DeleteLineItemsOnly = value;
                OnChange(() => DeleteLineItemsOnly);
            }
        }
        public bool IsLineItemsOnlyEnabled
        {
            get { return _model.IsLineItemsOnlyEnabled; }
            set
            {
                _model.IsLineItemsOnlyEnabled = value;
                OnChange(() => IsLineItemsOnlyEnabled);
            }
        }

        public GroupingDeleteViewPresenter(GroupingDeleteViewModel model)
            : base(model)
        {
            OKCommand = new RelayCommand(OKCommandAction);
            CancelCommand = new RelayCommand(CancelCommandAction);
        }

        /// <summary>
        /// Perform any UI initializations in this call
        /// </summary>
        public override void Initialized()
        {
            // The defaults are set first so that each case only has to switch off what does not
            // apply. An Options value that no case matches leaves both options enabled and
            // DeleteGrouping on.
            IsDeleteGroupingEnabled = true;
            IsLineItemsOnlyEnabled = true;
            DeleteGrouping = true;
            switch (_model.Options)
            {
                case GroupingControlModel.GroupingDeleteOptions.Grouping:
                    IsLineItemsOnlyEnabled = false;
                    break;
                // DeleteGrouping stays true from the default above, so after this case both
                // DeleteGrouping and DeleteLineItemsOnly are true.
                case GroupingControlModel.GroupingDeleteOptions.LineItemsOnly:
                    IsDeleteGroupingEnabled = false;
                    DeleteLineItemsOnly = true;
                    break;
                case GroupingControlModel.GroupingDeleteOptions.None:
                    // With both options disabled, OK is disabled as well, so Cancel is the only
                    // command left that can close the dialog.
                    IsDeleteGroupingEnabled = false;
                    IsLineItemsOnlyEnabled = false;
                    // This works because OKCommand is typed as RelayCommand rather than ICommand,
                    // which exposes IsEnabled.
                    OKCommand.IsEnabled = false;
                    break;
            }
        }

        private void OKCommandAction()
        {
            // The result is passed back through the model's DialogAccepted flag, and DialogResult
            // is not set here.
            _model.DialogAccepted = true;
            CloseWindow();
        }

        private void CancelCommandAction()
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }
    }
}
