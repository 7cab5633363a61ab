/*
 * Tokenizes one text line with a cursor that only moves forward. Each call skips whitespace and
 * consumes one token. The numeric overloads parse with en-US culture and return false with a value
 * of 0 instead of throwing. The string overload honours double quotes. Remaining returns
 * everything after the cursor as it stands.
 */
using Sketch.Data.Res.Extras;

namespace Sketch.Geometry
{
    /// <summary>
    /// Reads consecutive values from a single text line.
    /// </summary>
    internal class LineParser
    {
        private readonly string _line;
        /// <summary>
        /// Starts at 0. It can end one past the line length after an unterminated quote, and later
        /// calls then return empty strings.
        /// </summary>
        private int _current;

        public LineParser(string line)
        {
            _line = line;
        }

        public bool NextValue(out int value)
        {
            string text = NextValue(ref _current, false, true);
            bool success = true;

            try
            {
                // At the end of the line the token is empty, so parsing fails and the method
                // returns false with 0.
                value = int.Parse(text, SktSysLang.CULTURE_INFO_ENGLISH_US);
            }
            catch (Exception)
            {
                value = 0;
                success = false;
            }

            return success;
        }

        public bool NextValue(out double value)
        {
            string text = NextValue(ref _current, false, true);
            bool success = true;

            try
            {
                value = double.Parse(text, SktSysLang.CULTURE_INFO_ENGLISH_US);
            }
            catch (Exception)
            {
                value = 0;
                success = false;
            }

            return success;
        }

        public string NextValue()
        {
            return NextValue(ref _current, true, true);
        }

        public string Remaining()
        {
            return NextValue(ref _current, true, false);
        }

        /// <summary>
        /// init is passed by ref so that every public call moves _current past the token it
        /// consumed.
        /// </summary>
        private string NextValue(ref int init, bool parseQuotes, bool readUntilWhitespace)
        {
            // Skip leading whitespace
            while (init < _line.Length && char.IsWhiteSpace(_line[init]))
            {
                init++;
            }

            string value = string.Empty;

            if (init < _line.Length)
            {
                int end;

                // Example: for newmtl "my mat" x, the string overload returns "newmtl", then "my
                // mat", and Remaining returns "x".
                if (parseQuotes && _line[init] == '"')
                {
                    init++;
                    // The scan starts at the first quoted character, so an empty pair ""
                    // gives an empty value. An unterminated quote
                    // takes the rest of the line.
                    for (end = init; end < _line.Length; end++)
                    {
                        if (_line[end] == '"')
                        {
                            break;
                        }
                    }

                    value = _line.Substring(init, end - init);
                    // Steps past the closing quote so the next call does not see it.
                    end++;
                }
                else
                {
                    // Starts one past init because the first character is already known not to be
                    // whitespace. With readUntilWhitespace false, the scan runs to the end of the
                    // line.
                    for (end = init + 1; end < _line.Length; end++)
                    {
                        if (readUntilWhitespace && char.IsWhiteSpace(_line[end]))
                        {
                            break;
                        }
                    }

                    value = _line.Substring(init, end - init);
                }

                init = end;
            }

            return value;
        }
    }
}
