/*
 * Extracts formatted text runs from RTF with a hand-written single-pass parser, and converts RTF
 * to HTML through the Telerik format providers on a dedicated STA thread. ParseRtf walks the
 * characters once, sending braces to PushRtfState and PopRtfState, backslashes to ParseRtfKeyword
 * and TranslateKeyword, and ordinary characters to ParseChar, all of which read and write one
 * shared set of thread-static fields. Text is gathered into TextStyle runs, and a new run starts
 * only when bold, italic or underline changes or a line break is met. Keywords are looked up in a
 * fixed table that maps each one to a style change, a replacement character, a special mode or a
 * skipped destination. IsAllTextBoldedAndUnderlined and PlainTextFromRtf build their answers from
 * the run list ParseRtf returns.
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Jalterel.Core.Calculations;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.FormatProviders.Rtf;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions;

namespace Core.Sys
{
    /// <summary>
    /// All parsing state lives in thread-static fields, so ParseRtf calls on different threads do
    /// not share state, and the private helpers only make sense while a ParseRtf call on the same
    /// thread is in progress.
    /// </summary>
    public class RtfParser
    {
        /// <summary>
        /// Checks if text is RTF. 
        /// </summary>
        public static bool IsRtf([NotNull]string text)
        {
            // The prefix compare ignores case, so "{\RTF" also counts; text shorter than five
            // characters cannot match because fewer of its characters are compared than of the
            // prefix.
            if (text.Length == 0)
                return false;
            return String.Compare(text, 0, "{\\rtf", 0, 5, StringComparison.CurrentCultureIgnoreCase) == 0;
        }
        /// <summary>
        /// Test if a piece of text is all bolded and underlined
        /// </summary>
        public static void IsAllTextBoldedAndUnderlined( [NotNull]string text, out bool bolded, out bool underlined )
        {
            // Non-RTF text reports both flags false. For RTF both start true and each run with
            // non-whitespace text ANDs in its own flags; whitespace-only runs, including the "\n"
            // runs made by \par, are ignored, so RTF with no visible text reports both true.
            if( !IsRtf( text ) )
            {
                bolded = underlined = false;
                return;
            }

            bolded = underlined = true;
            List<TextStyle> textStyles = ParseRtf( text, new TextStyle() );
            foreach( var style in textStyles )
            {
                if( !String.IsNullOrEmpty( style.Text.Trim() ) )
                {
                    bolded = bolded && style.Bold;
                    underlined = underlined && style.Underline;
                    // Once the two flags differ the method returns, so the flag still true
                    // reflects only the runs read up to that point. Example: runs "A" (bold,
                    // underlined) then "B" (bold only) leave bolded true and underlined false
                    // after "B", and the loop stops there.
                    if( bolded != underlined )
                        return;
                }
            }
        }
        /// <summary>
        /// Exports a fragment instead of a full document, writes styles inline without a style
        /// repository or font tags, and embeds images as Base64, then hands off to the overload
        /// below.
        /// </summary>
        public static string ConvertToHtml( string rtf )
        {
            // Create the default HTML export settings.
            HtmlExportSettings settings = new HtmlExportSettings
            {
                DocumentExportLevel = DocumentExportLevel.Fragment,
                ExportFontStylesAsTags = false,
                StyleRepositoryExportMode = StyleRepositoryExportMode.DontExportStyles,
                ExportStyleMetadata = false,
                StylesExportMode = StylesExportMode.Inline,
                ImageExportMode = ImageExportMode.Base64Encoded
            };
            return ConvertToHtml(rtf, settings);
        }

        /// <summary>
        /// Null returns null and an empty string returns an empty string without starting a thread;
        /// any other input is converted on a separate thread while the caller waits.
        /// </summary>
        public static string ConvertToHtml(string rtf, HtmlExportSettings exportSettings)
        {
            if(rtf == null)
            {
                return null;
            }
            if(string.IsNullOrEmpty(rtf))
            {
                return String.Empty;
            }
            string html = String.Empty;
            // Telerik rich text boxes require an STA thread to work
            Thread rtfUtilPackingThread = CoreThread.Create("RtfToHtmlThread", () =>
            {
                try
                {
                    // Import the RTF to a RadDocument.
                    RadDocument document = new RtfFormatProvider().Import(rtf);

                    // Create an Html format provider and export the RadDocument.
                    HtmlFormatProvider htmlProvider = new HtmlFormatProvider();
                    htmlProvider.ExportSettings = exportSettings;
                    html = htmlProvider.Export(document);
                }
                    // If we encounter empty rtf.  just display its contents.
                catch(RtfEmptyDocumentException)
                {
                    // RTF that imports as an empty document is returned as its HTML-encoded raw
                    // source wrapped in a span.
                    html = ("<span>" + System.Net.WebUtility.HtmlEncode(rtf)) + "</span>";
                }
            });
            // SetApartmentState has to run before Start, since the runtime rejects an apartment
            // change on a thread that has already started.
            rtfUtilPackingThread.SetApartmentState(ApartmentState.STA);
            rtfUtilPackingThread.Start();
            // Join blocks the calling thread until the conversion ends, so the method behaves as a
            // synchronous call.
            rtfUtilPackingThread.Join();
            return html;
        }
        /// <returns> Plain text only </returns>
        public static string PlainTextFromRtf([NotNull]string rtf)
        {
            // Non-RTF input comes back unchanged. For RTF the runs are joined in order, so \par,
            // \line and \row appear as "\n", \tab as a tab, and skipped destinations such as the
            // font table add nothing.
            if (!IsRtf(rtf))
                return rtf;
            List<TextStyle> textStyles = ParseRtf(rtf, new TextStyle());
            string plainText = "";
            for (int i = 0; i < textStyles.Count; i++)
                plainText += textStyles[i].Text;

            return plainText;
        }
        /// <summary>
        /// Parses rtf text, returns a TextStyle List
        /// </summary>
        /// <param name="rtf"> rtf text will be parsed </param>
        /// <param name="defaultStyle"></param>
        /// <returns> TextStyle List. </returns>
        public static List<TextStyle> ParseRtf([NotNull]string rtf, TextStyle defaultStyle)
        {             
            // Initialize variables
            _rtfIndex = 0;
            // Every per-parse field the loop depends on is reset here; _cbBin and _lparam are set
            // later, when \bin and numeric parameters are read.
            _rtfLength = rtf.Length;
            _style = new TextStyle( defaultStyle );
            _ris = RtfInternalState.Normal;
            _rds = RtfDestinationState.Normal;
            _tsc = new List<TextStyle>();
            _propertyStack = new Stack<RtfParseProperties>();
            _textToAdd = "";

            // Example: "{\rtf1 A{\b B}C}" yields three runs: "A" plain, flushed when \b changes
            // the style; "B" bold, flushed when its group closes with a different style; and "C"
            // plain, flushed when the outer brace pops the last stack entry. \rtf1 is not in the
            // table and is ignored.
            for( ; _rtfIndex < _rtfLength; _rtfIndex++ )
            {
                char ch = rtf[ _rtfIndex ];
                // Inside \bin data every character, braces and backslashes included, goes straight
                // to ParseChar, which counts down _cbBin and leaves binary mode when the count
                // reaches zero.
                if( _ris == RtfInternalState.Binary )
                {
                    if( !ParseChar( ch ) )
                        return _tsc;
                    continue;
                }
                switch( ch )
                {
                    // Raw carriage returns and line feeds in the source are not content; line
                    // breaks come only from keywords such as \par.
                    case '\n': 
                        continue;
                    case '\r': 
                        continue;
                    case '{':
                        if( !( PushRtfState() ) )
                            return _tsc;
                        continue;
                    case '}':
                        // A false return here is the usual way parsing ends: the outermost group
                        // has closed, or a closing brace had no opening one, and the runs
                        // collected so far are returned.
                        if( !( PopRtfState() ) )
                            return _tsc;
                        continue;
                    case '\\':
                        if( !( ParseRtfKeyword( rtf ) ) )
                            return _tsc;
                        continue;
                }

                if( _ris == RtfInternalState.Normal )
                    if( !ParseChar( ch ) )
                        return _tsc;

                // Reached on the first character after a \' escape. The two characters starting
                // here are read as a hex byte, the index moves past the second, and the state
                // returns to Normal. Example: \'93 gives 147, which the switch in ParseChar turns
                // into “. int.Parse throws FormatException when either character is not a hex
                // digit, and that exception leaves ParseRtf.
                if( _ris == RtfInternalState.Hex )
                {
                    // With only this character left, the incomplete escape is dropped and the loop
                    // ends on the next increment.
                    if( _rtfLength - _rtfIndex < 2 )
                        continue;
                    string hexChars = rtf.Substring( _rtfIndex, 2 );
                    _rtfIndex++;

                    if( !( ParseChar( Convert.ToChar( int.Parse( hexChars, NumberStyles.HexNumber ) ) ) ) )
                        return _tsc;
                    _ris = RtfInternalState.Normal;
                }
            }
            // Reached only when the input runs out before the outermost group closes; text still
            // held in _style.Text and _textToAdd is not added to the list in that case.
            return _tsc;
        }

        /// <summary>
        /// Opening a group moves the current run's text into _textToAdd, so text keeps building up
        /// across group boundaries until the formatting really changes. The enclosing entry on the
        /// stack is overwritten with the current style and states, because that entry is what
        /// PopRtfState restores when the new group closes; entries are objects, so changing the
        /// Peek result changes the stored entry. Always returns true.
        /// </summary>
        private static bool PushRtfState()
        {
            _textToAdd += _style.Text;
            _style.Text = "";

            // Change the top of the stack to reflect the current rtfState
            if( _propertyStack.Count > 0 )
            {
                RtfParseProperties top = _propertyStack.Peek();
                top.Style = new TextStyle( _style );
                top.RIS = _ris;
                top.RDS = _rds;
            }

            RtfParseProperties rpp = new RtfParseProperties
            {
                Style = new TextStyle( _style ),
                RIS = _ris,
                RDS = _rds
            };
            _propertyStack.Push( rpp );
            return true;
        }
        /// <summary>
        /// Returns false in two cases: the stack is already empty, or this pop removes the last
        /// entry, which marks the end of the document after the remaining text is emitted as a
        /// final run. Otherwise the enclosing group's saved style and states become current again.
        /// </summary>
        private static bool PopRtfState()
        {
            if( _propertyStack.Count == 0 )
                return false; // more close than opens

            _textToAdd += _style.Text;
            _propertyStack.Pop();

            if( _propertyStack.Count > 0 )
            {
                RtfParseProperties top = _propertyStack.Peek();
                // If the closing group's formatting differs from the enclosing one, the pending
                // text is emitted as a run with the group's style; if it matches, the text stays
                // in _textToAdd and merges with what follows. Example: "{A{B}C}" with no
                // formatting gives the single run "ABC".
                if( StylesAreDifferent( _style, top.Style ) )
                {
                    _style.Text = _textToAdd;
                    if( _style.Text.Length > 0 )
                        _tsc.Add( _style );
                    _textToAdd = "";
                }
                _style = new TextStyle( top.Style );
                _ris = top.RIS;
                _rds = top.RDS;
                _style.Text = "";
            }
            else
            {
                // We're popping the last rtfState off, do tasks appropriate to end of document

                _style.Text = _textToAdd;
                if( _style.Text.Length > 0 )
                    _tsc.Add( _style );
                return false;
            }
            return true;
        }
        /// <summary>
        /// Entered with _rtfIndex on the backslash; on return it rests on the last character that
        /// belongs to the keyword, so the main loop's increment lands on the next unread character.
        /// Reaching the end of the input at any point returns false and ends parsing.
        /// </summary>
        private static bool ParseRtfKeyword([NotNull]string rtf)
        {
            if( ( ++_rtfIndex ) >= _rtfLength )
                return false; // nothing left in file

            char ch = rtf[ _rtfIndex ];
            bool hasParam = false;
            bool negativeParam = false;
            int param = 0;
            string paramStr = "";
            string keyword = "";

            // if 'a' <= and <= 'z' or 'A' <= 'Z'
            if( !Char.IsLetter( ch ) )
                return TranslateKeyword( ch.ToString(), 0, false ); // control symbol

            // Read in the keyword
            while( Char.IsLetter( ch ) )
            {
                keyword += ch.ToString();
                if( ( ++_rtfIndex ) >= _rtfLength )
                    return false; // nothing left in file
                ch = rtf[ _rtfIndex ];
            }
            // A minus is recorded before the digits; a minus with no digits after it is consumed
            // and the keyword has no parameter.
            if( ch == '-' )
            {
                negativeParam = true;
                if( ( ++_rtfIndex ) >= _rtfLength )
                    return false; // nothing left in file
                ch = rtf[ _rtfIndex ];
            }
            if( char.IsNumber( ch ) )
            {
                hasParam = true;
                while( char.IsNumber( ch ) )
                {
                    paramStr += ch.ToString();
                    if( ( ++_rtfIndex ) >= _rtfLength )
                        return false; // nothing left in file
                    ch = rtf[ _rtfIndex ];
                }

                // The digits are parsed twice: param as an int for most keywords and _lparam as a
                // long for \bin byte counts. A value that fails to parse, such as digits beyond
                // the int range or numerals that char.IsNumber accepts but TryParse rejects,
                // becomes 0 in that field.
                if( !int.TryParse( paramStr, out param ) )
                    param = 0;
                if( !Int64.TryParse( paramStr, out _lparam ) )
                    _lparam = 0;
                if( negativeParam )
                {
                    param = -param;
                    _lparam = -_lparam;
                }
            }
            // One space after a keyword is its delimiter and is consumed; any other character is
            // left for the main loop by stepping back one. Example: in "\b0Hello" the index ends
            // on '0', so 'H' is read next as text.
            if( ch != ' ' )
                _rtfIndex--;

            bool t = TranslateKeyword( keyword, param, hasParam );

            // If ucN control symbol, skip the next nonascii character
            if( _ris == RtfInternalState.Unicode )
            {
                if( rtf[ _rtfIndex + 1 ] == '?' )
                    _rtfIndex++;
                _ris = RtfInternalState.Normal;
            }
            return t;
        }
        /// <summary>
        /// Appends one decoded character to the current run, or drops it while the destination is
        /// Skip. In Binary state each call also uses up one byte of _cbBin and switches back to
        /// Normal when the count reaches zero. Always returns true.
        /// </summary>
        private static bool ParseChar( char ch )
        {
            if( _ris == RtfInternalState.Binary )
            {
                if( ( --_cbBin ) <= 0 )
                    _ris = RtfInternalState.Normal;
            }

            if( _rds == RtfDestinationState.Normal )
                if( ch == '\n' )
                {
                    _textToAdd += _style.Text;
                    _style.Text = _textToAdd;
                    if( _style.Text.Length > 0 )
                        _tsc.Add( _style );
                    _style = new TextStyle( _style ) { Text = new string( ch, 1 ) };
                    _tsc.Add( _style );
                    _style = new TextStyle( _style );
                    _textToAdd = "";
                    _style.Text = "";
                }
                else
                    switch( ch )
                    {
                        case ( char ) 128:
                            _style.Text += "€";
                            break;
                        case ( char ) 130:
                            _style.Text += "‚";
                            break;
                        case ( char ) 131:
                            _style.Text += "ƒ";
                            break;
                        case ( char ) 132:
                            _style.Text += "„";
                            break;
                        case ( char ) 133:
                            _style.Text += "…";
                            break;
                        case ( char ) 134:
                            _style.Text += "†";
                            break;
                        case ( char ) 135:
                            _style.Text += "‡";
                            break;
                        case ( char ) 136:
                            _style.Text += "ˆ";
                            break;
                        case ( char ) 137:
                            _style.Text += "‰";
                            break;
                        case ( char ) 138:
                            _style.Text += "Š";
                            break;
                        case ( char ) 139:
                            _style.Text += "‹";
                            break;
                        case ( char ) 140:
                            _style.Text += "Œ";
                            break;
                        case ( char ) 142:
                            _style.Text += "Ž";
                            break;
                        case ( char ) 145:
                            _style.Text += "‘";
                            break;
                        case ( char ) 146:
                            _style.Text += "’";
                            break;
                        case ( char ) 147:
                            _style.Text += "“";
                            break;
                        case ( char ) 148:
                            _style.Text += "”";
                            break;
                        case ( char ) 149:
                            _style.Text += "•";
                            break;
                        case ( char ) 150:
                            _style.Text += "–";
                            break;
                        case ( char ) 151:
                            _style.Text += "—";
                            break;
                        case ( char ) 152:
                            _style.Text += "˜";
                            break;
                        case ( char ) 153:
                            _style.Text += "™";
                            break;
                        case ( char ) 154:
                            _style.Text += "š";
                            break;
                        case ( char ) 155:
                            _style.Text += "›";
                            break;
                        case ( char ) 156:
                            _style.Text += "œ";
                            break;
                        case ( char ) 158:
                            _style.Text += "ž";
                            break;
                        case ( char ) 159:
                            _style.Text += "Ÿ";
                            break;
                        default:
                            _style.Text += ch.ToString();
                            break;
                    }
            return true;
        }
        /// <summary>
        /// Only bold, italic and underline decide whether the formatting has changed; no other
        /// TextStyle data is compared, so it never starts a new run.
        /// </summary>
        private static bool StylesAreDifferent([NotNull]TextStyle one, [NotNull]TextStyle two)
        {
            return( ( one.Bold != two.Bold ) | 
                    ( one.Italic != two.Italic ) | 
                    ( one.Underline != two.Underline ) );
        }
        /// <summary>
        /// Finds the keyword by a linear, case-insensitive scan of _keywordInfos, so \B acts like
        /// \b. Unknown keywords are ignored, except that one directly after \* switches the current
        /// group to Skip and its whole content is dropped. The \* flag is cleared by the next
        /// keyword, known or not, so it affects only that one keyword.
        /// </summary>
        private static bool TranslateKeyword(string keyword, int param, bool hasParam)
        {
            // Search table sequentially, for now...
            int table_index = 0;
            for( ; table_index < _keywordInfos.Length; ++table_index )
                if( String.Compare( _keywordInfos[ table_index ]._keyword, keyword, StringComparison.InvariantCultureIgnoreCase ) == 0 )
                    break;

            // Did we not find the keyword in the table?
            if( table_index == _keywordInfos.Length )
            {
                if( _skipDestIfUnknown ) // if this is new rtfState unknown, skip it
                    _rds = RtfDestinationState.Skip;
                _skipDestIfUnknown = false;
                return true;
            }
            _skipDestIfUnknown = false;

            // Action depends on type of keyword
            switch( _keywordInfos[ table_index ]._keywordType )
            {
                case KeywordType.Prop:
                    // Undo eventual rtf spec defaults
                    if( _keywordInfos[ table_index ]._passDefaultVal || !hasParam )
                        param = _keywordInfos[ table_index ]._defaultVal;
                    return ApplyPropChange( _keywordInfos[ table_index ]._propType, param );

                case KeywordType.Char:
                    return ParseChar( _keywordInfos[ table_index ]._replaceChar );

                case KeywordType.Special:
                    return ParseSpecialKeyword( _keywordInfos[ table_index ]._specialType, param );

                case KeywordType.Dest:
                    return ChangeDest( _keywordInfos[ table_index ]._destType );
            }
            return false;
        }
        /// <summary>
        /// Style keywords inside a skipped destination change nothing. Otherwise a changed copy of
        /// the style is built; if it really differs, the text collected so far is emitted as a run
        /// with the old style and the copy becomes current. Repeating a setting already in effect,
        /// such as \b inside bold text, does not split the run. An unhandled PropType returns
        /// false, which stops parsing.
        /// </summary>
        private static bool ApplyPropChange( PropType propType, int param )
        {
            if( _rds == RtfDestinationState.Skip )
                return true;

            TextStyle newStyle = new TextStyle( _style );

            switch( propType )
            {
                case PropType.Bold:
                    newStyle.Bold = ( param != 0 );
                    break;
                case PropType.Italic:
                    newStyle.Italic = ( param != 0 );
                    break;
                case PropType.Underline:
                    newStyle.Underline = ( param != 0 );
                    break;
                case PropType.Plain:
                    newStyle.Bold = false;
                    newStyle.Italic = false;
                    newStyle.Underline = false;
                    break;
                default:
                    return false;
            }
            if( StylesAreDifferent( _style, newStyle ) )
            {
                _textToAdd += _style.Text;
                _style.Text = _textToAdd;
                if( _style.Text.Length > 0 )
                    _tsc.Add( _style );
                _textToAdd = "";
                _style = newStyle;
                _style.Text = "";
            }

            return true;
        }

        /// <summary>
        /// In a skipped destination every special keyword is ignored except \bin, which still has
        /// to switch to Binary mode so that the raw bytes after it are counted off instead of being
        /// read as braces and keywords.
        /// </summary>
        private static bool ParseSpecialKeyword( SpecialType specialType, int param )
        {
            if( _rds == RtfDestinationState.Skip && specialType != SpecialType.Binary )
                return true;

            switch( specialType )
            {
                case SpecialType.Binary:
                    _ris = RtfInternalState.Binary;
                    _cbBin = _lparam;
                    break;

                case SpecialType.SkipDest:
                    _skipDestIfUnknown = true;
                    break;

                case SpecialType.Hex:
                    _ris = RtfInternalState.Hex;
                    break;

                case SpecialType.Unicode:
                    if (!(ParseChar(Convert.ToChar(param < 0 ? param + 65536 : param))))
                        return false;
                    _ris = RtfInternalState.Unicode;
                    break;

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Every destination keyword marks the current group as Skip; because _rds is saved and
        /// restored with the group stack, skipping ends at that group's closing brace. Example: the
        /// content of {\fonttbl ...} contributes no text.
        /// </summary>
        private static bool ChangeDest
                    (
                      DestType destType
                    )
        {
            if( _rds == RtfDestinationState.Skip )
                return true;

            _rds = RtfDestinationState.Skip;
            return true;
        }

        enum RtfInternalState
        {
            Normal = 0,
            Binary = 1,
            Hex = 2,
            Unicode = 3
        };
        /// <summary>
        /// Saved per group on the property stack, so Skip covers the rest of the group in which it
        /// was set, nested groups included.
        /// </summary>
        enum RtfDestinationState
        {
            Normal = 0,
            Skip = 1
        };
        /// <summary>
        /// Chooses which action field of a KeywordInfo entry TranslateKeyword acts on.
        /// </summary>
        private enum KeywordType
        {
            Char = 0,
            Prop = 1, // holds onto the text formatting information
            Dest = 2,
            Special = 3,
        };

        /// <summary>
        /// None has no case in ApplyPropChange and would end parsing; no Prop entry in the table
        /// uses it.
        /// </summary>
        private enum PropType
        {
            None = 0,
            Bold = 1,
            Italic = 2,
            Underline = 3,
            Plain = 4,
        };

        private enum SpecialType
        {
            None = 0,
            Binary = 1,
            Hex = 2,
            Unicode = 3,
            SkipDest = 4
        };

        private enum DestType
        {
            None = 0,
            Skip = 1
        };

        /// <summary>
        /// One row of the keyword table. Each public constructor sets the single action field that
        /// fits its keyword type and fills the others with None or '\0'; _passDefaultVal makes
        /// _defaultVal win even when a parameter is written.
        /// </summary>
        private sealed class KeywordInfo
        {
            public readonly string _keyword;                // string in RTF
            public readonly int _defaultVal;             // default value
            public readonly bool _passDefaultVal;
            public readonly KeywordType _keywordType;
            public readonly PropType _propType;
            public readonly SpecialType _specialType;
            public readonly DestType _destType;
            public readonly char _replaceChar;

            public KeywordInfo
                  (
                    string keyword,
                    int defaultVal,
                    bool passDefaultVal,
                    KeywordType keywordType,
                    PropType propType
                  )
                : this
                    (
                      keyword,
                      defaultVal,
                      passDefaultVal,
                      keywordType,
                      propType,
                      SpecialType.None,
                      DestType.None,
                      '\0'
                    )
            {
            }
            public KeywordInfo
                  (
                    string keyword,
                    int defaultVal,
                    bool passDefaultVal,
                    KeywordType keywordType,
                    SpecialType specialType
                  )
                : this
                    (
                      keyword,
                      defaultVal,
                      passDefaultVal,
                      keywordType,
                      PropType.None,
                      specialType,
                      DestType.None,
                      '\0'
                    )
            {
            }
            public KeywordInfo
                  (
                    string keyword,
                    int defaultVal,
                    bool passDefaultVal,
                    KeywordType keywordType,
                    DestType destType
                  )
                : this
                    (
                      keyword,
                      defaultVal,
                      passDefaultVal,
                      keywordType,
                      PropType.None,
                      SpecialType.None,
                      destType,
                      '\0'
                    )
            {
            }
            public KeywordInfo
                  (
                    string keyword,
                    int defaultVal,
                    bool passDefaultVal,
                    KeywordType keywordType,
                    char replaceChar
                  )
                : this
                    (
                      keyword,
                      defaultVal,
                      passDefaultVal,
                      keywordType,
                      PropType.None,
                      SpecialType.None,
                      DestType.None,
                      replaceChar
                    )
            {
            }

            private KeywordInfo
                  (
                    string keyword,
                    int defaultVal,
                    bool passDefaultVal,
                    KeywordType keywordType,
                    PropType propType,
                    SpecialType specialType,
                    DestType destType,
                    char replaceChar
                  )
            {
                _keyword = keyword;

                _defaultVal = defaultVal;
                _passDefaultVal = passDefaultVal;

                _keywordType = keywordType;

                _propType = propType;
                _specialType = specialType;
                _destType = destType;
                _replaceChar = replaceChar;
            }
        };

        /// <summary>
        /// Snapshot of the style and both states for one open group. Because it is a class,
        /// PushRtfState updates the entry on top of the stack in place through Peek.
        /// </summary>
        private sealed class RtfParseProperties
        {
            private TextStyle _rppStyle;
            private RtfInternalState _rppRis;
            private RtfDestinationState _rppRds;

            public TextStyle Style
            {
                get { return _rppStyle; }
                set { _rppStyle = value; }
            }

            public RtfInternalState RIS
            {
                get { return _rppRis; }
                set { _rppRis = value; }
            }

            public RtfDestinationState RDS
            {
                get { return _rppRds; }
                set { _rppRds = value; }
            }
        };

        /// <summary>
        /// None of these fields has an initializer; each thread gets its own copies, ParseRtf
        /// assigns most of them at the start of each call, and the rest are set when their keywords
        /// are read.
        /// </summary>
        [ThreadStatic]
        private static List<TextStyle> _tsc;
        [ThreadStatic]
        private static TextStyle _style;
        [ThreadStatic]
        private static RtfInternalState _ris;
        [ThreadStatic]
        private static RtfDestinationState _rds;
        [ThreadStatic]
        private static Stack<RtfParseProperties> _propertyStack;
        /// <summary>
        /// Holds text from earlier groups with the same formatting, waiting to be joined with
        /// _style.Text when the next run is emitted.
        /// </summary>
        [ThreadStatic]
        private static string _textToAdd;
        /// <summary>
        /// Bytes of \bin data still to pass through ParseChar, taken from _lparam when \bin is
        /// read.
        /// </summary>
        [ThreadStatic]
        private static long _cbBin;
        [ThreadStatic]
        private static long _lparam;
        /// <summary>
        /// Set by \* and cleared by the next keyword TranslateKeyword handles.
        /// </summary>
        [ThreadStatic]
        private static bool _skipDestIfUnknown;
        [ThreadStatic]
        private static int _rtfIndex;
        [ThreadStatic]
        private static int _rtfLength;

        /// <summary>
        /// Shared by all threads and only read. Matching is exact apart from case, so "ul" and
        /// "ulnone" are separate entries and their order affects only lookup time. \par, \line and
        /// \row all become '\n', \cell and \~ become a space, and the listed destinations are
        /// dropped together with their groups.
        /// </summary>
        private static KeywordInfo[] _keywordInfos = new KeywordInfo[] 
            {
                new KeywordInfo( "b", 1, false, KeywordType.Prop, PropType.Bold ),
                new KeywordInfo( "ul", 1, false, KeywordType.Prop, PropType.Underline ),
                new KeywordInfo( "ulnone", 0, true, KeywordType.Prop, PropType.Underline ),
                new KeywordInfo( "i", 1, false, KeywordType.Prop, PropType.Italic ),
                new KeywordInfo( "plain", 0, false, KeywordType.Prop, PropType.Plain ),
                new KeywordInfo( "bin", 0, false, KeywordType.Special, SpecialType.Binary ),
                new KeywordInfo( "*", 0, false, KeywordType.Special, SpecialType.SkipDest ),
                new KeywordInfo( "author", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "buptim", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "colortbl", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "comment", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "creatim", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "doccomm", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "fonttbl", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "footer", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "footerf", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "footerl", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "footerr", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "footnote", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "ftncn", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "ftnsep", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "ftnsepc", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "header", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "headerf", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "headerl", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "headerr", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "info", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "keywords", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "operator", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "pict", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "printim", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "private1", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "revtim", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "rxe", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "stylesheet", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "subject", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "tc", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "title", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "txe", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "xe", 0, false, KeywordType.Dest, DestType.Skip ),
                new KeywordInfo( "'", 0, false, KeywordType.Special, SpecialType.Hex ),
                new KeywordInfo( "u", 0, false, KeywordType.Special, SpecialType.Unicode ),
                new KeywordInfo( "par", 0, false, KeywordType.Char, '\n' ),
                // we are going to treat line breaks as new lines, as RichTextBoxes in Silverlight don't recognize \line
                new KeywordInfo( "line", 0, false, KeywordType.Char, '\n' ), 
                new KeywordInfo( "tab", 0, false, KeywordType.Char, '\t' ),
                new KeywordInfo( "ldblquote", 0, false, KeywordType.Char, '"' ),
                new KeywordInfo( "rdblquote", 0, false, KeywordType.Char, '"' ),
                new KeywordInfo( "lquote", 0, false, KeywordType.Char, '‘' ),
                new KeywordInfo( "rquote", 0, false, KeywordType.Char, '’' ),
                new KeywordInfo( "{", 0, false, KeywordType.Char, '{' ),
                new KeywordInfo( "}", 0, false, KeywordType.Char, '}' ),
                new KeywordInfo( "\\", 0, false, KeywordType.Char, '\\' ),
                new KeywordInfo( "-", 0, false, KeywordType.Char, '-' ), // optional hyphen
                new KeywordInfo( "_", 0, false, KeywordType.Char, '_' ), // non-breaking hyphen
                new KeywordInfo( "~", 0, false, KeywordType.Char, ' ' ), // non-breaking space
                new KeywordInfo( "cell", 0, false, KeywordType.Char, ' ' ),
                // we are going to treat row breaks as new lines, as RichTextBoxes in Silverlight don't recognize \row
                new KeywordInfo( "row", 0, false, KeywordType.Char, '\n' )
            };
    }
}
