/*
 * Turns a textual filter string into postfix tokens and then into at most two ExpressionParser
 * operands joined by AND or OR. The constructor drives the whole chain. It collapses spaces and
 * splits the text into operand and operator tokens. It wraps the operand after a bare NOT in
 * brackets and reorders the tokens into Destination. It then uses the first AND or OR in that list
 * to pick the two operands and the operator flag. First, Second, ExpressionsOperator and
 * ExpressionsCount are read afterwards.
 */
using System;
using System.Collections;
using DevExpress.XtraGrid.Native;

namespace DevExpress.XtraGrid.Filter.Parser
{
	public class Parser {
		private ArrayList source = new ArrayList();
		private ArrayList destination = new ArrayList();
		/// <summary>
		/// Operators and their precedence are matched by index. NOT, AND and OR share weight 1 and
		/// the brackets have weight 2, so an incoming AND or OR pops stacked AND/OR operators but
		/// stops at an open bracket.
		/// </summary>
		private string[] operators = new string[] {"NOT", "AND", "OR", "(", ")"};
		private int [] weights = new int[] {1, 1, 1, 2, 2};
		private string[] mainOperators = new string[] {"AND", "OR"};
		/// <summary>
		/// Prefix put on an operand that sits under an odd number of NOTs; CreateMainExpressions
		/// strips it again and turns it into a flag.
		/// </summary>
		private string notSymbol = "!";
		private ExpressionParser first;
		private ExpressionParser second;
		/// <summary>
		/// True when the operator joining First and Second is AND; false for OR or when no operator
		/// is found.
		/// </summary>
		private bool expressionsOperator;
		/// <summary>
		/// Counts the operands longer than four characters that were turned into ExpressionParser
		/// objects.
		/// </summary>
		private int expressionsCount;

		public Parser(string s) {
			CreateSource(DeleteSpareSpaces(s));
		}

		public ArrayList Destination {
			get { return destination; }
		}

		public ExpressionParser First {
			get { return first; }
		}

		public ExpressionParser Second {
			get { return second; }
		}

		public bool ExpressionsOperator {
			get { return expressionsOperator; }
		}

		public int ExpressionsCount {
			get { return expressionsCount; }
		}

		/// <summary>
		/// Grows strTemp one character at a time and asks LexParser after each step whether it now
		/// ends in an operator. On a hit, the trimmed text before the operator and the operator
		/// itself become separate tokens. For "A=1 AND B=2" the split happens once "A=1 AND" has
		/// been read, giving "A=1" and "AND".
		/// </summary>
		private void CreateSource(string s)
		{
			string strTemp = "";
			string strParse = "";
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				strTemp += ch;
				string unsplit = strTemp;
				strParse = LexParser(ref strTemp);
				// A word operator directly followed by a letter, digit or underscore is part of a
				// longer name, so the split is undone. In "ORDERID=1", for example, the leading
				// "OR" stays in the operand.
				if (strParse.Length > 1 && i + 1 < s.Length && (char.IsLetterOrDigit(s[i + 1]) || s[i + 1] == '_'))
				{
					strTemp = unsplit;
					strParse = "";
				}
				if (strParse.Length > 0){
					strTemp = strTemp.Trim();
					if (strTemp.Length > 0){
						source.Add(strTemp);
						strTemp = "";
					}
					source.Add(strParse);
					strParse = "";
				}
			}
			// Whatever remains after the last operator is the final operand.
			if (strTemp.Length > 0) source.Add(strTemp.Trim());
			for (int i = 0; i < source.Count; i++){
				// A NOT without its own bracket gets one around the single next token. NOT, A=1,
				// AND, B=2 becomes NOT, (, A=1, ), AND, B=2, so the NOT scoping in
				// CreateDestination ends at that bracket.
				if (source[i].ToString() == operators[0] && source.Count - 1 > i && source[i+1].ToString() != "(")
				{
					source.Insert(i + 1, "(");
					source.Insert(i + 3, ")");
				}
			}
			CreateDestination(source);
		}

		public bool IsOperation(string s){
			for (int i = 0; i < mainOperators.Length; i++)
				if (s == mainOperators.GetValue(i).ToString())
					return true;
			return false;
		}

		private int OperatorWeight(string s){
			for (int i = 0; i < operators.Length; i++)
				if (s == operators.GetValue(i).ToString())
					return weights[i];
			return -1;
		}

		private void DestinationAdd(string s, int notToken)
		{
			if ((notToken % 2) != 0)
				s = notSymbol + s;
			destination.Add(s);
		}

		private void StackAdd(ArrayList arr, string s, int notToken)
		{
			// An odd NOT count stacks AND as OR and OR as AND.
			if ((notToken % 2) != 0)
				s = (s == mainOperators[0]) ? mainOperators[1] : mainOperators[0];
			arr.Add(s);
		}

		private void AddStackToDestination(ArrayList arr)
		{
			string str = arr[arr.Count - 1].ToString();
			arr.RemoveAt(arr.Count - 1);
			destination.Add(str);
		}

		/// <summary>
		/// Shunting-yard conversion to postfix. Each NOT bumps the counter and the closing bracket
		/// of the group it opened lowers it; an odd count prefixes operands with "!" and swaps AND with OR as the
		/// operators are stacked.
		/// </summary>
		private void CreateDestination(ArrayList arr){
			ArrayList stack = new ArrayList();
			string strTemp = "";
			int not = 0;
			// For each open bracket, records how many NOTs came directly before it, so that its
			// closing bracket undoes exactly those.
			ArrayList notBrackets = new ArrayList();
			int notPending = 0;
			for (int i = 0; i < arr.Count; i++)
			{
				strTemp = arr[i].ToString();
				if (IsOperation(strTemp)){
					// Equal weights also pop, so AND/OR chains stay left to right: A AND B OR C
					// gives A B AND C OR.
					while (stack.Count > 0 && OperatorWeight(strTemp) >= OperatorWeight(stack[stack.Count - 1].ToString()))
						AddStackToDestination(stack);
					StackAdd(stack, strTemp, not);
				}
				else
				{
					if (strTemp == operators[3]) {
						stack.Add(strTemp);
						notBrackets.Add(notPending);
						notPending = 0;
					}
					else
						if (strTemp == operators[4]){
							if (notBrackets.Count > 0) {
								// Example: for NOT ( A AND B ) OR C, the NOT raises not to 1 and
								// the bracket records 1. A and B are output as !A and !B, with AND
								// stacked as OR. The closing bracket drops not back to 0, so the
								// result is !A !B OR C OR.
								not -= (int)notBrackets[notBrackets.Count - 1];
								notBrackets.RemoveAt(notBrackets.Count - 1);
							}
							// Pops operators down to the matching open bracket, which is then
							// removed without being output.
							while (stack[stack.Count - 1].ToString() != operators[3])
								AddStackToDestination(stack);
							stack.RemoveAt(stack.Count - 1);
						}
						else
							if (strTemp == operators[0]) { not++; notPending++; }
							else
								DestinationAdd(strTemp, not);
				}
			}
			// The bottom stack entry is appended last when it is an operator rather than a
			// bracket.
			if (stack.Count > 0 && !stack[0].Equals(operators[3]) && !stack[0].Equals(operators[4]))
				destination.Add(stack[0]);
			MainExpressionsParser(destination);
		}

		/// <summary>
		/// Walks Destination up to the first AND or OR while remembering the last two operands
		/// seen, then swaps them so First gets the earlier one. For A, B, AND this sets
		/// ExpressionsOperator to true, with First built from A and Second from B. With no
		/// operator, First comes from the last operand and Second from the one before it.
		/// </summary>
		private void MainExpressionsParser(ArrayList arr){
			string str1 = "", str2 = "", strTemp;
			for (int i = 0; i < destination.Count; i++)
			{
				strTemp = destination[i].ToString();
				if (IsOperation(strTemp) == false)
				{
					str2 = strTemp;
					if (i > 0) str1 = destination[i - 1].ToString();
				}
				else
				{
					expressionsOperator = (strTemp == mainOperators[0]);
					strTemp = str2;
					str2 = str1;
					str1 = strTemp;
					break;
				}
			}
			CreateMainExpressions(ref first, str2);
			CreateMainExpressions(ref second, str1);
		}

		/// <summary>
		/// Builds the parser the same way as CreateMainExpressions, then drops the first and last
		/// character of its Property.
		/// </summary>
		public void CreateExpression(ref  ExpressionParser exParser, string s){
			CreateMainExpressions(ref exParser, s);
			exParser.Property = exParser.Property.Substring(1, exParser.Property.Length - 2);
		}

		private void CreateMainExpressions(ref ExpressionParser exParser, string s){
			bool not = false;
			// Strings of four characters or fewer produce no parser and are not counted; exParser
			// then keeps its previous value.
			if (s != null && s.Length > 4)
			{
				expressionsCount++;
				// A leading "!" added by DestinationAdd becomes the negation flag and is cut off.
				if (s[0].ToString() == notSymbol)
				{
					not = true;
					s = s.Substring(1, s.Length - 1);
				}
				exParser = new ExpressionParser(s, not);
			}
		}

		/// <summary>
		/// Returns the operator that s ends with, matched case-insensitively, and cuts it off s;
		/// returns "" when none applies. A word operator must follow a space or make up all of s,
		/// while brackets match anywhere. Nothing matches while a [ ] pair or a quote is still
		/// open, and a NOT that ends "IS NOT" stays in the operand.
		/// </summary>
		private string LexParser(ref string s){
			string notQuery = "IS NOT";
			if (CorrectQuote(s))
			{
				foreach (string str in operators)
					if (s.Length >= str.Length)
						if (str == s.Substring(s.Length - str.Length, str.Length).ToUpper())
							if (((str.Length != s.Length) && (s.Substring(s.Length - str.Length - 1, 1) == " "))
								|| (str.Length == 1 || str.Length == s.Length))
							{
								if (s.Length < notQuery.Length || notQuery != s.Substring(s.Length - notQuery.Length, notQuery.Length).ToUpper())
								{
									s = s.Substring(0, s.Length - (str.Length));
									return(str);
								}
							}
			}
			return "";
		}

		/// <summary>
		/// Example: "[A AND" has an unclosed bracket and "'x AND" an odd number of apostrophes, so
		/// neither is split.
		/// </summary>
		private bool CorrectQuote(string s)
		{
			bool correct = true;
			if (DifferentQuotesCount(s, '[', ']') != 0) correct = false;
			if (DifferentQuotesCount(s, '\'', '\'') % 2 != 0) correct = false;
			return correct;
		}

		/// <summary>
		/// Counts quote1 up and quote2 down. When both are the same character, as with apostrophes,
		/// only increments happen and the result is the total count.
		/// </summary>
		private int DifferentQuotesCount(string s, char quote1, char quote2)
		{
			int count = 0;
			foreach (char ch in s)
			{
				if (ch == quote1) count++;
				else if (ch == quote2) count--;
			}
			return count;
		}

		/// <summary>
		/// Collapses each run of spaces to one and trims both ends: "A  =   1 " becomes "A = 1".
		/// </summary>
		private string DeleteSpareSpaces(string s)
		{
			bool spaceCharExists = false;
			string result = "";
			foreach (char ch in s)
			{
				if (ch == ' ')
				{
					if (spaceCharExists == false)
					{
						spaceCharExists = true;
						result += ch;
					}
				}
				else
				{
					spaceCharExists = false;
					result += ch;
				}
			}
			return result.Trim();
		}
	}
}
