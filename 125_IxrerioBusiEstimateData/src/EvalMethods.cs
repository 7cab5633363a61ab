/*
 * Finds where an expression puts two operands side by side without an operator, giving a clearer
 * error after evaluation has failed on user input. A small scanner splits the text into variable,
 * number and one-character operator tokens, and the check compares each token with the one before
 * it.
 */
using System;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.EstimateData
{
    public class EvalMethods
    {

        #region Private Enums

        private enum Token
        {
            None = 0,
            Var = 1,
            Num = 2,
            Oper = 3
        }

        #endregion

        #region Enumerating Tokens

        /// <summary>
        /// Returns true with errorMsg set at the first number-number, variable-number or
        /// variable-variable pair; a number followed by a variable, as in 2W, isn't flagged, and
        /// any operator token between two operands breaks the pair.
        /// </summary>
        internal static bool ContainsIllegalImpliedMultiply(string expression, out string errorMsg)
        {

            errorMsg = "";

            int pos = 0;
            Token tokenType;
            string token;
            Token lastTokenType = Token.None;
            string lastToken = "";

            while (GetToken(expression, ref pos, out tokenType, out token))
            {
                if (lastTokenType==Token.Num && tokenType==Token.Num)
                {
                    errorMsg = RS.ED2_MISSING_OPERATOR(lastToken, token);
                    return true;
                }
                else if (lastTokenType==Token.Var && tokenType==Token.Num)
                {
                    errorMsg = RS.ED2_MISSING_OPERATOR_WHITESPACE(lastToken, token);
                    // E.g. L 12: the number has no '.', so the ED2_SUBROOM text is added; L 1.5
                    // gets only the whitespace message.
                    if (token.IndexOf('.') < 0)
                    {
                        errorMsg += RS.ED2_SUBROOM;
                    }

                    return true;
                }
                else if (lastTokenType==Token.Var && tokenType==Token.Var)
                {
                    errorMsg = RS.ED2_VAR_WHITESPACE_VAR;
                    // W C is compared case-insensitively and gets its own hint instead of the
                    // generic operator suggestion.
                    if (String.Compare(lastToken, "W", StringComparison.CurrentCultureIgnoreCase)==0 && String.Compare(token, "C", StringComparison.CurrentCultureIgnoreCase)==0)
                    {
                        errorMsg += "  "+RS.ED2_WC_NOT_W_C;
                    }
                    else
                    {
                        errorMsg += "  "+RS.ED2_USE_OPERATOR(lastToken, token);
                    }

                    return true;
                }

                lastTokenType = tokenType;
                lastToken = token;
            }

            return false;
        }

        private static bool GetToken(string expr, ref int pos, out Token tokenType, out string token)
        {
            token = "";
            tokenType = Token.None;

            SkipWhiteSpace(expr, ref pos);

            if (pos == expr.Length)
                return false;

            // Variable tokens may hold digits and dots after the first character, so W2 or A.B is
            // one token and never a variable-number pair.
            if (Char.IsLetter(expr, pos) || expr[pos] == '_')
            {
                tokenType = Token.Var;
                while (pos < expr.Length && (Char.IsLetterOrDigit(expr, pos) || expr[pos] == '_'  || expr[pos] == '.'))
                {
                    token += expr[pos];
                    pos++;
                }

                return true;
            }

            if (Char.IsDigit(expr, pos) || expr[pos] == '.')
            {
                tokenType = Token.Num;
                while (pos < expr.Length && (Char.IsDigit(expr, pos) || expr[pos] == '.'))
                {
                    token += expr[pos];
                    pos++;
                }

                return true;
            }

            // Any other character, such as + or (, is a one-character operator with an empty token
            // text.
            tokenType = Token.Oper;
            pos++;
            return true;
        }

        private static void SkipWhiteSpace(string expr, ref int pos)
        {
            while (pos < expr.Length && Char.IsWhiteSpace(expr, pos))
                pos++;
        }
        #endregion

    }
}
