/*
 * Splits an expression string into tokens one call at a time. GetNext reads from a cursor over the
 * text, stores the token's text in a builder that TokenAsStr, TokenAsInt and TokenAsDouble read,
 * and returns the token's kind. Numbers may hold a decimal point, a hex 'x' part or, when enabled,
 * a feet/inch tail; identifiers matching the keyword table in any case become keyword tokens.
 * PeekAhead and PeekBack run GetNext from another position, then put back the cursor and the last
 * token text, so callers can look around without losing their place. The text must be set by a
 * constructor or String before any reading.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace Sketch.Sys
{
    public class Tokenizer
    {
        /// <summary>
        /// TK_UNKNOWN is pinned to 0 and the rest count up, so TK_END is 1. GetNext returns
        /// TK_UNKNOWN for a character no rule covers and for a second 'x' inside a number.
        /// </summary>
        public enum TOKEN
        {
            TK_UNKNOWN = 0,
            
            // Terminator
            TK_END,

            // Traditional Tokens
            TK_IDENTIFIER,
            TK_NUMBER,
            TK_STRING,
            
            // Operators
            TK_PLUS_OP,
            TK_SUB_OP,
            TK_MULT_OP,
            TK_DIV_OP,
            TK_MOD_OP,

            // Special Symbols
            TK_OPEN_PAREN,
            TK_CLOSE_PAREN,
            TK_COLON,
            TK_PIPE,
            TK_COMMA,

            // Comparison Operators
            TK_LESS,
            TK_LESS_EQ,
            TK_GTR,
            TK_GTR_EQ,
            TK_NOT,
            TK_NOT_EQ,

            // Misc
            TK_EQUAL,
            TK_TRUE,
            TK_FALSE,
            TK_AND,
            TK_OR,
            TK_OPEN_CURLY,      // {
            TK_CLOSE_CURLY,     // }
            TK_OPEN_SQUARE,     // [
            TK_CLOSE_SQUARE,    // ]
            TK_POUND,           // #

            // Custom
            TK_RUP
        }
        /// <summary>
        /// Pairs a keyword's text with the token GetNext returns when an identifier matches it.
        /// </summary>
        private struct Keyword
        {
            public Keyword(TOKEN t, string i)
            {
                tok = t;
                ident = i;
            }
            public readonly TOKEN tok;
            public readonly string ident;
        }
        /// <summary>
        /// Searched in order until the TK_END entry, which only ends the search; its text is never
        /// compared. Matching ignores case under the current culture, so "and", "And" and "AND" all
        /// give TK_AND.
        /// </summary>
        private static readonly Keyword[] keywords =
        {
            new Keyword(TOKEN.TK_TRUE, "true"),
            new Keyword(TOKEN.TK_FALSE, "false"),
            new Keyword(TOKEN.TK_AND, "AND"),
            new Keyword(TOKEN.TK_OR, "OR"),
            new Keyword(TOKEN.TK_RUP, "RUP"),
            // Terminator (always needs to be last)
            new Keyword(TOKEN.TK_END, ""),
        };

        private string _str;
        /// <summary>
        /// The index of the next character GetNext reads. It is shared with PeekAhead and PeekBack,
        /// which save and restore it around their reads.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Set only by the constructors: the string-only one turns it on, and the parameterless one
        /// leaves it false.
        /// </summary>
        private readonly bool _supportsFeetInches;

        public string TokenAsStr
        {
            get
            {
                // Null until the first GetNext; after that, the latest token's text, without the
                // enclosing quotes for string tokens.
                if (_tokenAsStrBuilder != null)
                    return _tokenAsStrBuilder.ToString();
                return null;
            }
        }
        
        public int TokenAsInt
        {
            get
            {
                // Convert.ToInt32 gives 0 for null and throws FormatException for text that is not
                // a plain integer, such as "0x1F" or "5'6\"".
                return Convert.ToInt32(this.TokenAsStr);
            }
        }

        public double TokenAsDouble
        {
            get
            {
                // Runs the text through SktEvaluator.SwapToCultureDelimiters for the current
                // culture before parsing. Text that TryParse rejects yields 0.0, so a failed parse
                // looks the same as a real zero.
                string tokenAsStr = this.TokenAsStr;
                SktEvaluator.SwapToCultureDelimiters(Thread.CurrentThread.CurrentCulture, ref tokenAsStr);
                if (double.TryParse(tokenAsStr, out var result))
                {
                    return result;
                }
                return 0.0;
            }
        }
        
        /// <summary>
        /// Replaced by a new instance at the start of every GetNext, so it only ever holds the
        /// latest token.
        /// </summary>
        private StringBuilder _tokenAsStrBuilder;

        public string String
        {
            // Rewinds the cursor to 0 for the new text but keeps the old token text, so TokenAsStr
            // shows the previous token until GetNext runs.
            set
            {
                _currentIndex = 0;
                _str = value;
            }
        }

        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }

            // Moves the cursor directly; the next GetNext or peek starts scanning from here.
            set
            {
                _currentIndex = value;
            }
        }

        /// <summary>
        /// Leaves the text null and feet/inch support off. String must be set before GetNext, whose
        /// reads use _str.Length.
        /// </summary>
        public Tokenizer()
        {
            _currentIndex = 0;
        }

        public Tokenizer(string str)
        {
            _currentIndex = 0;
            _str = str;
            _supportsFeetInches = true;
        }

        public Tokenizer(string str, bool supportFeetInches)
        {
            _currentIndex = 0;
            _str = str;
            _supportsFeetInches = supportFeetInches;
        }

        // This function returns the token corresponding to the next token
        // in the input string. Returns TK_END if the end of the string has
        // been reached. 
        public TOKEN GetNext()
        {
            _tokenAsStrBuilder = new StringBuilder();
            char c = GetNextChar();

            // Skip whitespace
            while (char.IsWhiteSpace(c))
                c = GetNextChar();

            // GetNextChar's '\0' marks the end of the text; a literal NUL in the text ends
            // tokenizing the same way.
            if (c == '\0')
            {
                return TOKEN.TK_END;
            }

            // Process identifier (or keyword) token
            if (char.IsLetter(c))
            {
                // Build the string corresponding to the identifier
                while (char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == ':')
                {
                    // After the first letter, identifiers may hold digits, '.', '_' and ':', so
                    // "room.area" and "a:b" are single identifiers and ':' only becomes TK_COLON
                    // outside one.
                    _tokenAsStrBuilder.Append(c);
                    // The loop exits holding the first character that does not belong, such as '+'
                    // in "abc+1". The step below puts it back, leaving the cursor on '+'. It backs
                    // up only when a real character was read, because at the end GetNextChar does
                    // not advance and backing up would step onto the identifier's last letter.
                    c = _currentIndex < _str.Length ? _str[_currentIndex++] : '\0';
                }

                // Identifier characters form a delimiter of a token so we need to 
                // rewind by one position
                if (c != '\0')
                    Backup();
                var str = TokenAsStr;

                // If the current token string corresponds to a keyword then
                // return the associated Token symbol.
                for (var ii = 0; keywords[ii].tok != TOKEN.TK_END; ii++)
                {
                    // A match returns the keyword token at once; the text stays in the builder, so
                    // TokenAsStr still gives the word as written.
                    if (string.Compare(str, keywords[ii].ident, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        return keywords[ii].tok;
                    }
                }
                return TOKEN.TK_IDENTIFIER;
            }
            
            // Process number token which may contain decimal point, foot/inch marks
            if (char.IsDigit(c) || c == '.')
            {
                // Set on the first '.'. A second '.' ends the number, so "1.2.3" gives "1.2" and
                // the next token starts at ".3".
                bool haveCulture = false;
                // Set on the first 'x'. Only after it are a-f and A-F accepted, so "0x1F" is one
                // token while "1F" stops at "1". A second 'x' returns TK_UNKNOWN at once, with
                // "0x1" in the builder for "0x1x".
                bool haveHexEscape = false;

                while (char.IsDigit(c) || c == '.' || c=='x' || (haveHexEscape && ((c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))))
                {
                    if (c == '.')
                    {
                        // Deal with fractional part of a number
                        if (haveCulture)
                            break;
                        haveCulture = true;
                    }
                    else if (c == 'x')
                    {
                        if (haveHexEscape)
                            return TOKEN.TK_UNKNOWN;
                        haveHexEscape = true;
                    }
                    _tokenAsStrBuilder.Append(c);
                    c = GetNextChar();
                }

                // With feet/inch support, whitespace after the digits is skipped, so "5 '6\""
                // still joins up. A following "'" or ',' pulls the rest of the value into the
                // token.
                if (_supportsFeetInches)
                {
                    // Special hack: support decimal inches as well as foot/inch values
                    while (char.IsWhiteSpace(c))
                        c = GetNextChar();
                    if (c == '\'' || c == ',')
                    {
                        // The tail keeps digits and '"', ends after the first '"', and stops
                        // before an operator character; any other character, a space for instance,
                        // is dropped. "5' 6\"" becomes "5'6\"", and "5'6+1" becomes "5'6" with the
                        // cursor on '+'. Because ',' also starts a tail, "1, 2" is read as the
                        // single number "1,2", not two numbers and a TK_COMMA.
                        _tokenAsStrBuilder.Append(c);
                        // Token includes rest of foot/inch string
                        while (_currentIndex < _str.Length)
                        {
                            char ch = _str[_currentIndex++];
                            int chIndex = _currentIndex - 1;
                            int textLength = _tokenAsStrBuilder.Length;
                            if (char.IsWhiteSpace(c) || char.IsDigit(ch) || ch == '"')
                            {
                                if (!char.IsWhiteSpace(c))
                                    _tokenAsStrBuilder.Append(ch);
                                if (ch == '"')
                                    break;
                            }
                            else if (IsOperator(ch) != TOKEN.TK_UNKNOWN)
                            {
                                // IsOperator is only a test here, but for '<', '>' and '!' it goes
                                // through ComboOp. That appends to the builder and may read one
                                // more character, so restoring the saved length and index undoes
                                // both, leaving the operator for the next GetNext.
                                _tokenAsStrBuilder.Length = textLength;
                                _currentIndex = chIndex;
                                break;
                            }
                        }
                    }
                    else if (c == '"')
                    {
                        // A '"' after the digits marks inches, so "6\"" stays one token.
                        _tokenAsStrBuilder.Append(c);
                    }
                    else if (c != '\0')
                    {
                        // Puts back the character that ended the number. Whitespace skipped before
                        // it stays consumed, which does no harm since GetNext skips whitespace
                        // anyway.
                        Backup();
                    }
                }
                else
                {
                    // Without feet/inch support one trailing mark is kept, so "5'" and "6\"" are
                    // numbers, but no tail is read. Whitespace is not skipped here, so "5 '" gives
                    // "5" and then a quoted-string token.
                    if (c == '\'' || c == '"')
                    {
                        _tokenAsStrBuilder.Append(c);
                    }
                    else if (c != '\0')
                    {
                        Backup();
                    }
                }

                return TOKEN.TK_NUMBER;
            }
            
            // Process string token
            if (c == '\'')
            {
                // Either quote opens a string whose text leaves out the quotes; an unclosed string
                // runs to the end. A quote directly after a number is taken by the number branch
                // instead.
                c = GetNextChar();
                while (c != 0 && c != '\'')
                {
                    _tokenAsStrBuilder.Append(c);
                    c = GetNextChar();
                }
                return TOKEN.TK_STRING;
            }
            
            if (c == '"')
            {
                c = GetNextChar();
                while (c != 0 && c != '\"')
                {
                    _tokenAsStrBuilder.Append(c);
                    c = GetNextChar();
                }
                return TOKEN.TK_STRING;
            }
            
            // Anything else is a one-character operator or TK_UNKNOWN. The character is kept in
            // the builder even when unknown, such as '&'.
            _tokenAsStrBuilder.Append(c);
            return IsOperator(c);
        }
        public TOKEN PeekAhead()
        {
            int start = -1;
            int end = -1;
            string value = "";

            // A startIndex of -1 means peek from the current cursor.
            return this.PeekAhead( ref start, ref end, ref value );
        }
        /// <summary>
        /// With the string-only constructor, after GetNext reads "3" from "3 + 4" the cursor is 2.
        /// A peek then reports TK_PLUS_OP with startIndex 2, endIndex 3 and curValue "+", and the
        /// cursor is back at 2 afterwards.
        /// </summary>
        public TOKEN PeekAhead(ref int startIndex, ref int endIndex, ref string curValue )
        {
            int origIndex = this._currentIndex;
            string origValue = this.TokenAsStr;
            _currentIndex = startIndex != -1 ? startIndex : _currentIndex;
            
            startIndex = this._currentIndex;

            var retValue = GetNext();

            curValue = this.TokenAsStr;
            endIndex = this._currentIndex;

            // Restoring the cursor and rebuilding the saved text leaves TokenAsStr and the next
            // GetNext as they were. A null saved text restores a null builder, so TokenAsStr stays
            // null.
            this._currentIndex = origIndex;
            if (origValue == null)
            {
                this._tokenAsStrBuilder = null;
            }
            else
            {
                this._tokenAsStrBuilder = new StringBuilder(origValue);
            }

            return retValue;
        }

        public TOKEN PeekBack()
        {
            int start = -1;
            int end = -1;
            string value = "";

            return this.PeekBack( ref start, ref end, ref value );
        }
        public TOKEN PeekBack(ref int startIndex, ref int endIndex, ref string curValue)
        {
            // Starts two characters back, skipping the character just before the cursor. Fewer
            // than two characters read means there is nothing to look back over.
            int sIndex = _currentIndex - 2;

            if (sIndex < 0)
                return TOKEN.TK_UNKNOWN;

            char c = _str[sIndex];

            // Walks left over whitespace and identifier or number characters, stopping on any
            // other character or at index 0.
            while (sIndex > 0 &&
                ( char.IsWhiteSpace(c) || char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == ':' ))
            {
                c = _str[--sIndex];
            }

            c = _str[sIndex];

            int adjustIndex = sIndex;

            // After + - * / or '(' the peek starts one past it, so it reads the operand rather
            // than the operator. A ')' is stepped over too, unless it sits at the scan's starting
            // index, _currentIndex - 2, in which case the ')' itself is read. Other stops, such as
            // '<', are read as the token. In "a+bc" with the cursor at 4, the scan stops on '+'
            // and re-reads "bc" from 2; with the cursor at 2 it reads "a" from 0.
            if (c == '+' ||
                c == '-' ||
                c == '*' ||
                c == '/' || 
                (c == '(' || (c == ')' && ( _currentIndex - 1 != adjustIndex + 1 )) ))
            {
                adjustIndex++;
            }
            

            int origIndex = this._currentIndex;
            string origValue = this.TokenAsStr;
            this._currentIndex = adjustIndex;

            startIndex = this._currentIndex;

            var retValue = GetNext();

            curValue = this.TokenAsStr;
            endIndex = this._currentIndex;

            // Same restore as in PeekAhead, so the peek leaves the cursor and TokenAsStr
            // unchanged.
            this._currentIndex = origIndex;
            if (origValue == null)
            {
                this._tokenAsStrBuilder = null;
            }
            else
            {
                this._tokenAsStrBuilder = new StringBuilder(origValue);
            }

            return retValue;
        }

        private char GetNextChar()
        {
            // At the end it returns '\0' without moving the cursor, so repeated calls there keep
            // returning '\0'.
            return _currentIndex < _str.Length ? _str[_currentIndex++] : '\0';
        }

        private void Backup()
        {
            // Steps back one character, never below 0.
            if (_currentIndex <= _str.Length)
                _currentIndex = Math.Max(0, _currentIndex - 1);
        }

        // This function takes care of an operator character in the input that
        // looks to see if the character after it is an = so that it can produce
        // a single token representing operators such as <=.
        private TOKEN ComboOp(char first, TOKEN normalTok, TOKEN eqTok)
        {
            _tokenAsStrBuilder.Append(first);
            // "<=" gives TK_LESS_EQ with both characters in the builder, while "!x" gives TK_NOT
            // and leaves the cursor on 'x'.
            var nextChar = GetNextChar();
            if (nextChar != '=')
            {
                Backup();
                return normalTok;
            }
            else
            {
                _tokenAsStrBuilder.Append(nextChar);
                return eqTok;
            }
        }

        // This function determines whether the passed in character is one of 
        // the recognized operator characters and returns the corresponding
        // token...
        private TOKEN IsOperator(char c)
        {
            // AND, OR, true, false and RUP come through the keyword table as identifiers, not
            // here. Only these single characters and the three '=' combinations are recognized.
            switch (c)
            {
                case '+': return TOKEN.TK_PLUS_OP;
                case '-': return TOKEN.TK_SUB_OP;
                case '*': return TOKEN.TK_MULT_OP;
                case '/': return TOKEN.TK_DIV_OP;
                case '%': return TOKEN.TK_MOD_OP;
                case '(': return TOKEN.TK_OPEN_PAREN;
                case ')': return TOKEN.TK_CLOSE_PAREN;
                case ':': return TOKEN.TK_COLON;
                case '|': return TOKEN.TK_PIPE;
                case ',': return TOKEN.TK_COMMA;
                case '=': return TOKEN.TK_EQUAL;
                case '{': return TOKEN.TK_OPEN_CURLY;
                case '}': return TOKEN.TK_CLOSE_CURLY;
                case '[': return TOKEN.TK_OPEN_SQUARE;
                case ']': return TOKEN.TK_CLOSE_SQUARE;
                case '#': return TOKEN.TK_POUND;

                case '<': return ComboOp(c, TOKEN.TK_LESS, TOKEN.TK_LESS_EQ);
                case '>': return ComboOp(c, TOKEN.TK_GTR, TOKEN.TK_GTR_EQ);
                case '!': return ComboOp(c, TOKEN.TK_NOT, TOKEN.TK_NOT_EQ);
            }
            return TOKEN.TK_UNKNOWN;
        }
    }
}
