using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;

namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// The expression language of the form templates (HideShowXLang, CalculationXLang,
    /// SelectionXLang), evaluated against the form's tokens.
    ///
    /// A field or group is named by its id, alone or after "Fields." or "Tokens."; the name alone
    /// stands for the token's Value, and ".Name" reads any other token property (IsShown,
    /// HasValue, Count, SelectedOptions, ...), case ignored. An unknown id or property is a
    /// TOKEN_ERROR.
    ///
    /// A missing value (null) makes arithmetic and ordering give null, equals only null, and
    /// counts as false in !, &amp;&amp;, || and ?:. Text that reads as a number is used as one in
    /// arithmetic, ordering and equality with a number; + joins text when either side is text.
    /// Arithmetic on a value that is not a number, and results that are not finite (division by
    /// zero), are a NUMBER_ERROR. Numbers are equal within a relative 1e-9.
    ///
    /// Functions, names case ignored: Sum(...) and Product(...) over numbers and lists, skipping
    /// nulls (null when nothing is left); Quotient(a, b), the quotient truncated toward zero;
    /// IsNull(x); Contains(listOrText, x), list items compared by equality and text searched
    /// with case ignored.
    /// </summary>
    public static class FormsLang
    {
        private static readonly object StartupLock = new object();

        private static Dictionary<string, Func<List<object>, object>> _functions;

        /// <summary>
        /// Parsed expressions by their text, as the same scripts run again on every change.
        /// </summary>
        private static readonly ConcurrentDictionary<string, FormsLangExpression> ParsedCode =
            new ConcurrentDictionary<string, FormsLangExpression>();

        /// <summary>
        /// Sets up the function table; calling it again does nothing.
        /// </summary>
        public static void Startup()
        {
            if (_functions != null)
            {
                return;
            }
            lock (StartupLock)
            {
                if (_functions == null)
                {
                    _functions = new Dictionary<string, Func<List<object>, object>>(StringComparer.OrdinalIgnoreCase)
                    {
                        { "Sum", args => Accumulate(args, 0, (x, y) => x + y) },
                        { "Product", args => Accumulate(args, 1, (x, y) => x * y) },
                        { "Quotient", Quotient },
                        { "IsNull", args => Arguments(args, 1, "IsNull")[0] == null },
                        { "Contains", Contains }
                    };
                }
            }
        }

        /// <summary>
        /// Evaluates one expression. Errors do not throw: the result then has a null Value and
        /// the error's status.
        /// </summary>
        public static FormsLangResult Evaluate(string code, FormsLangTokens tokens)
        {
            Startup();
            try
            {
                var expression = ParsedCode.GetOrAdd(code ?? string.Empty, FormsLangParser.Parse);
                var value = ValueOf(expression.Evaluate(new FormsLangContext(tokens)));
                return new FormsLangResult(value, FormsLangResultStatus.SUCCESS);
            }
            catch (FormsLangException e)
            {
                return new FormsLangResult(null, e.Status);
            }
        }

        #region Values

        /// <summary>
        /// A token stands for its Value property (a group token, having none, for null); a token
        /// map stands for nothing.
        /// </summary>
        internal static object ValueOf(object value)
        {
            if (value is FormElementToken token)
            {
                var property = FindProperty(token, "Value");
                return property == null ? null : FromClr(property.GetValue(token));
            }
            if (value is TokenScope)
            {
                return null;
            }
            return value;
        }

        internal static object GetMember(object target, object member)
        {
            if (target == null)
            {
                return null;
            }

            if (target is TokenScope scope)
            {
                return scope.Lookup(member as string ?? Text(member));
            }

            if (target is IList<object> list && member is double index)
            {
                return index >= 0 && index < list.Count && index == Math.Floor(index) ? list[(int)index] : null;
            }

            var name = member as string;
            var property = name == null ? null : FindProperty(target, name);
            if (property == null)
            {
                throw new FormsLangException(FormsLangResultStatus.TOKEN_ERROR, "Unknown member " + Text(member));
            }
            return FromClr(property.GetValue(target));
        }

        private static PropertyInfo FindProperty(object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>
        /// Numbers become double and sequences become lists; tokens and options stay objects.
        /// </summary>
        private static object FromClr(object value)
        {
            switch (value)
            {
                case null:
                case string _:
                case bool _:
                    return value;
                case double _:
                case float _:
                case decimal _:
                case int _:
                case long _:
                case short _:
                case byte _:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case IEnumerable sequence:
                    return sequence.Cast<object>().Select(FromClr).ToList();
                default:
                    return value;
            }
        }

        internal static bool IsTrue(object value)
        {
            switch (ValueOf(value))
            {
                case null:
                    return false;
                case bool b:
                    return b;
                case double d:
                    return d != 0;
                case string s:
                    return s.Length > 0;
                case ICollection collection:
                    return collection.Count > 0;
                default:
                    return true;
            }
        }

        internal static double ToNumber(object value)
        {
            if (value is double d)
            {
                return d;
            }
            if (value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            throw new FormsLangException(FormsLangResultStatus.NUMBER_ERROR, Text(value) + " is not a number");
        }

        internal static double CheckNumber(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                throw new FormsLangException(FormsLangResultStatus.NUMBER_ERROR, "The result is not a finite number");
            }
            return value;
        }

        private static string Text(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case double d:
                    return d.ToString(CultureInfo.InvariantCulture);
                case bool b:
                    return b ? "true" : "false";
                case IList<object> list:
                    return string.Join(", ", list.Select(Text));
                default:
                    return value.ToString();
            }
        }

        #endregion

        #region Operators

        internal static object Binary(string op, object left, object right)
        {
            left = ValueOf(left);
            right = ValueOf(right);

            switch (op)
            {
                case "==":
                    return AreEqual(left, right);
                case "!=":
                    return !AreEqual(left, right);
            }

            if (left == null || right == null)
            {
                return null;
            }

            switch (op)
            {
                case "<":
                    return Compare(left, right) < 0;
                case ">":
                    return Compare(left, right) > 0;
                case "<=":
                    return Compare(left, right) <= 0;
                case ">=":
                    return Compare(left, right) >= 0;
                case "+":
                    if (left is string || right is string)
                    {
                        return Text(left) + Text(right);
                    }
                    return CheckNumber(ToNumber(left) + ToNumber(right));
                case "-":
                    return CheckNumber(ToNumber(left) - ToNumber(right));
                case "*":
                    return CheckNumber(ToNumber(left) * ToNumber(right));
                case "/":
                    return CheckNumber(ToNumber(left) / ToNumber(right));
                case "%":
                    return CheckNumber(ToNumber(left) % ToNumber(right));
                default:
                    throw new FormsLangException(FormsLangResultStatus.SYNTAX_ERROR, "Unknown operator " + op);
            }
        }

        private static int Compare(object left, object right)
        {
            if (left is string leftText && right is string rightText)
            {
                return Math.Sign(string.CompareOrdinal(leftText, rightText));
            }
            double x = ToNumber(left);
            double y = ToNumber(right);
            return NearlyEqual(x, y) ? 0 : x.CompareTo(y);
        }

        private static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }
            if (left is double || right is double)
            {
                double x, y;
                return TryNumber(left, out x) && TryNumber(right, out y) && NearlyEqual(x, y);
            }
            if (left is IList<object> leftList && right is IList<object> rightList)
            {
                return leftList.Count == rightList.Count && leftList.Zip(rightList, AreEqual).All(equal => equal);
            }
            return Equals(left, right);
        }

        private static bool TryNumber(object value, out double number)
        {
            if (value is double d)
            {
                number = d;
                return true;
            }
            number = 0;
            return value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static bool NearlyEqual(double x, double y)
        {
            return x == y || Math.Abs(x - y) <= 1e-9 * Math.Max(1, Math.Max(Math.Abs(x), Math.Abs(y)));
        }

        #endregion

        #region Functions

        internal static object Call(string name, List<object> arguments)
        {
            Func<List<object>, object> function;
            if (!_functions.TryGetValue(name, out function))
            {
                throw new FormsLangException(FormsLangResultStatus.SYNTAX_ERROR, "Unknown function " + name);
            }
            return function(arguments);
        }

        private static List<object> Arguments(List<object> arguments, int count, string function)
        {
            if (arguments.Count != count)
            {
                throw new FormsLangException(FormsLangResultStatus.SYNTAX_ERROR, function + " takes " + count + " arguments");
            }
            return arguments;
        }

        private static object Accumulate(List<object> arguments, double seed, Func<double, double, double> combine)
        {
            var numbers = Flatten(arguments).Where(value => value != null).Select(ToNumber).ToList();
            if (numbers.Count == 0)
            {
                return null;
            }
            return CheckNumber(numbers.Aggregate(seed, combine));
        }

        private static IEnumerable<object> Flatten(IEnumerable<object> values)
        {
            foreach (var value in values.Select(ValueOf))
            {
                if (value is IList<object> list)
                {
                    foreach (var item in Flatten(list))
                    {
                        yield return item;
                    }
                }
                else
                {
                    yield return value;
                }
            }
        }

        private static object Quotient(List<object> arguments)
        {
            Arguments(arguments, 2, "Quotient");
            if (arguments[0] == null || arguments[1] == null)
            {
                return null;
            }
            return CheckNumber(Math.Truncate(CheckNumber(ToNumber(arguments[0]) / ToNumber(arguments[1]))));
        }

        private static object Contains(List<object> arguments)
        {
            Arguments(arguments, 2, "Contains");
            var needle = arguments[1];
            switch (arguments[0])
            {
                case IList<object> list:
                    return list.Any(item => AreEqual(ValueOf(item), needle));
                case string text:
                    var part = Text(needle);
                    return part.Length > 0 && text.IndexOf(part, StringComparison.InvariantCultureIgnoreCase) >= 0;
                default:
                    return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// What a name resolves to, from the tokens of the evaluation.
    /// </summary>
    internal class FormsLangContext
    {
        private readonly FormsLangTokens _tokens;

        public FormsLangContext(FormsLangTokens tokens)
        {
            _tokens = tokens ?? new FormsLangTokens();
        }

        /// <summary>
        /// An id of any token map first, then the name of a token map; "Tokens" spans all maps.
        /// </summary>
        public object Resolve(string name)
        {
            var all = new TokenScope(_tokens.Values);
            FormElementToken token;
            if (all.TryLookup(name, out token))
            {
                return token;
            }

            Dictionary<string, FormElementToken> map;
            if (_tokens.TryGetValue(name, out map))
            {
                return new TokenScope(new[] { map });
            }
            if (name == "Tokens")
            {
                return all;
            }
            throw new FormsLangException(FormsLangResultStatus.TOKEN_ERROR, "Unknown token " + name);
        }
    }

    /// <summary>
    /// One or more token maps, read by id.
    /// </summary>
    internal class TokenScope
    {
        private readonly IEnumerable<Dictionary<string, FormElementToken>> _maps;

        public TokenScope(IEnumerable<Dictionary<string, FormElementToken>> maps)
        {
            _maps = maps;
        }

        public bool TryLookup(string id, out FormElementToken token)
        {
            token = null;
            foreach (var map in _maps)
            {
                if (map != null && id != null && map.TryGetValue(id, out token))
                {
                    return true;
                }
            }
            return false;
        }

        public FormElementToken Lookup(string id)
        {
            FormElementToken token;
            if (!TryLookup(id, out token))
            {
                throw new FormsLangException(FormsLangResultStatus.TOKEN_ERROR, "Unknown token " + id);
            }
            return token;
        }
    }

    internal class FormsLangException : Exception
    {
        public FormsLangException(FormsLangResultStatus status, string message) : base(message)
        {
            Status = status;
        }

        public FormsLangResultStatus Status { get; private set; }
    }
}
