/*
 * Checks whether an expression has two operands side by side with no operator between them, and
 * builds a message for the user describing the case. GetToken skips whitespace, then reads the
 * next token as a variable, a number or a single-character operator, moving pos forward.
 * ContainsIllegalImpliedMultiply remembers the previous token and stops at the first bad pair. An
 * operator between two operands breaks the pair, so "2 * 3" passes.
 */
using System;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public class EvalMethods
    {
        static public bool ContainsIllegalImpliedMultiply(string expression, out string errorMsg)
        {
            errorMsg = "";
            int pos = 0;
            Token tokenType;
            string token;

            Token prevTokenType = Token.None;
            string prevToken = "";

            // Only tokens that follow each other are compared. For example, "2 3" gives Num then
            // Num and returns true with the missing-operator message.
            while (GetToken(expression, ref pos, out tokenType, out token))
            {
                if (prevTokenType == Token.Num && tokenType == Token.Num)
                {
                    errorMsg = RS.ED2_MISSING_OPERATOR(prevToken, token);

                    return true;
                }
                else
                {
                    if (prevTokenType == Token.Var && tokenType == Token.Num)
                    {
                        errorMsg = RS.ED2_MISSING_OPERATOR_WHITESPACE(prevToken, token);
                        // A whole number after a variable, as in "L 5", gets an extra hint
                        // appended to the message.
                        if( token.IndexOf( '.' ) < 0 )
                        {
                            errorMsg += RS.ED2_SUBROOM;
                        }

                        return true;
                    }
                    else
                    {
                        if (prevTokenType == Token.Var && tokenType == Token.Var)
                        {
                            errorMsg = RS.ED2_VAR_WHITESPACE_VAR;
                            // The comparison ignores case, so "w c" also gets the specific
                            // message.
                            if (string.Compare(prevToken, "W", StringComparison.CurrentCultureIgnoreCase) == 0 && string.Compare(token, "C", StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                errorMsg += "  " + RS.ED2_WC_NOT_W_C;
                            }
                            else
                            {
                                errorMsg += "  " + RS.ED2_USE_OPERATOR(prevToken, token);
                            }

                            return true;
                        }
                    }
                }
                // Operator tokens are remembered too, so in "2 + 3" the token before "3" is Oper
                // and no pair matches.
                prevTokenType = tokenType;
                prevToken = token;
            }//end while

            // Empty or whitespace-only input returns false and leaves errorMsg empty.
            return false;
        }

        enum Token
        {
            None,
            Var,
            Num,
            Oper
        };
        static private bool GetToken(string expr, ref int pos, out Token tokenType, out string token)
        {
            token = "";
            tokenType = Token.None;

            SkipWhiteSpace(expr, ref pos);

            // When pos reaches the end there are no more tokens, which ends the caller's loop.
            if (pos == expr.Length)
            {
                return false;
            }

            // A variable starts with a letter or underscore and may go on with digits and dots, so
            // "A1.5" is one variable. "1.5A" splits into the number "1.5" and the variable "A".
            if (Char.IsLetter(expr, pos) || expr[pos] == '_')
            {
                tokenType = Token.Var;
                while (pos < expr.Length && (Char.IsLetterOrDigit(expr, pos) || expr[pos] == '_' || expr[pos] == '.'))
                {
                    token += expr[pos];
                    pos++;
                }
            }
            else
            {
                if (Char.IsDigit(expr, pos) || expr[pos] == '.')
                {
                    tokenType = Token.Num;
                    while (pos < expr.Length && (Char.IsDigit(expr, pos) || expr[pos] == '.'))
                    {
                        token += expr[pos];
                        pos++;
                    }
                }
                else
                {
                    // Any other character, parentheses included, is a one-character operator; its
                    // token text stays empty.
                    tokenType = Token.Oper;
                    pos++;
                }
            }
            return true;
        }

        static private void SkipWhiteSpace(string expr, ref int pos)
        {
            while (pos < expr.Length && Char.IsWhiteSpace(expr, pos))
            {
                pos++;
            }
        }
    }
}
