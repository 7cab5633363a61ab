/*
 * Adds XElement helpers that read attributes with defaults instead of exceptions, and that
 * evaluate XPath extended with if/then/else and $-name parameter substitution. XmlDataElement
 * wraps one element together with the estimate document and an optional translation callback. It
 * reads its id, bindings, showWhen and translate attributes through those helpers. Show
 * substitutes Bindings into the showWhen expression and evaluates it against the parent element,
 * so a subclass must call InitializeBindings before Show is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;


using Core.Sys;
using Core.Sys.ScaledXML;
using Claims.Services.FormBuilder;
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using Newtonsoft.Json;
using Jalterel.Core.Project;

namespace Ixrerio.Data.Forms.Xml
{
	internal static class XElementExtension
	{
		public static string GetAttributeValue(this XElement xElement, string name)
		{
			// A missing attribute yields an empty string, never null.
			return xElement.Attribute(name)?.Value ?? string.Empty;
		}

		public static T GetAttributeValue<T>(this XElement xElement, string name)
			where T : new()
		{
			var result = new T();
			XAttribute attribute = xElement.Attribute(name);
			if (attribute == null)
				return result;

			try
			{
				// bool goes through TryParse, so an unparsable value becomes false without an
				// exception.
				if (result is bool)
				{
					bool resultAsBool;
					Boolean.TryParse(attribute.Value, out resultAsBool);
					return (T)(object)resultAsBool;
				}

				// Any conversion failure falls back to new T(); for example "abc" read as int
				// gives 0.
				result = (T)Convert.ChangeType(attribute.Value, typeof(T));
			}
			catch (Exception)
			{
				result = new T();
			}

			return result;
		}

		public static T? GetNullableAttributeValue<T>(this XElement xElement, string name)
			where T : struct
		{
			T? result = null;
			XAttribute attribute = xElement.Attribute(name);
			if (attribute == null)
				return null;

			try
			{
				// A missing, empty, whitespace-only or unconvertible attribute all yield null, so
				// callers can tell "absent" apart from a real zero.
				if (!String.IsNullOrEmpty(attribute.Value)
						&& attribute.Value.Trim().Length > 0)
				{
					result = (T)Convert.ChangeType(attribute.Value, typeof(T));
				}
			}
			catch (Exception)
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Evaluates an XPath expression in the given context document. The appropriate substitutions from the given parameters
		/// dictionary will be made.
		/// </summary>
		/// <param name="context">The context document to use</param>
		/// <param name="expression">The XPath expression to evaluate</param>
		/// <param name="parameters">The substitutions dictionary</param>
		/// <returns>Result of evaluation of the XPath expression</returns>
		public static object Evaluate(this XElement context, string expression, Dictionary<string, string> parameters)
		{
			foreach (string key in parameters.Keys)
			{
				// The lookarounds stop a key from matching inside a longer word, so "$a" is not
				// replaced within "$ab". With {"$x":"2"}, "$x > 1" becomes "2 > 1".
				expression = Regex.Replace(expression, @"(?<!\w)" + Regex.Escape(key) + @"(?!\w)", parameters[key]);
			}

			return context.Evaluate(expression);
		}

		/// <summary>
		/// Evaluates an XPath expression in the given context document.
		/// </summary>
		/// <param name="context">The context document to use</param>
		/// <param name="expression">The XPath expression to evaluate</param>
		/// <returns>Result of evaluation of the XPath expression</returns>
		public static object Evaluate(this XElement context, string expression)
		{
			if (context == null)
				return null;

			string condition;
			string trueClause;
			string falseClause;
			if (TryParseConditionalExpression(expression, out condition, out trueClause, out falseClause))
			{
				// The condition must evaluate to a bool or the cast throws. The chosen clause is
				// evaluated recursively, so conditionals nested inside clauses are resolved too.
				var result = (bool)context.Evaluate(condition);
				return context.Evaluate(result ? trueClause : falseClause);
			}
			return context.XPathEvaluate(expression);
		}

		private static bool TryParseConditionalExpression(string expression, out string condition, out string trueClause, out string falseClause)
		{
			condition = trueClause = falseClause = string.Empty;

			// Quoted literals are overwritten with underscores of the same length. Keyword
			// positions found below then still index the original expression, and keywords inside
			// strings are ignored.
			var expressionWithoutStrings = Regex.Replace(expression, @"((\'.*?\')|(\"".*?\""))*", (match) => string.Empty.PadLeft(match.Length, '_'));

			MatchCollection ifMatches = Regex.Matches(expressionWithoutStrings, @"if\s*\(");
			if (ifMatches.Count == 0)
				return false;

			var ifIndices = GetMatchIndices(ifMatches);
			MatchCollection thenMatches = Regex.Matches(expressionWithoutStrings, @"(?<=[ \)])then(?=[ \(])");
			var thenIndices = GetMatchIndices(thenMatches);
			MatchCollection elseMatches = Regex.Matches(expressionWithoutStrings, @"(?<=[ \)])else(?=[ \(])");
			var elseIndices = GetMatchIndices(elseMatches);

			// Unequal counts of if, then and else throw before any nesting is examined.
			if (elseMatches.Count != ifMatches.Count || ifMatches.Count != thenMatches.Count)
				throw new Exception("Parse error, if clause must have corresponding then and else clause...");

			List<int> keywordIndices = new List<int>();
			keywordIndices.AddRange(ifIndices);
			keywordIndices.AddRange(thenIndices);
			keywordIndices.AddRange(elseIndices);
			
			var indices = GetTopLevelConditionalIndices(keywordIndices, ifIndices, thenIndices, elseIndices);
			int ifIndex = indices.Item1;
			int thenIndex = indices.Item2;
			int elseIndex = indices.Item3;

			var match = Regex.Match(expression.Substring(ifIndex, thenIndex - ifIndex), @"^if\s*\((.*)\)\s*$");
			condition = match.Groups[1].Value;
			// The offset 4 is the length of both "then" and "else". In "if (a) then 'x' else 'y'"
			// (if at 0, then at 7, else at 16), the condition is "a", the true clause is " 'x' "
			// and the false clause is " 'y'".
			trueClause = expression.Substring(thenIndex + 4, elseIndex - thenIndex - 4);
			falseClause = expression.Substring(elseIndex + 4);

			return true;
		}

		private static HashSet<int> GetMatchIndices(MatchCollection matches)
		{
			var hashset = new HashSet<int>();

			foreach (Match match in matches)
			{
				hashset.Add(match.Index);
			}

			return hashset;
		}

		/// <summary>
		/// Works on the sorted keyword positions and repeatedly removes the last adjacent
		/// if-then-else triple until only the outermost three remain. For "if A then (if B then x
		/// else y) else z" the order if,then,if,then,else,else first loses its middle if,then,else,
		/// leaving the top-level triple.
		/// </summary>
		private static Tuple<int, int, int> GetTopLevelConditionalIndices(List<int> keywordIndices, HashSet<int> ifIndices, HashSet<int> thenIndices, HashSet<int> elseIndices)
		{
			keywordIndices.Sort();

			while (keywordIndices.Count > 3)
			{
				bool buildingMatchRemoved = false;
				// Because the loop stops at i > 2, the first keyword is never removed; if no inner
				// triple is found, the expression is rejected.
				for (int i = keywordIndices.Count - 1; i > 2; i--)
				{
					var index = keywordIndices[i];
					if (elseIndices.Contains(index)
							&& thenIndices.Contains(keywordIndices[i - 1])
							&& ifIndices.Contains(keywordIndices[i - 2]))
					{
						keywordIndices.RemoveRange(i - 2, 3);
						buildingMatchRemoved = true;
						break;
					}
				}

				if (!buildingMatchRemoved)
				{
					throw new Exception("Parse error in conditional statement starting at index:" + keywordIndices[0]);
				}
			}

			return new Tuple<int, int, int>(keywordIndices[0], keywordIndices[1], keywordIndices[2]);
		}
	}

	public class XmlDataElement
	{
		protected readonly XElement _xElement;
		protected Document _estimateDocument;

		/// <summary>
		/// May be null from the start or after CleanUp, in which case GetTranslation returns text
		/// unchanged.
		/// </summary>
		private Func<TranslateEnum, string, string> _translationHelper;
		
		public XmlDataElement(XElement element, Document estimateDocument, Func<TranslateEnum, string, string> translationHelper)
		{
			_xElement = element;
			_estimateDocument = estimateDocument;
			_translationHelper = translationHelper;
		}

		public XElement Element
		{
			get
			{
				return _xElement;
			}
		}

		public Func<TranslateEnum, string, string> TranslationHelper 
		{
			get
			{
				return _translationHelper;
			}
		}

		public int Id
		{
			// A missing or non-numeric id reads as 0.
			get { return _xElement.GetAttributeValue<int>("id"); }
			set
			{
				_xElement.SetAttributeValue("id", value);
			}
		}

		public Dictionary<string, string> Bindings { get; private set; }

		public Document EstimateDocument
		{
			get
			{
				return _estimateDocument;
			}
		}

		protected void InitializeBindings()
		{
			var bindingsString = _xElement.GetAttributeValue("bindings");
			Bindings = ParseBindings(bindingsString);
		}

		public static Dictionary<string, string> ParseBindings(string rawBindingsString)
		{
			if (string.IsNullOrEmpty(rawBindingsString))
				return new Dictionary<string, string>();

			// Splitting "$a = x/y; $b=2" gives {"$a": "x/y", "$b": "2"}; the regex is unanchored,
			// so the space before $b is skipped.
			var rawBindings = rawBindingsString.Split(';');
			var bindings = new Dictionary<string, string>();

			foreach (var rawBinding in rawBindings)
			{
				var bindingMatch = Regex.Match(rawBinding, @"(\$\w+)\s*=\s*(.*)");
				if (bindingMatch.Success)
				{
					var key = bindingMatch.Groups[1].Value;
					var value = bindingMatch.Groups[2].Value;
					bindings.Add(key, value);
				}
				else
				{
					// Segments without the $name=value form map to themselves. Dictionary.Add
					// throws on repeated keys, including repeated empty segments.
					bindings.Add(rawBinding, rawBinding);
				}
			}

			return bindings;
		}

		public bool Show
		{
			get
			{
				var showWhen = ShowWhen;
				// Visible when there is no showWhen or no parent. Otherwise the expression is
				// evaluated in the parent's context, and a non-bool result throws on the cast.
				return string.IsNullOrEmpty(showWhen) || _xElement.Parent == null || (bool)_xElement.Parent.Evaluate(showWhen, Bindings);
			}
		}

		protected string ShowWhen
		{
			get
			{
				return _xElement.GetAttributeValue("showWhen");
			}
		}

		public bool HasTranslation()
		{
			return _xElement.HasAttributes
				&& _xElement.GetAttributeValue<int>("translate") > 0;
		}

		public string GetTranslation(string text)
		{
			// A missing translate attribute casts 0 to the enum.
			TranslateEnum translateType = (TranslateEnum)_xElement.GetAttributeValue<int>("translate");
			if (_translationHelper != null)
				return _translationHelper(translateType, text);

			return text;
		}

		public virtual void CleanUp()
		{
			// After this, GetTranslation returns its input untranslated.
			this._translationHelper = null; //as soon as this element needs to be clean up we clean up the callback function
		}
	}
}
