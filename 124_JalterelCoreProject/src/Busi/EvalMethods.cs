/*
 * Finds two operands written next to each other with nothing but whitespace between them, which
 * would read as an implied multiply, and builds a localized error message for the first such pair.
 * A small tokenizer splits the expression into variable, number and single-character operator
 * tokens. The scan compares each token with the one before it, so any operator in between resets
 * the check.
 */
using System;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{

	public class EvalMethods
	{
		private enum Token
		{
			None,
			Var,
			Num,
			Oper
		}

		/// <summary>
		/// Returns true with errorMsg set at the first bad pair, otherwise false with an empty
		/// message. A number followed by a variable, such as "2 W", is not flagged.
		/// </summary>
		public static bool ContainsIllegalImpliedMultiply(string expression, out string errorMsg)
		{
			errorMsg = "";

			int pos = 0;
			Token tokenType;
			string token;

			Token lastTokenType = Token.None;
			string lastToken = "";
			while (GetToken(expression, ref pos, out tokenType, out token))
			{
				if (lastTokenType == Token.Num && tokenType == Token.Num)
				{
					errorMsg = RS.ED2_MISSING_OPERATOR(lastToken, token);
					return true;
				}
				else if (lastTokenType == Token.Var && tokenType == Token.Num)
				{
					errorMsg = RS.ED2_MISSING_OPERATOR_WHITESPACE(lastToken, token);
					// "W 2" gets the extra ED2_SUBROOM text, but "W 2.5" does not, because its
					// number contains a decimal point.
					if (token.IndexOf('.') < 0)
					{
						errorMsg += RS.ED2_SUBROOM;
					}
					return true;
				}
				else if (lastTokenType == Token.Var && tokenType == Token.Var)
				{
					errorMsg = RS.ED2_VAR_WHITESPACE_VAR;
					// The W followed by C case is matched without regard to case, so "w c" gets
					// the same hint.
					if (string.Compare(lastToken, "W", true) == 0 && string.Compare(token, "C", true) == 0)
					{
						errorMsg += "  " + RS.ED2_WC_NOT_W_C;
					}
					else
					{
						errorMsg += "  " + RS.ED2_USE_OPERATOR(lastToken, token);
					}
					return true;
				}
				// For operator tokens, the stored text is empty because GetToken does not fill it
				// in.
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
			{
				return false;
			}

			if (Char.IsLetter(expr, pos) || expr[pos] == '_')
			{
				tokenType = Token.Var;

				// Variables absorb digits and dots, so "W2.5" is a single variable token and not a
				// variable followed by a number.
				while (pos < expr.Length && (Char.IsLetterOrDigit(expr, pos) || expr[pos] == '_' || expr[pos] == '.'))
				{
					token += expr[pos];
					++pos;
				}
				return true;
			}
			else if (Char.IsDigit(expr, pos) || expr[pos] == '.')
			{
				tokenType = Token.Num;

				// Any run of digits and dots counts as one number, so "1.2.3" is one token and is
				// not checked for validity.
				while (pos < expr.Length && (Char.IsDigit(expr, pos) || expr[pos] == '.'))
				{
					token += expr[pos];
					++pos;
				}
				return true;
			}

			// Any other character becomes a one-character operator token.
			tokenType = Token.Oper;
			++pos;
			return true;
		}

		private static void SkipWhiteSpace(string expr, ref int pos)
		{
			while (pos < expr.Length && Char.IsWhiteSpace(expr, pos))
			{
				++pos;
			}
		}
	}
}
