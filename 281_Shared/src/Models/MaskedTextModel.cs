using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys.NoRes;


namespace Shared.Models
{
    /// <summary>
    /// Holds the masked value as a char buffer aligned with _format. Input positions hold (char)0
    /// when blank, and the blanks are turned into spaces only when Text is built. Every position
    /// index refers to _format, not to the mask string.
    /// </summary>
    public class MaskedTextModel
    {

        public MaskedTextModel()
        {
            SetupMask();    // Initialize masked text box information.

        }
        /// <summary>
        /// Set while ChangeTextAndSelection notifies the view, so that the view's echoed text and
        /// selection callbacks are ignored instead of being processed again.
        /// </summary>
        private bool _isChanging;

        public event Action<string> SetDisplayText;
        public event Action<int, int> SetSelectedText;
        public event EventHandler TextChanged;
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// The order matters. The index of a char in this string is cast to MaskCharIndex and used
        /// to pick a regex from _maskSetRegex, and an upper-case mask char forces the typed char to
        /// upper case.
        /// </summary>
        private const string MaskChars = "naAtTuUxXcCsShHoWmfgP";

        private string _format;
        private int[] _groupBoundaries;
        private List<int> _maskCharPosMap;
        private MaskType _maskType;
        private string _dynamicMaskChars = string.Empty;
        private readonly List<string> _dynamicRegex = new List<string>(1);
        private bool _searchRight;
        protected int _selectionLength;
        protected int _selectionStart;
        [NotNull]
        private string _workingMaskedValue;
        private bool _readOnly;

        /// <summary>
        /// A digit run followed by a mask char repeats that char. For example, "256c" gives 256
        /// input positions, all mapped to the 'c'.
        /// </summary>
        private string _mask = "256c";

        protected virtual bool AddChar(char c, bool doDelete, bool advance, [NotNull] StringBuilder b)
        {
            bool retval = false;

            if (c == '\b' || c == '\u007F')
            {   // backspace or delete
                if (SelectionLength == 0 && c == '\b')
                {   // Backspace removes the char to the left of the caret
                    _selectionStart -= 1;
                    if (_selectionStart < 0)
                    {   // can't backspace from 0th pos
                        _selectionStart = 0;
                        return false;
                    }
                    // Steps the caret left past hard-coded chars, so backspace removes the nearest
                    // input char rather than a literal.
                    while (_selectionStart > 0 && !IsInputCharacterPos(_selectionStart))
                    {
                        _selectionStart -= 1;
                    }

                    // Position 0 is a literal and no input char lies to its left, so there is
                    // nothing to remove.
                    if (_selectionStart == 0 && !IsInputCharacterPos(_selectionStart))
                    {
                        return false;
                    }
                }

                DeleteFromStringBuilder(b);
                // MoveCaretToValidPos reads _workingMaskedValue through GetTextEnd, so the buffer
                // must be stored first.
                _workingMaskedValue = b.ToString();  // needed for moveToValidPos

                MoveCaretToValidPos();
                retval = true;
            }
            else if (IsValidCharForPos(ref c, ref _selectionStart, true))
            {
                if (doDelete)
                {
                    DeleteFromStringBuilder(b);
                    _workingMaskedValue = b.ToString();  // needed for moveToValidPos
                    if (advance && IsInputCharacterPos(_selectionStart))
                    {
                        MoveCaretToValidPos();  // Position cursor in front of first char, making sure it's a valid char
                    }
                }
                // When _selectionStart landed on a literal that matched the typed char, the
                // literal is kept and only the caret moves past it.
                if (IsInputCharacterPos(_selectionStart))
                {
                    // Shifting right makes room inside the group. If the group's last slot is
                    // already filled, nothing shifts and the char overwrites the current one.
                    ShiftGroupRight(_selectionStart, 1, b);
                    b[_selectionStart] = c;
                }
                _selectionStart += 1;
                if (advance)
                {
                    MoveCaretToValidPos();
                }
                else
                {
                    SelectionLength = 0;
                }
                retval = true;
            }
            else if (_searchRight)
            {
                // find next hard-coded char that matches, right of selection, and move past it
                int i = DoSearchRight(c);
                // DoSearchRight returns 0 when nothing matches, so a rejected char leaves the
                // caret where it was.
                if (i > 0)
                {   // matching hard-coded char was found
                    _selectionStart += i;
                    SelectionLength = 0;
                    retval = true;
                }
            }
            return retval;
        }


        /// <summary>
        /// Writes every literal from _format back into the buffer, because deletes and shifts may
        /// have nulled or overwritten those slots. The builder must be at least _format.Length
        /// long.
        /// </summary>
        private void AddFormatChars([NotNull] StringBuilder builder)
        {
            int ptr = 0;
            string chars = _format;
            foreach (char t in chars)
            {
                if (!t.Equals(' '))
                {   // Hard-coded format char
                    builder[ptr] = t;
                }
                ++ptr;
            }
        }

        /// <summary>
        /// If start is a blank space, look for the next non-blank input char to the right of it.
        /// If one is found within the same group and valid for the preceding input position, start stays;
        /// otherwise that char's position is returned.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int AdvanceStartForBlanks(int start, [NotNull] StringBuilder b)
        {
            int txtLength = b.Length;

            // Only a blank (null) slot triggers the search. A filled slot, or a start at or past
            // the end, is returned unchanged.
            if (start >= txtLength || b[start] != 0)
            {
                return start;
            }

            int ptr = start + 1;
            for (; ptr < txtLength; ++ptr)
            {   // Advance to next input char that's not null
                if (b[ptr] == 0 || (!IsInputCharacterPos(ptr)))
                    continue;
                
                break;
            }
            if (ptr == txtLength)
            {   // Didn't find a subsequent char that's not null
                return start;    // Return original location since there are no more chars anywhere after the start
            }

            // previous may end at -1 when no input position lies left of ptr. IsValidCharForPos
            // then returns false for it.
            int previous = ptr - 1;
            for (; previous >= 0; --previous)
            {   // find input char to left of 'ptr'
                if (IsInputCharacterPos(previous))
                    break;
            }

            char c = b[ptr];
            // Start is kept when the next char is in the same group and could slide into the
            // preceding input slot. In that case the later shift-left closes the gap. Otherwise
            // the deletion jumps to that char.
            if (ptr == txtLength || (FindRightBoundary(start) > ptr && IsValidCharForPos(ref c, ref previous)))
            {
                ptr = start;
            }
            return ptr;
        }

        /// <summary>
        /// Build entire formatted string using value, which is assumed to include
        /// no formatting chars.
        /// </summary>
        /// <param name="txtvalue"></param>
        /// <returns></returns>
        private bool BuildMaskedTextFromValue(string txtvalue)
        {
            string currMaskedValue = _workingMaskedValue;
            StringBuilder builder = GetStringBuilder();
            // The whole current text is selected, so the first AddChar replaces everything and the
            // rest append.
            _selectionStart = 0;
            SelectionLength = Text.Length;
            if (string.IsNullOrEmpty(txtvalue))
            {
                // An empty value becomes a single backspace, which over the full selection clears
                // the buffer.
                txtvalue = "\b";
            }
            var charArray = txtvalue.ToCharArray();

            foreach (char newChar in charArray)
            {
                // One rejected char aborts the whole rebuild and restores the previous value, so a
                // partial value is never kept.
                if (!AddChar(newChar, (SelectionLength > 0), true, builder))
                {
                    _workingMaskedValue = currMaskedValue;  // restore old value
                    return false;
                }
            }
            AddFormatChars(builder);
            _workingMaskedValue = builder.ToString();
            return true;
        }

        private void ChangeMask()
        {
            // The unmasked value is read before SetupMask, because SetupMask rebuilds the position
            // map that extraction depends on.
            string unmasked = GetUnmaskedText();
            SetupMask();    // recalculate mask vars whenever mask or property changes
            BuildMaskedTextFromValue(unmasked);
            ChangeTextAndSelection();
        }

        private void ChangeTextAndSelection()
        {
            Action<string> tempDisplay;
            Action<int, int> tempSelect;
            EventHandler tempText;

            _isChanging = true;
            // Each handler is copied to a local before it is invoked, so an unsubscribe during the
            // call cannot cause a null invocation.
            tempDisplay = SetDisplayText;
            // selStart is captured before the display callback runs, so the view's echoed
            // selection change cannot alter what is reported next.
            int selStart = _selectionStart;
            if (tempDisplay != null)
                tempDisplay(Text);
            tempSelect = SetSelectedText;
            if (tempSelect != null)
                tempSelect(selStart, SelectionLength);
            tempText = TextChanged;
            if (tempText != null)
                tempText(this,new EventArgs());
            _isChanging = false;

        }
        /// <summary>
        /// Delete selected text, or, if no selection, delete character under and to the right of cursor position.
        /// Moves contents to right of the deleted text to the left, within its defining group.
        /// </summary>
        /// <param name="b"></param>
        private void DeleteFromStringBuilder([NotNull] StringBuilder b)
        {
            // These checked casts throw OverflowException when a position exceeds the short range,
            // above 32767.
            short tlength = checked((short)(_selectionStart + SelectionLength));
            int p1 = Math.Min(checked((short)_selectionStart), tlength);
            int p2 = Math.Max(checked((short)_selectionStart), tlength);

            int txtLength = b.Length;
            if (p1 == p2)
            {   // There was no selection
                p1 = GetValidPosFromPos(p1, txtLength); // Advance to a valid position
                // No input position exists at or after the caret, so forward delete does nothing.
                if (txtLength == p1)
                {   // There are no more valid chars to the right of or at the caret
                    return;
                }

                p1 = AdvanceStartForBlanks(p1, b);  // If start is on a blank, advance to first subsequent non-blank chars

                p2 = p1 + 1;    // selected first char to right of start and delete it
            }
            // Clears every slot in [p1, p2), literals included. The caller restores the literals
            // with AddFormatChars.
            for (var i = p1; i < p2; ++i)
            {   // Null out space occupied by selected text or char at and to right of caret
                b[i] = (char)0;
            }
            ShiftGroupLeft(p1, p2, b);
            _selectionStart = p1;
            SelectionLength = 0;
        }
        /// <summary>
        /// Handles a delete or backspace when there is no selection.
        /// If there is a selection, or the change is not a single removed char, return false.
        /// </summary>
        /// <returns>true if the change was handled</returns>
        private bool DeleteOrBackspaceNoSelection([NotNull] string rawChangedText, int newSelStart)
        {
            if (SelectionLength != 0)
                return false;

            // The caret moved left, which means the view performed a backspace. Otherwise it was a
            // forward delete.
            bool removeRightmost = (newSelStart < _selectionStart);
            int truncatedEnd = GetPosAfterLastNonBlankChar(_workingMaskedValue);

            // The caret is at or past the last entered char. Deleting there changes no content, so
            // only the caret is updated.
            if ((newSelStart >= truncatedEnd) && (removeRightmost || newSelStart == _selectionStart))
            {
                _selectionStart = newSelStart;
                return true;
            }

            // The view's text is shorter than the filled part plus one, which is taken to mean
            // exactly one char was removed.
            if (rawChangedText.Length < GetPosAfterLastNonBlankChar(_workingMaskedValue) + 1)
            {  // A char was removed
                char c = removeRightmost ? '\b' : '\u007F';
                StringBuilder b = GetStringBuilder();

                // advance is false, so the caret stays where the delete left it instead of jumping
                // ahead.
                AddChar(c, true, false, b);

                AddFormatChars(b);
                _workingMaskedValue = b.ToString();

                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Search right of selection for the first hard-coded char that matches 'c'
        /// and return how far start must be moved to be right of it.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private int DoSearchRight(char c)
        {
            int index = _selectionStart;
            // At position 0 no literal can lie to the left, so there is no anchor for the search.
            if (index == 0)
            {
                return 0;
            }

            // 1st find any hard-coded chars already left of sel start
            while (index != 0 && IsInputCharacterPos(index))
            {
                // Jumps a whole group at a time, so index ends on a group boundary or 0 rather
                // than on a single literal.
                index = FindLeftBoundary(index);
            }

            if (index != 0 && _selectionStart - index <= 1)
            {   // no hard-coded char to anchor the search
                return 0;
            }

            int retVal = 0;
            int index2 = FindRightBoundary(_selectionStart);
            // Only a literal that sits exactly at the next group boundary and equals c is skipped.
            // The return value is the distance to just after it.
            if (index2 < MaxLength && !IsInputCharacterPos(index2) && (c.Equals(_format[index2])))
            {
                retVal = index2 + 1 - _selectionStart;
            }
            return retVal;
        }

        private string ExtractValueFromMaskedText([NotNull] string maskedText)
        {
            var buffer = new StringBuilder(maskedText.Length);

            int i = 0;
            foreach (char c in maskedText)
            {
                char c1 = c;
                // Literals and blank input slots are dropped. For example, "(12_)" with an empty
                // slot gives "12".
                if (IsInputCharacterPos(i) && c != 0)
                {
                    buffer.Append(c1);
                }
                i += 1;
            }
            return buffer.ToString();
        }

        /// <summary>
        /// finds beginning of defining group of masked value at pos,
        /// group is defined as masked value with spacer characters between groups.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private int FindLeftBoundary(int pos)
        {
            // Searches from the last boundary down for the nearest one strictly below pos. If none
            // is found, it falls back to 0.
            int i = _groupBoundaries.Length - 1;
            for (; i > 0; i--)
            {
                if (_groupBoundaries[i] < pos)
                    return _groupBoundaries[i];
            }
            return _groupBoundaries[0];
        }

        /// <summary>
        /// finds end of group of masked value
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private int FindRightBoundary(int pos)
        {
            int i = 0;
            int n = _groupBoundaries.Length;
            // Returns the first boundary strictly above pos. If none is found, it returns the end
            // of _format, which is always the last entry.
            for (; i < n - 1; ++i)
            {
                if (_groupBoundaries[i] > pos)
                    return _groupBoundaries[i];
            }
            return _groupBoundaries[n - 1];
        }

        private int GetDynamicIndexFromPos(int pos)
        {
            // Maps the format position back to the mask char, then to its index in the dynamic
            // lists. _dynamicRegex must have an entry at that index.
            char maskChar = _mask[_maskCharPosMap[pos]];
            int index = _dynamicMaskChars.IndexOf(maskChar);
            return index;
        }

        private MaskCharIndex GetMaskCharIndexFromPos(int pos)
        {
            char c = _mask[_maskCharPosMap[pos]];
            int index = MaskChars.IndexOf(c);
            // A mask char that is not a standard one can only be a dynamic one, because SetupMask
            // admits no other chars as input positions.
            if (index < 0)
            {
                // not a standard mask char, so it is a dynamic mask char
                return MaskCharIndex.DynamicMask;
            }
            return (MaskCharIndex)index;

        }


        [NotNull]
        private StringBuilder GetStringBuilder()
        {   // _workingMaskedValue could be less than length of (fully filled) _format

            int ln = _format.Length;
            var builder = new StringBuilder(ln);
            builder.Append(_workingMaskedValue);
            // The stored value may be shorter than _format. Padding with nulls lets callers index
            // any format position.
            for (int i = builder.Length; i < ln; ++i)
            {  // Pad end with nulls to match _format length
                builder.Append((char)0);
            }
            return builder;
        }

        [NotNull]
        private StringBuilder GetStringBuilderNoPadding()
        {

            int lengthToTrimEnd = _workingMaskedValue.TrimEnd((char)0).Length;

            var builder = new StringBuilder(lengthToTrimEnd);
            builder.Append(_workingMaskedValue.TrimEnd((char)0));

            return builder;
        }
        private int GetTextEnd()
        {
            return GetTextEnd(_workingMaskedValue);
        }

        private int GetTextEnd([NotNull] string text)
        {
            // Without literals the text ends after the last entered char. With literals the whole
            // format length is reachable.
            if (!TreatSpacesAsSpecial)
            {
                return GetPosAfterLastNonBlankChar(text);
            }
            return _format.Length;
        }
        private int GetPosAfterLastNonBlankChar([NotNull] string text)
        {
            int lastValidChar = text.TrimEnd((char)0).Length;
            // For example, if the last filled slot is 3 and slot 4 is a literal, the result is 5,
            // the next input slot.
            return GetValidPosFromPos(lastValidChar, _format.Length);
        }


        public string GetUnmaskedText()
        {
            return ExtractValueFromMaskedText(_workingMaskedValue);
        }

        private int GetValidPosFromPos(int pos, int end)
        {
            while (pos < end)
            {
                if (IsInputCharacterPos(pos))
                {
                    break;
                }
                pos++;
            }
            return pos;
        }

        public bool IsInputCharacterPos(int pos)
        {
            // An entry of -1 marks a hard-coded char. Positions beyond the map count as non-input.
            return pos < _maskCharPosMap.Count && !(_maskCharPosMap[pos] == -1);
        }

        private bool IsValidCharForPos(ref char c, ref int pos)
        {
            return IsValidCharForPos(ref c, ref pos, false);
        }

        private bool IsValidCharForPos(ref char c, ref int pos, bool recurse)
        {
            if (pos < 0 || pos >= _format.Length)
                return false;

            bool isValid;
            if (IsInputCharacterPos(pos))
            {   // user-defined, editable characters
                int mappedCharIndex;
                if (GetMaskCharIndexFromPos(pos) != MaskCharIndex.DynamicMask)
                {
                    mappedCharIndex = (int)GetMaskCharIndexFromPos(pos);
                    isValid = Regex.IsMatch(c.ToString(), _maskSetRegex[mappedCharIndex]);
                    if (isValid && char.IsUpper(MaskChars[mappedCharIndex]))
                    {
                        c = char.ToUpper(c);    // force upper case
                    }
                }
                else
                {
                    mappedCharIndex = GetDynamicIndexFromPos(pos);
                    // Dynamic patterns are matched case-insensitively, while standard patterns use
                    // their regex as written.
                    isValid = Regex.IsMatch(c.ToString(), _dynamicRegex[mappedCharIndex], RegexOptions.IgnoreCase);
                    if (isValid && char.IsUpper(_dynamicMaskChars[mappedCharIndex]))
                    {
                        c = char.ToUpper(c);    // force upper case
                    }
                }
                // With literals present, a space or null blanks out the slot. This keeps later
                // chars in place instead of shifting them.
                if (!isValid && TreatSpacesAsSpecial && (c == ' ' || c == 0))
                {   // force space to be acceptable, which acts as the 'null' equivalent in given position, allows overwrite of field with blank
                    c = (char)0;
                    isValid = true;
                }
            }
            else
            {   // hard-coded chars in format
                isValid = c.Equals(_format[pos]);
                // Only AddChar passes recurse. This lets a typed char skip over a literal and land
                // on the next input slot.
                if (!isValid & recurse)
                {   // Try the next position, since the typed char may belong after the hard-coded char
                    pos++;
                    bool charBeingReplaced = false;
                    if (SelectionLength > 0)
                    {
                        charBeingReplaced = true;
                        // The skipped literal counts as one selected char already consumed. The
                        // count is restored below if the retry fails.
                        --SelectionLength;
                    }
                    isValid = IsValidCharForPos(ref c, ref pos, true);
                    if (!isValid)
                    {
                        // pos and SelectionLength are restored so that a failed check leaves no
                        // side effects.
                        --pos;
                        if (charBeingReplaced)
                        {
                            ++SelectionLength;
                        }
                    }
                }
            }
            return isValid;
        }
        private void MoveCaretToValidPos()
        {
            _selectionStart = GetValidPosFromPos(_selectionStart, GetTextEnd());
            SelectionLength = 0;
        }

        private bool SelectionContainsHardCodedChar()
        {
            if (SelectionLength == 0)
            {
                return false;
            }
            string selectedFormat = _format.Substring(_selectionStart, SelectionLength);
            foreach (char c in selectedFormat)
            {
                if (c != ' ')
                {
                    return true;
                }
            }
            return false;
        }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                var tempReadOnly = ReadOnlyChanged;
                // The event is raised even when the value is unchanged.
                if (tempReadOnly != null)  // Fire event notifications even if no change was made so the parent user control can refresh visual indicator of captioned textbox
                    tempReadOnly(null,EventArgs.Empty);
            }
        }

        public string Mask
        {
            get { return _mask; }

            set
            {
                // A null or empty mask is ignored, so the model always keeps a usable mask.
                if (!String.IsNullOrEmpty(value))
                {
                    if (_mask == value)
                        return;
                    _mask = value;
                    _maskType = MaskType.User;
                    ChangeMask();
                }
            }
        }

        public virtual MaskType MaskType
        {
            get { return _maskType; }

            set
            {
                if (value != _maskType)
                {
                    _maskType = value;
                    if (_maskType != MaskType.User)
                    {   // Get new mask pattern to match type
                        // Indexes MaskDefs by the enum value, so the enum order and the
                        // definitions list must stay aligned.
                        string tempMask = MaskConstants.MaskDefs[(int)_maskType];
                        if (tempMask != _mask)
                        {
                            _mask = tempMask;
                            ChangeMask();
                        }
                    }

                }
            }
        }
        public int MaxEnterableChars { get; private set; }

        public int MaxLength
        {
            get
            {
                return _format.Length;
            }
        }


        [DefaultValue(0)]
        [Browsable(false)]
        public char NextAvailableMaskChar
        {
            get
            {
                char maskChar = 'a';
                string toLower = MaskChars.ToLower();
                string dMaskChars = _dynamicMaskChars.ToLower();
                // Returns the first lower-case letter, counting up from 'a', that is not used by
                // any standard or dynamic mask char.
                while (toLower.IndexOf(maskChar) >= 0 || dMaskChars.IndexOf(maskChar) >= 0)
                {
                    ++maskChar;
                }
                return maskChar;
            }
        }
        public virtual bool SearchRight
        {
            get
            {
                return _searchRight;
            }

            set
            {
                _searchRight = value;
            }
        }
        public int SelectionLength { get; private set; }

        public int SelectionStart
        {
            get
            {
                return _selectionStart;
            }
        }
        /// <summary>
        /// True when a blank input slot lies before the last entered char, meaning the user skipped
        /// a position.
        /// </summary>
        public bool SkippedInputPosition
        {
            get
            {
                if (!TreatSpacesAsSpecial)
                {
                    return false;
                }
                bool retVal = false;
                string uText = UnmaskedText;
                string txt = _workingMaskedValue;
                int txtLength = txt.Length;
                int uLength = uText.Length;
                int uIndex = 0;

                for (int i = 0; i < txtLength; ++i)
                {
                    // Scanning stops once every entered char has been counted. Trailing blanks are
                    // not reported as skipped.
                    if (uIndex == uLength) break; // All the non-blank characters have already been found
                    if (IsInputCharacterPos(i))
                    {
                        if (txt[i] == 0)
                        {
                            retVal = true;
                            break;
                        }
                        ++uIndex;
                    }
                }

                return retVal;

            }
        }

        public virtual string Text
        {
            get
            {
                StringBuilder builder = GetStringBuilder();
                int ln = builder.Length;
                for (int i = 0; i < ln; i++)
                {
                    // Literals always come from _format, so the display shows them even where the
                    // buffer holds null.
                    if (!char.Equals(_format[i], ' '))
                    {
                        builder[i] = _format[i];
                    }
                    if (builder[i] == 0)
                    {   // null chars in builder are shown as spaces
                        builder[i] = Convert.ToChar(" ");
                    }
                }
                return builder.ToString();
            }
            set
            {
                TrySetText(value);
            }
        }

        public virtual string TextNoPadding
        {
            get
            {
                // Only the filled part is rendered, so trailing blank slots do not appear as
                // spaces.
                StringBuilder builder = GetStringBuilderNoPadding();
                int ln = builder.Length;
                for (int i = 0; i < ln; i++)
                {   // setting builder char to ' ' when it was null
                    if (!char.Equals(_format[i], ' '))
                    {
                        builder[i] = _format[i];
                    }
                    if (builder[i] == 0)
                    {
                        builder[i] = Convert.ToChar(" ");
                    }
                }
                return builder.ToString();
            }
            set
            {
                TrySetText(value);
            }
        }
        public bool TreatSpacesAsSpecial { get; set; }
        public virtual string UnmaskedText
        {
            get
            {
                return GetUnmaskedText();
            }
        }

        public void AddDynamicMaskChar(char maskChar, string regEx)
        {
            // The char and its regex are appended in parallel, so the index of one is the index of
            // the other. Call SetupMask through Mask or MaskType afterwards for the new char to
            // count as an input char.
            _dynamicMaskChars += maskChar.ToString();
            _dynamicRegex.Add(regEx);
        }

        public void ClearDynamicMaskChar()
        {
            _dynamicMaskChars = string.Empty;
            _dynamicRegex.Clear();
        }

        public void SetSelection(int selectionStart, int selectionLength)
        {
            // The view echoes our own SetSelectedText call back. Ignoring it here prevents a
            // feedback loop.
            if (_isChanging)
            {   // Ignore setSelection while keyboard input is in progress
                return;
            }

            int textEnd = GetTextEnd();

            // The selection is clamped so it never extends past the text end. A start beyond the
            // end lands on the end with length 0.
            _selectionStart = Math.Min(selectionStart, textEnd);

            SelectionLength = Math.Min(textEnd - _selectionStart, selectionLength);

            Action<int, int> temp = SetSelectedText;

            if (temp != null)
                temp(_selectionStart, SelectionLength);

        }

        internal bool TextChanging([NotNull] string rawChangedText, int selStart)
        {
            // An echo of the current display or unmasked text with an unchanged caret needs no
            // processing.
            if (_isChanging || (_selectionStart == selStart && (rawChangedText == Text || rawChangedText == UnmaskedText)))
                return true;

            rawChangedText = TrimToSelectionStart(rawChangedText, selStart);

            // A single-char deletion is tried first. Any other change is treated as replacing the
            // selection.
            bool success = DeleteOrBackspaceNoSelection(rawChangedText, selStart);

            if (!success)
            {
                // A selection that spans a literal is not auto-advanced past literals while
                // typing.
                success = TextChangingReplaceSelection(rawChangedText, !SelectionContainsHardCodedChar());
            }

            ChangeTextAndSelection();

            return success;
        }

        public bool TrySetText([NotNull] string text)
        {
            _selectionStart = 0;
            // The entire current value is selected, so TextChanging replaces it all with the new
            // text.
            SelectionLength = _workingMaskedValue.Length;
            return TextChanging(text, text.Length);
        }
        public bool TrySetUnmaskedText(string text)
        {
            if (text == UnmaskedText)
            {
                return true;
            }
            bool retVal = BuildMaskedTextFromValue(text);
            ChangeTextAndSelection();
            return retVal;
        }

        public void Entered()
        {
            // If changing values, move cursor to first entry field
            if (UnmaskedText.Length == 0)
            {   // Changing to a textbox containing empty text
                int firstEnterablePos = GetFirstUserEnterableChar(0);
                // GetFirstUserEnterableChar returns int.MinValue when the mask has no input chars,
                // so the result is clamped to 0.
                SetSelection(firstEnterablePos > 0 ? firstEnterablePos : 0, 0);
            }
        }
        /// <summary>
        /// Get first char that can be entered by a user, starting at 'startPos'
        /// </summary>
        /// <param name="startPos"></param>
        /// <returns></returns>
        private int GetFirstUserEnterableChar(int startPos)
        {
            int ln = _mask.Length;

            // first, count the user-enterable chars
            int rightMostUserEnterable = 0;
            int i = 0;
            for (; i < ln; ++i)
            {
                char c = _mask[i];
                if (MaskChars.IndexOf(c) >= 0 || _dynamicMaskChars.IndexOf(c) >= 0)
                {
                    ++rightMostUserEnterable;
                }
                if (startPos == rightMostUserEnterable)
                {   // found ptr in original mask parallel to the passed in arg 'startPos'
                    break;
                }
            }
            // continue searching the mask for next user-enterable char
            int pos = i;
            int offset = 0;
            while (pos < ln)
            {
                char c = _mask[pos];
                if (MaskChars.IndexOf(c) >= 0 || _dynamicMaskChars.IndexOf(c) >= 0)
                {
                    return startPos + offset;
                }
                // ':' is a group separator and takes no display position, so it adds no offset.
                if (c == ':')
                {
                    --offset;
                }
                ++pos;
                ++offset;
            }

            return int.MinValue;
        }
        private void SetupMask()
        {   // setup _format (masked character buffer) and position maps from the mask
            int maskLength = _mask.Length;
            _maskCharPosMap = new List<int>(maskLength);
            MaxEnterableChars = 0;
            StringBuilder newMask = new StringBuilder();
            var groupBoundaries = new List<int>();
            groupBoundaries.Add(0);
            bool escapeCharsInFormat = false;
            int i = 0;  // mask ptr
            int j = 0;  // offset, number of formatting chars in mask

            while (i < maskLength)
            {
                char mchar = _mask[i];
                // Input chars appear as spaces in _format and map to their mask index.
                if (MaskChars.IndexOf(mchar) >= 0 || _dynamicMaskChars.IndexOf(mchar) >= 0)
                {   // a replaceable char in the mask (chars that user can fill in like floating placeholders)
                    newMask.Append(" ");
                    _maskCharPosMap.Add(i);
                    ++MaxEnterableChars;
                }
                else if (mchar == ':')
                {
                    // A group starts at display offset j. The --j cancels the ++j at the end of
                    // the loop, because ':' occupies no display slot.
                    groupBoundaries.Add(j);
                    --j;
                }
                else if (Char.IsDigit(mchar))
                {   // put out multiples of replaceable chars that follow
                    string numStr = string.Empty;
                    // This leaves i at the char after the digits. Each repeated slot maps to that
                    // char, and the ++i below skips it. For "3a": 3 blanks, all mapped to 1.
                    for (; i < maskLength && Char.IsDigit(_mask[i]); ++i)
                    {
                        numStr += _mask.ToCharArray()[i];
                    }
                    int n = int.Parse(numStr);
                    newMask.Append(' ', n);
                    MaxEnterableChars += n;
                    j += n;
                    for (int k = 0; k < n; ++k)
                    {
                        _maskCharPosMap.Add(i);
                    }
                    // Together with the ++j at the end of the loop, j advances by exactly n.
                    --j;
                }
                else if (mchar == '\\')
                {   // escape character coming up
                    ++i;
                    // The escaped char is taken literally even if it is a mask char or a digit.
                    newMask.Append(_mask[i]);
                    escapeCharsInFormat = true;
                    _maskCharPosMap.Add(-1);
                }
                else
                {   // hard-coded char
                    newMask.Append(mchar);
                    escapeCharsInFormat = true;
                    _maskCharPosMap.Add(-1);
                }
                ++i;    // everything in mask
                ++j;
            }
            // Space-as-blank handling is enabled only when the format contains literals.
            TreatSpacesAsSpecial = escapeCharsInFormat;
            _format = newMask.ToString();
            // The initial value keeps the literals but drops the trailing blanks.
            _workingMaskedValue = _format.TrimEnd(' ');

            groupBoundaries.Add(_format.Length);
            _groupBoundaries = groupBoundaries.ToArray();
        }

        [NotNull]
        static string[] _maskSetRegex = MaskConstants.BuildMaskSetRegEx();

        private void ShiftGroupLeft(int start, int end, [NotNull] StringBuilder b)
        {   // Shift chars left up to not including end of defining group, or invalid char.
            if (start == end)
            {   // Nothing was deleted
                return;
            }

            int rBoundary = FindRightBoundary(end);
            // When the deletion ends on a boundary, chars are pulled into the start of that group
            // rather than into the deletion start.
            int lBoundary = Math.Max(FindLeftBoundary(end), start); // use right side if boundaries are stacked
            int dest = lBoundary;

            for (int i = end; i < rBoundary; ++i, ++dest)
            {
                char c = b[i];
                // Shifting stops at the first char that would be invalid in its new slot. The
                // remainder of the group stays unshifted.
                if (!IsValidCharForPos(ref c, ref dest))
                {   // No more valid chars to shift left in this group
                    return;
                }
                b[dest] = c;
                b[i] = (char)0;   // assign 0 to indicate empty or no value
            }
        }
        private void ShiftGroupRight(int start, int places, [NotNull] StringBuilder b)
        {
            // Shift chars right towards end of defining group, starting at start.
            int rBoundary = FindRightBoundary(start);
            for (int i = 0; i < places; ++i)
            {
                rBoundary -= 1;
                // The group must have a blank slot at its end for every place shifted. Otherwise
                // no shift happens.
                if (rBoundary < 0 || b[rBoundary] != 0)
                {   // Last character before the group limit isn't blank, do not shift group right
                    return;
                }
            }

            // Don't shift right any farther than the end of the text
            rBoundary = Math.Min(GetTextEnd(), rBoundary);

            if (rBoundary < start)
            {
                return;
            }
            // Works from right to left so that no char is overwritten before it has been moved.
            for (int i = rBoundary - 1; i >= start; --i)
            {
                char c = b[i];
                int newPos = i + places;
                if (!IsValidCharForPos(ref c, ref newPos))
                {   // The char isn't valid at its shifted position
                    return;
                }

                b[newPos] = (c);
            }
        }

        private bool TextChangingReplaceSelection([NotNull] string rawChangedText, bool advancePastNonInput)
        {
            string text = TrimEndBlanksAfterSelection(_workingMaskedValue);
            int selStart = Math.Min(_selectionStart, MaxLength);
            int selEnd = selStart + SelectionLength;
            const string emptyTxt = "";
            // head and tail are the unchanged text around the selection. The inserted text is
            // whatever lies between them in rawChangedText.
            string head = selStart > 0 ? text.Substring(0, selStart) : emptyTxt;
            string tail = selEnd < text.Length ? text.Substring(selEnd) : emptyTxt;

            int skipPast = head.Length + tail.Length;

            // For example, with head length 2, tail length 3 and a raw length of 7, two new chars
            // are taken, starting at the selection.
            string newText = rawChangedText.Substring(_selectionStart, rawChangedText.Length - skipPast);

            // Store a copy of current value, restore in failure cases
            string currMaskedValue = _workingMaskedValue;

            StringBuilder newMaskedValue = GetStringBuilder();
            if (String.IsNullOrEmpty(newText))
                newText = "\b";

            for (int i = 0; i < newText.Length; i++)
            {
                // The caret is not advanced when the next replacement char is the literal that
                // follows, so that literal matches in place.
                if (!AddChar(newText[i], SelectionLength > 0, advancePastNonInput && (!NextCharFitsMask(i, newText)), newMaskedValue))
                {
                    _workingMaskedValue = currMaskedValue;  // restore old value
                    return false;
                }
            }
            AddFormatChars(newMaskedValue);
            _workingMaskedValue = newMaskedValue.ToString();
            return true;
        }
        private bool NextCharFitsMask(int pos, string replacementText)
        {
            int newPos = pos + 1;
            pos = newPos;

            if (newPos >= replacementText.Length || pos < 0 || _selectionStart + 1 >= _format.Length)
                return false;

            // This compares against the slot after the caret, not after pos. The check looks only
            // one literal ahead of the current caret.
            return !IsInputCharacterPos(_selectionStart + 1) && _format[_selectionStart + 1].Equals(replacementText[pos]);
        }

        private string TrimEndBlanksAfterSelection(string text)
        {
            int ln = text.Length;
            int end = ln - 1;
            const char blank = (char)0;
            int i = 0;
            // Removes only the trailing null slots that lie past the selection. Blanks inside or
            // before the selection are kept.
            for (int right = _selectionStart + _selectionLength; end >= right && text[end].Equals(blank); --end)
            {
                ++i;
            }
            return text.Substring(0, ln - i);
        }

        private string TrimToSelectionStart(string text, int curSelStart)
        {
            // Trailing spaces from the view are removed first. The text is then re-padded to reach
            // the caret, plus one space per trailing space in the part after the selection,
            // excluding its first char.
            text = text.TrimEnd();
            string maskedTextWithNoPadding = _workingMaskedValue.TrimEnd((char)0);
            int incomingRightBoundary = Math.Min(curSelStart, MaxLength) + _selectionLength;
            string boundaryTail = incomingRightBoundary < maskedTextWithNoPadding.Length
                                   ? maskedTextWithNoPadding.Substring(incomingRightBoundary) : string.Empty;

            const char blank = ' ';
            int index = curSelStart - text.Length;
            while ((index-- > 0))
            {
                text += blank;
            }
            const char whitespace = ' ';
            int j = boundaryTail.Length - 1;
            while (j > 0 && boundaryTail[j] == whitespace)
            {
                text += blank;
                j -= 1;
            }
            return text;

        }

    }
}
