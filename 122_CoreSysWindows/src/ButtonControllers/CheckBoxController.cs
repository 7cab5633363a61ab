/*
 * Holds a check box's label, checked state and command; only the checked state raises a change
 * when set.
 */
using System;

namespace Core.Sys.Windows.ButtonControllers
{
    public class CheckBoxController : BaseController
    {
        public CheckBoxController(string label, Action onCheckBoxChecked, string automationID)
            : base(label, automationID)
        {
            CheckedCommand = new RelayCommand(onCheckBoxChecked);
        }

        public CheckBoxController(string label, bool isChecked, string automationID)
            : this(label, null, automationID)
        {
            IsChecked      = isChecked;
            // The chained constructor has already built a RelayCommand from a null action; it is
            // replaced here with a no-op one.
            CheckedCommand = new RelayCommand(() => { });
        }

        public string CheckBoxLabel
        {
            get
            {
                return Name;
            }
            set
            {
                // Writes the inherited Name directly and raises no change, unlike IsChecked.
                Name = value;
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnChange("IsChecked");
            }
        }

        public RelayCommandBase CheckedCommand { get; private set; }
    }
}
