/*
 * Resolves variable names during expression evaluation by looking them up in a list of evaluated
 * tokens. EvalVar scans the list for the first token whose Name equals the variable exactly and
 * turns its text result into a typed value; in syntax-test mode it returns a placeholder instead.
 * The flags given here are kept for that test and are not passed on; the base always gets default
 * flags.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report {

    public class TokenHandler : EvalHandler {
        private readonly List<EvalToken> _tokList;
        private readonly EvaluatorFlags _flags;
        public TokenHandler(List<EvalToken> tokList, EvaluatorFlags flags = EvaluatorFlags.NoFlags) : base(default(EvaluatorFlags)) {
            _tokList = tokList;
            _flags = flags;
        }

        public override bool EvalVar(string var, out object retValue) {
            // If at token lib build now.
            if (_tokList == null) {
                retValue = null;
                return false;
            }
            // If no name matches, the method returns false with this empty string still in
            // retValue.
            retValue = "";
            int tokenCount = _tokList.Count;
            for (int i = 0; i < tokenCount; ++i) {
                var token = _tokList[i];
                if (var == token.Name) {
                    // If at token lib or eval tokens, and needs eval.
                    if ((_flags & EvaluatorFlags.TestSyntaxOnly) > 0) {
                        GetSyntaxResult(token.Type, out retValue);
                        return true;
                    }
                    // We are either at a library, or a eval'd report here,
                    // so must be value.
                    if (token.Type == TokenType.Numeric) {
                        if (token.TokResult.Length == 0) {
                            retValue = 0.0;
                        } else {
                            try {
                                // Any conversion exception yields 0.0 instead of stopping
                                // evaluation.
                                Converter.StringToDouble(token.TokResult, out double d);
                                retValue = d;
                            } catch {
                                retValue = 0.0;
                            }
                        }
                    } else if (token.Type == TokenType.Check) {
                        if (token.TokResult.Length == 0) {
                            retValue = false;
                        } else {
                            // A failed parse leaves 0, so non-numeric text is false; "1" or "2"
                            // gives true and "0" gives false.
                            Int32.TryParse(token.TokResult, out int bVal);
                            retValue = bVal != 0;
                        }
                    } else {
                        retValue = token.TokResult;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Numeric tokens get 0.0, and every other type, Check included, gets an empty string.
        /// </summary>
        private static void GetSyntaxResult(TokenType type, out object retValue) {
            if (type == TokenType.Numeric) {
                retValue = 0.0;
            } else {
                retValue = "";
            }
        }
    }
}
