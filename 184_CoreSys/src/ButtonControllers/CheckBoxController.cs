/*
 * View-model for a labelled check box. The label is stored as the base Name, IsChecked raises a
 * change notification, and CheckedCommand wraps the callback given.
 */
namespace Core.Sys.ButtonControllers
{
    using System;

    public class CheckBoxController : BaseController
    {
        #region Member Declarations: (alphabetical order)

        private bool _isChecked;

        #endregion

        public CheckBoxController(string label, Action onCheckBoxChecked, string automationID) : base(label, automationID)
        {
            CheckedCommand = new RelayCommand(onCheckBoxChecked);
        }

        /// <summary>
        /// Chains through the first constructor with a null action, then sets the initial state and
        /// replaces that command with a no-op RelayCommand.
        /// </summary>
        public CheckBoxController(string label, bool isChecked, string automationID) : this(label, null, automationID)
        {
            IsChecked = isChecked;
            CheckedCommand = new RelayCommand(() => { });
        }

        #region Public Properties: (alphabetical order)

        public string CheckBoxLabel
        {
            get => Name;
            set => Name = value;
        }

        public bool IsChecked
        {
            get => _isChecked;

            set
            {
                _isChecked = value;
                OnChange("IsChecked");
            }
        }

        public RelayCommandBase CheckedCommand { get; private set; }
        #endregion
    }
}
