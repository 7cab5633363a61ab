/*
 * Implements an input mask for a text box. A mask string is compiled into a Format of blanks and
 * literal characters, a map from display positions to mask characters, and group boundaries set by
 * colons. Each edit copies the current text into a StringBuilder padded with NUL characters, where
 * NUL marks an empty input slot. Characters are checked against a regex for each mask character,
 * groups shift left on delete and right on insert, literals are rewritten, and the result turns
 * NULs into spaces. Callers pass a TextBoxData holding text, caret and selection, which the
 * methods update in place and often return as a new copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class XactMaskedTextBoxPresenter : Presenter<XactMaskedTextBoxModel>
    {
        /// <summary>
        /// Builds its own model and compiles the default mask type through the private constructor.
        /// </summary>
        public XactMaskedTextBoxPresenter()
            : this(new XactMaskedTextBoxModel())
        {

        }

        /// <summary>
        /// Number of input slots counted when the mask was compiled, repeated slots included.
        /// </summary>
        public int MaxEnterableChars
        {
            get
            {
                return _model.MaxEnterableChars;
            }
        }

        /// <summary>
        /// When on, a character rejected at the caret may instead move the caret past a matching
        /// literal at the end of the caret's group (see DoSearchRight).
        /// </summary>
        public bool SearchRight
        {
            get { return _model.SearchRight; }
            set { _model.SearchRight = value; }
        }

        /// <summary>
        /// True when the compiled mask has any literal character; blanks inside the text are then
        /// kept as spaces rather than trimmed.
        /// </summary>
        public bool TreatSpaceAsSpecial
        {
            get { return _model.TreatSpacesAsSpecial; }
        }

        /// <summary>
        /// Adds the character and its regex at matching indexes in the two lists. The mask is not
        /// recompiled here, so SetMaskType must run afterwards for the character to count as an
        /// input slot.
        /// </summary>
        public void AddDynamicMaskChar( char maskChar, [NotNull] string regEx )
        {
            _model.DynamicMaskChars += maskChar;
            _model.DynamicRegex.Add( regEx );
        }

        [NotNull]
        public string BlankMask
        {
            get
            {
                // With no literals the format is all blanks, and TrimEnd with an empty array
                // strips white space, so the result is an empty string; otherwise the full format
                // with its literals is returned.
                return _model.TreatSpacesAsSpecial
                           ? _model.Format
                           : _model.Format.TrimEnd( new char[0] );
            }
        }

        /// <summary>
        /// Types txtvalue into data.Text one character at a time from position zero, as if entered
        /// by the user, and writes the formatted text back. Returns false at the first rejected
        /// character, leaving data partly updated: its caret and possibly its text have moved. On
        /// success, trailing empty slots are trimmed and the remaining NULs become spaces.
        /// </summary>
        public bool BuildMaskedTextFromValue( [NotNull] string txtvalue,
                                              [NotNull] TextBoxData data )
        {
            string oldValue = data.Text;
            StringBuilder builder = GetStringBuilder( oldValue );
            data.Start = 0;
            data.Length = 0;
            if( txtvalue == null )
            {
                txtvalue = String.Empty;
            }
            // Any stops at the first character AddChar rejects; the caret in data steps over
            // literals as each character is placed.
            if( txtvalue.Any( inputChar => !AddChar( inputChar, data, data.Length > 0, true, builder ) ) )
            {
                return false;
            }
            AddFormatChars( builder );
            data.Text = Regex.Replace( builder.ToString().TrimEnd( new[] {'\0'} ), @"\0", " " );
            return true;
        }

        /// <summary>
        /// Clears both lists together so their indexes stay aligned; the mask must be recompiled
        /// afterwards for the change to take effect.
        /// </summary>
        public void ClearDynamicMaskChar()
        {
            _model.DynamicMaskChars = String.Empty;
            _model.DynamicRegex.Clear();
        }

        /// <summary>
        /// Keeps only the characters at input slots that are not NUL, dropping literals and
        /// anything past the mask. Example: with input slots 0, 1, 3 and 4 around a '-' at 2,
        /// '12-34' gives '1234'. In a mask with literals, trailing white space is then trimmed.
        /// </summary>
        [NotNull]
        public string ExtractUnMaskedTextFromMaskedText( [NotNull] string maskedText )
        {
            var builder = new StringBuilder( maskedText.Length );
            int position = 0;
            foreach( var c in maskedText )
            {
                char newChar = c;
                if( IsInputCharacterPos( position ) && c != '\0' )
                {
                    builder.Append( newChar );
                }
                position++;
            }
            return TrimIfNeeded( builder.ToString() );
        }

        /// <summary>
        /// True when an input slot holding a space or NUL comes before a later filled input slot,
        /// e.g. '1 3' across three input slots. Always false when the mask has no literals, since
        /// blanks are then trimmed instead.
        /// </summary>
        public bool SkippedInputPositionsExist( string text )
        {
            if( !_model.TreatSpacesAsSpecial )
            {
                return false;
            }

            bool retval = false;
            for( int i = 0; i < text.Length; i++ )
            {
                char c = text[i];

                if( IsInputCharacterPos( i ) )
                {
                    if( c == ' ' || c == '\0' )
                    {
                        retval = true;
                    }
                    else if( retval )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first input slot at or after pos, or end when none comes before it; pos
        /// comes back unchanged when it is already at or past end.
        /// </summary>
        public int GetValidPosFromPos( int pos, int end )
        {
            while( pos < end && !IsInputCharacterPos( pos ) )
            {
                pos++;
            }
            return pos;
        }

        /// <summary>
        /// Removes the character before the caret (backspace) or at the caret (delete), or the
        /// selection when there is one. Returns false, with newData null, when backspace has no
        /// input slot to its left. oldData is changed in place; newData copies its final caret and
        /// the rebuilt text.
        /// </summary>
        public bool HandleBackSpaceOrDelete( bool delete, [NotNull] TextBoxData oldData, [NotNull] out TextBoxData newData )
        {
            StringBuilder builder = GetStringBuilder( oldData.Text );
            newData = null;
            if( oldData.Length == 0 && !delete )
            {
                // Backspace with no selection first steps the caret left to the nearest input
                // slot, skipping literals. E.g. in '12-34' with the caret at 3, it passes the '-'
                // at 2 and stops at slot 1, so '2' is removed.
                int newStart = oldData.Start - 1;
                if( newStart < 0 )
                {
                    return false;
                }
                while( newStart > 0 && !IsInputCharacterPos( newStart ) )
                {
                    newStart--;
                }
                // The walk above stops at zero without testing it, so slot zero is checked here.
                if( newStart == 0 && !IsInputCharacterPos( newStart ) )
                {
                    return false;
                }
                oldData.Start = newStart;
            }
            // With no selection, delete removes the next filled input slot at or after the caret.
            DeleteFromStringBuilder( builder, oldData );
            MoveCaretToValidPos( oldData );
            AddFormatChars( builder );
            newData = new TextBoxData
                          {
                              Length = oldData.Length,
                              Start = oldData.Start,
                              Text = GetFinalText( builder )
                          };
            return true;
        }

        [System.ComponentModel.Browsable( false )]
        [System.ComponentModel.DefaultValue( 0 )]
        public char NextAvailableMaskChar
        {
            get
            {
                // Returns the first character from 'a' upward that is neither a predefined nor a
                // dynamic mask character, compared in lower case.
                char c = 'a';

                string definedMaskChars = MaskConstants.MASK_CHARS.ToLower();
                string usedMaskChars = _model.DynamicMaskChars.ToLower();

                while( definedMaskChars.IndexOf( c ) >= 0 || usedMaskChars.IndexOf( c ) >= 0 )
                {
                    c++;
                }
                return c;
            }
        }

        /// <summary>
        /// Non-custom types ignore the given mask and use the predefined one indexed by the enum
        /// value. Either way the mask is recompiled, replacing Format, the slot map, the group
        /// boundaries and the counts.
        /// </summary>
        public void SetMaskType( MaskType maskType, [NotNull] string mask )
        {
            _model.MaskType = maskType;
            if( _model.MaskType != MaskType.Custom )
            {
                mask = MaskConstants.MaskDefs[(int)_model.MaskType];
            }
            SetupMask( mask );
        }

        public override void Initialized()
        {
            
        }

        [NotNull]
        public string TrimIfNeeded( [NotNull] string text )
        {
            // Strips trailing white space only when the mask has literals; TrimEnd with an empty
            // array trims white space.
            return _model.TreatSpacesAsSpecial ? text.TrimEnd( new char[0] ) : text;
        }

        /// <summary>
        /// Applies a typed or pasted string at oldData's caret and selection; a null or empty
        /// string acts as a single backspace over the selection. On rejection newData is null and
        /// oldData may already have moved.
        /// </summary>
        public bool ValidateText( [NotNull] string changedText,
                                  [NotNull] TextBoxData oldData,
                                  [CanBeNull] out TextBoxData newData )
        {
            StringBuilder b = GetStringBuilder( oldData.Text );
            if( changedText == null )
            {
                changedText = String.Empty;
            }
            if( AddText( changedText, oldData, b ) )
            {
                newData = new TextBoxData
                              {
                                  Length = oldData.Length,
                                  Start = oldData.Start,
                                  Text = GetFinalText( b )
                              };
                return true;
            }
            newData = null;
            return false;
        }
        
        private XactMaskedTextBoxPresenter( [NotNull] XactMaskedTextBoxModel model ) : base( model )
        {
            // Compiles the default mask type; SetMaskType replaces the empty string unless that
            // default is Custom.
            SetMaskType( default( MaskType ), string.Empty );
        }

        /// <summary>
        /// Places one character at the caret, after clearing the selection when doDelete is set.
        /// The character may land further right, because IsValidCharForPos with recursion steps
        /// over literals until one accepts it. advance moves the caret on to the next input slot
        /// afterwards; otherwise only the selection is cleared.
        /// </summary>
        private bool AddChar( char charToAdd,
                              [NotNull] TextBoxData oldData,
                              bool doDelete,
                              bool advance,
                              [NotNull] StringBuilder b )
        {
            int pos = oldData.Start;
            bool isValidChar = IsValidCharForPos( ref charToAdd, ref pos, oldData, true );
            // Start takes the slot the character matched at, even when that slot is a literal.
            oldData.Start = pos;
            if( isValidChar )
            {
                if( doDelete )
                {
                    DeleteFromStringBuilder( b, oldData );
                    // Text is refreshed so GetTextEnd sees the shortened content when the caret
                    // moves and the group shifts.
                    oldData.Text = b.ToString();
                    if( advance && IsInputCharacterPos( oldData.Start ) )
                    {
                        MoveCaretToValidPos( oldData );
                    }
                }
                // A literal that matched is not written; the caret just steps over it.
                if( IsInputCharacterPos( oldData.Start ) )
                {
                    // Makes room by pushing the rest of the group one place right when its last
                    // slot is free; otherwise the character overwrites the slot.
                    ShiftGroupRight( oldData.Start, 1, oldData, b );
                    b[oldData.Start] = charToAdd;
                }
                oldData.Start++;
                if( advance )
                {
                    MoveCaretToValidPos( oldData );
                }
                else
                {
                    oldData.Length = 0;
                }
                return true;
            }
            // A rejected character falls back to jumping over a matching literal, but only when
            // SearchRight is on.
            if( SearchRight )
            {
                int steps = DoSearchRight( charToAdd, oldData );
                if( steps > 0 )
                {
                    oldData.Start += steps;
                    oldData.Length = 0;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes every non-space format character back at its position so literals survive
        /// shifting and deletion, and leaves input slots untouched. The builder must be at least as
        /// long as Format.
        /// </summary>
        private void AddFormatChars( [NotNull] StringBuilder builder )
        {
            int index = 0;
            foreach( char c in _model.Format )
            {
                if( c != ' ' )
                {
                    builder[index] = c;
                }
                index++;
            }
        }

        private bool AddText( [NotNull] IEnumerable<char> newText, [NotNull] TextBoxData oldData, [NotNull] StringBuilder b )
        {
            // False when the selection spans a literal, so the caret is not pushed on to an input
            // slot after each character. Only the first character deletes the selection, because
            // AddChar leaves the length at zero.
            bool advanceStart = !SelectionContainsHardCodedChar( oldData );
            if( newText.Count() == 0 )
            {
                // An empty change becomes a backspace placeholder so the selection still gets
                // deleted; the placeholder is removed below.
                newText = "\b";
            }
            foreach( char charToAdd in newText )
            {
                if( AddChar( charToAdd, oldData, oldData.Length > 0, advanceStart, b ) )
                {
                    continue;
                }
                // A rejected character is skipped when it equals the literal just left of the
                // caret, as when '-' is typed after the caret has already moved past a '-'. Any
                // other rejection fails the whole change.
                int placeToLook = oldData.Start - 1;
                // maybe the user is adding a bunch of formatting chars
                if(
                    !( ( placeToLook >= 0 && placeToLook < _model.Format.Length &&
                         !IsInputCharacterPos( placeToLook ) && _model.Format[placeToLook] == charToAdd ) ) )
                {
                    return false;
                }
            }
            // Removing the placeholder shortens the builder and pulls later characters one place
            // left, so the builder is padded with NULs again and its literals rewritten.
            b.Replace( "\b", String.Empty );
            while( b.Length < b.Capacity )
            {
                b.Append( '\0' );
            }
            AddFormatChars( b );
            return true;
        }

        /// <summary>
        /// Used when deleting at an empty input slot with no selection; finds the next filled input
        /// slot after start. Start is kept when there is none, or when that character lies in the
        /// same group and is valid one input slot to its left, so the later left shift closes the
        /// gap. Otherwise the deletion moves to that filled slot.
        /// </summary>
        private int AdvanceStartForBlanks( int start, [NotNull] TextBoxData oldData, [NotNull] StringBuilder b )
        {
            int length = b.Length;
            if( start >= length || b[start] != '\0' )
            {
                return start;
            }
            int newStart = start + 1;
            while( newStart < length && ( b[newStart] == '\0' || !IsInputCharacterPos( newStart ) ) )
            {
                newStart++;
            }
            if( newStart == length )
            {
                return start;
            }
            // The input slot just before the found character, skipping literals, is where a shift
            // would put it.
            int intendedPos = newStart - 1;
            while( intendedPos >= 0 && !IsInputCharacterPos( intendedPos ) )
            {
                intendedPos--;
            }
            char newChar = b[newStart];
            if( newStart == length ||
                ( FindRightBoundary( start ) > newStart && IsValidCharForPos( ref newChar, ref intendedPos, oldData ) ) )
            {
                newStart = start;
            }
            return newStart;
        }

        /// <summary>
        /// Blanks the selection, or one character when there is none, then pulls the rest of its
        /// group left and leaves the caret at the deleted position with no selection. With no
        /// selection, nothing happens when no input slot remains before the end of the text.
        /// </summary>
        private void DeleteFromStringBuilder( [NotNull] StringBuilder builder, [NotNull] TextBoxData oldData )
        {
            int pos = oldData.Start;
            int end = oldData.Text.Length;
            int length = oldData.Length;
            if( oldData.Length == 0 )
            {
                pos = GetValidPosFromPos( pos, end );
                if( pos == end )
                {
                    return;
                }
                pos = AdvanceStartForBlanks( pos, oldData, builder );
                length = 1;
            }
            for( int i = pos; i < pos + length; i++ )
            {
                builder[i] = '\0';
            }
            // Only characters up to the group's right boundary move; later groups keep their
            // positions.
            ShiftGroupLeft( pos, pos + length, oldData, builder );
            oldData.Start = pos;
            oldData.Length = 0;
        }

        /// <summary>
        /// Returns how far to move the caret so it lands just after the literal at the caret
        /// group's right boundary when that literal equals c; 0 means no jump. Example: mask
        /// 'xx:-xx' (x a mask character) gives Format '  -  ' with boundaries 0, 2, 5. Typing '-'
        /// with the caret at 1 returns 2, moving the caret past the '-', when 2 is below MaxLength.
        /// </summary>
        private int DoSearchRight( char c, [NotNull] TextBoxData oldData )
        {
            int start = oldData.Start;
            if( start == 0 )
            {
                return 0;
            }
            while( start != 0 && IsInputCharacterPos( start ) )
            {
                start = FindLeftBoundary( start );
            }
            if( start != 0 && ( oldData.Start - start <= 1 ) )
            {
                return 0;
            }
            int retval = 0;
            int newPos = FindRightBoundary( oldData.Start );
            if( newPos < _model.MaxLength &&
                ( !IsInputCharacterPos( newPos ) ) && c == _model.Format[newPos] )
            {
                retval = ( newPos + 1 ) - oldData.Start;
            }
            return retval;
        }

        /// <summary>
        /// Returns the largest boundary below pos, or the first boundary when none is below it;
        /// with boundaries 0, 2, 5, pos 3 gives 2 and pos 2 gives 0.
        /// </summary>
        private int FindLeftBoundary( int pos )
        {
            int num = _model.GroupBoundaries.Length - 1;
            while( num > 0 && _model.GroupBoundaries[num] >= pos )
            {
                num--;
            }
            return _model.GroupBoundaries[num];
        }

        /// <summary>
        /// Returns the smallest boundary above pos, capped at the last one (the Format length);
        /// with 0, 2, 5, pos 1 gives 2, pos 2 gives 5 and pos 7 gives 5.
        /// </summary>
        private int FindRightBoundary( int pos )
        {
            int index = 0;
            int length = _model.GroupBoundaries.Length;
            while( index < ( length - 1 ) && _model.GroupBoundaries[index] <= pos )
            {
                index++;
            }
            return _model.GroupBoundaries[index];
        }

        private int GetDynamicIndexFromPos( int pos )
        {
            // Literal or out-of-range positions give the Count value; IndexOf gives -1 when the
            // slot's character is not dynamic.
            if( pos >= _model.MaskCharPosMap.Count || _model.MaskCharPosMap[pos] == -1 )
            {
                return (int)MaskCharIndex.Count;
            }
            char maskChar = _model.Mask[_model.MaskCharPosMap[pos]];
            return _model.DynamicMaskChars.IndexOf( maskChar );
        }

        /// <summary>
        /// Turns the working builder into display text: trailing NULs are trimmed only when there
        /// are no literals, and every remaining NUL becomes a space.
        /// </summary>
        [NotNull]
        private string GetFinalText( [NotNull] StringBuilder builder )
        {
            string retval = builder.ToString();
            if( !_model.TreatSpacesAsSpecial )
            {
                retval = retval.TrimEnd( new[] {'\0'} );
            }
            return Regex.Replace( retval, @"\0", " " );
        }

        private MaskCharIndex GetMaskCharIndexFromPos( int pos )
        {
            // Literals and positions past the map give Count, characters outside the predefined
            // set give Dynamic, and the rest give their index in MASK_CHARS cast to the enum,
            // which IsValidCharForPos then uses to index MASK_CHARS and MaskSetRegex.
            if( pos >= _model.MaskCharPosMap.Count || _model.MaskCharPosMap[pos] == -1 )
            {
                return MaskCharIndex.Count;
            }
            char maskChar = _model.Mask[_model.MaskCharPosMap[pos]];
            return MaskConstants.MASK_CHARS.IndexOf( maskChar ) < 0
                       ? MaskCharIndex.Dynamic
                       : (MaskCharIndex)MaskConstants.MASK_CHARS.IndexOf( maskChar );
        }

        /// <summary>
        /// Builds the working buffer for an edit: the old text, its trailing literal positions
        /// cleared to NUL, then NUL padding up to the Format length. AddFormatChars later writes
        /// the literals back; the clearing loop stops at the last input slot and never touches
        /// index 0.
        /// </summary>
        [NotNull]
        private StringBuilder GetStringBuilder( [NotNull] string oldValue )
        {
            int capacity = _model.Format.Length;
            var builder = new StringBuilder( capacity );
            builder.Append( oldValue );
            for( int i = builder.Length - 1; i > 0 && !IsInputCharacterPos( i ); i-- )
            {
                builder[i] = '\0';
            }
            for( int j = builder.Length; j < builder.Capacity; j++ )
            {
                builder.Append( '\0' );
            }
            return builder;
        }

        private int GetTextEnd( [NotNull] string text )
        {
            // With literals the whole format is editable; otherwise editing ends after the last
            // typed character, so the caret cannot pass it in an all-input mask.
            return _model.TreatSpacesAsSpecial ? _model.Format.Length : text.TrimEnd( new[] {'\0'} ).Length;
        }

        public bool IsInputCharacterPos(int pos)
        {
            // True only for positions inside the map that point at a mask character; negative and
            // past-the-end positions give false.
            return ( ( ( pos < _model.MaskCharPosMap.Count ) && ( pos >= 0 ) ) && ( _model.MaskCharPosMap[pos] != -1 ) );
        }

        /// <summary>
        /// Non-recursive form: a literal position accepts only an exact match and never moves pos.
        /// </summary>
        private bool IsValidCharForPos( [NotNull] ref char c, [NotNull] ref int pos, [NotNull] TextBoxData oldData )
        {
            return IsValidCharForPos( ref c, ref pos, oldData, false );
        }

        /// <summary>
        /// Checks c against pos and may change c (upper-casing, or a blank turned into NUL) and,
        /// with recurse, pos and oldData.Length.
        /// </summary>
        private bool IsValidCharForPos( [NotNull] ref char c, [NotNull] ref int pos, [NotNull] TextBoxData oldData, bool recurse)
        {
            if( pos < 0 || pos >= _model.Format.Length)
            {
                return false;
            }
            bool retVal;
            if( IsInputCharacterPos( pos ) )
            {
                if( GetMaskCharIndexFromPos( pos ) != MaskCharIndex.Dynamic )
                {
                    int index = (int)GetMaskCharIndexFromPos( pos );
                    // Backspace is added to the pattern so it passes at every input slot; an
                    // upper-case mask character forces upper case.
                    retVal = Regex.IsMatch( c.ToString(), string.Join( "|", new[] { _model.MaskSetRegex[index], @"\x08" } ) );
                    if( retVal && char.IsUpper( MaskConstants.MASK_CHARS[index] ) )
                    {
                        c = char.ToUpper( c );
                    }
                }
                else
                {
                    int index = GetDynamicIndexFromPos( pos );
                    // Dynamic patterns match case-insensitively.
                    retVal = Regex.IsMatch( c.ToString(), string.Join( "|", new[] { _model.DynamicRegex[index], @"\x08" } ), RegexOptions.IgnoreCase );
                    if( retVal && char.IsUpper( _model.DynamicMaskChars[index] ) )
                    {
                        c = char.ToUpper( c );
                    }
                }
                // In masks with literals, a space or NUL that fails the pattern still passes as an
                // empty slot, stored as NUL.
                if( !retVal && _model.TreatSpacesAsSpecial && ( c == ' ' || c == '\0' ) )
                {
                    c = '\0';
                    retVal = true;
                }
            }
            else
            {
                // A literal slot accepts c only when it equals the format character at
                // oldData.Start, which pos may have moved past during recursion.
                retVal = ( c == _model.Format[oldData.Start] );
                if( !retVal )
                {
                    if( recurse )
                    {
                        // Tries the next position, shrinking the selection by one meanwhile; both
                        // are restored if the rest of the chain rejects c.
                        pos++;
                        bool flag = false;
                        if( oldData.Length > 0 )
                        {
                            flag = true;
                            oldData.Length--;
                        }
                        retVal = IsValidCharForPos( ref c, ref pos, oldData, true );
                        if( !retVal )
                        {
                            pos--;
                            if( flag )
                            {
                                oldData.Length++;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        private void MoveCaretToValidPos( [NotNull] TextBoxData oldData )
        {
            // Puts the caret on the next input slot, stopping at the text end, and clears the
            // selection.
            oldData.Start = GetValidPosFromPos( oldData.Start, GetTextEnd( oldData.Text ) );
            oldData.Length = 0;
        }

        private bool SelectionContainsHardCodedChar( [NotNull] TextBoxData oldData )
        {
            // True when any position in the selection is a literal; an empty selection gives
            // false.
            int start = oldData.Start;
            int length = oldData.Length;
            for( int i = 0; i < length; i++ )
            {
                if( !IsInputCharacterPos( i + start ) )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Closes the gap [start, end) by moving characters from end up to the group's right
        /// boundary leftward, starting at start or at the group's left boundary, whichever is
        /// later. Each moved source becomes NUL, and shifting stops at the first character not
        /// valid at its new slot. Example: in a group spanning 0 to 4, '1234' with slots 1 and 2
        /// blanked moves '4' to 1, leaving '14' and two NULs.
        /// </summary>
        private void ShiftGroupLeft( int start, int end, [NotNull] TextBoxData oldData, [NotNull] StringBuilder b )
        {
            if( start != end )
            {
                int rightBoundary = FindRightBoundary( end );
                int curIntendedPos = Math.Max( FindLeftBoundary( end ), start );
                int i = end;
                int intendedPos = curIntendedPos;
                while( i < rightBoundary )
                {
                    char charToAdd = b[i];
                    if( !IsValidCharForPos( ref charToAdd, ref intendedPos, oldData ) )
                    {
                        break;
                    }
                    b[intendedPos] = charToAdd;
                    b[i] = '\0';
                    i++;
                    intendedPos++;
                }
            }
        }

        /// <summary>
        /// Makes room at start by moving the group's characters right by places, but only when the
        /// group's last places slots are free (NUL, or a space in masks with literals). Moving runs
        /// right to left from the text end or the group end, whichever is lower, and stops at the
        /// first character not valid at its new slot. Example: in an all-input group spanning 0 to
        /// 4, inserting at 0 turns '12' plus two NULs into '112' plus one NUL, ready for slot 0 to
        /// be overwritten.
        /// </summary>
        private void ShiftGroupRight( int start, int places, [NotNull] TextBoxData oldData, [NotNull] StringBuilder b )
        {
            int rightBoundary = FindRightBoundary( start );
            int rightEnd = rightBoundary;
            for( int i = 0; i < places; i++ )
            {
                rightEnd--;
                if( ( rightEnd < 0 ) || ( ( b[rightEnd] != '\0' ) && ( !_model.TreatSpacesAsSpecial || ( b[rightEnd] != ' ' ) ) ) )
                {
                    return;
                }
            }
            rightEnd = Math.Min( GetTextEnd( oldData.Text ), rightEnd );
            if( rightEnd < start )
            {
                return;
            }
            for( int j = rightEnd - 1; j >= start; j-- )
            {
                char charToAdd = b[j];
                int intendedPos = j + places;
                if( !IsValidCharForPos( ref charToAdd, ref intendedPos, oldData ) )
                {
                    return;
                }
                b[intendedPos] = charToAdd;
            }
        }

        /// <summary>
        /// Compiles mask: each predefined or dynamic mask character becomes a blank input slot
        /// mapped to its index in mask, a run of digits repeats the character after it that many
        /// times, a backslash makes the next character literal, ':' only records a group boundary,
        /// and any other character is a literal mapped to -1. offset tracks the Format length, so
        /// boundaries are Format positions. Example: 'xx:-xx' with x a mask character gives Format
        /// '  -  ', map 0, 1, -1, 4, 5 and boundaries 0, 2, 5.
        /// </summary>
        private void SetupMask( [NotNull] string mask )
        {
            _model.Mask = mask;
            int length = mask.Length;
            _model.MaskCharPosMap = new List<int>();
            int maxEnterableChars = 0;
            var builder = new StringBuilder();
            var groupBoundaries = new List<int> {0};
            var treatSpacesAsSpecial = false;
            var i = 0;
            var offset = 0;
            while( i < length )
            {
                char maskChar = mask[i];
                if( MaskConstants.MASK_CHARS.IndexOf( maskChar ) >= 0 ||
                    _model.DynamicMaskChars.IndexOf( maskChar ) >= 0 )
                {
                    builder.Append( " " );
                    _model.MaskCharPosMap.Add( i );
                    maxEnterableChars++;
                }
                else if( maskChar == ':' )
                {
                    // Records the current Format length; the decrement cancels the shared
                    // increment below, since ':' adds no Format character.
                    groupBoundaries.Add( offset );
                    offset--;
                }
                else if( char.IsDigit( maskChar ) )
                {
                    // For '3x', the digits are read and i stops on 'x', so three slots map to that
                    // index and the later i++ steps past it.
                    string str = string.Empty;
                    while( i < length && char.IsDigit( mask[i] ) )
                    {
                        str = str + mask[i];
                        i++;
                    }
                    int repeats;
                    if( !int.TryParse( str, out repeats ) )
                    {
                        repeats = 0;
                    }
                    builder.Append( ' ', repeats );
                    maxEnterableChars += repeats;
                    offset += repeats;
                    for( int j = 0; j < repeats; j++ )
                    {
                        _model.MaskCharPosMap.Add( i );
                    }
                    // Cancels the shared offset increment below, which would otherwise count the
                    // repeated character once more.
                    offset--;
                }
                else if( maskChar == '\\' )
                {
                    i++;
                    builder.Append( mask[i] );
                    // Any literal switches the mask to keeping spaces as blanks.
                    treatSpacesAsSpecial = true;
                    _model.MaskCharPosMap.Add( -1 );
                }
                else
                {
                    builder.Append( maskChar );
                    treatSpacesAsSpecial = true;
                    _model.MaskCharPosMap.Add( -1 );
                }
                i++;
                offset++;
            }
            _model.TreatSpacesAsSpecial = treatSpacesAsSpecial;
            _model.Format = builder.ToString();
            groupBoundaries.Add( _model.Format.Length );
            _model.GroupBoundaries = groupBoundaries.ToArray();
            _model.MaxEnterableChars = maxEnterableChars;
        }
    }
}
