/*
 * Restricts a text box to input matching a regex, keeping the last fully valid value and restoring
 * it when input fails. HasFocusMatch is a looser pattern checked on every edit, and Match is the
 * strict pattern a value must meet to become the committed _maskedText. An edit that fails the
 * loose pattern reverts at once. Text that fails the strict pattern during validation, as on focus
 * loss, falls back to the last committed value.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.Sys;
using Core.UI;

namespace Sketch.UI.Controls
{
    public partial class MaskedTextBox : UserControl
    {
        public MaskedTextBox()
        {
            InitializeComponent();
            // Both patterns are set before MaskedText because its setter validates against _regex.
            // The defaults accept unsigned decimals, and the loose pattern also allows partial
            // forms such as "" or "3." while typing.
            HasFocusMatch = @"^\d*(\.\d*)?$";
            Match = @"^\d+(\.\d+)?$";
            MaskedText = "0.0";
            Core.UI.LanguageReplacer.Replace(this);
        }

        private string _match;
        /// <summary>
        /// Regex for partial matches accepted while the user is typing.
        /// </summary>
        public string HasFocusMatch
        {
            get
            {
                return _hasFocusMatch;
            }
            set
            {
                _hasFocusMatch = value;
                _hasFocusRegex = new Regex(_hasFocusMatch);
            }
        }

        /// <summary>
        /// Regex to ensure entire text matches.
        /// </summary>
        public string Match
        {
            get { return _match; }
            set
            {
                _match = value;
                _regex = new Regex(_match);
            }
        }

        // the match before displaying, used primarily to match if focus is on the control
        private string _hasFocusMatch;

        public string MaskedText
        {
            get
            {
                return _maskedText;
            }
            set
            {
                _tb.Text = value;
                ValidateText();
            }
        }

        public void ValidateText()
        {
            // With the default patterns, "3." passes HasFocusMatch but fails Match, so here the
            // text reverts to the last committed value, such as "0.0".
            var mathes = _regex.IsMatch(_tb.Text);
            if (mathes)
            {
                _maskedText = _tb.Text;
            }
            else
            {
                // The intermediate value is reset as well, so the next partial match starts from
                // the committed text.
                _hasFocusMaskedText = _maskedText;
                _tb.Text = _maskedText;
            }
        }

        // old display value
        private string _maskedText;

        // intermediate display value while control has focus
        private string _hasFocusMaskedText;

        System.Text.RegularExpressions.Regex _hasFocusRegex;
        System.Text.RegularExpressions.Regex _regex;

        private void _tb_LostFocus(object sender, RoutedEventArgs e)
        {
            ValidateText();
        }

        private void _tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool hasFocusMatches = _hasFocusRegex.IsMatch(_tb.Text);
            if (hasFocusMatches)
            {
                _hasFocusMaskedText = _tb.Text;
            }
            else
            {
                // A rejected edit restores the committed value and skips the strict check.
                _tb.Text = _maskedText;
                return;
            }

            // Only an edit that also passes the strict pattern is committed, so partial input
            // while typing never replaces _maskedText.
            bool matches = _regex.IsMatch(_hasFocusMaskedText);
            if (matches)
            {
                _maskedText = _hasFocusMaskedText;
            }
        }
    }
}
