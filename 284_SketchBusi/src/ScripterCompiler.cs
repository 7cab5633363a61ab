/*
 * Compiles a line-oriented script into trees of ScripterCompilerObject nodes. Compile reads one
 * line at a time, strips // comments and passes each non-blank line to ParseLine, which dispatches
 * on its leading keyword to a Handle method. Block keywords push a node onto _objStack and their
 * END keywords pop it. Attribute keywords attach or update a child of the node on top, after
 * walking Parent links to check that the keyword is allowed there. Lines starting with # form a
 * precompiler #IF layer, evaluated against the defines, that decides which other lines compile.
 * The first error ends the pass, and the unclosed-block and no-filter checks run only after a
 * clean pass.
 */
using System;
using System.IO;
using System.Text;
using Sketch.Busi.Data;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.Busi
{
    /// <summary>
    /// Keeps the state of one compile pass: the stack of open blocks, the precompiler condition
    /// stack, the line and order counters, and the filter, output, global and function sinks passed
    /// to Compile. Each Handle method returns ScripterError.None on success or an error built from
    /// _currentLocation. ParseLine returns that result unchanged, so Compile can record it and
    /// stop.
    /// </summary>
    internal class ScripterCompiler
    {
        /// <summary>
        /// One open precompiler #IF group on _precompileLogicStack. #IF and #ELSEIF leave the group
        /// with InIF true and #ELSE leaves it with InIF false, so a #ELSE or #ELSEIF after #ELSE is
        /// rejected as a mismatch.
        /// </summary>
        private class PreCompileState
        {
            /// <summary>
            /// True while the group is still in its #IF or #ELSEIF part; the precompiler #ELSE and
            /// #ELSEIF handlers require it.
            /// </summary>
            public bool InIF { get; }
            /// <summary>
            /// Whether lines in the current branch are compiled; InPositivePrecompileState needs
            /// this to be true at every nesting level.
            /// </summary>
            public bool Positive { get; }
            /// <summary>
            /// Whether some branch of this group has already been taken. Once it is true, every
            /// later #ELSEIF and #ELSE branch gets Positive false without its condition being
            /// evaluated.
            /// </summary>
            public bool Spent { get; }

            public PreCompileState(bool inIF, bool positive, bool spent)
            {
                InIF = inIF;
                Positive = positive;
                Spent = spent;
            }
        }

        /// <summary>
        /// Words that GetKeyword accepts as the first token of a line. GetName upper-cases the
        /// token before the match, so script keywords are case-insensitive. A word outside this set
        /// yields UnknownKeyword.
        /// </summary>
        private const string KEYWORD_SCRIPT_VERSION = "SCRIPTVERSION";
        private const string KEYWORD_MIN_ENGINE_VERSION = "MINENGINEVERSION";
        private const string KEYWORD_FILTER = "FILTER";
        private const string KEYWORD_END_FILTER = "ENDFILTER";
        private const string KEYWORD_FUNCTION = "FUNCTION";
        private const string KEYWORD_END_FUNCTION = "ENDFUNCTION";
        private const string KEYWORD_CALL = "CALL";
        private const string KEYWORD_QUESTION = "QUESTION";
        private const string KEYWORD_END_QUESTION = "ENDQUESTION";
        private const string KEYWORD_CHOICE = "CHOICE";
        private const string KEYWORD_END_CHOICE = "ENDCHOICE";
        private const string KEYWORD_CHOICES = "CHOICES";
        private const string KEYWORD_TYPE = "TYPE";
        private const string KEYWORD_MIN = "MIN";
        private const string KEYWORD_MAX = "MAX";
        private const string KEYWORD_NUMDEC = "NUMDEC";
        private const string KEYWORD_IF = "IF";
        private const string KEYWORD_ELSEIF = "ELSEIF";
        private const string KEYWORD_ELSE = "ELSE";
        private const string KEYWORD_ENDIF = "ENDIF";
        private const string KEYWORD_SWITCH = "SWITCH";
        private const string KEYWORD_CASE = "CASE";
        private const string KEYWORD_DEFAULT_CASE = "DEFAULTCASE";
        private const string KEYWORD_ENDSWITCH = "ENDSWITCH";
        private const string KEYWORD_NAME = "NAME";
        private const string KEYWORD_DISPLAY = "DISPLAY";
        private const string KEYWORD_TOOLTIP = "TOOLTIP";
        private const string KEYWORD_BOLD = "BOLD";
        private const string KEYWORD_DISABLED = "DISABLED";
        private const string KEYWORD_ATTENTION = "ATTENTION";
        private const string KEYWORD_WARNING = "WARNING";
        private const string KEYWORD_UNITS = "UNITS";
        private const string KEYWORD_ONLY_DEFAULT = "ONLYDEFAULT";
        private const string KEYWORD_DROP_UNLESS_USED = "DROPUNLESSUSED";
        private const string KEYWORD_HIDE = "HIDE";
        private const string KEYWORD_DEFAULT_CHOICE = "DEFAULTCHOICE";
        private const string KEYWORD_DEFAULT_TOP = "DEFAULTTOP";
        private const string KEYWORD_DEFAULT = "DEFAULT";
        private const string KEYWORD_FORCE_DEFAULT_CHOICE = "FORCEDEFAULTCHOICE";
        private const string KEYWORD_APPLY_TO = "APPLYTO";
        private const string KEYWORD_OUTPUT = "OUTPUT";
        private const string KEYWORD_ENDOUTPUT = "ENDOUTPUT";
        private const string KEYWORD_DATA = "DATA";
        private const string KEYWORD_ENDDATA = "ENDDATA";
        private const string KEYWORD_BREAK = "BREAK";
        private const string KEYWORD_SET = "SET";
        private const string KEYWORD_LOCAL = "LOCAL";
        private const string KEYWORD_ORDER = "ORDER";
        private const string KEYWORD_MAP = "MAP";
        private const string KEYWORD_COPYEXCEPTION = "COPYEXCEPTION";
        private const string KEYWORD_GLOBAL = "GLOBAL";
        private const string KEYWORD_ENDGLOBAL = "ENDGLOBAL";
        /// <summary>
        /// Values accepted after TYPE =, compared after GetName upper-cases them. They are not line
        /// keywords, and GetKeyword does not list them.
        /// </summary>
        private const string KEYWORD_QT_DROPDOWN = "DROPDOWN";
        private const string KEYWORD_QT_NUMERIC = "NUMERIC";
        private const string KEYWORD_QT_AGE = "AGE";
        private const string KEYWORD_QT_TEXT = "TEXT";

        /// <summary>
        /// Supplies the legality checks for APPLYTO object types, DATA types and SET element names,
        /// and the SyntaxCheckOnCompile switch that ExpressionSyntaxCheck reads.
        /// </summary>
        private readonly Scripter _scripter;
        /// <summary>
        /// Handed out as the same instance through Compile's errors parameter, so the caller sees
        /// every error this compiler records. Compile runs its end-of-input checks only while the
        /// list is empty.
        /// </summary>
        private readonly ScripterErrors _errors = new ScripterErrors();
        private ScripterLocation _currentLocation = new ScripterLocation(string.Empty, 0, string.Empty, 0, null);
        /// <summary>
        /// Precompiler symbols for #IF conditions. It may be null, in which case
        /// PreCompilerEvalHandler resolves no variable.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, object> _defines;
        /// <summary>
        /// Sinks set by each Compile call. Finished filters are added to _filters at ENDFILTER and
        /// functions to _functions at ENDFUNCTION. _output and _global are pushed directly as the
        /// open block for OUTPUT and GLOBAL, so every such block in the script adds to the same
        /// object.
        /// </summary>
        private ScripterCompilerFilters _filters;
        private ScripterCompilerOutput _output;
        private ScripterCompilerGlobal _global;
        private ScripterCompilerFunctions _functions;

        /// <summary>
        /// Collect DISPLAY texts whose expression is a constant. HandleDisplay adds them under an
        /// empty culture string: to the question texts when the nearest enclosing block is a
        /// QUESTION, and to the dropdown texts when it is a CHOICE.
        /// </summary>
        public ScripterPotentialDisplayTexts PotentialQuestionDisplayTexts { get; } = new ScripterPotentialDisplayTexts();
        public ScripterPotentialDisplayTexts PotentialDropDownDisplayTexts { get; } = new ScripterPotentialDisplayTexts();

        /// <summary>
        /// Adds one text under the given culture; HandleDisplay passes an empty culture.
        /// </summary>
        public void AddPotentialQuestionDisplayString(string culture, string displayText)
        {
            PotentialQuestionDisplayTexts.Add(culture, displayText);
        }

        public void AddPotentialDropDownDisplayString(string culture, string displayText)
        {
            PotentialDropDownDisplayTexts.Add(culture, displayText);
        }

        /// <summary>
        /// Open blocks, innermost on top. The bottom entry is always a FILTER, FUNCTION, OUTPUT or
        /// GLOBAL node, because ParseLine lets only those open at top level; QUESTION, CHOICE, IF
        /// branches, SWITCH cases and DATA push above it. An empty stack means top level; otherwise
        /// ParseLine hands Peek() to each handler as curObject.
        /// </summary>
        private readonly System.Collections.Generic.Stack<ScripterCompilerObject> _objStack = new System.Collections.Generic.Stack<ScripterCompilerObject>();

        /// <summary>
        /// Set from SCRIPTVERSION and MINENGINEVERSION lines. They stay 0 if the script has no such
        /// line, and a repeated line overwrites the earlier value.
        /// </summary>
        public int ScriptVersion { get; private set; }
        public int MinEngineVersion { get; private set; }

        /// <summary>
        /// Stores the scripter and the optional precompiler defines; nothing is parsed until
        /// Compile is called.
        /// </summary>
        public ScripterCompiler(Scripter scripter, System.Collections.Generic.Dictionary<string, object> defines = null)
        {
            _scripter = scripter;
            _defines = defines;
        }

        /// <summary>
        /// 1-based number of the line being read, counting blank and comment-only lines. It is
        /// copied into each location before that line is parsed.
        /// </summary>
        private int _currentLineNum;
        /// <summary>
        /// Running order stamped into each location. Each location takes the value before its own
        /// line's increment, so the first non-blank line gets 0 and the next one gets 1. Blank
        /// lines do not advance it, and each CHOICES line adds another 100.
        /// </summary>
        private int _order;

        /// <summary>
        /// Reads sr to the end, parsing each line in turn and stopping at the first error. Only
        /// _currentLineNum is reset here; _order, both stacks and the error list keep whatever an
        /// earlier call on this instance left. The source string only labels the locations. After
        /// the loop, and only if no error was recorded, it reports an unclosed block, an unmatched
        /// precompiler #IF, or a script without any FILTER, in that order, so at most one of these
        /// is added.
        /// </summary>
        public void Compile(string source, StreamReader sr, out ScripterErrors errors, ScripterCompilerGlobal global, ScripterCompilerFilters filters, ScripterCompilerOutput output, ScripterCompilerFunctions functions)
        {
            errors = _errors;
            _global = global;
            _filters = filters;
            _output = output;
            _functions = functions;
            _currentLineNum = 1;
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line == null)
                    break;
                // The location takes the raw line before trimming, so error reports show the text
                // as written.
                _currentLocation = new ScripterLocation(source, _currentLineNum, line, _order, _currentLocation);
                line = line.Trim();
                // Comments are stripped after trimming. A line holding only a comment becomes
                // empty and is counted as blank.
                StripComments(ref line);
                if (string.IsNullOrEmpty(line))
                {
                    _currentLineNum++;
                }
                else
                {
                    // Only non-blank lines advance the order counter, and they do so after their
                    // location has been built.
                    _order++;
                    ScripterError e = ParseLine(line);
                    if (e.ErrorType != ScripterErrorType.None)
                    {
                        // The first error is kept and the rest of the stream is not read; the
                        // location already points at the failing line.
                        _errors.Add(e);
                        break;
                    }
                    else
                    {
                        _currentLineNum++;
                    }
                }
            }
            if (_errors.Count == 0)
            {
                // Only the innermost open block is reported. An open IF, SWITCH, QUESTION, CHOICE
                // or DATA block matches none of the tested types and is reported as InternalError.
                if (_objStack.Count != 0)
                {
                    ScripterCompilerObject curObject = _objStack.Peek();
                    if (curObject is ScripterCompilerFilter)
                        _errors.Add(new ScripterError(ScripterErrorType.FilterEndMissing, _currentLocation));
                    else if (curObject is ScripterCompilerOutput)
                        _errors.Add(new ScripterError(ScripterErrorType.OutputEndMissing, _currentLocation));
                    else if (curObject is ScripterCompilerFunction)
                        _errors.Add(new ScripterError(ScripterErrorType.FunctionEndMissing, _currentLocation));
                    else if (curObject is ScripterCompilerGlobal)
                        _errors.Add(new ScripterError(ScripterErrorType.GlobalEndMissing, _currentLocation));
                    else
                        _errors.Add(new ScripterError(ScripterErrorType.InternalError, _currentLocation));
                }
                else if (_precompileLogicStack.Count != 0)
                {
                    // Reached only when all blocks are closed, so this is a precompiler #IF
                    // without its #ENDIF.
                    _errors.Add(new ScripterError(ScripterErrorType.EndIfMismatch, _currentLocation));
                }
                else
                {
                    // A script must define at least one filter; a null collection adds this error
                    // too.
                    if (_filters == null || _filters.Count == 0)
                        _errors.Add(new ScripterError(ScripterErrorType.NoFilters, _currentLocation));
                }
            }
        }

        /// <summary>
        /// Truncates the line at the first // that is outside a double-quoted string. ExtractString
        /// is used only to find where a string ends. For example, DISPLAY = "a//b" // note keeps
        /// the quoted text and drops the note. The text before // is not trimmed again, so a
        /// trailing space can reach the handlers.
        /// </summary>
        private void StripComments(ref string line)
        {
            int len = line.Length;
            for (int i = 0; i < len; i++)
            {
                char c = line[i];
                switch (c)
                {
                    case '"':
                        // On an unterminated string or a bad escape, ExtractString leaves nextPos
                        // at the opening quote. The scan then resumes just after that quote, so a
                        // later // still ends the line.
                        ExtractString(line, i, out int nextPos, out string _);
                        i = nextPos;
                        break;
                    // A lone / is kept; only two adjacent slashes start a comment.
                    case '/':
                        if (i + 1 < len && line[i + 1] == '/')
                        {
                            line = line.Substring(0, i);
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a double-quoted string starting at pos, which must be the opening quote. On
        /// success str holds the text with escapes resolved, and endPos is the index of the closing
        /// quote. On any failure str is empty and endPos stays at the starting position. The only
        /// valid escapes are a backslash followed by a backslash, a quote, n or r. For example,
        /// a\nb written with a literal backslash-n yields a, a newline and b.
        /// </summary>
        private ScripterErrorType ExtractString(string line, int pos, out int endPos, out string str)
        {
            StringBuilder s = new StringBuilder();
            int len = line.Length;
            endPos = pos;
            str = string.Empty;

            if (line[pos] != '"')
                return ScripterErrorType.StringExpected;
            pos++;

            for (; pos < len; pos++)
            {
                char c = line[pos];
                switch (c)
                {
                    // An unescaped quote ends the string. endPos points at it, so callers skip
                    // past it with endPos + 1.
                    case '\"':
                        str = s.ToString();
                        endPos = pos;
                        return ScripterErrorType.None;
                    // A backslash at the very end of the line, or before any character other than
                    // the four escapes, fails with StringEscapeUnknown.
                    case '\\':
                        pos++;
                        if (pos >= len)
                            return ScripterErrorType.StringEscapeUnknown;
                        switch (line[pos])
                        {
                            case '\\': s.Append('\\'); break;
                            case '"': s.Append('"'); break;
                            case 'n': s.Append('\n'); break;
                            case 'r': s.Append('\r'); break;
                            default:
                                return ScripterErrorType.StringEscapeUnknown;
                        }
                        break;
                    default:
                        s.Append(c);
                        break;
                }
            }
            // The line ended before a closing quote was found.
            return ScripterErrorType.StringNotTerminated;
        }

        /// <summary>
        /// Reads a leading identifier made of letters, digits, underscore and dollar, plus dots
        /// when allowNameSpace is set, and upper-cases it. restOfLine is the remainder with its
        /// leading whitespace removed. Returns false when the first character already fails the
        /// test, as for -1, a quote or a leading space. Example: foo bar gives FOO with rest bar,
        /// and 3.0 without dots gives 3 with rest .0.
        /// </summary>
        private bool GetName(string line, out string name, out string restOfLine, bool allowNameSpace=false)
        {
            int len = line.Length;
            int i;

            for (i = 0; i < len; i++)
            {
                char c = line[i];
                if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || (c == '.' && allowNameSpace))
                    continue;
                break;
            }

            // Every character was a name character, so nothing remains.
            if (i >= len)
            {
                name = line;
                restOfLine = "";
            }
            else
            {
                name = line.Substring(0, i);
                restOfLine = line.Substring(i).TrimStart();
            }
            if (name.Length == 0)
                return false;
            // ToUpper uses the current culture, so keyword and name matching follows that
            // culture's casing rules.
            name = name.ToUpper();
            return true;
        }

        /// <summary>
        /// Gives obj the expression parsed from expr. A non-empty expr is first syntax-checked,
        /// when the scripter enables that, and then built; either failure returns an error at the
        /// current location. An empty or null expr sets Expression to null and succeeds. This is
        /// how a keyword given with nothing after it, such as a bare HIDE, is stored.
        /// </summary>
        private ScripterError SetExpression(ScripterCompilerObjectWithExpression obj, string expr)
        {
            if (!string.IsNullOrEmpty(expr))
            {
                ScripterErrorType s = ExpressionSyntaxCheck(expr);
                if (s != ScripterErrorType.None)
                    return new ScripterError(s, _currentLocation);
                obj.Expression = ScripterExpression.Create(expr);
                if (obj.Expression.Type == ScripterExpression.ExprType.Error)
                    return new ScripterError(obj.Expression.ScripterError, _currentLocation);
            }
            else
            {
                obj.Expression = null;
            }
            return ScripterError.None;
        }

        /// <summary>
        /// Splits off the first word as the upper-cased keyword and checks it against the accepted
        /// set. MissingKeyword means the line does not start with a name character, for example a
        /// line starting with =. restOfLine is filled even when the word is unknown.
        /// </summary>
        private ScripterErrorType GetKeyword(string line, out string keyword, out string restOfLine)
        {
            if (!GetName(line, out keyword, out restOfLine))
                return ScripterErrorType.MissingKeyword;
            switch (keyword)
            {
                case KEYWORD_SCRIPT_VERSION:
                case KEYWORD_MIN_ENGINE_VERSION:
                case KEYWORD_FILTER:
                case KEYWORD_END_FILTER:
                case KEYWORD_FUNCTION:
                case KEYWORD_END_FUNCTION:
                case KEYWORD_CALL:
                case KEYWORD_QUESTION:
                case KEYWORD_END_QUESTION:
                case KEYWORD_CHOICE:
                case KEYWORD_END_CHOICE:
                case KEYWORD_CHOICES:
                case KEYWORD_IF:
                case KEYWORD_ELSEIF:
                case KEYWORD_ELSE:
                case KEYWORD_ENDIF:
                case KEYWORD_SWITCH:
                case KEYWORD_CASE:
                case KEYWORD_DEFAULT_CASE:
                case KEYWORD_ENDSWITCH:
                case KEYWORD_NAME:
                case KEYWORD_DISPLAY:
                case KEYWORD_TOOLTIP:
                case KEYWORD_BOLD:
                case KEYWORD_DISABLED:
                case KEYWORD_ATTENTION:
                case KEYWORD_WARNING:
                case KEYWORD_UNITS:
                case KEYWORD_ONLY_DEFAULT:
                case KEYWORD_DROP_UNLESS_USED:
                case KEYWORD_TYPE:
                case KEYWORD_MIN:
                case KEYWORD_MAX:
                case KEYWORD_NUMDEC:
                case KEYWORD_HIDE:
                case KEYWORD_DEFAULT_CHOICE:
                case KEYWORD_DEFAULT_TOP:
                case KEYWORD_DEFAULT:
                case KEYWORD_FORCE_DEFAULT_CHOICE:
                case KEYWORD_APPLY_TO:
                case KEYWORD_OUTPUT:
                case KEYWORD_ENDOUTPUT:
                case KEYWORD_DATA:
                case KEYWORD_ENDDATA:
                case KEYWORD_BREAK:
                case KEYWORD_SET:
                case KEYWORD_LOCAL:
                case KEYWORD_ORDER:
                case KEYWORD_MAP:
                case KEYWORD_COPYEXCEPTION:
                case KEYWORD_GLOBAL:
                case KEYWORD_ENDGLOBAL:
                    return ScripterErrorType.None;
            }
            return ScripterErrorType.UnknownKeyword;
        }

        /// <summary>
        /// Works like GetName but for culture tags. It reads letters, digits and hyphens, keeps the
        /// original case, and leaves the remainder with leading spaces removed. Example: en-US = x
        /// gives culture en-US and restOfLine = x.
        /// </summary>
        private bool GetCulture(string line, out string culture, out string restOfLine)
        {
            int len = line.Length;
            int i;

            for (i = 0; i < len; i++)
            {
                char c = line[i];
                if (char.IsLetterOrDigit(c) || c == '-')
                    continue;
                break;
            }

            if (i >= len)
            {
                culture = line;
                restOfLine = "";
            }
            else
            {
                culture = line.Substring(0, i);
                restOfLine = line.Substring(i).TrimStart();
            }
            if (culture.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Succeeds only if the first non-blank character is =; restOfLine is then the text after
        /// it with leading spaces trimmed. On failure restOfLine is the input with its leading
        /// spaces trimmed.
        /// </summary>
        private bool GetEqualsSymbol(string line, out string restOfLine)
        {
            line = line.TrimStart();
            if (line.Length == 0 || line[0] != '=')
            {
                restOfLine = line;
                return false;
            }
            restOfLine = line.Substring(1).TrimStart();
            return true;
        }

        /// <summary>
        /// Dispatches one trimmed, non-empty line. Precompiler lines are handled first and inactive
        /// lines are skipped. The keyword is then read and split between keywords that open
        /// top-level blocks and keywords that need an open block.
        /// </summary>
        private ScripterError ParseLine(string line)
        {
            // Directives are handled before the active-branch test, so #ELSE and #ENDIF are still
            // seen inside a skipped region. A nested #IF there is also evaluated and pushed.
            if (line[0] == '#')
                return ParsePreCompileLine(line);

            // Inside a false precompiler branch the line is ignored entirely, so even an unknown
            // keyword there causes no error.
            if (!InPositivePrecompileState())
                return ScripterError.None;

            ScripterErrorType s;
            string keyword;
            string restOfLine;

            s = GetKeyword(line, out keyword, out restOfLine);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);

            // Computed before the dispatch; each top-level handler rejects its keyword with
            // CantBeUsedHere when a block is already open.
            bool topLevel = _objStack.Count == 0;

            switch (keyword)
            {
                case KEYWORD_SCRIPT_VERSION:
                    return HandleVersion(topLevel, restOfLine, true);
                case KEYWORD_MIN_ENGINE_VERSION:
                    return HandleVersion(topLevel, restOfLine, false);
                case KEYWORD_FILTER:
                    return HandleFilter(topLevel, restOfLine);
                case KEYWORD_OUTPUT:
                    return HandleOutput(topLevel, restOfLine);
                case KEYWORD_GLOBAL:
                    return HandleGlobal(topLevel, restOfLine);
                case KEYWORD_FUNCTION:
                    return HandleFunction(topLevel, restOfLine);
            }

            // With no open block, closing keywords report the block they lack. Every other
            // keyword, including NAME or ENDFILTER, reports FilterStartMissing.
            if (topLevel)
            {
                if (keyword == KEYWORD_ENDOUTPUT || keyword == KEYWORD_DATA || keyword == KEYWORD_ENDDATA)
                    return new ScripterError(ScripterErrorType.OutputStartMissing, _currentLocation);
                if (keyword == KEYWORD_END_FUNCTION)
                    return new ScripterError(ScripterErrorType.FunctionStartMissing, _currentLocation);
                if (keyword == KEYWORD_ENDGLOBAL)
                    return new ScripterError(ScripterErrorType.GlobalStartMissing, _currentLocation);
                return new ScripterError(ScripterErrorType.FilterStartMissing, _currentLocation);
            }

            ScripterCompilerObject curObject = _objStack.Peek();
            if (curObject == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }

            // Every handler below gets the innermost open block, which is where new child nodes
            // are attached.
            switch (keyword)
            {
                case KEYWORD_NAME:
                    return HandleName(curObject as ScripterCompilerNamedObject, restOfLine);
                case KEYWORD_DISPLAY:
                    return HandleDisplay(curObject, restOfLine);
                case KEYWORD_TOOLTIP:
                    return HandleToolTip(curObject, restOfLine);
                case KEYWORD_BOLD:
                    return HandleBold(curObject, restOfLine);
                case KEYWORD_DISABLED:
                    return HandleDisabled(curObject, restOfLine);
                case KEYWORD_ATTENTION:
                    return HandleAttention(curObject, restOfLine);
                case KEYWORD_WARNING:
                    return HandleWarning(curObject, restOfLine);
                case KEYWORD_UNITS:
                    return HandleUnits(curObject, restOfLine);
                case KEYWORD_ONLY_DEFAULT:
                    return HandleOnlyDefault(curObject, restOfLine);
                case KEYWORD_DROP_UNLESS_USED:
                    return HandleDropIfUnused(curObject, restOfLine);
                case KEYWORD_TYPE:
                    return HandleType(curObject, restOfLine);
                case KEYWORD_MIN:
                    return HandleMin(curObject, restOfLine);
                case KEYWORD_MAX:
                    return HandleMax(curObject, restOfLine);
                case KEYWORD_NUMDEC:
                    return HandleNumDec(curObject, restOfLine);
                case KEYWORD_HIDE:
                    return HandleHide(curObject, restOfLine);
                case KEYWORD_CALL:
                    return HandleCall(curObject, restOfLine);
                case KEYWORD_END_FILTER:
                    return HandleEndFilter(curObject, restOfLine);
                case KEYWORD_END_FUNCTION:
                    return HandleEndFunction(curObject, restOfLine);
                case KEYWORD_QUESTION:
                    return HandleQuestion(curObject, restOfLine);
                case KEYWORD_END_QUESTION:
                    return HandleEndQuestion(curObject, restOfLine);
                case KEYWORD_CHOICE:
                    return HandleChoice(curObject, restOfLine);
                case KEYWORD_END_CHOICE:
                    return HandleEndChoice(curObject, restOfLine);
                case KEYWORD_CHOICES:
                    return HandleChoices(curObject, restOfLine);
                case KEYWORD_DEFAULT_CHOICE:
                    return HandleDefaultChoice(curObject, restOfLine, false, false);
                case KEYWORD_DEFAULT_TOP:
                    return HandleDefaultChoice(curObject, restOfLine, false, true);
                case KEYWORD_DEFAULT:
                    return HandleDefault(curObject, restOfLine);
                case KEYWORD_FORCE_DEFAULT_CHOICE:
                    return HandleDefaultChoice(curObject, restOfLine, true, false);
                case KEYWORD_APPLY_TO:
                    return HandleApplyTo(curObject, restOfLine);
                case KEYWORD_IF:
                    return HandleIf(restOfLine);
                case KEYWORD_ELSEIF:
                    return HandleElseIf(curObject, restOfLine);
                case KEYWORD_ELSE:
                    return HandleElse(curObject, restOfLine);
                case KEYWORD_ENDIF:
                    return HandleEndIf(curObject, restOfLine);
                case KEYWORD_SWITCH:
                    return HandleSwitch(restOfLine);
                case KEYWORD_CASE:
                    return HandleCase(curObject, restOfLine);
                case KEYWORD_DEFAULT_CASE:
                    return HandleDefaultCase(curObject, restOfLine);
                case KEYWORD_ENDSWITCH:
                    return HandleEndSwitch(curObject, restOfLine);
                case KEYWORD_ENDOUTPUT:
                    return HandleEndOutput(curObject, restOfLine);
                case KEYWORD_DATA:
                    return HandleData(curObject, restOfLine);
                case KEYWORD_ENDDATA:
                    return HandleEndData(curObject, restOfLine);
                case KEYWORD_BREAK:
                    return HandleBreak(curObject, restOfLine);
                case KEYWORD_SET:
                    return HandleSet(curObject, restOfLine);
                case KEYWORD_LOCAL:
                    return HandleLocal(curObject, restOfLine);
                case KEYWORD_ORDER:
                    return HandleOrder(curObject, restOfLine);
                case KEYWORD_MAP:
                    return HandleMap(curObject, restOfLine);
                case KEYWORD_COPYEXCEPTION:
                    return HandleCopyException(curObject, restOfLine);
                case KEYWORD_ENDGLOBAL:
                    return HandleEndGlobal(curObject, restOfLine);
            }

            // Reached only if a keyword accepted by GetKeyword has no case in either switch.
            return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
        }

        /// <summary>
        /// Returns the first direct child of curObject with the given object type, or null; deeper
        /// descendants are not searched. Attribute handlers use it to reuse an existing Set node,
        /// so a repeated keyword replaces the earlier value instead of adding a second node.
        /// </summary>
        private static ScripterCompilerObject FindFirstChildOfType(ScripterCompilerObject curObject, ScripterCompilerObjectType checkType)
        {
            ScripterCompilerObject obj=null;
            int num = curObject.NumChildren;
            for (int i = 0; i < num; i++)
            {
                ScripterCompilerObject n = curObject.GetNthObject(i);
                if (n.ObjectType == checkType)
                {
                    obj = n;
                    break;
                }
            }
            return obj;
        }

        /// <summary>
        /// Sets the name of the innermost block from NAME = identifier, and blocks that are not
        /// named objects reject it. The value is read by GetName, so it is upper-cased and must be
        /// followed by nothing: NAME = my name gives LineContainsExtraInfo. A second NAME on the
        /// same block fails with AlreadySet.
        /// </summary>
        private ScripterError HandleName(ScripterCompilerNamedObject curNamedObject, string restOfLine)
        {
            if (curNamedObject == null)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (!GetName(restOfLine, out string name, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            if (restOfLine.Length > 0)
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (!string.IsNullOrEmpty(curNamedObject.Name))
                return new ScripterError(ScripterErrorType.AlreadySet, _currentLocation);
            curNamedObject.Name = name;
            return ScripterError.None;
        }

        /// <summary>
        /// Attaches or updates a SetDisplay child on the innermost block. The walk up Parent links
        /// stops at the nearest QUESTION, CHOICE or FILTER and fails if none is found, so DISPLAY
        /// is allowed inside IF or SWITCH branches of those blocks. The node goes on curObject
        /// itself, which may be a branch rather than the question.
        /// </summary>
        private ScripterError HandleDisplay(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            ScripterCompilerObject parent = curObject;
            bool found = false;
            bool isQuestion = false;
            bool isChoice = false;
            do
            {
                if (parent.ObjectType == ScripterCompilerObjectType.Question)
                {
                    isQuestion = true;
                    found = true;
                    break;
                }
                if (parent.ObjectType == ScripterCompilerObjectType.Choice)
                {
                    isChoice = true;
                    found = true;
                    break;
                }
                if (parent.ObjectType == ScripterCompilerObjectType.Filter)
                {
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (!found)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            // A repeated DISPLAY in the same block reuses this node, so the last expression wins.
            ScripterCompilerSetDisplay curSetDisplay = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetDisplay) as ScripterCompilerSetDisplay;
            if (curSetDisplay == null)
            {
                curSetDisplay = new ScripterCompilerSetDisplay();
                curObject.AddChild(curSetDisplay, _currentLocation);
            }
            ScripterError e = SetExpression(curSetDisplay, restOfLine);
            if (e.ErrorType != ScripterErrorType.None)
                return e;
            // Expression is non-null here because restOfLine was checked to be non-empty. Only
            // constant texts are collected, and only for the nearest question or choice; a
            // filter's text is not collected.
            if (curSetDisplay.Expression.Type == ScripterExpression.ExprType.Constant)
            {
                if (isQuestion)
                {
                    AddPotentialQuestionDisplayString("", curSetDisplay.Expression.Val.ToString());
                }
                else if (isChoice)
                {
                    AddPotentialDropDownDisplayString("", curSetDisplay.Expression.Val.ToString());
                }
            }
            return ScripterError.None;
        }

        /// <summary>
        /// Same placement rules as DISPLAY: allowed under a QUESTION, CHOICE or FILTER at any
        /// depth, with one SetToolTip child reused per block. Tooltips are not collected as
        /// potential texts.
        /// </summary>
        private ScripterError HandleToolTip(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            ScripterCompilerObject parent = curObject;
            bool found = false;
            do
            {
                if (parent.ObjectType == ScripterCompilerObjectType.Question
                    || parent.ObjectType == ScripterCompilerObjectType.Choice
                    || parent.ObjectType == ScripterCompilerObjectType.Filter)
                {
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (!found)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            var curSetToolTip = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetToolTip) as ScripterCompilerSetToolTip;
            if (curSetToolTip == null)
            {
                curSetToolTip = new ScripterCompilerSetToolTip();
                curObject.AddChild(curSetToolTip, _currentLocation);
            }
            return SetExpression(curSetToolTip, restOfLine);
        }

        /// <summary>
        /// UNITS needs a QUESTION somewhere above, with any block types in between. It stores or
        /// replaces the SetUnits expression on the innermost block.
        /// </summary>
        private ScripterError HandleUnits(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            ScripterCompilerObject parent = curObject;
            bool found = false;
            do
            {
                if (parent.ObjectType == ScripterCompilerObjectType.Question)
                {
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (!found)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            var curSetUnits = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetUnits) as ScripterCompilerSetUnits;
            if (curSetUnits == null)
            {
                curSetUnits = new ScripterCompilerSetUnits();
                curObject.AddChild(curSetUnits, _currentLocation);
            }
            return SetExpression(curSetUnits, restOfLine);
        }

        /// <summary>
        /// Sets the question type from TYPE = DROPDOWN, NUMERIC, AGE or TEXT, matched
        /// case-insensitively. It is only allowed directly in a QUESTION, not inside the question's
        /// branches. The type can be set once: if a CHOICE, CHOICES or earlier TYPE line already
        /// fixed it, this fails with QuestionTypeAlreadySetOrImplied.
        /// </summary>
        private ScripterError HandleType(ScripterCompilerObject curObject, string restOfLine)
        {
            var curQuestion = curObject as ScripterCompilerQuestion;
            if (curQuestion == null)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (!GetName(restOfLine, out string name, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            ScripterQuestionType type;
            switch (name)
            {
                case KEYWORD_QT_DROPDOWN:
                    type = ScripterQuestionType.Dropdown;
                    break;
                case KEYWORD_QT_NUMERIC:
                    type = ScripterQuestionType.Numeric;
                    break;
                case KEYWORD_QT_AGE:
                    type = ScripterQuestionType.Age;
                    break;
                case KEYWORD_QT_TEXT:
                    type = ScripterQuestionType.Text;
                    break;
                default:
                    return new ScripterError(ScripterErrorType.UnknownQuestionType, _currentLocation);
            }
            if (restOfLine.Length > 0)
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (curQuestion.Type != ScripterQuestionType.Unknown)
                return new ScripterError(ScripterErrorType.QuestionTypeAlreadySetOrImplied, _currentLocation);
            curQuestion.Type = type;
            return ScripterError.None;
        }

        /// <summary>
        /// MIN, MAX and NUMDEC share the checks in HandleNumericPiece. This one then stores the
        /// value text as the expression of a reused or new SetMin child on the innermost block.
        /// </summary>
        private ScripterError HandleMin(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterError e = HandleNumericPiece(curObject, restOfLine, out string val);
            if (e != ScripterError.None)
                return e;
            var curSetMin = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetMin) as ScripterCompilerSetMin;
            if (curSetMin == null)
            {
                curSetMin = new ScripterCompilerSetMin();
                curObject.AddChild(curSetMin, _currentLocation);
            }
            curSetMin.Expression = ScripterExpression.Create(val);
            return ScripterError.None;
        }

        /// <summary>
        /// Same flow as HandleMin, for a SetMax child.
        /// </summary>
        private ScripterError HandleMax(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterError e = HandleNumericPiece(curObject, restOfLine, out string val);
            if (e != ScripterError.None)
                return e;
            var curSetMax = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetMax) as ScripterCompilerSetMax;
            if (curSetMax == null)
            {
                curSetMax = new ScripterCompilerSetMax();
                curObject.AddChild(curSetMax, _currentLocation);
            }
            curSetMax.Expression = ScripterExpression.Create(val);
            return ScripterError.None;
        }

        /// <summary>
        /// Same flow as HandleMin, for a SetNumDec child.
        /// </summary>
        private ScripterError HandleNumDec(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterError e = HandleNumericPiece(curObject, restOfLine, out string val);
            if (e != ScripterError.None)
                return e;
            var curSetNumDec = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetNumDec) as ScripterCompilerSetNumDec;
            if (curSetNumDec == null)
            {
                curSetNumDec = new ScripterCompilerSetNumDec();
                curObject.AddChild(curSetNumDec, _currentLocation);
            }
            curSetNumDec.Expression = ScripterExpression.Create(val);
            return ScripterError.None;
        }

        /// <summary>
        /// Validates a MIN, MAX or NUMDEC line and returns the text after =. The nearest QUESTION
        /// above, through any block types, must already be NUMERIC or AGE, so TYPE has to come
        /// before these lines. A question whose type is still unknown fails with
        /// QuestionTypeNotNumeric.
        /// </summary>
        private ScripterError HandleNumericPiece(ScripterCompilerObject curObject, string restOfLine, out string val)
        {
            val = "";

            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            bool found = false;
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (found)
            {
                ScripterCompilerQuestion curQuestion = parent as ScripterCompilerQuestion;
                if (curQuestion.Type != ScripterQuestionType.Numeric && curQuestion.Type != ScripterQuestionType.Age)
                    return new ScripterError(ScripterErrorType.QuestionTypeNotNumeric, _currentLocation);
            }
            else
            {
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            }
            val = restOfLine;
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a CALL node naming a function. It is allowed anywhere under a FILTER, OUTPUT or
        /// FUNCTION, but not under GLOBAL. GetName upper-cases the name, matching how ENDFUNCTION
        /// keys _functions; dots are not allowed and nothing may follow. No lookup happens here, so
        /// the function need not be defined yet.
        /// </summary>
        private ScripterError HandleCall(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            bool found = false;
            do
            {
                if (parent is ScripterCompilerFilter || parent is ScripterCompilerOutput || parent is ScripterCompilerFunction)
                {
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (!found)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (!GetName(restOfLine, out string functionName, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingFunction, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            var curCall = new ScripterCompilerCall(functionName);
            // The stack top is the same node that ParseLine passed in as curObject.
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curCall, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// HIDE has no context check and may appear in any block. A bare HIDE stores a null
        /// expression through SetExpression, and a later HIDE in the same block replaces the
        /// earlier one.
        /// </summary>
        private ScripterError HandleHide(ScripterCompilerObject curObject, string restOfLine)
        {
            var curHide = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetHidden) as ScripterCompilerSetHidden;
            if (curHide == null)
            {
                curHide = new ScripterCompilerSetHidden();
                curObject.AddChild(curHide, _currentLocation);
            }
            return SetExpression(curHide, restOfLine);
        }

        /// <summary>
        /// BOLD, DISABLED, ATTENTION and WARNING share one placement rule: walking up from the
        /// innermost block, only IF/ELSE branch or SWITCH nodes may lie between it and the
        /// QUESTION. So BOLD directly in a CHOICE, FILTER or DATA block fails with CantBeUsedHere.
        /// The value may be empty, which gives a null expression.
        /// </summary>
        private ScripterError HandleBold(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            var curSetBold = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetBold) as ScripterCompilerSetBold;
            if (curSetBold == null)
            {
                curSetBold = new ScripterCompilerSetBold();
                curObject.AddChild(curSetBold, _currentLocation);
            }
            return SetExpression(curSetBold, restOfLine);
        }

        /// <summary>
        /// Same placement and reuse rules as HandleBold, for a SetDisabled child.
        /// </summary>
        private ScripterError HandleDisabled(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            var curSetDisabled = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetDisabled) as ScripterCompilerSetDisabled;
            if (curSetDisabled == null)
            {
                curSetDisabled = new ScripterCompilerSetDisabled();
                curObject.AddChild(curSetDisabled, _currentLocation);
            }
            return SetExpression(curSetDisabled, restOfLine);
        }

        /// <summary>
        /// Same placement and reuse rules as HandleBold, for a SetAttention child.
        /// </summary>
        private ScripterError HandleAttention(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            var curSetAttention = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetAttention) as ScripterCompilerSetAttention;
            if (curSetAttention == null)
            {
                curSetAttention = new ScripterCompilerSetAttention();
                curObject.AddChild(curSetAttention, _currentLocation);
            }
            return SetExpression(curSetAttention, restOfLine);
        }

        /// <summary>
        /// Same placement and reuse rules as HandleBold, for a SetWarning child.
        /// </summary>
        private ScripterError HandleWarning(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            var curSetWarning = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetWarning) as ScripterCompilerSetWarning;
            if (curSetWarning == null)
            {
                curSetWarning = new ScripterCompilerSetWarning();
                curObject.AddChild(curSetWarning, _currentLocation);
            }
            return SetExpression(curSetWarning, restOfLine);
        }

        /// <summary>
        /// Like HandleBold, except that the target may also be a FILTER. The OnlyDefault child
        /// holds an optional expression.
        /// </summary>
        private ScripterError HandleOnlyDefault(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion || parent is ScripterCompilerFilter)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            var curSetOnlydefault = FindFirstChildOfType(curObject, ScripterCompilerObjectType.OnlyDefault) as ScripterCompilerOnlyDefault;
            if (curSetOnlydefault == null)
            {
                curSetOnlydefault = new ScripterCompilerOnlyDefault();
                curObject.AddChild(curSetOnlydefault, _currentLocation);
            }
            return SetExpression(curSetOnlydefault, restOfLine);
        }

        /// <summary>
        /// Marks the nearest CHOICE, reached through IF and SWITCH nodes only, with a
        /// DropUnlessUsed child. The keyword takes no value, and a repeat in the same block adds
        /// nothing.
        /// </summary>
        private ScripterError HandleDropIfUnused(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerChoice)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            var curSetDropIfUnused = FindFirstChildOfType(curObject, ScripterCompilerObjectType.DropUnlessUsed) as ScripterCompilerDropUnlessUsed;
            if (curSetDropIfUnused == null)
            {
                curSetDropIfUnused = new ScripterCompilerDropUnlessUsed();
                curObject.AddChild(curSetDropIfUnused, _currentLocation);
            }
            return ScripterError.None;
        }

        /// <summary>
        /// Handles SCRIPTVERSION and MINENGINEVERSION, both top level only. The value is read as a
        /// name and then parsed as an int. So 3 works; 3.0 stops at the dot and fails with
        /// LineContainsExtraInfo; -1 fails with MissingValue; and 1_0 fails with IllegalNumber.
        /// </summary>
        private ScripterError HandleVersion(bool topLevel, string restOfLine, bool scriptVersion)
        {
            if (!topLevel)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (!GetName(restOfLine, out string valueString, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            if (restOfLine.Length > 0)
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (!int.TryParse(valueString, out int value))
                return new ScripterError(ScripterErrorType.IllegalNumber, _currentLocation);
            if (scriptVersion)
                ScriptVersion = value;
            else
                MinEngineVersion = value;
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a filter block. The filter is only pushed here and reaches _filters at ENDFILTER,
        /// so a filter left open is never added.
        /// </summary>
        private ScripterError HandleFilter(bool topLevel, string restOfLine)
        {
            if (!topLevel)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            var curFilter = new ScripterCompilerFilter();
            _objStack.Push(curFilter);
            curFilter.Location = _currentLocation;
            return ScripterError.None;
        }

        /// <summary>
        /// Closes the innermost block, which must be a FILTER with a NAME. Before the pop, the
        /// filter's own APPLYTO list is folded into its apply-to cache, alongside the lists its
        /// questions added at ENDQUESTION. APPLYTO lines on the filter must therefore precede
        /// ENDFILTER.
        /// </summary>
        private ScripterError HandleEndFilter(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerFilter curFilter))
                return new ScripterError(ScripterErrorType.EndFilterMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (string.IsNullOrEmpty(curFilter.Name))
                return new ScripterError(ScripterErrorType.MissingName, _currentLocation);
            curFilter.AddToApplyToCache(curFilter.AppliesTo);
            _objStack.Pop();
            if (_filters == null)
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            _filters.Add(curFilter);
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a function block at top level; like a filter, it is registered only when it is
        /// closed.
        /// </summary>
        private ScripterError HandleFunction(bool topLevel, string restOfLine)
        {
            if (!topLevel)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            var curFunction = new ScripterCompilerFunction();
            _objStack.Push(curFunction);
            curFunction.Location = _currentLocation;
            return ScripterError.None;
        }

        /// <summary>
        /// Closes a FUNCTION that has a NAME and registers it under that upper-cased name. The
        /// block is popped before the duplicate check. So a second function with the same name
        /// fails with DuplicateFunctionName after it is already off the stack.
        /// </summary>
        private ScripterError HandleEndFunction(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerFunction curFunction))
                return new ScripterError(ScripterErrorType.EndFunctionMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (string.IsNullOrEmpty(curFunction.Name))
                return new ScripterError(ScripterErrorType.MissingName, _currentLocation);
            _objStack.Pop();
            if (_functions == null)
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            if (_functions.ContainsKey(curFunction.Name))
                return new ScripterError(ScripterErrorType.DuplicateFunctionName, _currentLocation);
            _functions.Add(curFunction.Name, curFunction);
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a QUESTION under the innermost block. Walking up, it must reach a FILTER or
        /// another QUESTION through IF, SWITCH or FUNCTION nodes only. Questions may therefore nest
        /// and may sit inside functions, while an OUTPUT, GLOBAL, DATA or CHOICE node in the path
        /// rejects the question.
        /// </summary>
        private ScripterError HandleQuestion(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerFilter || parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch) && !(parent is ScripterCompilerFunction))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            ScripterCompilerQuestion curQuestion = new ScripterCompilerQuestion();
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curQuestion, _currentLocation);
            _objStack.Push(curQuestion);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes a QUESTION, which must have a NAME and a type, either set by TYPE or implied by
        /// CHOICE or CHOICES.
        /// </summary>
        private ScripterError HandleEndQuestion(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerQuestion curQuestion))
                return new ScripterError(ScripterErrorType.EndQuestionMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (string.IsNullOrEmpty(curQuestion.Name))
                return new ScripterError(ScripterErrorType.MissingName, _currentLocation);
            if (curQuestion.Type == ScripterQuestionType.Unknown)
                return new ScripterError(ScripterErrorType.MissingQuestionType, _currentLocation);
            // When TopParent is a filter, the question's APPLYTO names go into that filter's
            // cache. Questions inside a FUNCTION contribute nothing here.
            if (curQuestion.TopParent is ScripterCompilerFilter filter)
                filter.AddToApplyToCache(curQuestion.AppliesTo);
            _objStack.Pop();
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a CHOICE. Walking up through IF, SWITCH or FUNCTION nodes, it looks for the owning
        /// QUESTION; a CHOICE placed straight in a FILTER fails. A question of unknown type becomes
        /// DROPDOWN, and any other type fails with QuestionTypeNotDropDown.
        /// </summary>
        private ScripterError HandleChoice(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch) && !(parent is ScripterCompilerFunction))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            // The walk can also end without finding a question when it passes through a FUNCTION;
            // the choice is then added with no type change.
            if (parent is ScripterCompilerQuestion curQuestion)
            {
                if (curQuestion.Type == ScripterQuestionType.Unknown)
                    curQuestion.Type = ScripterQuestionType.Dropdown;
                else if (curQuestion.Type != ScripterQuestionType.Dropdown)
                    return new ScripterError(ScripterErrorType.QuestionTypeNotDropDown, _currentLocation);
            }
            ScripterCompilerChoice curChoice = new ScripterCompilerChoice();
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curChoice, _currentLocation);
            _objStack.Push(curChoice);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes a CHOICE, which must have a NAME.
        /// </summary>
        private ScripterError HandleEndChoice(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerChoice curChoice))
                return new ScripterError(ScripterErrorType.EndFChoiceMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (string.IsNullOrEmpty(curChoice.Name))
                return new ScripterError(ScripterErrorType.MissingName, _currentLocation);
            _objStack.Pop();
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a CHOICES node carrying the raw text after =. It must sit under a QUESTION reached
        /// through IF and SWITCH nodes only, and it implies DROPDOWN the same way CHOICE does.
        /// Unlike CHOICE, it does not open a block.
        /// </summary>
        private ScripterError HandleChoices(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            if (!(parent is ScripterCompilerQuestion curQuestion))
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            if (curQuestion.Type == ScripterQuestionType.Unknown)
                curQuestion.Type = ScripterQuestionType.Dropdown;
            else if (curQuestion.Type != ScripterQuestionType.Dropdown)
                return new ScripterError(ScripterErrorType.QuestionTypeNotDropDown, _currentLocation);
            ScripterCompilerChoices curChoices = new ScripterCompilerChoices(restOfLine);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curChoices, _currentLocation);
            // Advances the order counter by 100 on top of the per-line step, so every later line's
            // location carries an order 100 higher than it would otherwise have.
            _order += 100;
            return ScripterError.None;
        }

        /// <summary>
        /// Handles DEFAULTCHOICE, DEFAULTTOP and FORCEDEFAULTCHOICE. The owning QUESTION, reached
        /// through IF and SWITCH nodes only, must already be DROPDOWN. DEFAULTTOP takes no value
        /// and stores a null expression; the other two need = value. All three share one
        /// SetDefaultChoice child per block, so the last line wins, including its Force flag:
        /// FORCEDEFAULTCHOICE followed by DEFAULTCHOICE leaves Force false.
        /// </summary>
        private ScripterError HandleDefaultChoice(ScripterCompilerObject curObject, string restOfLine, bool force, bool setAsTop)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion q)
                {
                    if (q.Type != ScripterQuestionType.Dropdown)
                        return new ScripterError(ScripterErrorType.QuestionTypeNotDropDown, _currentLocation);
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (setAsTop)
            {
                if (!string.IsNullOrEmpty(restOfLine))
                    return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
                restOfLine = string.Empty;
            }
            else
            {
                if (string.IsNullOrEmpty(restOfLine))
                    return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
                if (!GetEqualsSymbol(restOfLine, out restOfLine))
                    return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
                if (restOfLine.Length == 0)
                    return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            }
            var curDefaultChoice = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetDefaultChoice) as ScripterCompilerSetDefaultChoice;
            if (curDefaultChoice == null)
            {
                curDefaultChoice = new ScripterCompilerSetDefaultChoice();
                curObject.AddChild(curDefaultChoice, _currentLocation);
            }
            ScripterError e = SetExpression(curDefaultChoice, restOfLine);
            if (e.ErrorType != ScripterErrorType.None)
                return e;
            curDefaultChoice.Force = force;
            return ScripterError.None;
        }

        /// <summary>
        /// Sets a numeric default through a SetDefault child. The QUESTION above, reached through
        /// IF and SWITCH nodes only, must already be NUMERIC or AGE. A later DEFAULT in the same
        /// block replaces the expression.
        /// </summary>
        private ScripterError HandleDefault(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerQuestion q)
                {
                    if ( !(q.Type == ScripterQuestionType.Numeric || q.Type == ScripterQuestionType.Age) )
                        return new ScripterError(ScripterErrorType.QuestionTypeNotNumeric, _currentLocation);
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            string val = restOfLine;
            if (val.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            ScripterCompilerSetDefault curDefault = FindFirstChildOfType(curObject, ScripterCompilerObjectType.SetDefault) as ScripterCompilerSetDefault;
            var n = curObject.NumChildren;
            for (var i = 0; i < n; i++)
            {
                if (curObject.GetNthObject(i) is ScripterCompilerSetDefault obj)
                {
                    curDefault = obj;
                    break;
                }
            }
            if (curDefault == null)
            {
                curDefault = new ScripterCompilerSetDefault();
                curObject.AddChild(curDefault, _currentLocation);
            }
            return SetExpression(curDefault, val);
        }

        /// <summary>
        /// Appends object type names from APPLYTO = a, b to the innermost block, which must support
        /// an applies-to list. Repeated lines keep appending.
        /// </summary>
        private ScripterError HandleApplyTo(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerObjectWithAppliesTo a))
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            // The text is upper-cased and split on commas, and each piece is trimmed, so a , b
            // adds A and B. Each name must be legal for the scripter. On the first illegal name
            // the line fails, but the names before it stay added.
            string[] split = restOfLine.ToUpper().Split(',');
            foreach (string s in split)
            {
                string name = s.Trim();
                if (!_scripter.MasterObjectTypeIsLegal(name))
                    return new ScripterError(ScripterErrorType.UnknownObjectType, _currentLocation);
                a.AppliesTo.Add(name);
            }
            return ScripterError.None;
        }

        /// <summary>
        /// Opens an IF branch under the innermost block, with no context check. The condition is
        /// required, syntax-checked, and stored as the branch expression. Handlers that walk Parent
        /// links treat these Logic nodes as transparent, so attributes inside a branch still find
        /// their question.
        /// </summary>
        private ScripterError HandleIf(string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            ScripterErrorType s = ExpressionSyntaxCheck(restOfLine);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);
            ScripterCompilerLogic curLogic = new ScripterCompilerLogic(ScripterCompilerLogic.Type.If);
            curLogic.Expression = ScripterExpression.Create(restOfLine);
            if (curLogic.Expression.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(curLogic.Expression.ScripterError, _currentLocation);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curLogic, _currentLocation);
            _objStack.Push(curLogic);
            return ScripterError.None;
        }

        /// <summary>
        /// ELSEIF closes the current IF or ELSEIF branch and opens a sibling branch under the same
        /// parent. Branches end up as siblings, not nested: the lines IF a, X, ELSEIF b, Y, ELSE,
        /// Z, ENDIF give the parent the children If(a){X}, ElseIf(b){Y}, Else{Z} and an Endif
        /// marker.
        /// </summary>
        private ScripterError HandleElseIf(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerLogic curLogic) || (curLogic.LogicType != ScripterCompilerLogic.Type.If && curLogic.LogicType != ScripterCompilerLogic.Type.ElseIf))
                return new ScripterError(ScripterErrorType.ElseIfMismatch, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            ScripterErrorType s = ExpressionSyntaxCheck(restOfLine);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);
            _objStack.Pop();
            ScripterCompilerLogic curNewLogic = new ScripterCompilerLogic(ScripterCompilerLogic.Type.ElseIf);
            curNewLogic.Expression = ScripterExpression.Create(restOfLine);
            if (curNewLogic.Expression.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(curNewLogic.Expression.ScripterError, _currentLocation);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curNewLogic, _currentLocation);
            _objStack.Push(curNewLogic);
            return ScripterError.None;
        }

        /// <summary>
        /// ELSE is accepted only after IF or ELSEIF, so a second ELSE fails with ElseMismatch. The
        /// Else branch has no expression.
        /// </summary>
        private ScripterError HandleElse(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerLogic curLogic) || (curLogic.LogicType != ScripterCompilerLogic.Type.If && curLogic.LogicType != ScripterCompilerLogic.Type.ElseIf))
                return new ScripterError(ScripterErrorType.ElseMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            ScripterCompilerLogic curNewLogic = new ScripterCompilerLogic(ScripterCompilerLogic.Type.Else);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curNewLogic, _currentLocation);
            _objStack.Push(curNewLogic);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes any branch and adds an Endif marker after the branches in the parent. The marker
        /// is not pushed, so the parent becomes the innermost block again.
        /// </summary>
        private ScripterError HandleEndIf(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerLogic curLogic) || (curLogic.LogicType != ScripterCompilerLogic.Type.If && curLogic.LogicType != ScripterCompilerLogic.Type.ElseIf && curLogic.LogicType != ScripterCompilerLogic.Type.Else))
                return new ScripterError(ScripterErrorType.EndIfMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            ScripterCompilerLogic curNewLogic = new ScripterCompilerLogic(ScripterCompilerLogic.Type.Endif);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curNewLogic, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a SWITCH node holding the tested expression. Its cases become its children, and
        /// each CASE or DEFAULTCASE replaces the previous case on the stack.
        /// </summary>
        private ScripterError HandleSwitch(string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            ScripterErrorType s = ExpressionSyntaxCheck(restOfLine);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);
            ScripterCompilerSwitch curSwitch = new ScripterCompilerSwitch(ScripterCompilerSwitch.Type.Switch);
            curSwitch.Expression = ScripterExpression.Create(restOfLine);
            if (curSwitch.Expression.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(curSwitch.Expression.ScripterError, _currentLocation);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curSwitch, _currentLocation);
            _objStack.Push(curSwitch);
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a CASE branch with one or more comma-separated values. A value that starts with a
        /// quote or minus sign fails with MissingValue. A value repeated on the line, or already
        /// used by an earlier case of this switch, fails with DuplicateCase. CASE after DEFAULTCASE
        /// fails with CaseMismatch.
        /// </summary>
        private ScripterError HandleCase(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerSwitch curSwitch) || (curSwitch.SwitchType != ScripterCompilerSwitch.Type.Switch && curSwitch.SwitchType != ScripterCompilerSwitch.Type.Case))
                return new ScripterError(ScripterErrorType.CaseMismatch, _currentLocation);
            bool first = (curSwitch.SwitchType == ScripterCompilerSwitch.Type.Switch);
            // For the first case the switch itself is on top and must have no children yet. Any
            // line that added a node between SWITCH and the first CASE makes this fail.
            if (first && curSwitch.NumChildren > 0)
                return new ScripterError(ScripterErrorType.CaseMismatch, _currentLocation);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            // Values are read by GetName with dots allowed and are upper-cased: CASE a, b.c gives
            // A and B.C.
            var lines = restOfLine.Split(',');
            System.Collections.Generic.List<string> vals = new System.Collections.Generic.List<string>(lines.Length);
            foreach (string l in lines)
            {
                string line = l.Trim();
                if (!GetName(line, out string val, out string rest, true))
                    return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
                if (rest.Length > 0)
                    return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
                if (vals.Contains(val))
                    return new ScripterError(ScripterErrorType.DuplicateCase, _currentLocation);
                vals.Add(val);
            }
            // For later cases the previous case is popped, so the new case becomes a sibling under
            // the switch.
            if (!first)
                _objStack.Pop();
            ScripterCompilerSwitch curNewSwitch = new ScripterCompilerSwitch(ScripterCompilerSwitch.Type.Case);
            curNewSwitch.Values = vals;
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }

            // Check for `case x` where x exists in another case

            if (!first)
            {
                // Checks every earlier case under the switch. Default cases have no Values and are
                // passed over by the null test.
                var num = curParent.NumChildren;
                for (var i = 0; i < num; i++)
                {
                    var obj = curParent.GetNthObject(i);
                    var objSwitch = obj as ScripterCompilerSwitch;
                    if (objSwitch == null)
                        continue;
                    foreach (string newVal in vals)
                    {
                        if (objSwitch.Values != null && objSwitch.Values.Contains(newVal))
                            return new ScripterError(ScripterErrorType.DuplicateCase, _currentLocation);
                    }
                }
            }
            curParent.AddChild(curNewSwitch, _currentLocation);
            _objStack.Push(curNewSwitch);
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a DEFAULTCASE branch with no values. It may follow SWITCH directly or a CASE. Since
        /// only Switch and Case nodes on top are accepted, no further CASE or DEFAULTCASE can
        /// follow it, only its body and ENDSWITCH.
        /// </summary>
        private ScripterError HandleDefaultCase(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerSwitch curSwitch) || (curSwitch.SwitchType != ScripterCompilerSwitch.Type.Switch && curSwitch.SwitchType != ScripterCompilerSwitch.Type.Case))
                return new ScripterError(ScripterErrorType.CaseMismatch, _currentLocation);
            bool first = (curSwitch.SwitchType == ScripterCompilerSwitch.Type.Switch);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (!first)
                _objStack.Pop();
            ScripterCompilerSwitch curNewSwitch = new ScripterCompilerSwitch(ScripterCompilerSwitch.Type.DefaultCase);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curNewSwitch, _currentLocation);
            _objStack.Push(curNewSwitch);
            return ScripterError.None;
        }

        /// <summary>
        /// Pops the open case, if any, and then the switch itself, and adds an EndSwitch marker to
        /// the switch's parent. A switch with no cases is popped once.
        /// </summary>
        private ScripterError HandleEndSwitch(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerSwitch curSwitch) || (curSwitch.SwitchType != ScripterCompilerSwitch.Type.Switch && curSwitch.SwitchType != ScripterCompilerSwitch.Type.Case && curSwitch.SwitchType != ScripterCompilerSwitch.Type.DefaultCase))
                return new ScripterError(ScripterErrorType.EndSwitchMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            if (curSwitch.SwitchType != ScripterCompilerSwitch.Type.Switch)
                _objStack.Pop();
            ScripterCompilerSwitch curNewSwitch = new ScripterCompilerSwitch(ScripterCompilerSwitch.Type.EndSwitch);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curNewSwitch, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// Opens the shared output object at top level. Every OUTPUT block in the script pushes the
        /// same _output instance and moves its Location to the latest OUTPUT line.
        /// </summary>
        private ScripterError HandleOutput(bool topLevel, string restOfLine)
        {
            if (!topLevel)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (_output == null)
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            _output.Location = _currentLocation;
            _objStack.Push(_output);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes an OUTPUT block. This is only a pop, because the object belongs to the caller.
        /// </summary>
        private ScripterError HandleEndOutput(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerOutput))
                return new ScripterError(ScripterErrorType.EndOutputMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            return ScripterError.None;
        }

        /// <summary>
        /// Opens a DATA block inside an OUTPUT, with only IF, SWITCH or FUNCTION nodes on the way
        /// up. The data type is the whole rest of the line upper-cased, without splitting or
        /// trimming inner spaces, and it must be known to the scripter.
        /// </summary>
        private ScripterError HandleData(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerOutput)
                {
                    break;
                }
                if (parent.ObjectType != ScripterCompilerObjectType.Logic && parent.ObjectType != ScripterCompilerObjectType.Switch && parent.ObjectType != ScripterCompilerObjectType.Function)
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.DataTypeMissing, _currentLocation);
            var dataType = restOfLine.ToUpper();
            if (!_scripter.MasterDataTypeIsLegal(dataType))
                return new ScripterError(ScripterErrorType.DataTypeUnknown, _currentLocation);
            ScripterCompilerData curData = new ScripterCompilerData(dataType);
            var curParent = _objStack.Peek();
            if (curParent == null)
            {
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            }
            curParent.AddChild(curData, _currentLocation);
            _objStack.Push(curData);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes the innermost DATA block.
        /// </summary>
        private ScripterError HandleEndData(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerData))
                return new ScripterError(ScripterErrorType.EndDataMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a BREAK node under the innermost block, which must be inside a DATA or FUNCTION
        /// block with only IF and SWITCH nodes between. BREAK takes no value and does not close
        /// anything.
        /// </summary>
        private ScripterError HandleBreak(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerData || parent is ScripterCompilerFunction)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            var domBreak = new ScripterCompilerBreak();
            curObject.AddChild(domBreak, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// Opens the shared global object at top level. It pushes the caller's _global instance, so
        /// every GLOBAL block adds to that one object.
        /// </summary>
        private ScripterError HandleGlobal(bool topLevel, string restOfLine)
        {
            if (!topLevel)
                return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            if (_global == null)
                return new ScripterError(ScripterErrorType.InternalError, _currentLocation);
            _global.Location = _currentLocation;
            _objStack.Push(_global);
            return ScripterError.None;
        }

        /// <summary>
        /// Closes a GLOBAL block with a pop.
        /// </summary>
        private ScripterError HandleEndGlobal(ScripterCompilerObject curObject, string restOfLine)
        {
            if (!(curObject is ScripterCompilerGlobal))
                return new ScripterError(ScripterErrorType.EndGlobalMismatch, _currentLocation);
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            _objStack.Pop();
            return ScripterError.None;
        }

        /// <summary>
        /// Adds a SetData node from SET name = expression. The name is everything before the first
        /// =, trimmed and upper-cased. So SET Width = a + 1 gives WIDTH with expression a + 1, and
        /// an = inside the value is kept.
        /// </summary>
        private ScripterError HandleSet(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            string dataType = "";
            bool found = false;
            do
            {
                if (parent is ScripterCompilerData data)
                {
                    dataType = data.DataType;
                    found = true;
                    break;
                }
                parent = parent.Parent;
            } while (parent != null);
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            var pos = restOfLine.IndexOf("=", StringComparison.Ordinal);
            if (pos < 0)
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            var name = restOfLine.Substring(0, pos).Trim().ToUpper();
            // Inside a DATA block, at any depth, the name must be an element of that data type;
            // anywhere else any name is accepted.
            if (found)
            {
                if (!_scripter.MasterDataElementTypeIsLegal(dataType, name))
                    return new ScripterError(ScripterErrorType.DataElementNameUnknown, _currentLocation);
            }
            restOfLine = restOfLine.Substring(pos);  //Keep the =
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            var cmd = new ScripterCompilerSetData(name);
            cmd.Expression = ScripterExpression.Create(restOfLine);
            if (cmd.Expression.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(cmd.Expression.ScripterError, _currentLocation);
            curObject.AddChild(cmd, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// LOCAL name = expression adds a SetLocalVar node under the innermost block. It is split
        /// like SET but has no context rule and no name check, so any text before the first =
        /// becomes the upper-cased name.
        /// </summary>
        private ScripterError HandleLocal(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            var pos = restOfLine.IndexOf("=", StringComparison.Ordinal);
            if (pos < 0)
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            string name = restOfLine.Substring(0, pos).Trim().ToUpper();
            restOfLine = restOfLine.Substring(pos);  //Keep the =
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);
            var e = ScripterExpression.Create(restOfLine);
            if (e.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(e.ScripterError, _currentLocation);
            ScripterCompilerSetLocalVar cmd = new ScripterCompilerSetLocalVar(name, e);
            curObject.AddChild(cmd, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// ORDER = expression adds a SetOrder node. The nearest DATA, FILTER or QUESTION must be
        /// reachable through IF and SWITCH nodes only.
        /// </summary>
        private ScripterError HandleOrder(ScripterCompilerObject curObject, string restOfLine)
        {
            ScripterCompilerObject parent = curObject;
            do
            {
                if (parent is ScripterCompilerData || parent is ScripterCompilerFilter || parent is ScripterCompilerQuestion)
                {
                    break;
                }
                if (!(parent is ScripterCompilerLogic) && !(parent is ScripterCompilerSwitch))
                    return new ScripterError(ScripterErrorType.CantBeUsedHere, _currentLocation);
                parent = parent.Parent;
            } while (parent != null);

            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);

            var e = ScripterExpression.Create(restOfLine);
            if (e.Type == ScripterExpression.ExprType.Error)
                return new ScripterError(e.ScripterError, _currentLocation);
            ScripterCompilerSetOrder cmd = new ScripterCompilerSetOrder(e);
            curObject.AddChild(cmd, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// MAP "a" = "b" adds a Map node built from two quoted strings, with escapes resolved by
        /// ExtractString. Nothing may follow the second string, and no context rule applies.
        /// Example: MAP "x\"y" = "z" gives x"y and z.
        /// </summary>
        private ScripterError HandleMap(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);

            ScripterErrorType s = ExtractString(restOfLine, 0, out int pos, out string proc);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);
            // endPos is the closing quote, so the text after the string starts at pos + 1.
            restOfLine = restOfLine.Substring(pos + 1);

            if (!GetEqualsSymbol(restOfLine, out restOfLine))
                return new ScripterError(ScripterErrorType.MissingEquals, _currentLocation);
            if (restOfLine.Length == 0)
                return new ScripterError(ScripterErrorType.MissingValue, _currentLocation);

            s = ExtractString(restOfLine, 0, out pos, out string val);
            if (s != ScripterErrorType.None)
                return new ScripterError(s, _currentLocation);
            restOfLine = restOfLine.Substring(pos + 1).TrimStart();
            if (restOfLine.Length > 0)
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);
            ScripterCompilerMap cmd = new ScripterCompilerMap(proc, val);
            curObject.AddChild(cmd, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// COPYEXCEPTION takes one name, with dots allowed, and upper-cases it. It adds a
        /// CopyException node under the innermost block, with no context rule.
        /// </summary>
        private ScripterError HandleCopyException(ScripterCompilerObject curObject, string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);
            if (!GetName(restOfLine, out string name, out restOfLine, true))
                return new ScripterError(ScripterErrorType.MissingName, _currentLocation);
            if (restOfLine.Length > 0)
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);

            ScripterCopyException cmd = new ScripterCopyException(name);
            curObject.AddChild(cmd, _currentLocation);
            return ScripterError.None;
        }

        /// <summary>
        /// Normalizes an expression that contains no quotes. It first strips redundant outer
        /// parentheses repeatedly, then removes spaces around =, +, - and parentheses and spaces
        /// before !. Example: ((a + b)) becomes a + b and then a+b. Any quote returns the input
        /// unchanged, since the replacements would also alter string contents.
        /// </summary>
        private string SimplifyExpression(string expression)
        {
            if (expression.Contains("\""))
                return expression;

            int len = expression.Length;

            bool more;
            do
            {
                more = false;
                if (CanRemoveOuterParens(expression))
                {
                    expression = expression.Substring(1, len - 2);
                    expression = expression.Trim();
                    len = expression.Length;
                    more = true;
                }
            } while (more);

            // The double-space replacement runs once, so four spaces become two.
            expression = expression.Replace("  ", " ");
            expression = expression.Replace(" =", "=").Replace("= ", "=");
            expression = expression.Replace(" !", "!");
            expression = expression.Replace(" +", "+").Replace("+ ", "+");
            expression = expression.Replace(" -", "-").Replace("- ", "-");
            expression = expression.Replace(" (", "(").Replace("( ", "(");
            expression = expression.Replace(" )", ")").Replace(") ", ")");
            return expression;
        }

        /// <summary>
        /// True when the first character is ( and its matching ) is the last character. The depth
        /// count starts at 1 after the opening paren. Reaching 0 before the end means the outer
        /// pair does not enclose everything, as in (a)+(b), where the first ) closes it at index 2.
        /// </summary>
        private bool CanRemoveOuterParens(string expression)
        {
            int len = expression.Length;
            if (len < 2)
                return false;
            if (expression[0] != '(' || expression[len-1] != ')')
                return false;
            int parenLevel = 1;
            for (int i = 1; i < len; i++)
            {
                char c = expression[i];
                if (c == '(')
                    parenLevel++;
                else if (c == ')')
                {
                    parenLevel--;
                    if (parenLevel == 0 && i < len-1)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Created on first use and reused for every later syntax check in this compiler.
        /// </summary>
        private SktEvalHandler _syntaxHandler;

        /// <summary>
        /// Runs the evaluator in test-syntax-only mode when the scripter has SyntaxCheckOnCompile
        /// set, and maps the evaluator's error codes to compiler error types. With the check off it
        /// returns None at once. Only SktEvaluatorErrorException is caught, and an error code
        /// missing from the switch leaves it and returns None.
        /// </summary>
        private ScripterErrorType ExpressionSyntaxCheck(string expression)
        {
            if (_scripter.SyntaxCheckOnCompile)
            {
                if (_syntaxHandler == null)
                {
                    // The all-variables-legal handler lets any identifier pass, so only structure
                    // is tested. It is built with the NoImpliedMultiply and NoFeetInches flags.
                    _syntaxHandler = new SktEvalHandlerAllVarsLegalHandler(SktEvaluatorFlags.NoImpliedMultiply | SktEvaluatorFlags.NoFeetInches | SktEvaluatorFlags.TestSyntaxOnly);
                }
                try
                {
                    SktEvaluator.Calculate(expression, _syntaxHandler, null);
                }
                catch (SktEvaluatorErrorException e)
                {
                    switch (e.Error)
                    {
                        case SktEvaluatorError.IllegalOperator:
                            return ScripterErrorType.IllegalOperator;
                        case SktEvaluatorError.IllegalEndOperator:
                            return ScripterErrorType.IllegalEndOperator;
                        case SktEvaluatorError.UnknownOperator:
                            return ScripterErrorType.UnknownOperator;
                        case SktEvaluatorError.MissingLeftParen:
                            return ScripterErrorType.MissingLeftParen;
                        case SktEvaluatorError.MissingRightParen:
                            return ScripterErrorType.MissingRightParen;
                        case SktEvaluatorError.IllegalNumber:
                            return ScripterErrorType.IllegalNumber;
                        case SktEvaluatorError.WrongNumParams:
                            return ScripterErrorType.WrongNumParams;
                        case SktEvaluatorError.MissingOperator:
                            return ScripterErrorType.MissingOperator;
                        case SktEvaluatorError.ImpliedMultiplyNotAllowed:
                            return ScripterErrorType.ImpliedMultiplyNotAllowed;
                        case SktEvaluatorError.MissingQuote:
                            return ScripterErrorType.StringNotTerminated;
                    }
                }
            }
            return ScripterErrorType.None;
        }

        #region Precompiler

        /// <summary>
        /// Open precompiler groups, kept in a list used as a stack with the innermost last. Compile
        /// reports EndIfMismatch if any remain at the end.
        /// </summary>
        private readonly System.Collections.Generic.List<PreCompileState> _precompileLogicStack = new System.Collections.Generic.List<PreCompileState>();

        /// <summary>
        /// A line is active only when the current branch of every open group is positive, so a true
        /// #IF nested in a false one stays inactive.
        /// </summary>
        private bool InPositivePrecompileState()
        {
            if (_precompileLogicStack.Count == 0)
                return true;
            for (int i = _precompileLogicStack.Count - 1; i >= 0; i--)
            {
                if (!_precompileLogicStack[i].Positive)
                    return false;
            }
            return true;
        }

        private void PushPrecompileState(PreCompileState state)
        {
            _precompileLogicStack.Add(state);
        }

        /// <summary>
        /// Removes and returns the innermost group; returns false with a null state when no group
        /// is open.
        /// </summary>
        private bool PopPrecompileState(out PreCompileState state)
        {
            if (_precompileLogicStack.Count == 0)
            {
                state = null;
                return false;
            }
            int idx = _precompileLogicStack.Count - 1;
            state = _precompileLogicStack[idx];
            _precompileLogicStack.RemoveAt(idx);
            return true;
        }

        /// <summary>
        /// Handles a line starting with #. The keyword is read straight after the # and
        /// upper-cased, so #if works but # if fails with UnknownPrecompileCommand. Any word other
        /// than IF, ELSEIF, ELSE or ENDIF fails the same way.
        /// </summary>
        private ScripterError ParsePreCompileLine(string line)
        {
            string line2 = line.Substring(1);

            if (!GetName(line2, out string keyword, out string restOfLine))
                return new ScripterError(ScripterErrorType.UnknownPrecompileCommand, _currentLocation);

            switch (keyword)
            {
                case KEYWORD_IF:
                    return HandlePrecompilerIf(restOfLine);
                case KEYWORD_ELSE:
                    return HandlePrecompilerElse(restOfLine);
                case KEYWORD_ELSEIF:
                    return HandlePrecompilerElseIf(restOfLine);
                case KEYWORD_ENDIF:
                    return HandlePrecompilerEndif(restOfLine);
            }
            return new ScripterError(ScripterErrorType.UnknownPrecompileCommand, _currentLocation);
        }

        /// <summary>
        /// Resolves precompiler variables from the defines dictionary. Unlike the syntax-check
        /// handler, it evaluates for real rather than in test-only mode.
        /// </summary>
        internal class PreCompilerEvalHandler : SktEvalHandler
        {
            private readonly System.Collections.Generic.Dictionary<string, object> _defines;

            public PreCompilerEvalHandler(System.Collections.Generic.Dictionary<string, object> defines)
                : base(SktEvaluatorFlags.NoImpliedMultiply | SktEvaluatorFlags.NoFeetInches)
            {
                _defines = defines;
            }

            /// <summary>
            /// Names are upper-cased before lookup, so defines stored under upper-case keys always
            /// match; other keys match only if the dictionary's comparer ignores case. A missing
            /// name or a null dictionary returns false with a null value.
            /// </summary>
            public override bool EvalVar(string variable, out object retValue)
            {
                variable = variable.ToUpper();
                if (_defines != null && _defines.TryGetValue(variable, out retValue))
                    return true;
                retValue = null;
                return false;
            }
        }

        /// <summary>
        /// Evaluates a precompiler condition against the defines. The optional compile-time syntax
        /// check runs first. The result must be a bool; a result of any other type fails with
        /// ConditionDoesNotResolveToBoolean. Evaluator errors other than UndefinedVar and
        /// IllegalType become UnknownExpressionError, and success is false on every error path.
        /// </summary>
        private ScripterError PreCompileExpressionTest(string expression, out bool success)
        {
            ScripterErrorType s = ExpressionSyntaxCheck(expression);
            if (s != ScripterErrorType.None)
            {
                success = false;
                return new ScripterError(s, _currentLocation);
            }
            if (_precompileEvalHandler == null)
            {
                _precompileEvalHandler = new PreCompilerEvalHandler(_defines);
            }
            try
            {
                var result = SktEvaluator.Calculate(expression, _precompileEvalHandler, null);
                if (!(result is bool b))
                {
                    success = false;
                    return new ScripterError(ScripterErrorType.ConditionDoesNotResolveToBoolean, _currentLocation);
                }
                success = b;
            }
            catch (SktEvaluatorErrorException e)
            {
                success = false;
                switch (e.Error)
                {
                    case SktEvaluatorError.UndefinedVar:
                        return new ScripterError(ScripterErrorType.UndefinedVar, _currentLocation);
                    case SktEvaluatorError.IllegalType:
                        return new ScripterError(ScripterErrorType.IllegalType, _currentLocation);
                    default:
                        return new ScripterError(ScripterErrorType.UnknownExpressionError, _currentLocation);
                }
            }
            return ScripterError.None;
        }

        /// <summary>
        /// Created on the first precompiler condition, using the defines given to the constructor.
        /// </summary>
        private PreCompilerEvalHandler _precompileEvalHandler;

        /// <summary>
        /// #IF pushes a new group whose branch is positive and spent exactly when the condition is
        /// true.
        /// </summary>
        private ScripterError HandlePrecompilerIf(string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);

            ScripterError e = PreCompileExpressionTest(restOfLine, out bool pos);
            if (e != ScripterError.None)
                return e;

            PreCompileState state = new PreCompileState(true, pos, pos);
            PushPrecompileState(state);
            return ScripterError.None;
        }

        /// <summary>
        /// #ELSE replaces the innermost group and requires that group to be in its #IF or #ELSEIF
        /// part. Its branch is positive only if no earlier branch was taken: after a false #IF it
        /// is true, and after any true branch it is false. The new state is marked spent and out of
        /// the IF part.
        /// </summary>
        private ScripterError HandlePrecompilerElse(string restOfLine)
        {
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);

            if (!PopPrecompileState(out PreCompileState curState) || !curState.InIF)
                return new ScripterError(ScripterErrorType.ElseMismatch, _currentLocation);

            bool newPos = curState.Spent ? false : !curState.Positive;
            PreCompileState newState = new PreCompileState(false, newPos, true);
            PushPrecompileState(newState);
            return ScripterError.None;
        }

        /// <summary>
        /// #ELSEIF replaces the innermost group like #ELSE but stays in the IF part. Once a branch
        /// has been taken, its condition is not evaluated at all and so cannot raise errors. Trace:
        /// #IF A false, #ELSEIF B true, #ELSE gives Positive false, then true with Spent set, then
        /// false.
        /// </summary>
        private ScripterError HandlePrecompilerElseIf(string restOfLine)
        {
            if (string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.MissingInfo, _currentLocation);

            if (!PopPrecompileState(out PreCompileState curState) || !curState.InIF)
                return new ScripterError(ScripterErrorType.ElseIfMismatch, _currentLocation);

            bool pos;

            if (curState.Spent)
            {
                pos = false;
            }
            else
            {
                ScripterError e = PreCompileExpressionTest(restOfLine, out pos);
                if (e != ScripterError.None)
                    return e;

            }
            // Spent carries forward, so at most one branch of the group is ever positive.
            PreCompileState newState = new PreCompileState(true, pos, curState.Spent || pos);
            PushPrecompileState(newState);
            return ScripterError.None;
        }

        /// <summary>
        /// #ENDIF pops the innermost group whichever part it is in; with no open group it fails
        /// with EndIfMismatch.
        /// </summary>
        private ScripterError HandlePrecompilerEndif(string restOfLine)
        {
            if (!string.IsNullOrEmpty(restOfLine))
                return new ScripterError(ScripterErrorType.LineContainsExtraInfo, _currentLocation);

            if (!PopPrecompileState(out PreCompileState curState))
                return new ScripterError(ScripterErrorType.EndIfMismatch, _currentLocation);

            return ScripterError.None;
        }

        #endregion
    }
}
