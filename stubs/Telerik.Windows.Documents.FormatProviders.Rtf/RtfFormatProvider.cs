// Stand-in for Telerik's RtfFormatProvider, for this project: imports the plain text and the
// paragraphs of an RTF document (\par ends a paragraph; \line, \tab, \'hh, \uN and the common
// quote and dash words give their characters), skipping the font, colour and style tables, the
// document information, pictures and other ignorable groups. Character and paragraph formatting
// is not kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Rtf
{
    public partial class RtfFormatProvider
    {
        /// <summary>
        /// Pictures are skipped here, so an imported document holds no images, unlike Telerik's
        /// provider, which imports RTF pictures as images in the document.
        /// </summary>
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "listtable",
            "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "latentstyles", "themedata",
            "colorschememapping", "datastore", "fldinst", "header", "footer", "headerl", "headerr",
            "headerf", "footerl", "footerr", "footerf", "footnote", "filetbl", "revtbl", "pgdsctbl"
        };

        private static readonly Dictionary<string, string> CharacterWords = new Dictionary<string, string>
        {
            { "line", "\n" }, { "tab", "\t" }, { "emdash", "\u2014" }, { "endash", "\u2013" },
            { "bullet", "\u2022" }, { "lquote", "\u2018" }, { "rquote", "\u2019" },
            { "ldblquote", "\u201C" }, { "rdblquote", "\u201D" }
        };

        private sealed class GroupState
        {
            public bool Skip;
            public int UnicodeSkip = 1;
        }

        public RadDocument Import(string input)
        {
            if (input == null || !input.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
            {
                throw new RtfEmptyDocumentException();
            }

            var paragraphs = new List<string>();
            var text = new StringBuilder();
            var states = new Stack<GroupState>();
            var state = new GroupState();
            Encoding ansi = GetAnsiEncoding();
            int skipChars = 0;
            int i = input.IndexOf('{');

            while (i < input.Length)
            {
                char c = input[i];
                if (c == '{')
                {
                    states.Push(state);
                    state = new GroupState { Skip = state.Skip, UnicodeSkip = state.UnicodeSkip };
                    i++;
                }
                else if (c == '}')
                {
                    if (states.Count == 0)
                    {
                        break;
                    }
                    state = states.Pop();
                    i++;
                }
                else if (c == '\\')
                {
                    i = ReadControl(input, i + 1, ref state, ansi, text, paragraphs, ref skipChars);
                }
                else if (c == '\r' || c == '\n')
                {
                    i++;
                }
                else
                {
                    if (skipChars > 0)
                    {
                        skipChars--;
                    }
                    else if (!state.Skip)
                    {
                        text.Append(c);
                    }
                    i++;
                }
            }

            if (text.Length > 0 || paragraphs.Count == 0)
            {
                paragraphs.Add(text.ToString());
            }
            return new RadDocument(paragraphs);
        }

        /// <summary>
        /// Reads the control word or symbol starting at pos (just after its backslash) and returns
        /// the position after it.
        /// </summary>
        private static int ReadControl(string input, int pos, ref GroupState state, Encoding ansi,
            StringBuilder text, List<string> paragraphs, ref int skipChars)
        {
            if (pos >= input.Length)
            {
                return pos;
            }

            char c = input[pos];
            if (!IsAsciiLetter(c))
            {
                switch (c)
                {
                    case '\'':
                        if (pos + 2 < input.Length &&
                            byte.TryParse(input.Substring(pos + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte b))
                        {
                            AddText(ansi.GetString(new[] { b }), state, text, ref skipChars);
                        }
                        return pos + 3;
                    case '*':
                        state.Skip = true;
                        return pos + 1;
                    case '~':
                        AddText("\u00A0", state, text, ref skipChars);
                        return pos + 1;
                    case '_':
                        AddText("-", state, text, ref skipChars);
                        return pos + 1;
                    case '\\':
                    case '{':
                    case '}':
                        AddText(c.ToString(), state, text, ref skipChars);
                        return pos + 1;
                    case '\r':
                    case '\n':
                        EndParagraph(state, text, paragraphs);
                        return pos + 1;
                    default:
                        return pos + 1;
                }
            }

            int start = pos;
            while (pos < input.Length && IsAsciiLetter(input[pos]))
            {
                pos++;
            }
            string word = input.Substring(start, pos - start);

            int paramStart = pos;
            if (pos < input.Length && input[pos] == '-')
            {
                pos++;
            }
            while (pos < input.Length && char.IsDigit(input[pos]))
            {
                pos++;
            }
            bool hasParam = pos > paramStart && input[pos - 1] != '-';
            int param = hasParam ? int.Parse(input.Substring(paramStart, pos - paramStart), CultureInfo.InvariantCulture) : 0;
            if (pos < input.Length && input[pos] == ' ')
            {
                pos++;
            }

            // Table control words such as \cell and \row are not handled and are ignored. A
            // table's cell text therefore runs on into the surrounding paragraphs, unlike
            // Telerik's provider, which imports RTF tables as tables.
            if (SkippedDestinations.Contains(word))
            {
                state.Skip = true;
            }
            else if (word == "par")
            {
                EndParagraph(state, text, paragraphs);
            }
            else if (word == "uc" && hasParam)
            {
                state.UnicodeSkip = param;
            }
            else if (word == "u" && hasParam)
            {
                AddText(((char)(param < 0 ? param + 65536 : param)).ToString(), state, text, ref skipChars);
                skipChars = state.Skip ? 0 : state.UnicodeSkip;
            }
            else if (CharacterWords.TryGetValue(word, out string chars))
            {
                AddText(chars, state, text, ref skipChars);
            }
            return pos;
        }

        private static void AddText(string chars, GroupState state, StringBuilder text, ref int skipChars)
        {
            if (skipChars > 0)
            {
                skipChars--;
                return;
            }
            if (!state.Skip)
            {
                text.Append(chars);
            }
        }

        private static void EndParagraph(GroupState state, StringBuilder text, List<string> paragraphs)
        {
            if (state.Skip)
            {
                return;
            }
            paragraphs.Add(text.ToString());
            text.Clear();
        }

        private static bool IsAsciiLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        private static Encoding GetAnsiEncoding()
        {
            try
            {
                return Encoding.GetEncoding(1252);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding("iso-8859-1");
            }
        }
    }
}
