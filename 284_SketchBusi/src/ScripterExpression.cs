/*
 * Parses script expression text once, with a shared syntax-only handler that accepts any variable
 * name, and then simplifies the token list. Create strips an optional "MAP " prefix and parses the
 * rest. It then removes enclosing parentheses, rewrites MAC_..._MAC markers as $...$ and
 * classifies the result as a boolean, a constant, a single variable or a full expression. A parse
 * error is stored as the Error type together with the evaluator's error code, which ScripterError
 * translates into the script's own error type. Simplified forms drop their tokens and expose the
 * value through Val.
 */
namespace Sketch.Busi {
    using Data;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterExpression {
        private const string EXPRESSION_PREFIX_MAP = "MAP";
        /// <summary>
        /// Shared by every Create call and used only to parse; the TestSyntaxOnly flag is passed so
        /// that no values are computed.
        /// </summary>
        static SktEvalHandler _parseHandler =
            new SktEvalHandlerAllVarsLegalHandler(SktEvaluatorFlags.NoImpliedMultiply | SktEvaluatorFlags.NoFeetInches | SktEvaluatorFlags.TestSyntaxOnly);

        public enum ExprType {
            BoolTrue,
            BoolFalse,
            Constant,
            Variable,
            Expression,
            Error
        }

        public ExprType Type { get; private set; }

        public SktEvaluatorError EvalError { get; private set; }

        public ScripterErrorType ScripterError {
            get {
                return ScripterErrorFromEvalExceptionError(EvalError);
            }
        }

        public object Val { get; private set; }

        public string Text { get; private set; }

        public bool IsMap { get; private set; }

        public List<SktEvaluator.Token> Tokens { get; private set; }

        /// <summary>
        /// Only evaluator parse errors are caught, so a null expr throws from StartsWith.
        /// </summary>
        public static ScripterExpression Create(string expr) {
            ScripterExpression retExpr = new ScripterExpression();
            try {
                // "MAP totals" sets IsMap and parses "totals". "MAP" with no trailing space is not
                // treated as a prefix and is parsed as ordinary text.
                if (expr.StartsWith("MAP ", StringComparison.OrdinalIgnoreCase)) {
                    string transtionName = expr.Substring(EXPRESSION_PREFIX_MAP.Length + 1);
                    retExpr.IsMap = true;
                    retExpr.Text = transtionName;
                } else {
                    retExpr.Text = expr;
                }

                retExpr.Tokens = SktEvaluator.Parse(retExpr.Text, ScripterExpression._parseHandler);
            } catch (SktEvaluatorErrorException e) {
                // On a parse error, Tokens stays null and the simplification steps below are
                // skipped.
                retExpr.Type = ScripterExpression.ExprType.Error;
                retExpr.EvalError = e.Error;
                return retExpr;
            }
            // Parentheses are dropped first, so "(5)" reduces to a single token and can be
            // classified as a constant. Macro markers are rewritten before classification, so a
            // lone variable's Val already uses the $ form.
            retExpr.DropOuterParens(retExpr.Tokens);
            retExpr.ReplaceOldMacroDelimiters(retExpr.Tokens);
            retExpr.DetermineExpressionType();
            return retExpr;
        }

        /// <summary>
        /// Maps parse errors one to one; any error not listed becomes InternalError.
        /// </summary>
        public static ScripterErrorType ScripterErrorFromEvalExceptionError(SktEvaluatorError error) {
            switch (error) {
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
                default:
                    return ScripterErrorType.InternalError;
            }
        }

        private void DropOuterParens(List<SktEvaluator.Token> tokens) {
            // Repeats while the whole list is still wrapped, so "((a+b))" becomes "a+b".
            while (this.CanRemoveOutterParens(tokens)) {
                tokens.RemoveAt(tokens.Count - 1);
                tokens.RemoveAt(0);
            }
        }

        /// <summary>
        /// Requires that the first token's matching right parenthesis is the last token. In
        /// "(a)+(b)", the count drops to zero at index 2, before the end, so nothing is removed.
        /// </summary>
        private bool CanRemoveOutterParens(List<SktEvaluator.Token> tokens) {
            int tokenCount = tokens.Count;
            if (tokenCount < 2) {
                return false;
            }
            if ((tokens[0].Type != SktEvaluator.TokenType.Left) || (tokens[tokenCount - 1].Type != SktEvaluator.TokenType.Right)) {
                return false;
            }
            int numOpenParens = 1;
            for (int i = 1; i < tokenCount; i++) {
                switch (tokens[i].Type) {
                    case SktEvaluator.TokenType.Left:
                        numOpenParens++;
                        break;
                    case SktEvaluator.TokenType.Right:
                        numOpenParens--;
                        if ((numOpenParens == 0) && (i < tokenCount - 1)) {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        private void DetermineExpressionType() {
            // Only a single remaining token can be simplified; anything longer stays an
            // Expression.
            if (this.Tokens.Count == 1) {
                SktEvaluator.Token token = this.Tokens[0];
                if (token.Type == SktEvaluator.TokenType.Variable) {
                    // A variable token whose Result is already a bool becomes BoolTrue or
                    // BoolFalse.
                    if (token.Result is bool) {
                        if ((bool)token.Result) {
                            this.Type = ExprType.BoolTrue;
                        } else {
                            this.Type = ExprType.BoolFalse;
                        }
                        // Simplified forms discard their tokens, so callers must use Type and Val
                        // instead of Tokens.
                        this.Tokens = null;
                        return;
                    }
                    this.Type = ExprType.Variable;
                    this.Val = token.Reference;
                    this.Tokens = null;
                    return;
                }
                if (token.Type == SktEvaluator.TokenType.Result) {
                    this.Type = ExprType.Constant;
                    this.Val = token.Result;
                    this.Tokens = null;
                    return;
                }
            }
            this.Type = ExprType.Expression;
        }
        /// <summary>
        /// Upper-cases every variable reference, even one without macros, and replaces each
        /// MAC_x_MAC pair with $x$. For example, "abc_MAC_X_MAC" becomes "ABC_$X$". A MAC_ with no
        /// closing _MAC stops the rewriting for that token.
        /// </summary>
        private void ReplaceOldMacroDelimiters(List<SktEvaluator.Token> tokens) {
            foreach (SktEvaluator.Token tok in tokens) {
                if (tok.Type == SktEvaluator.TokenType.Variable) {
                    string var = tok.Reference.ToUpper();
                    int start = var.IndexOf("MAC_");
                    while ((start >= 0)) {
                        int end = var.IndexOf("_MAC", start + "MAC_".Length);
                        if (end < 0) {
                            break;
                        }

                        var = var.Substring(0, start) + "$" + var.Substring(start + "MAC_".Length, end - start - "MAC_".Length) + "$" + var.Substring(end + "_MAC".Length);
                        start = var.IndexOf("MAC_");
                    }

                    tok.Reference = var;
                }
            }
        }

        /// <summary>
        /// True for the boolean, constant and variable kinds, whose value is known without
        /// evaluating tokens.
        /// </summary>
        public bool IsSimplified {
            get {
                return this.Type != ExprType.Expression && this.Type != ExprType.Error;
            }
        }
    }
}
