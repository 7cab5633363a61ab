/*
 * Splits one filter condition such as "Name <> 'abc'" into a bracketed property name, an unquoted
 * constant and an operator value, all in the constructor. The parse scans a fixed list of operator
 * tokens in order and cuts the text around the first one found past position 1. It then maps that
 * token's index to an operator, negated if asked. The results are read afterwards through the
 * properties.
 */
using System;
using DevExpress.XtraGrid.Data.FilterEditor;
using DevExpress.XtraGrid.ExpressionEditor;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraGrid.Filter.Parser {
    public class ExpressionParser {
        ExpressionOperators expressionOperator;
        public string Property {
            get { return property; }
            set { property = value; }
            
        }
        public string Constant {
            get { return constant; }
            
        }
        public ExpressionOperators ExpressionOperator {
            get { return expressionOperator; }
        }

        /// <summary>
        /// Order matters: "&lt;&gt;", "&gt;=" and "&lt;=" come before "&lt;", "&gt;" and "=", so
        /// the longer tokens are matched first. Entries are index-parallel with exOperators.
        /// </summary>
        string[] operators = new string[] {
                                              "<>",
                                              ">=",
                                              "<=",
                                              "IS NULL",
                                              "=",
                                              "<",
                                              ">",
                                              "IS NOT NULL",
                                              "LIKE"
                                          };
        /// <summary>
        /// The first nine entries pair with operators by index; NotLike at index 9 is reached only
        /// by negating LIKE.
        /// </summary>
        ExpressionOperators[] exOperators = new ExpressionOperators[] {
                                                                          ExpressionOperators.NotEquals,
                                                                          ExpressionOperators.GreaterOrEqual,
                                                                          ExpressionOperators.LessOrEqual,
                                                                          ExpressionOperators.Blanks,
                                                                          ExpressionOperators.Equals,
                                                                          ExpressionOperators.Less,
                                                                          ExpressionOperators.Greater,
                                                                          ExpressionOperators.NonBlanks,
                                                                          ExpressionOperators.Like,
                                                                          ExpressionOperators.NotLike
                                                                      };

        string property = "";
        string constant = "";
        public ExpressionParser(string s, bool notToken) {
            CreateExpression(s, notToken);
        }
        /// <summary>
        /// With notToken, tokens 0–3 swap with 4–7 and LIKE (8) maps to NotLike (9); e.g. "&gt;="
        /// (1) becomes index 5, Less, and "=" (4) becomes index 0, NotEquals.
        /// </summary>
        ExpressionOperators CreateExpressionOperator(int i, bool notToken) {
            int newIndex;
            if (notToken) {
                if (i > 7) newIndex = operators.Length;
                else {
                    if (i < 4) newIndex = i + 4;
                    else newIndex = i - 4;

                }
            } else
                newIndex = i;
            return exOperators[newIndex];

        }
        void CreateExpression(string expression, bool notToken) {
            // For "Name <> 'abc'", "<>" is found at 5, giving "[Name]", "abc" and NotEquals.
            // Matching runs on upper-cased text so "is null" is found, while the property and
            // constant keep their original case.
            for (int i = 0; i < operators.Length; i++) {
                string opStr = operators[i];
                int index = expression.ToUpper().IndexOf(opStr);
                // A match at position 0 or 1 is skipped and the next token is tried; if nothing
                // matches, property and constant stay empty and the operator keeps its default
                // value.
                if (index > 1) {
                    property = CreateProperty(expression.Substring(0, index).Trim());
                    constant = CreateConstant(expression.Substring(index + opStr.Length, expression.Length - index - opStr.Length).Trim());
                    expressionOperator = CreateExpressionOperator(i, notToken);
                    return;
                }

            }
        }
        /// <summary>
        /// Wraps in brackets unless both ends already have them; "Name" becomes "[Name]", but
        /// "[Name" becomes "[[Name]".
        /// </summary>
        string CreateProperty(string s) {
            if (s[0] != '[' || s[s.Length - 1] != ']')
                s = "[" + s + "]";
            return s;
        }
        /// <summary>
        /// Strips one enclosing pair of single quotes or '#' marks, checked in that order; "'abc'"
        /// becomes "abc", and a lone "'" is kept.
        /// </summary>
        string CreateConstant(string s) {
            char[] ch = new char[] { '\'', '#' };
            for (int i = 0; i < ch.Length; i++) {
                if (s.Length > 1 && s[0] == ch[i] && s[s.Length - 1] == ch[i]) {
                    s = s.Substring(1, s.Length - 2);
                    break;
                }

            }
            return s;
        }
    }
}
