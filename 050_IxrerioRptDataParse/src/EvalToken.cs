/*
 * Resolves variable names to typed values for an expression evaluator. EvalToken is an immutable
 * triple of name, token type and raw result text. TokenHandler, an EvalHandler, searches a
 * supplied token list for a name and converts the matching token's text into a double, a bool or a
 * string according to its type. When the stored flags request a syntax-only test, it returns a
 * typed placeholder instead.
 */
using System;
using System.Collections.Generic;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse
{
    public class EvalToken
    {
        readonly string _name;
        readonly TokenType _type;
        readonly string _tokResult;

        #region Constructor

        public EvalToken(string name, TokenType type, string tokResult)
        {
            _name = name;
            _type = type;
            _tokResult = tokResult;
        }

        #endregion


        public string Name
        {
            get { return _name; }
        }

        public TokenType Type
        {
            get { return _type; }
        }

        public string TokResult
        {
            get { return _tokResult; }
        }
    }

    public class TokenHandler : EvalHandler
    {
        readonly List<EvalToken> _tokList;
        readonly EvaluatorFlags _flags;

        public TokenHandler(List<EvalToken> tokList, EvaluatorFlags flags)
            : base(new EvaluatorFlags())
        {
            _tokList = tokList;
            _flags = flags;
        }

        /// <summary>
        /// Scans the list in order and stops at the first token whose name equals var exactly
        /// (ordinal, case-sensitive), so a duplicated name only ever yields its first entry.
        /// Returns false with retValue null when the list is null, or with retValue "" when nothing
        /// matches.
        /// </summary>
        public override bool EvalVar(string var, out object retValue)
        {
            // Check if _tokList is null before using it here.
            if (_tokList == null)
            {
                retValue = null;
                return false;
            }

            retValue = "";
            int count = _tokList.Count;
            for (int i = 0; i < count; i++)
            {
                EvalToken evalTok = _tokList[i];
                if (var == evalTok.Name)
                {
                    // Return syntax result if NOT value.
                    if ((_flags & EvaluatorFlags.TestSyntaxOnly) > 0)
                    {
                        GetSyntaxResult(evalTok.Type, out retValue);
                        return true;
                    }

                    if (evalTok.Type == TokenType.Numeric)
                    {
                        // Empty text and any exception thrown by the conversion both give 0.0, so
                        // a numeric token always yields a double.
                        if (evalTok.TokResult.Length == 0)
                            retValue = 0.0;
                        else
                        {
                            try
                            {
                                double val;
                                SysConvert.StringToDouble(evalTok.TokResult, out val);
                                retValue = val;
                            }
                            catch
                            {
                                retValue = 0.0;
                            }
                        }
                    }
                    else if (evalTok.Type == TokenType.Check)
                    {
                        // Non-empty text is read as an integer and any nonzero value is true: "1"
                        // gives true, "0" gives false.
                        if (evalTok.TokResult.Length == 0)
                            retValue = false;
                        else
                        {
                            int tok;
                            SysConvert.StringToInt(evalTok.TokResult, out tok);
                            retValue = (tok != 0);
                        }
                    }
                    else
                        retValue = evalTok.TokResult;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Numeric tokens get 0.0; every other type, Check included, gets an empty string.
        /// </summary>
        static void GetSyntaxResult(TokenType type, out object retValue)
        {
            if (type == TokenType.Numeric)
                retValue = 0.0;
            else
                retValue = "";
        }
    }
}
