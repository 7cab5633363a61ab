/*
 * A button that also carries a warning text and a flag for showing it. The constructors write both
 * fields directly, so nothing is raised during construction; by default the text is empty and the
 * warning hidden.
 */
using System;
using System.Windows.Input;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.ButtonControllers
{
    public class WarningButtonController : ButtonController
    {
        private bool   _warningVisible;
        private string _warningText;

        public string WarningText
        {
            get
            {
                return _warningText;
            }
            set
            {
                // Setting the same value again returns early, so bindings see a change only when
                // the text really differs, compared with ordinal string equality.
                if(value == _warningText) return;

                _warningText = value;
                OnChange(nameof(WarningText));
            }
        }

        public bool WarningVisible
        {
            get
            {
                return _warningVisible;
            }
            set
            {
                // Same rule as for the text: an unchanged flag raises nothing.
                if (value == _warningVisible) return;

                _warningVisible = value;
                OnChange(nameof(WarningVisible));
            }
        }

        public WarningButtonController(bool isVisible, [NotNull]string name, [NotNull]Action buttonCommand, string automationId, string warningText = "", bool warningVisible = false)
            : base(isVisible, name, buttonCommand, automationId)
        {
            InitializeWarningProperties(warningText, warningVisible);
        }

        public WarningButtonController(bool isVisible, [NotNull]string name, [NotNull]ICommand command, string automationId, string warningText = "", bool warningVisible = false)
            : base(isVisible, name, command, automationId)
        {
            InitializeWarningProperties(warningText, warningVisible);
        }

        private void InitializeWarningProperties(string warningText, bool warningVisible)
        {
            _warningText = warningText;
            _warningVisible = warningVisible;
        }
    }
}
