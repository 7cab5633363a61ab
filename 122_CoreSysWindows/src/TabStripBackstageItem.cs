using Core.Sys.NoRes;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Core.Sys.Windows
{
    /// <summary>
    /// SYS Note: This class is the backstage controller.  It can be of any Backstage Item Type with a collection of child items (<see cref="Children"/>)
    /// </summary>
    public class TabStripBackstageItem: BaseController
    {
        #region Private fields
        private TabStripBackstageItemType _type;
        private string _text;
        private string _label;
        private bool _isChecked;
        private bool _indent;
        private double _marginThickness;
        private ICommand _command;
        private object _commandParameter;
        #endregion

        #region Public events

        /// <summary>
        /// Action to be taken when the command is executed
        /// </summary>
        public Action<string, bool> UpdateUI;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the type of the tsbi.
        /// </summary>
        /// <value>The type.</value>
        public TabStripBackstageItemType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnChange("Type");
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [CanBeNull]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnChange("Text");
            }
        }

        [CanBeNull]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                OnChange("Label");
            }
        }

        /// <summary>
        /// Whether this item is checked.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether to indent.
        /// </summary>
        /// <value><c>true</c> if indent; otherwise, <c>false</c>.</value>
        public bool Indent
        {
            get
            {
                return _indent;
            }
            set
            {
                _indent = value;
                OnChange("Indent");
            }
        }

        /// <summary>
        /// Gets or sets the margin thickness.
        /// </summary>
        /// <value>The margin thickness.</value>
        public double MarginThickness
        {
            get
            {
                return _marginThickness;
            }
            set
            {
                _marginThickness = value;
                OnChange("MarginThickness");
            }
        }

        /// <summary>
        /// What command (if any) executes when this node is clicked
        /// </summary>
        [CanBeNull]
        public ICommand Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
                OnChange("Command");
            }
        }

        /// <summary>
        /// Parameter passed to the command.
        /// </summary>
        [CanBeNull]
        public object CommandParameter
        {
            get
            {
                return _commandParameter;
            }
            set
            {
                _commandParameter = value;
                OnChange("CommandParameter");
            }
        }

        /// <summary>
        /// Refreshes all bindings of this object.
        /// </summary>
        public void Refresh()
        {
            OnChange("");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        [NotNull]
        public List<TabStripBackstageItem> Children { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="TabStripBackstageItem"/> class.
        /// </summary>
        public TabStripBackstageItem(string automationID)
            : base(String.Empty, automationID)
        {
            Type = TabStripBackstageItemType.Link;
            IsEnabled = true;
            Children = new List<TabStripBackstageItem>();
            MarginThickness = 10.0;
        }

        /// <summary>
        /// News the group.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>TabStripBackstageItem.</returns>
        [NotNull]
        public static TabStripBackstageItem NewGroup([NotNull] string text, string automationID)
        {
            return new TabStripBackstageItem(automationID)
            {
                Text = text,
                Type = TabStripBackstageItemType.Group
            };
        }

        /// <summary>
        /// Creates a new separator.
        /// </summary>
        /// <returns>The separator.</returns>
        [NotNull]
        public static TabStripBackstageItem NewSeparator()
        {
            return new TabStripBackstageItem(string.Empty)
            {
                Type = TabStripBackstageItemType.Separator
            };
        }
        #endregion
    }
}
