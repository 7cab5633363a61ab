using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    /// <summary>
    /// Controller Object used by BaseNode.xaml to display either the menu root, or its choices. General Element.
    /// </summary>
    public class TreeNodeController: BaseController
    {
        /// <summary>
        /// Base ItemTextBox Height for Small Text
        /// </summary>
        public const int BASE_TEXT_BOX_HEIGHT = 15;

        /// <summary>
        /// Icon used by the node
        /// </summary>
        public enum DefaultIcon
        {
            /// <summary>
            /// No icon.
            /// </summary>
            None,
            /// <summary>
            /// The mail icon for inbox.
            /// </summary>
            Inbox,
            /// <summary>
            /// The mail icon for outbox.
            /// </summary>
            Outbox,
            /// <summary>
            /// The mail icon for sent items.
            /// </summary>
            SentItems,
            /// <summary>
            /// The outlook messages icon.
            /// </summary>
            Messages,
            /// <summary>
            /// The icon for inner items.
            /// </summary>
            InnerItems,
            /// <summary>
            /// The icon for a valid item.
            /// </summary>
            Valid,
            /// <summary>
            /// The icon for an invalid item.
            /// </summary>
            Invalid
        }

        #region Private fields
        private string _header;
        private object _param;
        private bool _isSelected;
        private bool _isExpanded;
        private string _count;
        private DefaultIcon _icon;
        private TextWrapping _textWrap;
        private int _maximumWidth;
        private double _fontSize;
        private string _toolTip;
        #endregion

        #region Ctors
        /// <summary>
        /// Default Constructor without a command
        /// </summary>
        /// <param name="name">The name of this node.</param>
        /// <param name="header">Node MenuHeader</param>
        /// <remarks>Command for this constructor does nothing</remarks>
        public TreeNodeController(string name, string header, string automationID) : base(name, automationID)
        {
            Header = header;
            NodeItems = new ObservableCollection<TreeNodeController>();
            NodeCommand = new RelayCommand(() => { });
            CommandParameter = null;
            SetDefaults();
        }

        /// <summary>
        /// Constructor with a command but no parameter
        /// </summary>
        /// <param name="name">The name of this node.</param>
        /// <param name="header">Node MenuHeader</param>
        /// <param name="onCommand">Action onCommand gets called when the node is clicked</param>
        public TreeNodeController(string name, string header, Action onCommand, string automationID)
            : base(name, automationID)
        {
            Header = header;
            NodeItems = new ObservableCollection<TreeNodeController>();
            NodeCommand = new RelayCommand(onCommand);
            CommandParameter = null;
            SetDefaults();
        }

        /// <summary>
        /// Constructor with a command and a parameter
        /// </summary>
        /// <param name="name">The name of this node.</param>
        /// <param name="header">Node MenuHeader</param>
        /// <param name="onCommand">Method to execute when the node is clicked</param>
        /// <param name="commandParam">Command parameter</param>
        public TreeNodeController(string name, string header, Action<object> onCommand, object commandParam, string automationID)
            : base(name, automationID)
        {
            Header = header;
            NodeItems = new ObservableCollection<TreeNodeController>();
            NodeCommand = new RelayCommand<object>(onCommand);
            CommandParameter = commandParam;
            SetDefaults();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnChange("Header");
            }
        }

        /// <summary>
        /// Gets or sets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
                OnChange("ToolTip");
            }
        }

        /// <summary>
        /// Enable. Uses NodeCommand.IsEnabled set diables commands associated with the node
        /// </summary>
        new public bool IsEnabled 
        {
            get { return NodeCommand.IsEnabled; }
            set
            {
                NodeCommand.IsEnabled = value;
                OnChange("IsEnabled");
            }
        }

        /// <summary>
        /// CommandParameter for the RelayCommand
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
                OnChange("CommandParameter");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                if (NodeCommand != null && NodeCommand.CanExecute(null) && value == true)
                {
                    NodeCommand.Execute(CommandParameter);
                }
                OnChange("IsSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                OnChange("IsExpanded");
            }
        }

        /// <summary>
        /// Gets the currently associated default icon.  This field holds the enum value. default value
        /// is <see cref="DefaultIcon.None"/>
        /// </summary>
        /// <value>The default icon.</value>
        public DefaultIcon Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                    OnChange("Icon");
                }
            }
        }

        /// <summary>
        /// Gets or sets the icon stretch. default value is <see cref="Stretch.UniformToFill"/>
        /// </summary>
        /// <value>The icon stretch.</value>
        public Stretch IconStretch
        {
            get;
            set;
        }

        /// <summary>
        /// Count labe text
        /// </summary>
        public string Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                OnChange("Count");
            }
        }

        /// <summary>
        /// Shows the count semi circle marker on mouseOver.  Default value is false..
        /// </summary>
        /// <value><c>true</c> if show count; otherwise, <c>false</c>.</value>
        public bool ShowCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text wrap.  default value is <see cref="TextWrapping.Wrap"/>
        /// </summary>
        /// <value>The text wrap.</value>
        public TextWrapping TextWrap
        {
            get
            {
                return _textWrap;
            }
            set
            {
                _textWrap = value;
                OnChange("TextWrap");
            }
        }

        /// <summary>
        /// Gets or sets the width of the maximum.  Default value is <see cref="Int32.MaxValue"/>
        /// </summary>
        /// <value>The width of the maximum.</value>
        public int MaximumWidth
        {
            get
            {
                return _maximumWidth;
            }
            set
            {
                _maximumWidth = value;
                OnChange("MaximumWidth");
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.  Defaul value is 12.0
        /// </summary>
        /// <value>The size of the font.</value>
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
                OnChange("FontSize");
            }
        }

        /// <summary>
        /// Gets the Collection of Child Nodes of type TreeNodeController.
        /// </summary>
        public ObservableCollection<TreeNodeController> NodeItems
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the associated Relay Command object
        /// </summary>
        public RelayCommandBase NodeCommand
        {
            get;
            private set;
        }
        #endregion

        #region  Methods
        /// <summary>
        /// Sets the defaults.
        /// </summary>
        private void SetDefaults()
        {
            IsVisible = true;
            IsEnabled = true;
            IconStretch = Stretch.UniformToFill;
            TextWrap = TextWrapping.Wrap;
            MaximumWidth = int.MaxValue;
            FontSize = 12;
        }
        #endregion
    }
}
