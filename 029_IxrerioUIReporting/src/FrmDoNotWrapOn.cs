/*
 * Shows a checklist of the supported wrap characters and lets the user pick which ones to ignore.
 * Initialize fills the list from the caller's wrap characters. It records which list row stands
 * for which character and checks the rows already in the ignore list. OK then rebuilds
 * DoNotWrapOnChars from the checked rows. Initialize must run before the dialog is shown, and the
 * result is read from DoNotWrapOnChars after OK.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal partial class FrmDoNotWrapOn : FormBase
    {
        /// <summary>
        /// Holds the result. Initialize clears it and only OK refills it, so after Cancel it stays
        /// empty.
        /// </summary>
        private readonly List<char> _checkedCharsList = new List<char>();
        /// <summary>
        /// Maps each checklist row index to the character it stands for, because the rows show
        /// localized labels rather than the characters themselves.
        /// </summary>
        private readonly Dictionary<int, char> _indexToCharMap = new Dictionary<int, char>();

        public FrmDoNotWrapOn()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        [NotNull]
        public List<char> DoNotWrapOnChars 
        {
            // Returns the field itself, not a copy, so a later Initialize or OK changes the list a
            // caller already holds.
            get { return _checkedCharsList; }
        }

        public void Initialize([NotNull] char[] wrapChars, [NotNull] List<char> doNotWrapOnChars)
        {
            _clbDoNotWrapChars.Items.Clear();
            _indexToCharMap.Clear();
            _checkedCharsList.Clear();

            for (int i = 0; i < wrapChars.Length; i++)
            {
                char wrapChar = wrapChars[i];
                string checkBoxStringFromWrapChar = GetCheckBoxStringFromWrapChar(wrapChar);
                // Characters with no label (the default case gives an empty string) are left out.
                // A character whose label is already listed is skipped, so each row maps to
                // exactly one character. For example, wrapChars ":a:" yields a single row, for
                // ':'.
                if (!string.IsNullOrEmpty(checkBoxStringFromWrapChar) && !_clbDoNotWrapChars.Items.Contains(checkBoxStringFromWrapChar))
                {
                    _clbDoNotWrapChars.Items.Add(GetCheckBoxStringFromWrapChar(wrapChar));
                    // Count - 1 is the index of the row just added, because items are appended in
                    // order.
                    _indexToCharMap.Add(_clbDoNotWrapChars.Items.Count - 1, wrapChar);
                }
            }

            LoadCheckboxes(doNotWrapOnChars);
        }

        private void LoadCheckboxes([NotNull] IEnumerable<char> doNotWrapOnChars)
        {
            int index;
            foreach (char c in doNotWrapOnChars)
            {
                // Characters in the ignore list that have no row are passed over without error.
                if (GetCharIdx(c, out index))
                {
                    _clbDoNotWrapChars.SetItemChecked(index, true);
                }
            }
        }

        /// <summary>
        /// Searches the map linearly for the row of a character. If there is none, it returns false
        /// with index -1.
        /// </summary>
        private bool GetCharIdx(char doNotWrapChar, out int index)
        {
            foreach (var pair in _indexToCharMap)
            {
                if (pair.Value == doNotWrapChar)
                {
                    index = pair.Key;
                    return true;
                }
            }

            index = -1;
            return false;
        }

        [NotNull]
        private string GetCheckBoxStringFromWrapChar(char wrapChar)
        {
            string retval;
            // Only these eleven characters are offered. Each label comes from a resource formatted
            // with the character.
            switch (wrapChar)
            {
                case ':':
                    retval = RS.REP_UI_WRAP_COLON(wrapChar);
                    break;
                case ';':
                    retval = RS.REP_UI_WRAP_SEMI_COLON(wrapChar);
                    break;
                case '?':
                    retval = RS.REP_UI_WRAP_QUESTION_MARK(wrapChar);
                    break;
                case '$':
                    retval = RS.REP_UI_WRAP_CURRENCY_SYMBOL(wrapChar);
                    break;
                case ')':
                    retval = RS.REP_UI_WRAP_RIGHT_PARENTHESIS(wrapChar);
                    break;
                case '!':
                    retval = RS.REP_UI_WRAP_EXCLAMATION_MARK(wrapChar);
                    break;
                case '=':
                    retval = RS.REP_UI_WRAP_EQUALS_SIGN(wrapChar);
                    break;
                case '-':
                    retval = RS.REP_UI_WRAP_HYPHEN(wrapChar);
                    break;
                case '.':
                    retval = RS.REP_UI_WRAP_PERIOD_DECIMAL(wrapChar);
                    break;
                case '_':
                    retval = RS.REP_UI_WRAP_UNDERSCORE(wrapChar);
                    break;
                case '\\':
                    retval = RS.REP_UI_WRAP_BACKSLASH(wrapChar);
                    break;
                default:
                    retval = string.Empty;
                    break;
            }
            return retval;
        }

        private void LoadDoNotWrapChars()
        {
            _checkedCharsList.Clear();
            if (_clbDoNotWrapChars.CheckedItems.Count > 0)
            {
                // Collects the characters of checked rows in row order. The ContainsKey check
                // skips any row without a mapped character.
                foreach (int index in _clbDoNotWrapChars.CheckedIndices)
                {
                    if (_indexToCharMap.ContainsKey(index))
                    {
                        _checkedCharsList.Add(_indexToCharMap[index]);
                    }
                }
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // The result is built before DialogResult is set, so it is complete by the time the
            // caller sees OK.
            LoadDoNotWrapChars();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
