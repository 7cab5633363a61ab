/*
 * Pairs a MaskedTextBox (_tb) with a combo box (_cb) to make an editable combo whose typed text is
 * filtered by a regex built from the four Allow settings. Every Allow setter rebuilds that regex
 * through SetMaskedTextBoxMatches and pushes it into both of the text box's patterns. Key presses
 * mark printable input so the text-changed handler can autocomplete against item contents, while
 * arrow keys and the mouse wheel step the combo selection. The _userSelectionChanged flag stops a
 * selection made by autocomplete from copying the item back and selecting the whole text.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Core.Sys;
using System.ComponentModel;
using Core.UI;

namespace Sketch.UI.Controls
{
    public partial class MaskedComboBox
    {
        private bool _allowLetters = true;
        private bool _allowNumbers = true;
        private bool _allowAllSpecialChars = true;
        private char[] _allowedSpecialChars = new char[] { };

        public MaskedComboBox()
            : base()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into _tb. With the default all-true
            // flags it sets both patterns to "^.*$", so the empty MaskedText that follows passes
            // validation.
            SetMaskedTextBoxMatches();
            _tb.MaskedText = "";
            _tb._tb.TextChanged += _tb_TextChanged;
            _tb._tb.KeyDown += _tb_KeyDown;
            _tb._tb.MouseWheel += _tb_MouseWheel;
            _cb.SelectionChanged += _cb_SelectionChanged;
            Core.UI.LanguageReplacer.Replace(this);
        }

        public object SelectedItem
        {
            get { return _cb.SelectedItem; }
            set { _cb.SelectedItem = value; }
        }

        public ItemCollection Items
        {
            get { return _cb.Items; }
        }

        public string MaskedText
        {
            get
            {
                return _tb.MaskedText;
            }
            set
            {
                _tb.MaskedText = value;
            }
        }

        public Xm8RadComboBox InternalComboBox
        {
            get { return _cb; }
        }

        [Description("Determines whether textbox will accept letters (A-Za-z, but in any language)")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool AllowLetters
        {
            get { return _allowLetters; }
            set
            {
                _allowLetters = value;
                SetMaskedTextBoxMatches();
            }
        }

        [Category("Behavior")]
        [Description("Determines whether textbox will accept numbers (0-9)")]
        [DefaultValue(true)]
        public bool AllowNumbers
        {
            get { return _allowNumbers; }
            set
            {
                _allowNumbers = value;
                SetMaskedTextBoxMatches();
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Determines whether textbox will accept any special character including space.  If false specify which are accepted by setting the AllowedSpecialChars property.  If true it will reset AllowedSpecialChars")]
        public bool AllowAllSpecialChars
        {
            get { return _allowAllSpecialChars; }
            set
            {
                // Clearing the list first keeps the two special-char properties consistent. The
                // list setter only forces this flag false for a non-empty array, so this
                // assignment does not loop back here.
                if (value && AllowedSpecialChars.Length > 0)
                {
                    AllowedSpecialChars = new char[] { };
                }
                _allowAllSpecialChars = value;
                SetMaskedTextBoxMatches();
            }
        }

        [Description("If AllowAllSpecialChars is false, specifies which special chars are allowed.  If set to a non-empty value it will set AllowAllSpecialChars to false")]
        [DefaultValue(new char[] { })]
        [Category("Behavior")]
        public char[] AllowedSpecialChars
        {
            get { return _allowedSpecialChars; }
            set
            {
                // Null is stored as an empty array so SetMaskedTextBoxMatches can always iterate
                // it. A non-empty array switches AllowAllSpecialChars off, and that setter, given
                // false, leaves this list alone.
                _allowedSpecialChars = value ?? new char[] {};
                if (_allowedSpecialChars.Length > 0) AllowAllSpecialChars = false;
                SetMaskedTextBoxMatches();
            }
        }

        /// <summary>
        /// Builds one anchored character-class pattern, so any text made only of permitted
        /// characters, including the empty string, matches. With special chars restricted it lists
        /// the allowed ranges plus escaped chars, e.g. letters and numbers on with {'-','_'} gives
        /// "^[a-zA-Z0-9\-_]*$". With all special chars allowed it negates the excluded ranges
        /// instead, e.g. numbers off gives "^[^0-9]*$".
        /// </summary>
        private void SetMaskedTextBoxMatches()
        {
            StringBuilder sb = new StringBuilder("^[");
            if (!AllowAllSpecialChars)
            {
                if (AllowLetters) sb.Append("a-zA-Z");
                if (AllowNumbers) sb.Append("0-9");
                foreach (char c in AllowedSpecialChars)
                {
                    // These four characters have special meaning inside a regex character class,
                    // so they are escaped to count as literals.
                    if (c == '^' || c == '-' || c == ']' || c == '\\') sb.Append('\\');
                    sb.Append(c);
                }
            }
            else if (!AllowLetters || !AllowNumbers)
            {
                sb.Append('^');
                if (!AllowLetters) sb.Append("a-zA-Z");
                if (!AllowNumbers) sb.Append("0-9");
            }
            else
            {
                // Everything is allowed, so no class is built and the method returns early.
                _tb.Match = "^.*$";
                _tb.HasFocusMatch = _tb.Match;
                return;
            }

            sb.Append("]*$");
            _tb.Match = sb.ToString();
            _tb.HasFocusMatch = sb.ToString();
        }

        /// <summary>
        /// Set by _tb_KeyDown for printable keys and consumed by the next text change, so only
        /// typing triggers autocomplete, not programmatic text changes.
        /// </summary>
        bool _userAddedCharacter;
        void _tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!_userAddedCharacter) return;
            // Cleared before MaskedText is set below, because that assignment raises this event
            // again and the nested call must return at once.
            _userAddedCharacter = false;
            int s = _tb._tb.SelectionStart;
            // Autocomplete runs only when the caret sits at the end of non-empty text, that is,
            // while the user is appending.
            if (s == 0 || s != _tb.MaskedText.Length) return;
            // Takes the first item whose content starts with the typed text and expects Items to
            // hold RadComboBoxItem entries. Example: typing "Ap" with an item "Apple" gives s = 2,
            // text "Apple" and a selection of start 2, length 3, so the next keystroke replaces
            // "ple".
            var v = _cb.Items.Cast<Telerik.Windows.Controls.RadComboBoxItem>().FirstOrDefault(i => i.Content.ToString().StartsWith(_tb.MaskedText));
            if (v == null) return;
            _tb.MaskedText = v.Content.ToString();
            _tb._tb.SelectionStart = s;
            _tb._tb.SelectionLength = _tb.MaskedText.Length - s;
            // Suppresses _cb_SelectionChanged while the match is selected, so that handler does
            // not select the whole text.
            _userSelectionChanged = false;
            _cb.SelectedItem = v;
            _userSelectionChanged = true;
        }

        void _tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyHelper.IsPrintableCharacter(e.Key))
            {
                _userAddedCharacter = true;
            }

            if (e.Key == Key.Up)
            {
                // Clamped at index 0, so from no selection (-1) both Up and Down land on item 0.
                // With no items, Down yields -1 and nothing is selected.
                _cb.SelectedIndex = Math.Max(0, _cb.SelectedIndex - 1);
            }
            else if (e.Key == Key.Down)
            {
                _cb.SelectedIndex = Math.Min(Items.Count - 1, _cb.SelectedIndex + 1);
            }
        }

        void _tb_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive delta moves to the previous item, mirroring the Up key.
            if (e.Delta > 0)
            {
                _cb.SelectedIndex = Math.Max(0, _cb.SelectedIndex - 1);
            }
            else if (e.Delta < 0)
            {
                _cb.SelectedIndex = Math.Min(Items.Count - 1, _cb.SelectedIndex + 1);
            }
        }

        bool _userSelectionChanged = true;
        
        void _cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems means a deselection, which leaves the text unchanged.
            if (!_userSelectionChanged || e.AddedItems.Count == 0) return;
            _tb.MaskedText = ((Telerik.Windows.Controls.RadComboBoxItem)(e.AddedItems[0])).Content.ToString();
            _tb._tb.SelectionStart = 0;
            // Selects the whole text so that typing replaces the chosen item's text.
            _tb._tb.SelectionLength = _tb.MaskedText.Length;
            _tb.Focus();
        }
    }
}
