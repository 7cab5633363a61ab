/*
 * Turns FormsLang text into an expression tree in two stages. Tokenize scans the whole string into
 * a list of tokens that always ends with an End token. The recursive-descent methods then walk
 * that list with the _position cursor: each method consumes the tokens it recognises and builds
 * nodes from them. Parse is the only entry point, and it makes a new parser for each call, so the
 * cursor is never shared between calls. Every lexical or syntax problem, including tokens left
 * over after a complete expression, is thrown as a FormsLangException with SYNTAX_ERROR status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// Reads FormsLang text into an expression tree. From lowest to highest precedence:
    /// c ? a : b, ||, &amp;&amp;, == !=, &lt; &gt; &lt;= &gt;=, + -, * / %, unary ! and -, then member
    /// access (a.b), indexing (a[b]) and calls (f(x, y)). Literals are numbers with a '.' decimal
    /// point, text in '...' or "...", true, false and null.
    /// </summary>
    internal class FormsLangParser
    {
        /// <summary>
        /// The trailing End token stops every parse method, so the cursor never moves past the last
        /// item.
        /// </summary>
        private readonly List<Token> _tokens;
        /// <summary>
        /// This is the index of the next unconsumed token, and it only moves forward.
        /// </summary>
        private int _position;

        private FormsLangParser(List<Token> tokens)
        {
            _tokens = tokens;
        }

        public static FormsLangExpression Parse(string code)
        {
            // Null code is parsed as empty text. Empty text yields only the End token, which
            // ParsePrimary rejects with "Unexpected 'end of expression'".
            var parser = new FormsLangParser(Tokenize(code ?? string.Empty));
            var expression = parser.ParseExpression();
            // For "1 2" the expression ends after 1 and the cursor stops on the number token 2, so
            // the error reads "Unexpected '2'".
            if (parser.Current.Kind != TokenKind.End)
            {
                throw Error("Unexpected '" + parser.Current.Text + "'");
            }
            return expression;
        }

        #region Lexer

        private enum TokenKind
        {
            Number,
            Text,
            Identifier,
            Operator,
            End
        }

        private class Token
        {
            public TokenKind Kind;
            public string Text;
            /// <summary>
            /// Value is set only for Number tokens, as a double, and for Text tokens, as the
            /// unescaped string.
            /// </summary>
            public object Value;
        }

        /// <summary>
        /// Two-character operators are tried before single ones so that "&lt;=" is not split into
        /// "&lt;" and "=". A lone "=" or "&amp;" matches neither list and is rejected.
        /// </summary>
        private static readonly string[] TwoCharOperators = { "==", "!=", "<=", ">=", "&&", "||" };
        private const string OneCharOperators = "+-*/%()[],.?:!<>";

        private static List<Token> Tokenize(string code)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < code.Length)
            {
                char ch = code[i];
                if (char.IsWhiteSpace(ch))
                {
                    i++;
                }
                else if (char.IsDigit(ch))
                {
                    int start = i;
                    while (i < code.Length && char.IsDigit(code[i]))
                    {
                        i++;
                    }
                    // A fraction is read only when the '.' is followed by a digit. So "1.5" is one
                    // number, while in "1.x" the '.' becomes an operator token and x becomes a
                    // member access on 1. Numbers have no sign of their own: "-3" is unary minus
                    // applied to 3.
                    if (i + 1 < code.Length && code[i] == '.' && char.IsDigit(code[i + 1]))
                    {
                        i++;
                        while (i < code.Length && char.IsDigit(code[i]))
                        {
                            i++;
                        }
                    }
                    var text = code.Substring(start, i - start);
                    // Because the invariant culture is used, '.' is the decimal point whatever the
                    // machine's culture.
                    tokens.Add(new Token { Kind = TokenKind.Number, Text = text, Value = double.Parse(text, CultureInfo.InvariantCulture) });
                }
                else if (ch == '\'' || ch == '"')
                {
                    i = ReadText(code, i, tokens);
                }
                else if (char.IsLetter(ch) || ch == '_')
                {
                    int start = i;
                    while (i < code.Length && (char.IsLetterOrDigit(code[i]) || code[i] == '_'))
                    {
                        i++;
                    }
                    // Keywords such as true are read as identifiers here, and ParsePrimary
                    // recognises them later.
                    tokens.Add(new Token { Kind = TokenKind.Identifier, Text = code.Substring(start, i - start) });
                }
                else if (i + 1 < code.Length && Array.IndexOf(TwoCharOperators, code.Substring(i, 2)) >= 0)
                {
                    tokens.Add(new Token { Kind = TokenKind.Operator, Text = code.Substring(i, 2) });
                    i += 2;
                }
                else if (OneCharOperators.IndexOf(ch) >= 0)
                {
                    tokens.Add(new Token { Kind = TokenKind.Operator, Text = ch.ToString() });
                    i++;
                }
                else
                {
                    throw Error("Unexpected character '" + ch + "'");
                }
            }
            // This text appears in error messages when the input ends too early.
            tokens.Add(new Token { Kind = TokenKind.End, Text = "end of expression" });
            return tokens;
        }

        /// <summary>
        /// Text runs to the matching quote; a backslash takes the next character as it is, except
        /// \n and \t.
        /// </summary>
        private static int ReadText(string code, int i, List<Token> tokens)
        {
            // The opening quote is consumed here. The other kind of quote may appear inside
            // unescaped, so "it's" is read as it stands.
            char quote = code[i++];
            var text = new StringBuilder();
            while (i < code.Length && code[i] != quote)
            {
                // A backslash that is the last character is kept as it is. The loop then runs out
                // of input, so 'a\ fails as unterminated text.
                if (code[i] == '\\' && i + 1 < code.Length)
                {
                    i++;
                    // For example, \' gives ', \\ gives \, and \x gives x.
                    text.Append(code[i] == 'n' ? '\n' : code[i] == 't' ? '\t' : code[i]);
                }
                else
                {
                    text.Append(code[i]);
                }
                i++;
            }
            if (i >= code.Length)
            {
                throw Error("Unterminated text");
            }
            tokens.Add(new Token { Kind = TokenKind.Text, Text = text.ToString(), Value = text.ToString() });
            // The index returned is just past the closing quote.
            return i + 1;
        }

        #endregion

        #region Parser

        private Token Current => _tokens[_position];

        private bool IsOperator(string text)
        {
            return Current.Kind == TokenKind.Operator && Current.Text == text;
        }

        /// <summary>
        /// Only operator tokens match, so a text literal "(" is never taken for a parenthesis.
        /// </summary>
        private bool Accept(string text)
        {
            if (IsOperator(text))
            {
                _position++;
                return true;
            }
            return false;
        }

        private void Expect(string text)
        {
            if (!Accept(text))
            {
                throw Error("Expected '" + text + "' but found '" + Current.Text + "'");
            }
        }

        /// <summary>
        /// The condition is parsed without a conditional of its own, but both branches can hold
        /// one. So a ? b : c ? d : e nests as a ? b : (c ? d : e).
        /// </summary>
        private FormsLangExpression ParseExpression()
        {
            var condition = ParseBinary(0);
            if (Accept("?"))
            {
                var whenTrue = ParseExpression();
                Expect(":");
                var whenFalse = ParseExpression();
                return new ConditionalExpression(condition, whenTrue, whenFalse);
            }
            return condition;
        }

        /// <summary>
        /// Binary operators by level, lowest first; all are left-associative.
        /// </summary>
        private static readonly string[][] BinaryLevels =
        {
            new[] { "||" },
            new[] { "&&" },
            new[] { "==", "!=" },
            new[] { "<", ">", "<=", ">=" },
            new[] { "+", "-" },
            new[] { "*", "/", "%" }
        };

        /// <summary>
        /// Each level parses its operands at the next level up, then loops over its own operators
        /// and builds a left-leaning tree. For example, "1 - 2 - 3" becomes (1 - 2) - 3. In "1 + 2
        /// * 3", the right operand of + is read at the * level, so the result is 1 + (2 * 3).
        /// </summary>
        private FormsLangExpression ParseBinary(int level)
        {
            // Past the last level, operands are unary expressions.
            if (level == BinaryLevels.Length)
            {
                return ParseUnary();
            }

            var left = ParseBinary(level + 1);
            while (Current.Kind == TokenKind.Operator && Array.IndexOf(BinaryLevels[level], Current.Text) >= 0)
            {
                var op = Current.Text;
                _position++;
                var right = ParseBinary(level + 1);
                left = new BinaryExpression(op, left, right);
            }
            return left;
        }

        private FormsLangExpression ParseUnary()
        {
            // Unary operators bind tighter than binary ones, so "-2 * 3" is (-2) * 3. Postfix
            // binds tighter still, so "-a.b" is -(a.b). "!!x" nests through recursion.
            if (Accept("!"))
            {
                return new UnaryExpression("!", ParseUnary());
            }
            if (Accept("-"))
            {
                return new UnaryExpression("-", ParseUnary());
            }
            return ParsePostfix(ParsePrimary());
        }

        private FormsLangExpression ParsePostfix(FormsLangExpression expression)
        {
            while (true)
            {
                if (Accept("."))
                {
                    // After a '.', only a name may follow. In "a.1" the tokens are a, '.' and the
                    // number 1, so this error is thrown.
                    if (Current.Kind != TokenKind.Identifier)
                    {
                        throw Error("Expected a name after '.'");
                    }
                    expression = new MemberExpression(expression, new LiteralExpression(Current.Text));
                    _position++;
                }
                else if (Accept("["))
                {
                    // The index can be a full expression, conditionals included, and it ends at
                    // the matching ']'.
                    var index = ParseExpression();
                    Expect("]");
                    expression = new MemberExpression(expression, index);
                }
                else
                {
                    return expression;
                }
            }
        }

        private FormsLangExpression ParsePrimary()
        {
            var token = Current;
            switch (token.Kind)
            {
                case TokenKind.Number:
                case TokenKind.Text:
                    _position++;
                    return new LiteralExpression(token.Value);
                case TokenKind.Identifier:
                    _position++;
                    // Keywords match without regard to case, so TRUE and Null are literals and a
                    // bare name spelled like a keyword never reaches NameExpression.
                    switch (token.Text.ToLowerInvariant())
                    {
                        case "true":
                            return new LiteralExpression(true);
                        case "false":
                            return new LiteralExpression(false);
                        case "null":
                            return new LiteralExpression(null);
                    }
                    // Only an identifier followed by '(' is a call, and the name keeps its case.
                    if (Accept("("))
                    {
                        var arguments = new List<FormsLangExpression>();
                        // An empty list "f()" is allowed. A trailing comma, as in "f(1,)", fails
                        // because ParsePrimary then meets ')'.
                        if (!Accept(")"))
                        {
                            do
                            {
                                arguments.Add(ParseExpression());
                            }
                            while (Accept(","));
                            Expect(")");
                        }
                        return new CallExpression(token.Text, arguments);
                    }
                    return new NameExpression(token.Text);
                default:
                    // Parentheses only group and add no node of their own. The inner part may hold
                    // a conditional.
                    if (Accept("("))
                    {
                        var inner = ParseExpression();
                        Expect(")");
                        return inner;
                    }
                    throw Error("Unexpected '" + token.Text + "'");
            }
        }

        #endregion

        private static FormsLangException Error(string message)
        {
            // The exception is returned rather than thrown, so each call site reads as a single
            // throw statement.
            return new FormsLangException(FormsLangResultStatus.SYNTAX_ERROR, message);
        }
    }
}
