/*
 * Base view model for one tab in the custom forms tab strip. It holds the tab kind, an editing
 * flag that starts as the inverse of the estimate's read-only state, and a close command that
 * passes the tab to whatever CloseForm callback the owner assigned. Derived form tabs override
 * Title and extend RefreshReadOnlyStatus.
 */
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using System;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class CustomFormTabViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public Action<CustomFormTabViewModel> CloseForm;

        private bool _isEditingAllowed;


        public CustomFormTabViewModel(CustomFormTabType type, bool isReadOnlyStatus)
        {
            Type = type;
            CloseFormCommand = new RelayCommand(Close);
            _isEditingAllowed = !isReadOnlyStatus;
        }

        private void Close()
        {
            SysAction.RunAction(CloseForm, this);
        }

        public RelayCommandBase CloseFormCommand { get;  }

        public CustomFormTabType Type { get; }

        public bool IsEditingAllowed 
        {
            get
            {
                return _isEditingAllowed;
            }
            set
            {
                // The dependent properties are re-raised as well, so bindings on CanRemoveTab and
                // Title re-read when editing is toggled.
                if (_isEditingAllowed != value)
                {
                    _isEditingAllowed = value;
                    OnChange(nameof(IsEditingAllowed));
                    OnChange(nameof(CanRemoveTab));
                    OnChange(nameof(IsAddTab));
                    OnChange(nameof(Title));
                }

            }
        }

        public bool CanRemoveTab
        {
            get
            {
                // The Add tab can never be removed, and no tab can be removed while editing is
                // off.
                return Type != CustomFormTabType.Add && IsEditingAllowed;
            }
        }

        public bool IsAddTab => Type == CustomFormTabType.Add;

        public virtual string Title { get; set; }

        /// <summary>
        /// The owner calls this when the estimate's read-only state changes. It disables closing
        /// and editing together, so a read-only tab can neither be closed nor edited.
        /// </summary>
        internal virtual void RefreshReadOnlyStatus(bool isReadOnlyStatus)
        {
            CloseFormCommand.IsEnabled = !isReadOnlyStatus;
            IsEditingAllowed = !isReadOnlyStatus;
        }
    }
}
