/*
 * View-model for a button that holds its visibility, command, tooltip and width, and raises change
 * notifications through OnChange. Every constructor funnels into the ICommand one, and the Action
 * forms wrap the action in a RelayCommand. Only a RelayCommand lets IsEnabled be set, because the
 * setter acts on no other command type. After CleanUp drops the command, IsEnabled reads false.
 */
namespace Core.Sys.ButtonControllers
{
    using System;
    using System.Windows.Input;
    
    public class ButtonController : BaseController
    {
        #region Member Declarations: (alphabetical order)

        private string _toolTip;
        private double _width;

        #endregion

        // The form without an automation id, as Core.MP's presenters and models call it.
        public ButtonController(bool isVisible, string name, Action buttonCommand)
            : this(isVisible, name, buttonCommand, false, null)
        {
        }

        public ButtonController(bool isVisible, string name, Action buttonCommand, string automationID)
            : this(isVisible, name, buttonCommand, false, automationID)
        {
        }

        /// <summary>
        /// Wraps the action in a RelayCommand so that IsEnabled can be toggled later through the
        /// setter.
        /// </summary>
        public ButtonController(bool isVisible, string name, Action buttonCommand, bool adjustWidthForName, string automationID)
            : this(isVisible, name, new RelayCommand(buttonCommand), adjustWidthForName, automationID)
        {
        }

        public ButtonController(bool isVisible, string name, ICommand command, string automationID) 
            : this(isVisible, name, command, false, automationID)
        {
        }

        /// <summary>
        /// Width is 80 unless adjustWidthForName is set, in which case it is the larger of 80 and
        /// six units per name character; a 20-character name gives max(80, 120) = 120, and a
        /// 10-character name keeps 80.
        /// </summary>
        public ButtonController(bool isVisible, string name, ICommand command, bool adjustWidthForName, string automationID) : base(name, automationID)
        {
            IsVisible = isVisible;
            ButtonCommand = command;

            // Width
            Width = adjustWidthForName ? Math.Max(GenericWidth, Name.Length * 6) : GenericWidth;
        }

        #region IDisposeable Interface Implementation: (alphabetical order)

        /// <summary>
        /// Drops the command reference without a notification; afterwards ButtonCommand is null and
        /// IsEnabled reads false.
        /// </summary>
        public virtual void CleanUp()
        {
            ButtonCommand = null;
        }

        #endregion

        #region Public Methods: (alphabetical order)

        /// <summary>
        /// Replaces the command with a new RelayCommand and notifies bindings; the new command has
        /// its own enabled state, not the old one's.
        /// </summary>
        public void ChangeCommand(Action buttonCommand)
        {
            ButtonCommand = new RelayCommand(buttonCommand);
            OnChange("ButtonCommand");
        }
        #endregion

        #region Public Properties: (alphabetical order)

        public ICommand ButtonCommand { get; private set; }

        public string ButtonName
        {
            get => Name;

            set
            {
                Name = value;
                OnChange("ButtonName");
            }
        }

        
        public string ButtonToolTip
        {
            get => _toolTip;

            set
            {
                _toolTip = value;
                OnChange("ButtonToolTip");
            }
        }

        /// <summary>
        /// Reads false when there is no command, the RelayCommand's own flag for a RelayCommand,
        /// and CanExecute(null) for any other command. Setting it only stores and notifies for a
        /// RelayCommand; for other command types the value is dropped.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                if (ButtonCommand == null)
                {
                    return false;
                }
                var command = ButtonCommand as RelayCommand;
                return command != null ? command.IsEnabled : ButtonCommand.CanExecute(null);
            }

            set
            {
                var command = ButtonCommand as RelayCommand;
                if(command != null)
                {
                    command.IsEnabled = value;
                    OnChange("IsEnabled");
                }
            }
        }

        private double GenericWidth => 80.0;

        public double Width
        {
            get => _width;

            set
            {
                _width = value;
                OnChange("Width");
            }
        }
        
        public bool AllowDoubleClick { get; set; }

        #endregion
    }
}
