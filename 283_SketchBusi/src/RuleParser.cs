/*
 * Turns a rule string into a flat list of EVAL_EXPR comparisons, each an identifier, a relational
 * operator and a literal, tagged with parenthesis depth and the following logical operator. Parse
 * clears and refills _exprs and returns false at the first syntax error, leaving the entries added
 * so far. Identifiers containing the resource delimiter are typed by their prefix; bare
 * identifiers are OBJECT_QTY.
 */
using System.Collections.Generic;

using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class RuleParser
	{
		public enum IDENTIFIER_TYPE { OBJECT_PROP = 0, OBJECT_QTY = 1, ITEM_PROP = 2, ACT_PROP = 3 };

		public class EXPR
		{
			public IDENTIFIER_TYPE identType;
			public string propName;
			public int op;
			public int value;
			public string valueStr;

			public EXPR()
			{
				identType = IDENTIFIER_TYPE.OBJECT_PROP;
				value = 0;
				op = 0;
				propName = "";
				valueStr = "";
			}
		}

		public class EVAL_EXPR : EXPR
		{
			public int exprLevel;
			public int logicalOp;
			public int opLevel;

			public EVAL_EXPR()
			{
				exprLevel = 0;
				opLevel = 0;
				logicalOp = 0;
			}
		}

		public List<EVAL_EXPR> _exprs;

		public RuleParser()
		{
			_exprs = new List<EVAL_EXPR>();
		}

		#region Methods

		public bool Parse(string ruleString)
		{
			Tokenizer.TOKEN token;
			// One scratch expression is reused and copied into a fresh entry per comparison, so
			// list entries stay independent; its logicalOp is not reset, and the last entry is
			// marked by opLevel -1.
			EVAL_EXPR expr = new EVAL_EXPR();
			int exprLevel = 0;

			_exprs.Clear();
			// A null rule parses as true with an empty list.
			if (ruleString == null)
				return true;

			Tokenizer tokenizer = new Tokenizer(ruleString);

			while ((token = tokenizer.GetNext()) != Tokenizer.TOKEN.TK_END)
			{
				// Each opening parenthesis raises the depth and each closing one lowers it. For a
				// rule shaped (A || B) && C, A has depth 1 and opLevel 1, B has depth 1 and
				// opLevel 0, and C has depth 0 and opLevel -1.
				for (; token == Tokenizer.TOKEN.TK_OPEN_PAREN; token = tokenizer.GetNext())
					exprLevel++;

				expr.exprLevel = exprLevel;

				// Get the identifier
				if (token != Tokenizer.TOKEN.TK_IDENTIFIER)
					return false;

				expr.propName = tokenizer.TokenAsStr;

				string identString = expr.propName;

				if (identString.IndexOf(RC.GetStr("ID_DELIM")) >= 0)
				{
					string typeString = Global.PopToken(ref identString, RC.GetStr("ID_DELIM"));
					expr.propName = identString;

					if (string.Compare(typeString, RC.GetStr("ITEM_PREFIX"), true) == 0)
						expr.identType = IDENTIFIER_TYPE.ITEM_PROP;
					else if (string.Compare(typeString, RC.GetStr("OBJECT_PREFIX"), true) == 0)
						expr.identType = IDENTIFIER_TYPE.OBJECT_PROP;
					else if (string.Compare(typeString, RC.GetStr("ACT_PREFIX"), true) == 0)
						expr.identType = IDENTIFIER_TYPE.ACT_PROP;
					else
						return false;
				}
				else
					expr.identType = IDENTIFIER_TYPE.OBJECT_QTY;

				// Get the relational operator...
				token = tokenizer.GetNext();

				switch (token)
				{
					case Tokenizer.TOKEN.TK_EQUAL:
					case Tokenizer.TOKEN.TK_NOT_EQ:
					case Tokenizer.TOKEN.TK_LESS:
					case Tokenizer.TOKEN.TK_LESS_EQ:
					case Tokenizer.TOKEN.TK_GTR:
					case Tokenizer.TOKEN.TK_GTR_EQ:
						expr.op = (int)token;
						break;
					default:
						return false;
				}

				// Get the literal...
				token = tokenizer.GetNext();
				// Numbers fill value, strings fill valueStr, and true/false become 1/0.
				expr.value = 0;
				expr.valueStr = "";
				switch (token)
				{
					case Tokenizer.TOKEN.TK_NUMBER:
						expr.value = tokenizer.TokenAsInt;
						break;
					case Tokenizer.TOKEN.TK_STRING:
						expr.valueStr = tokenizer.TokenAsStr;
						break;
					case Tokenizer.TOKEN.TK_TRUE:
					case Tokenizer.TOKEN.TK_FALSE:
						expr.value = token == Tokenizer.TOKEN.TK_TRUE ? 1 : 0;
						break;
					default:
						return false;
				}

				token = tokenizer.GetNext();

				while (token == Tokenizer.TOKEN.TK_CLOSE_PAREN)
				{
					exprLevel--;
					token = tokenizer.GetNext();
				}

				// More closing than opening parentheses fails; unclosed openings are not checked.
				if (exprLevel < 0)
					return false;
				else
					expr.opLevel = exprLevel;

				// Should be && or || or EOL
				if (token == Tokenizer.TOKEN.TK_AND || token == Tokenizer.TOKEN.TK_OR)
					expr.logicalOp = (int)token;
				else if (token == Tokenizer.TOKEN.TK_END)
					expr.opLevel = -1;
				else
					return false;

				EVAL_EXPR newExp = new EVAL_EXPR();

				newExp.exprLevel = expr.exprLevel;
				newExp.identType = expr.identType;
				newExp.logicalOp = expr.logicalOp;
				newExp.opLevel = expr.opLevel;
				newExp.propName = expr.propName;
				newExp.op = expr.op;
				newExp.value = expr.value;
				newExp.valueStr = expr.valueStr;
				_exprs.Add(newExp);

			}
			return true;
		}
		#endregion

	}
}
