/*
 * Holds the data for one menu entry: its text, shortcut text, command number, visible, enabled and
 * checked flags, merge order and an optional XwMenu of children, with one constructor for each
 * kind of entry.
 */
namespace Core.Sys
{
    public class XwMenuItem
    {
        private string _text;
        private string _shortcutText;
        private int _cmd;
        private bool _visible;
        private bool _enabled;
        private bool _checked;
        private int _mergeOrder;
        /// <summary>
        /// Null unless the submenu constructor or the setter supplies one; an XwMenu here makes the
        /// item a parent in the menu tree.
        /// </summary>
        private XwMenu _subItems;

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public string ShortcutText
        {
            get
            {
                return _shortcutText;
            }
            set
            {
                _shortcutText = value;
            }
        }

        public int Command
        {
            get
            {
                return _cmd;
            }
            set
            {
                _cmd = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
            }
        }

        public int MergeOrder
        {
            get
            {
                return _mergeOrder;
            }
            set
            {
                _mergeOrder = value;
            }
        }

        public XwMenu SubItems
        {
            get
            {
                return _subItems;
            }
            set
            {
                _subItems = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default: null text, zero command and merge order, and Visible
        /// and Enabled false, unlike the other three constructors.
        /// </summary>
        public XwMenuItem()
        {
        }

        /// <summary>
        /// Checked starts false and SubItems stays null.
        /// </summary>
        public XwMenuItem(string text, string shortcutText, int cmd, int mergeOrder)
        {
            _text = text;
            _shortcutText = shortcutText;
            _cmd = cmd;
            _mergeOrder = mergeOrder;
            _visible = true;
            _enabled = true;
        }

        /// <summary>
        /// Sets the text to "-" with empty shortcut text and command 0; Visible and Enabled are
        /// true.
        /// </summary>
        public XwMenuItem(int mergeOrder)
        {
            _text = "-";
            _mergeOrder = mergeOrder;
            _shortcutText = string.Empty;
            _visible = true;
            _enabled = true;
        }

        /// <summary>
        /// Command stays 0, and the given menu, which may be null, becomes SubItems.
        /// </summary>
        public XwMenuItem(string text, int mergeOrder, XwMenu submenu)
        {
            _text = text;
            _mergeOrder = mergeOrder;
            _subItems = submenu;
            _shortcutText = string.Empty;
            _visible = true;
            _enabled = true;
        }
    }
}
