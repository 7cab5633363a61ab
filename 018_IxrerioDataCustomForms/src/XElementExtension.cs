/*
 * Attribute readers that turn missing or bad values into defaults instead of exceptions, plus an
 * expression evaluator. The evaluator swaps binding aliases into the text and splits off a
 * top-level "if (...) then ... else ..." form. It evaluates the chosen branch recursively, and
 * anything without an if goes straight to XPath against the context element.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixrerio.Data.CustomForms
{
    public static class XElementExtension
    {
        public static string GetAttributeValue(this XElement xElement, string name)
        {
            var attribute = xElement.Attribute(name);
            // Never returns null, so callers can call string methods on the result directly.
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// Missing attributes and failed conversions both give new T(): "abc" read as int gives 0,
        /// "true" read as bool gives true. The null provider means the current culture is used.
        /// </summary>
        public static T GetAttributeValue<T>(this XElement xElement, string name) where T : new()
        {
            T val = new T();
            var attribute = xElement.Attribute(name);

            if (attribute == null)
            {
                return val;
            }

            try
            {
                val = (T)Convert.ChangeType(attribute.Value, typeof(T), null);
            }
            catch (Exception)
            {
                val = new T();
            }

            return val;
        }

        public static T? GetNullableAttributeValue<T>(this XElement xElement, string name) where T : struct
        {
            T? val = null;
            var attribute = xElement.Attribute(name);
            
            if (attribute == null)
            {
                return val;
            }

            try
            {
                // Empty or whitespace-only values give null rather than a conversion error; any
                // conversion failure also gives null.
                if (!string.IsNullOrEmpty(attribute.Value) && attribute.Value.Trim().Length > 0)
                {
                    val = (T)Convert.ChangeType(attribute.Value, typeof(T), null);
                }
            }
            catch (Exception)
            {
                val = null;
            }

            return val;
        }

        public static object Evaluate(this XElement context, string expression, Dictionary<string, string> parameters)
        {
            foreach (var key in parameters.Keys)
            {
                // Each key is replaced only as a whole token: with {"$x": "2"}, "$x + $xy" becomes
                // "2 + $xy".
                expression = Regex.Replace(expression, @"(?<!\w)" + Regex.Escape(key) + @"(?!\w)", parameters[key]);
            }

            return Evaluate(context, expression);
        }

        public static object Evaluate(this XElement context, string expression)
        {
            // A detached element, with no context, evaluates to null.
            if (context == null)
            {
                return null;
            }

            string condition;
            string trueClause;
            string falseClause;
            if (TryParseConditionalExpression(expression, out condition, out trueClause, out falseClause))
            {
                // The condition must evaluate to a boolean, or the cast throws; the chosen clause
                // goes back through Evaluate, so nested conditionals work.
                var condResult = (bool)Evaluate(context, condition);
                return Evaluate(context, condResult ? trueClause : falseClause);
            }

            // XPath result: a bool, double, string or node sequence, depending on the expression.
            return context.XPathEvaluate(expression);
        }

        /// <summary>
        /// looks for the pattern 'if(condition) then value1 else value2' with arbitrary spacing, and empty 'condition's are allowed. value1 and value2 can be complex expressions encapsulted by brackets
        /// is permitted in the expression. Nested 'if ... then ... else' statements are allowed in value1 and value2.
        /// </summary>
        private static bool TryParseConditionalExpression(string expression, out string condition, out string trueClause, out string falseClause)
        {
            condition = trueClause = falseClause = string.Empty;
            
            // remove any string literals, replacing with underscores character keeps the string length the same
            string expr = Regex.Replace(expression, "((\\'.*?\\')|(\\\".*?\\\"))*", match => string.Empty.PadLeft(match.Length, '_'));

            // Runs on the literal-blanked copy, so keywords inside quoted strings are not counted.
            // No "if(" means a plain XPath expression.
            var ifStatements = Regex.Matches(expr, @"if\s*\(");
            if (ifStatements.Count == 0)
            {
                return false; 
            }

            HashSet<int> ifIndices = GetMatchIndices(ifStatements);

            // then and else must sit between a space or parenthesis on each side, so words that
            // merely contain them do not match.
            var thenStatements = Regex.Matches(expr, @"(?<=[ \)])then(?=[ \(])");
            HashSet<int> thenIndices = GetMatchIndices(thenStatements);

            var elseStatements = Regex.Matches(expr, @"(?<=[ \)])else(?=[ \(])");
            HashSet<int> elseIndices = GetMatchIndices(elseStatements);

            // Any mismatch in keyword counts throws instead of returning false.
            if (ifStatements.Count != thenStatements.Count || thenStatements.Count != elseStatements.Count)
            {
                throw new Exception("Parse error, if clause must have corresponding then and else clause...");
            }

            var allConditionalMatchIndices = new List<int>();
            allConditionalMatchIndices.AddRange(ifIndices);
            allConditionalMatchIndices.AddRange(thenIndices);
            allConditionalMatchIndices.AddRange(elseIndices);

            // drill down to only the top level conditional if we have multiple nested conditional statements
            var topLevelConditionalIndices = GetTopLevelConditionalIndices(allConditionalMatchIndices,
                ifIndices,
                thenIndices,
                elseIndices);
            // Positions found in the blanked copy apply unchanged to the original, since blanking
            // keeps the length.
            int ifIndex = topLevelConditionalIndices.Item1;
            int thenIndex = topLevelConditionalIndices.Item2;
            int elseIndex = topLevelConditionalIndices.Item3;

            //extract the clauses
            var condPatternMatch = Regex.Match(expression.Substring(ifIndex, thenIndex - ifIndex), @"^if\s*\((.*)\)\s*$");
            condition = condPatternMatch.Groups[1].Value;
            // 4 is the length of both "then" and "else".
            trueClause = expression.Substring(thenIndex + 4, (elseIndex - thenIndex - 4));
            falseClause = expression.Substring(elseIndex + 4);
            return true;
        }

        private static HashSet<int> GetMatchIndices(MatchCollection matches)
        {
            var indices = new HashSet<int>();
            foreach (Match match in matches)
            {
                indices.Add(match.Index);
            }

            return indices;
        }

        /// <summary>
        /// Keyword positions are sorted, then the right-most adjacent if, then, else triple (the
        /// innermost conditional) is removed repeatedly until three remain. For "if(a) then if(b)
        /// then 1 else 2 else 3" the order if, then, if, then, else, else loses the inner triple,
        /// leaving the outer one.
        /// </summary>
        private static Tuple<int,int,int> GetTopLevelConditionalIndices(List<int> keywordIndices, HashSet<int> ifIndices, HashSet<int> thenIndices, HashSet<int> elseIndices)
        {
            keywordIndices.Sort();
            
            // iterate from inner most ('else') clause to the outer most chunking up total related and removing unrelated indices
            while (keywordIndices.Count > 3)
            {
                bool matchFound = false;
                for (int i = keywordIndices.Count - 1; i > 2; i--)
                {
                    int currIndex = keywordIndices[i];
                    if (elseIndices.Contains(currIndex) && thenIndices.Contains(keywordIndices[i - 1]) && ifIndices.Contains(keywordIndices[i - 2]))
                    {
                        keywordIndices.RemoveRange(i - 2, 3);
                        matchFound = true;
                        break;
                    }
                }

                if(!matchFound)
                {
                    // No adjacent if, then, else triple among more than three keywords means the
                    // nesting cannot be resolved.
                    throw new Exception("Parse error in conditional statement starting at index:" + keywordIndices[0]);
                }
            }

            return new Tuple<int, int, int>(keywordIndices[0], keywordIndices[1], keywordIndices[2]);
        }
    }
}
