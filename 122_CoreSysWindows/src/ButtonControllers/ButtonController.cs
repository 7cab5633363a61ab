/*
 * Holds the bindable state of a button: its command, caption, tooltip, enabled flag and width,
 * with each change announced through OnChange. The four constructors funnel into one, wrapping a
 * plain Action in a RelayCommand so the rest of the class only deals with an ICommand. IsEnabled
 * reads and writes the flag on a RelayCommand but falls back to CanExecute for other commands.
 * CleanUp drops the command, so the button then reads as disabled.
 */
using System;
using System.Windows.Input;

// ReSharper disable once CheckNamespace
namespace Core.Sys.Windows.ButtonControllers
{
    public class ButtonController : BaseController
    {
        public ButtonController(bool isVisible, string name, Action buttonCommand, string automationID)
            : this(isVisible, name, buttonCommand, false, automationID)
        {
        }

        public ButtonController(bool isVisible, string name, Action buttonCommand, bool adjustWidthForName, string automationID)
            : this(isVisible, name, new RelayCommand(buttonCommand), adjustWidthForName, automationID)
        {
        }

        public ButtonController(bool isVisible, string name, ICommand command, string automationID)
            : this(isVisible, name, command, false, automationID)
        {
        }

        public ButtonController(bool isVisible, string name, ICommand command, bool adjustWidthForName, string automationID)
            : base(name, automationID)
        {
            IsVisible     = isVisible;
            ButtonCommand = command;
            // Name is read after the base constructor has run. With width adjustment each
            // character counts 6 units against an 80-unit floor: a 10-character name gives 60, so
            // the width stays 80, while a 20-character name gives 120.
            Width         = adjustWidthForName ? Math.Max(GenericWidth, Name.Length * 6) : GenericWidth;
        }

        public virtual void CleanUp()
        {
            ButtonCommand = null;
        }

        public void ChangeCommand(Action buttonCommand)
        {
            ButtonCommand = new RelayCommand(buttonCommand);
            OnChange("ButtonCommand");
        }

        public ICommand ButtonCommand { get; private set; }

        public string ButtonName
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
                OnChange("ButtonName");
            }
        }

        private string _toolTip;
        public string ButtonToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
                OnChange("ButtonToolTip");
            }
        }
        
        public bool IsEnabled
        {
            get
            {
                // A missing command, as after CleanUp, reports disabled.
                if (ButtonCommand == null) return false;
                return !(ButtonCommand is RelayCommand) ? ButtonCommand.CanExecute(null) : ((RelayCommand)ButtonCommand).IsEnabled;
            }

            set
            {
                // For any command other than RelayCommand the assignment is dropped and no change
                // is raised, so only RelayCommand buttons can be switched on or off from here.
                if(!(ButtonCommand is RelayCommand)) return;
                ((RelayCommand)ButtonCommand).IsEnabled = value;
                OnChange("IsEnabled");
            }
        }

        private double GenericWidth
        {
            get
            {
                return 80;
            }
        }

        private double _width;
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                OnChange("Width");
            }
        }

        public bool AllowDoubleClick { get; set; }
    }
}
