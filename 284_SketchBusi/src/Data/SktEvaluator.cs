/*
 * Tokenizes and evaluates infix expressions over doubles, strings and booleans in one
 * left-to-right pass. GetToken reads a number (including feet-inch forms), a quoted string, an
 * operator or function from the static table, or a name. CalculateProcessToken pushes each token
 * onto a Stack of result and operator slots, first reducing stacked operators that bind at least
 * as tightly, and CalculatePostProcess reduces the rest. Names are resolved through the
 * SktEvalHandler after $...$ macro replacement, and its flags can forbid strings, feet-inch
 * numbers or implied multiplication. Under TestSyntaxOnly every operator passes
 * SktEvalTypeHolder.Instance through instead of computing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sketch.Data;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using RS = Sketch.Data.Res.RS;

namespace Sketch.Busi.Data {
  /// <summary>
  /// An instance only carries the handler for flag checks while tokenizing; the operator table and
  /// the stack-reduction code are static.
  /// </summary>
  class SktEvaluator
  {
    /// <summary>
    /// One lexical unit; Parse returns lists of these, and the token-based Calculate replays them
    /// without rescanning any text.
    /// </summary>
    public class Token
    {
      /// <summary>
      /// Setting Left or Right also sets Operator, so hand-built parenthesis tokens get the index
      /// that CalculateProcessToken and ProcessRight use to look up precedence 12.
      /// </summary>
      public TokenType Type {
        get { return _type; }
        set {
          _type = value;
          if (_type == Busi.Data.SktEvaluator.TokenType.Left) { // '('
            Operator = OperatorType.LEFT_PAREN;
          } else if (_type == Busi.Data.SktEvaluator.TokenType.Right) { // ')'
            Operator = OperatorType.RIGHT_PAREN;
          }
        }
      }

      private TokenType _type;
      /// <summary>
      /// Defaults to RND_W_MIN (0), so _operator[(int)Operator] stays a valid lookup even for
      /// number, string and name tokens, whose precedence is read but not used.
      /// </summary>
      public OperatorType Operator { get; set; }
      public object Result { get; set; }
      public string Reference { get; set; }
      /// <summary>
      /// Index of the token's first character in the scanned expression.
      /// </summary>
      public int StartPosition { get; set; }

      public Token() { }

      /// <summary>
      /// Copies the raw _type field, so the Type setter's side effect is not run again and Operator
      /// keeps the peer's value.
      /// </summary>
      public Token(Token peer) {
        _type = peer._type;
        Operator = peer.Operator;
        Reference = peer.Reference;
        StartPosition = peer.StartPosition;
        Result = peer.Result;
      }

      /// <summary>
      /// Chains to the copy constructor first, so result overrides whatever the peer carried.
      /// </summary>
      public Token(Token peer, object result) : this(peer) {
        Result = result;
      }
    }

    /// <summary>
    /// Token kinds; IsIllegalOperator and CalculateProcessToken compare the previous and current
    /// kinds to reject misplaced operators and to insert implied multiplication.
    /// </summary>
    public enum TokenType
    {
      None,
      Unary,
      Binary,
      Func,
      Left,
      Right,
      Result,
      Variable
    }

    /// <summary>
    /// Read only for its Flags while scanning numbers, strings and operators.
    /// </summary>
    readonly SktEvalHandler _handler;
    /// <summary>
    /// Built by InitOperators during static initialization, which also fills
    /// _operatorFirstCharOffset, _operatorsByFirstChar and ImpliedMultiply as side effects. Those
    /// fields have no initializers; giving them one would overwrite the computed values, because
    /// static initializers run in textual order after this one.
    /// </summary>
    static readonly SktEvaluator.Operator[] _operator = InitOperators();
    /// <summary>
    /// Code of the lowest first character among all symbols; subtracted from an upper-cased input
    /// character to index _operatorsByFirstChar.
    /// </summary>
    static int _operatorFirstCharOffset;
    /// <summary>
    /// Operators grouped by the first character of their symbol, each group kept in table order so
    /// that an earlier, longer symbol is tried before its prefixes.
    /// </summary>
    static Operator[][] _operatorsByFirstChar;
    /// <summary>
    /// Must equal both the number of entries InitOperators writes and the number of OperatorType
    /// values; every slot is read, and an unfilled one has a null Symbol.
    /// </summary>
    const int NumOperators = 64;
    /// <summary>
    /// Fixed en-US parsing, so '.' is always the decimal point regardless of the thread culture.
    /// </summary>
    static readonly IFormatProvider _skipNumberCulture = new CultureInfo("en-US");

    /// <summary>
    /// Private: callers go through the static Calculate and Parse entry points.
    /// </summary>
    SktEvaluator(SktEvalHandler handler) {
      _handler = handler;
    }

    /// <summary>
    /// Throws WrongNumParams carrying the actual and the expected argument count when a function
    /// gets a different number of arguments.
    /// </summary>
    static void CheckNumParameters(string func, object[] p, int expecting) {
      int length = p.Length;
      if (length != expecting) {
        string s = string.Format(RS.EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(func, length, expecting), Array.Empty<object>());
        throw new SktEvaluatorErrorException(SktEvaluatorError.WrongNumParams, s);
      }
    }
    /// <summary>
    /// Inclusive range form, e.g. Rnd accepts one or two arguments.
    /// </summary>
    static void CheckNumParameters(string func, object[] p, int expectingLow, int expectingHigh) {
      int length = p.Length;
      if (length < expectingLow || length > expectingHigh) {
        string s = string.Format(RS.EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(func, length, expectingLow, expectingHigh), Array.Empty<object>());
        throw new SktEvaluatorErrorException(SktEvaluatorError.WrongNumParams, s);
      }
    }
    /// <summary>
    /// Rejects any argument that is not a boxed double and reports its 1-based position; callers
    /// test for SktEvalTypeHolder first, because it would fail here.
    /// </summary>
    static void CheckParamsForNumeric(string func, object[] p) {
      int length = p.Length;
      for (int i = 0; i < length; i++) {
        if (p[i] is double) continue;
        string s = string.Format(RS.EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(func, (i + 1).ToString()), Array.Empty<object>());
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
    }
    /// <summary>
    /// Checks only the position given, so And and Or can test the right operand after the left one
    /// has been decided.
    /// </summary>
    static void CheckParamsForBool(string func, object[] p, int pos) {
      if (!(p[pos] is bool)) {
        string s = string.Format(RS.EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(func, (pos + 1).ToString()), Array.Empty<object>());
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
    }
    /// <summary>
    /// Same as the numeric check but for strings, used by Len and Has.
    /// </summary>
    static void CheckParamsForString(string func, object[] p) {
      int length = p.Length;
      for (int i = 0; i < length; i++) {
        if (p[i] is string) continue;
        string s = string.Format(RS.EVAL_EXPECTING_A_STRING_FOR_PARAMETER(func, (i + 1).ToString()), Array.Empty<object>());
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
    }

    // A separator <p0,p1> creates a "list", where p0 can already be a list.
    static object Separator(object[] p) {
      // Lists grow as commas reduce; ',' is right-associative, so a,b,c first reduces b,c into
      // [b,c], then a is inserted in front to give [a,b,c], which ProcessFunc spreads into the
      // argument array.
      var p0 = p[0] as List<object>;
      if (p0 != null) {
        p0.Add(p[1]);  // p0 is a list itself now.
        return p0;
      }
      var p1 = p[1] as List<object>;
      if (p1 != null) {
        p1.Insert(0, p[0]);  // p1 is a list itself now.
        return p1;
      }
      return new List<object> { p[0], p[1] };  // create new list
    }

    /// <summary>
    /// Each function checks the argument count first, then passes SktEvalTypeHolder.Instance
    /// through unchanged in syntax-only runs, and only then requires numbers.
    /// </summary>
    static object Abs(object[] p) {
      CheckNumParameters("Abs", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Abs", p);
      return Math.Abs((double)p[0]);
    }

    static object Sqr(object[] p) {
      CheckNumParameters("Sqr", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Sqr", p);
      double d = (double)p[0];
      // Any value below 0 raises NegativeSquareRoot with the value as its message text.
      if (d < 0) throw new SktEvaluatorErrorException(SktEvaluatorError.NegativeSquareRoot, d.ToString());
      return Math.Sqrt(d);
    }

    /// <summary>
    /// One argument rounds to a whole number; a second gives the number of digits, cut to an int,
    /// so Rnd(3.14159, 2.9) rounds to 2 digits.
    /// </summary>
    static object Rnd(object[] p) {
      int length = p.Length;
      CheckNumParameters("Rnd", p, 1, 2);
      if (length == 1) {
        if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
        CheckParamsForNumeric("Rnd", p);
        return SktMath.Round((double)p[0], 0);
      }
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Rnd", p);
      return SktMath.Round((double)p[0], (int)(double)p[1]);
    }

    /// <summary>
    /// Like Rnd but with a lower bound unless the input is zero: with one argument the rounded
    /// value is kept at least 1, so 0.3 gives 1 while 0 gives 0; with two, the second argument is
    /// the bound, so RndWMin(0.2, 2) gives 2.
    /// </summary>
    static object RndWMin(object[] p) {
      int length = p.Length;
      CheckNumParameters("RndWMin", p, 1, 2);
      if (length == 1) {
        if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
        CheckParamsForNumeric("RndWMin", p);
        double p0 = (double)p[0];
        // Zero is tested with SktMath.DoubleEQ, so values it treats as 0 return 0 and bypass the
        // bound.
        if (SktMath.DoubleEQ(p0, 0)) return 0.0;
        return Math.Max(SktMath.Round(p0, 0), 1.0);
      }
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("RndWMin", p);
      double d1 = (double)p[0];
      if (SktMath.DoubleEQ(d1, 0)) return 0.0;
      double d2 = SktMath.Round(d1, 0);
      double d3 = (double)p[1];
      // The bound is used as given, without rounding.
      return Math.Max(d2, d3);
    }

    /// <summary>
    /// Rounds to 6 decimals before taking the ceiling so floating noise does not push a whole value
    /// up: 2.0000000001 gives 2, not 3.
    /// </summary>
    static object Rup(object[] p) {
      CheckNumParameters("Rup", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Rup", p);
      return Math.Ceiling(SktMath.Round((double)p[0], 6));
    }

    /// <summary>
    /// Same 6-decimal rounding before the floor, so 2.9999999999 gives 3 rather than 2.
    /// </summary>
    static object Int(object[] p) {
      CheckNumParameters("Int", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Int", p);
      return Math.Floor(SktMath.Round((double)p[0], 6));
    }

    static object Sin(object[] p) {
      CheckNumParameters("Sin", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Sin", p);
      return Math.Sin((double)p[0]);
    }

    static object Cos(object[] p) {
      CheckNumParameters("Cos", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Cos", p);
      return Math.Cos((double)p[0]);
    }

    static object Tan(object[] p) {
      CheckNumParameters("Tan", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Tan", p);
      return Math.Tan((double)p[0]);
    }

    /// <summary>
    /// Accepts any argument count; the first SktEvalTypeHolder found makes the result a placeholder
    /// before any type is checked.
    /// </summary>
    static object Max(object[] p) {
      foreach (object t in p) {
        if (t is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      }
      CheckParamsForNumeric("Max", p);
      // Starts from the first argument and folds in the rest, so Max(3, 7, 5) yields 7.
      double d = (double)p[0];
      for (int index = 1; index < p.Length; index++) {
        d = Math.Max((double)p[index], d);
      }
      return d;
    }

    static object Min(object[] p) {
      foreach (object t in p) {
        if (t is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      }
      CheckParamsForNumeric("Min", p);
      double d = (double)p[0];
      for (int index = 1; index < p.Length; index++) {
        d = Math.Min((double)p[index], d);
      }
      return d;
    }

    static object Asin(object[] p) {
      CheckNumParameters("Asin", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Asin", p);
      return Math.Asin((double)p[0]);
    }

    static object Acos(object[] p) {
      CheckNumParameters("Acos", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Acos", p);
      return Math.Acos((double)p[0]);
    }

    static object Atan(object[] p) {
      CheckNumParameters("Atan", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Atan", p);
      return Math.Atan((double)p[0]);
    }

    static object Log(object[] p) {
      CheckNumParameters("Log", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Log", p);
      return Math.Log((double)p[0]);
    }

    static object Exp(object[] p) {
      CheckNumParameters("Exp", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Exp", p);
      return Math.Exp((double)p[0]);
    }

    /// <summary>
    /// Formats with the invariant culture, so 2.5 becomes "2.5" whatever the thread culture is.
    /// </summary>
    static object Str(object[] p) {
      CheckNumParameters("Str", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Str", p);
      return ((double)p[0]).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Shared guard for the '@' comparisons: false means a placeholder is present and the caller
    /// returns one; otherwise both operands must have the same runtime type and that type must be
    /// double.
    /// </summary>
    static bool Validate(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return false;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (!(p[0] is double)) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, "<");
      }
      return true;
    }
    /// <summary>
    /// In the '@' operators the '@' marks each side whose operand must be nonzero for a true
    /// result; here both sides, so 0 @&lt;=@ 5 is false while 3 @&lt;=@ 5 is true.
    /// </summary>
    static object NzLtEqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) <= 0;
    }
    static object NzGtEqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) >= 0;
    }
    static object NzLtGtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) != 0;
    }
    static object NzEqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) == 0;
    }
    /// <summary>
    /// Only the left side must be nonzero: 0 @&lt;= 5 is false, 3 @&lt;= 5 is true.
    /// </summary>
    static object NzLtEq(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) <= 0;
    }
    static object NzGtEq(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) >= 0;
    }
    static object NzLtGt(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) != 0;
    }
    /// <summary>
    /// Only the right side must be nonzero: -3 &lt;=@ 0 is false, -3 &lt;=@ 2 is true.
    /// </summary>
    static object LtEqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) <= 0;
    }
    static object GtEqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) >= 0;
    }
    static object LtGtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) != 0;
    }
    static object NzLtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) < 0;
    }
    static object NzGtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) > 0;
    }
    static object EqNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) == 0;
    }
    static object NzEq(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) == 0;
    }
    static object NzLt(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) < 0;
    }
    static object NzGt(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) > 0;
    }
    static object LtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) < 0;
    }
    static object GtNz(object[] p) {
      if (!Validate(p)) return SktEvalTypeHolder.Instance;
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d2, 0.0) != 0 && SktMath.CompareDoubles(d1, d2) > 0;
    }

    /// <summary>
    /// The ?&gt; operator; on a tie CompareDoubles gives 0 and the left value is returned.
    /// </summary>
    static object LargerOfTheTwo(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("LargerOfTheTwo", p);
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, d2) >= 0 ? d1 : d2;
    }

    static object SmallerOfTheTwo(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("SmallerOfTheTwo", p);
      double d1 = (double)p[0];
      double d2 = (double)p[1];
      return SktMath.CompareDoubles(d1, d2) <= 0 ? d1 : d2;
    }

    /// <summary>
    /// The length is returned as a double so it can take part in arithmetic.
    /// </summary>
    static object Len(object[] p) {
      CheckNumParameters("Len", p, 1);
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForString("Len", p);
      return (double)((string)p[0]).Length;
    }

    static object Has(object[] p) {
      CheckNumParameters("Has", p, 2);
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForString("Has", p);
      // string.Contains is an ordinal, case-sensitive test.
      return ((string)p[0]).Contains((string)p[1]);
    }

    /// <summary>
    /// Both branches arrive already evaluated inside the separator list, so If only selects one; a
    /// placeholder in any of the three makes the result a placeholder.
    /// </summary>
    static object If(object[] p) {
      CheckNumParameters("If", p, 3);
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder || p[2] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (!(p[0] is bool)) {
        string s = RS.EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      return (bool)p[0] ? p[1] : p[2];
    }

    static object UnaryPlus(object[] p) {
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("UnaryPlus", p);
      return (double)p[0];
    }

    static object UnaryMinus(object[] p) {
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("UnaryMinus", p);
      return -(double)p[0];
    }

    static object Power(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Power", p);
      return Math.Pow((double)p[0], (double)p[1]);
    }

    /// <summary>
    /// Error messages name this operator Multiply.
    /// </summary>
    static object Times(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Multiply", p);
      return (double)p[0] * (double)p[1];
    }

    /// <summary>
    /// Zero divisors, as judged by SktMath.DoubleEQ, raise DivideBy0 instead of producing an
    /// infinity.
    /// </summary>
    static object Divide(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Divide", p);
      double p1 = (double)p[1];
      if (SktMath.DoubleEQ(p1, 0)) throw new SktEvaluatorErrorException(SktEvaluatorError.DivideBy0);
      return (double)p[0] / p1;
    }

    /// <summary>
    /// Two strings concatenate; any other mix must be two numbers, so "a" + 1 raises IllegalType.
    /// </summary>
    static object Plus(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0] is string && p[1] is string) {
        return (string)p[0] + (string)p[1];
      }
      CheckParamsForNumeric("Plus", p);
      return (double)p[0] + (double)p[1];
    }

    static object Minus(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForNumeric("Minus", p);
      return (double)p[0] - (double)p[1];
    }

    /// <summary>
    /// Once the left side is false the right side is neither type-checked nor used, matching the
    /// shortcut that CalculateProcessToken starts for AND.
    /// </summary>
    static object And(object[] p) {
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForBool("And", p, 0);
      if (!((bool)p[0])) return false;
      if (p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForBool("And", p, 1);
      return (bool)p[1];
    }

    /// <summary>
    /// Mirror of And: a true left side returns true without examining the right.
    /// </summary>
    static object Or(object[] p) {
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForBool("Or", p, 0);
      if ((bool)p[0]) return true;
      if (p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForBool("Or", p, 1);
      return (bool)p[1];
    }

    static object LogicalNot(object[] p) {
      if (p[0] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      CheckParamsForBool("Not", p, 0);
      return !((bool)p[0]);
    }

    /// <summary>
    /// Operands must share a runtime type; doubles compare through SktMath.CompareDoubles, strings
    /// through string.CompareTo, which is culture-sensitive, and any other type such as bool raises
    /// IllegalType.
    /// </summary>
    static object LessThan(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) < 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) < 0;
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, "<");
    }

    static object GreaterThan(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) > 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) > 0;
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, ">");
    }

    static object LessThanEquals(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) <= 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) <= 0;
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, "<=");
    }

    static object GreaterThanEquals(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) >= 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) >= 0;
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, ">=");
    }

    /// <summary>
    /// Also accepts bools, so TRUE = (1 &lt; 2) gives true; mixed types such as 1 = "1" raise
    /// IllegalType.
    /// </summary>
    static object Equals(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) == 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) == 0;
      }
      if (p[0] is bool) {
        return (bool)p[0] == (bool)p[1];
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, "==");
    }

    static object NotEquals(object[] p) {
      if (p[0] is SktEvalTypeHolder || p[1] is SktEvalTypeHolder) return SktEvalTypeHolder.Instance;
      if (p[0].GetType() != p[1].GetType()) {
        string s = RS.EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, s);
      }
      if (p[0] is double) {
        return SktMath.CompareDoubles((double)p[0], (double)p[1]) != 0;
      }
      if (p[0] is string) {
        return ((string)p[0]).CompareTo((string)p[1]) != 0;
      }
      if (p[0] is bool) {
        return (bool)p[0] != (bool)p[1];
      }
      throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, "!=");
    }

    /// <summary>
    /// Each operator and function receives its evaluated operands as one array: one element for
    /// unary operators, two for binary ones, and the spread separator list for functions.
    /// </summary>
    private delegate object OperatorFunc(object[] inParams);

    /// <summary>
    /// Decides whether an equal-precedence operator already on the stack is reduced before the new
    /// one is pushed.
    /// </summary>
    private enum Assoc
    {
      LeftToRight,
      RightToLeft
    }

    /// <summary>
    /// Table entry: the symbol matched case-insensitively against the input, its token kind,
    /// associativity, evaluator, precedence, and Index, which is both its slot in _operator and its
    /// OperatorType value.
    /// </summary>
    private struct Operator
    {

      public readonly string Symbol;
      public readonly TokenType Type;
      public readonly Assoc Assoc;
      public readonly OperatorFunc Func;
      /// <summary>
      /// Larger binds tighter: ',' 1, OR 2, AND 3, most equality forms 4, ordering 5, binary + and
      /// - 6, * and / 7, ^ and ~ 8, unary + and - 9, NOT and ! 10, functions 11, parentheses 12.
      /// </summary>
      public readonly int Precedence;
      /// <summary>
      /// When set, the entry is skipped under NumericOnly, so these symbols are not recognized as
      /// operators there.
      /// </summary>
      public readonly bool NonNumericOnly;
      public readonly int Index;

      public Operator(string symbol, TokenType type, Assoc assoc, OperatorFunc func, int precedence,
        bool nonNumeric, int index) {
        Symbol = symbol;
        Type = type;
        Assoc = assoc;
        Func = func;
        Precedence = precedence;
        NonNumericOnly = nonNumeric;
        Index = index;
      }
    }

    /// <summary>
    /// Each value must equal the slot of the matching entry in InitOperators, because tokens store
    /// (OperatorType)Index and the evaluator indexes _operator with it.
    /// </summary>
    public enum OperatorType {
      RND_W_MIN,            // 0
      ASIN,                 // 1
      ACOS,                 // 2
      ATAN,                 // 3
      NZ_LT_EQ_NZ,          // 4
      NZ_GT_EQ_NZ,          // 5
      NZ_LT_GT_NZ,          // 6
      ABS,                  // 7
      SQR,                  // 8
      RND,                  // 9
      RUP,                  // 10
      INT,                  // 11
      SIN,                  // 12
      COS,                  // 13
      TAN,                  // 14
      MAX,                  // 15
      MIN,                  // 16
      LEN,                  // 17
      HAS,                  // 18
      LOG,                  // 19
      EXP,                  // 20
      STR,                  // 21
      AND,                  // 22 - used to allow both AND and &&
      NOT,                  // 23
      NZ_EQ_NZ,             // 24
      NZ_LT_EQ,             // 25
      NZ_GT_EQ,             // 26
      NZ_LT_GT,             // 27
      LT_EQ_NZ,             // 28
      GT_EQ_NZ,             // 29
      LT_GT_NZ,             // 30
      NZ_LT_NZ,             // 31
      NZ_GT_NZ,             // 32
      EQ_NZ,                // 33
      NZ_EQ,                // 34
      NZ_LT,                // 35
      NZ_GT,                // 36
      LT_NZ,                // 37
      GT_NZ,                // 38
      OR,                   // 39 - used to allow both OR and ||
      IF,                   // 40
      AND2,                 // 41 - the other of the AND/&& pair
      OR2,                  // 42 - the second of the OR/|| pair
      LARGER_OF_TWO,        // 43
      SMALLER_OF_TWO,       // 44
      LESS_EQUAL,           // 45
      GRTR_EQUAL,           // 46
      EQUAL2,               // 47 - the other of the = or == pair
      NOT_EQUAL,            // 48
      EQUAL,                // 49 - the other of the = or == pair
      LEFT_PAREN,           // 50
      RIGHT_PAREN,          // 51
      NOT2,                 // 52 - the other of the !/Not pair
      UNARY_PLUS,           // 53
      UNARY_MINUS,          // 54
      POWER,                // 55
      SQR2,                 // 56
      TIMES,                // 57
      IMP_MULTIPLY = TIMES, // 57 - implied multiply is the same as TIMES, but handled internally
      DIVIDE,               // 58   so use the same index so no new operator is needed
      PLUS,                 // 59
      MINUS,                // 60
      LESS_THAN,            // 61
      GREATER,              // 62
      SEPARATOR             // 63
    };
    /// <summary>
    /// Set to the slot of "*" by InitOperators; Stack also writes it into every new operator slot
    /// as filler.
    /// </summary>
    private static OperatorType ImpliedMultiply;

    /// <summary>
    /// Builds the table in OperatorType order. Among symbols with the same first character the
    /// first legal match in table order wins, so a longer symbol must come before its prefixes:
    /// RNDWMIN before RND, @&lt;=@ before @&lt;= before @&lt;, &lt;=@ before &lt;= before &lt;, ==
    /// before =, != before !.
    /// </summary>
    private static Operator[] InitOperators() {
      var ops = new Operator[NumOperators];
      int i = 0;

      ops[i] = new Operator("RNDWMIN", TokenType.Func, Assoc.LeftToRight, RndWMin, 11, false, i);
      i++;
      ops[i] = new Operator("ASIN", TokenType.Func, Assoc.LeftToRight, Asin, 11, false, i);
      i++;
      ops[i] = new Operator("ACOS", TokenType.Func, Assoc.LeftToRight, Acos, 11, false, i);
      i++;
      ops[i] = new Operator("ATAN", TokenType.Func, Assoc.LeftToRight, Atan, 11, false, i);
      i++;
      // MUST appear BEFORE NZ_EQ_NZ
      ops[i] = new Operator("@<=@", TokenType.Binary, Assoc.LeftToRight, NzLtEqNz, 5, false, i);
      i++;
      // MUST appear BEFORE NZ_EQ_NZ
      ops[i] = new Operator("@>=@", TokenType.Binary, Assoc.LeftToRight, NzGtEqNz, 5, false, i);
      i++;
      // MUST appear BEFORE NZ_EQ_NZ
      ops[i] = new Operator("@<>@", TokenType.Binary, Assoc.LeftToRight, NzLtGtNz, 5, false, i);
      i++;
      ops[i] = new Operator("ABS", TokenType.Func, Assoc.LeftToRight, Abs, 11, false, i);
      i++;
      ops[i] = new Operator("SQR", TokenType.Func, Assoc.LeftToRight, Sqr, 11, false, i);
      i++;
      // RND is tried after RNDWMIN; a longer name such as RNDX still falls through to the variable
      // path because a letter follows the matched text.
      ops[i] = new Operator("RND", TokenType.Func, Assoc.LeftToRight, Rnd, 11, false, i);
      i++;
      ops[i] = new Operator("RUP", TokenType.Func, Assoc.LeftToRight, Rup, 11, false, i);
      i++;
      ops[i] = new Operator("INT", TokenType.Func, Assoc.LeftToRight, Int, 11, false, i);
      i++;
      ops[i] = new Operator("SIN", TokenType.Func, Assoc.LeftToRight, Sin, 11, false, i);
      i++;
      ops[i] = new Operator("COS", TokenType.Func, Assoc.LeftToRight, Cos, 11, false, i);
      i++;
      ops[i] = new Operator("TAN", TokenType.Func, Assoc.LeftToRight, Tan, 11, false, i);
      i++;
      ops[i] = new Operator("MAX", TokenType.Func, Assoc.LeftToRight, Max, 11, false, i);
      i++;
      ops[i] = new Operator("MIN", TokenType.Func, Assoc.LeftToRight, Min, 11, false, i);
      i++;
      ops[i] = new Operator("LEN", TokenType.Func, Assoc.LeftToRight, Len, 11, true, i);
      i++;
      ops[i] = new Operator("HAS", TokenType.Func, Assoc.LeftToRight, Has, 11, true, i);
      i++;
      ops[i] = new Operator("LOG", TokenType.Func, Assoc.LeftToRight, Log, 11, false, i);
      i++;
      ops[i] = new Operator("EXP", TokenType.Func, Assoc.LeftToRight, Exp, 11, false, i);
      i++;
      ops[i] = new Operator("STR", TokenType.Func, Assoc.LeftToRight, Str, 11, false, i);
      i++;
      // Word form of &&; both use the And evaluator and precedence 3, and the shortcut switch in
      // CalculateProcessToken lists AND and AND2.
      ops[i] = new Operator("AND", TokenType.Binary, Assoc.LeftToRight, And, 3, true, i);
      i++;
      // Unary and right-associative, so NOT NOT x stacks both operators before applying either.
      ops[i] = new Operator("NOT", TokenType.Unary, Assoc.RightToLeft, LogicalNot, 10, true, i);
      i++;
      ops[i] = new Operator("@=@", TokenType.Binary, Assoc.LeftToRight, NzEqNz, 4, false, i);
      i++;
      ops[i] = new Operator("@<=", TokenType.Binary, Assoc.LeftToRight, NzLtEq, 5, false, i);
      i++;
      ops[i] = new Operator("@>=", TokenType.Binary, Assoc.LeftToRight, NzGtEq, 5, false, i);
      i++;
      ops[i] = new Operator("@<>", TokenType.Binary, Assoc.LeftToRight, NzLtGt, 5, false, i);
      i++;
      ops[i] = new Operator("<=@", TokenType.Binary, Assoc.LeftToRight, LtEqNz, 5, false, i);
      i++;
      ops[i] = new Operator(">=@", TokenType.Binary, Assoc.LeftToRight, GtEqNz, 5, false, i);
      i++;
      ops[i] = new Operator("<>@", TokenType.Binary, Assoc.LeftToRight, LtGtNz, 4, false, i);
      i++;
      ops[i] = new Operator("@<@", TokenType.Binary, Assoc.LeftToRight, NzLtNz, 5, false, i);
      i++;
      ops[i] = new Operator("@>@", TokenType.Binary, Assoc.LeftToRight, NzGtNz, 5, false, i);
      i++;
      ops[i] = new Operator("=@", TokenType.Binary, Assoc.LeftToRight, EqNz, 4, false, i);
      i++;
      ops[i] = new Operator("@=", TokenType.Binary, Assoc.LeftToRight, NzEq, 4, false, i);
      i++;
      ops[i] = new Operator("@<", TokenType.Binary, Assoc.LeftToRight, NzLt, 5, false, i);
      i++;
      ops[i] = new Operator("@>", TokenType.Binary, Assoc.LeftToRight, NzGt, 5, false, i);
      i++;
      ops[i] = new Operator("<@", TokenType.Binary, Assoc.LeftToRight, LtNz, 5, false, i);
      i++;
      ops[i] = new Operator(">@", TokenType.Binary, Assoc.LeftToRight, GtNz, 5, false, i);
      i++;
      ops[i] = new Operator("OR", TokenType.Binary, Assoc.LeftToRight, Or, 2, true, i);
      i++;
      ops[i] = new Operator("IF", TokenType.Func, Assoc.LeftToRight, If, 11, true, i);
      i++;
      ops[i] = new Operator("&&", TokenType.Binary, Assoc.LeftToRight, And, 3, true, i);
      i++;
      ops[i] = new Operator("||", TokenType.Binary, Assoc.LeftToRight, Or, 2, true, i);
      i++;
      ops[i] = new Operator("?>", TokenType.Binary, Assoc.LeftToRight, LargerOfTheTwo, 5, true, i);
      i++;
      ops[i] = new Operator("?<", TokenType.Binary, Assoc.LeftToRight, SmallerOfTheTwo, 5, true, i);
      i++;
      ops[i] = new Operator("<=", TokenType.Binary, Assoc.LeftToRight, LessThanEquals, 5, true, i);
      i++;
      ops[i] = new Operator(">=", TokenType.Binary, Assoc.LeftToRight, GreaterThanEquals, 5, true, i);
      i++;
      ops[i] = new Operator("==", TokenType.Binary, Assoc.LeftToRight, Equals, 4, true, i);
      i++;
      ops[i] = new Operator("!=", TokenType.Binary, Assoc.LeftToRight, NotEquals, 4, true, i);
      i++;
      ops[i] = new Operator("=", TokenType.Binary, Assoc.LeftToRight, Equals, 4, true, i);
      i++;
      // Parentheses have no evaluator; ProcessStack stops at '(' and ProcessRight matches it by
      // precedence 12.
      ops[i] = new Operator("(", TokenType.Left, Assoc.LeftToRight, null, 12, false, i);
      i++;
      ops[i] = new Operator(")", TokenType.Right, Assoc.LeftToRight, null, 12, false, i);
      i++;
      // Listed after != so that != is matched first.
      ops[i] = new Operator("!", TokenType.Unary, Assoc.RightToLeft, LogicalNot, 10, true, i);
      i++;
      // The texts + and - appear twice; IsIllegalOperator rejects the unary form after an operand,
      // so 1-2 takes the binary entry while -2 and 1*-2 take the unary one.
      ops[i] = new Operator("+", TokenType.Unary, Assoc.RightToLeft, UnaryPlus, 9, false, i);
      i++;
      ops[i] = new Operator("-", TokenType.Unary, Assoc.RightToLeft, UnaryMinus, 9, false, i);
      i++;
      // Right-associative: 2^3^2 leaves the first ^ on the stack and gives 2^9 = 512. Unary minus
      // binds tighter (9), so -2^2 gives (-2)^2 = 4.
      ops[i] = new Operator("^", TokenType.Binary, Assoc.RightToLeft, Power, 8, false, i);
      i++;
      // Prefix square root sharing Sqr, so ~9 gives 3.
      ops[i] = new Operator("~", TokenType.Unary, Assoc.RightToLeft, Sqr, 8, false, i);
      i++;

      // Records the slot "*" is about to take; implied multiplication uses this entry's precedence
      // 7 and associativity.
      ImpliedMultiply = (OperatorType)i;
      ops[i] = new Operator("*", TokenType.Binary, Assoc.LeftToRight, Times, 7, false, i);
      i++;
      ops[i] = new Operator("/", TokenType.Binary, Assoc.LeftToRight, Divide, 7, false, i);
      i++;
      ops[i] = new Operator("+", TokenType.Binary, Assoc.LeftToRight, Plus, 6, false, i);
      i++;
      ops[i] = new Operator("-", TokenType.Binary, Assoc.LeftToRight, Minus, 6, false, i);
      i++;
      ops[i] = new Operator("<", TokenType.Binary, Assoc.LeftToRight, LessThan, 5, true, i);
      i++;
      ops[i] = new Operator(">", TokenType.Binary, Assoc.LeftToRight, GreaterThan, 5, true, i);
      i++;
      // Last slot (63), so i is not advanced; right-associative so argument lists build from the
      // right, as Separator expects.
      ops[i] = new Operator(",", TokenType.Binary, Assoc.RightToLeft, Separator, 1, false, i);

      // Must run after every slot is filled, because it reads each Symbol.
      InitOperatorsByFirstChar(ops);
      return ops;
    }

    /// <summary>
    /// Groups the operators by first character in counting passes, sizing each group exactly before
    /// filling it.
    /// </summary>
    private static void InitOperatorsByFirstChar(Operator[] ops) {
      char first = ops[0].Symbol[0];
      char last = first;
      for (int i = 1; i < NumOperators; i++) {
        char c = ops[i].Symbol[0];
        if (c < first) first = c;
        if (c > last) last = c;
      }
      // The range runs from the lowest to the highest first character, '!' to '~', so many groups
      // stay empty.
      int arraySize = last - first + 1;
      _operatorFirstCharOffset = first;
      int[] opsArraySize = new int[arraySize];
      for (int i = 0; i < NumOperators; i++) {
        int j = ops[i].Symbol[0] - _operatorFirstCharOffset;
        opsArraySize[j]++;
      }
      _operatorsByFirstChar = new Operator[arraySize][];
      for (int i = 0; i < arraySize; i++) {
        _operatorsByFirstChar[i] = new Operator[opsArraySize[i]];
      }
      for (int i = 0; i < NumOperators; i++) {
        int first2 = ops[i].Symbol[0] - _operatorFirstCharOffset;
        // opsArraySize[first2] counts down from the group size, so the first operator of each
        // character lands at index 0 and table order is kept; for '<' the order is <=@, <>@, <@,
        // <=, <.
        int index = _operatorsByFirstChar[first2].Length - opsArraySize[first2];
        _operatorsByFirstChar[first2][index] = ops[i];
        opsArraySize[first2]--;
      }
    }

    /// <summary>
    /// Rejects a binary operator at the start, after another binary operator or after '('; a unary
    /// operator after a value, name, function name or ')'; and ')' after '(', a unary or a binary
    /// operator, so F() and (1+) fail.
    /// </summary>
    private static bool IsIllegalOperator(TokenType prevType, TokenType curType) {
      switch (prevType) {
      case TokenType.None:
      case TokenType.Binary:
      case TokenType.Left:
        if (curType == TokenType.Binary) {
          return true;
        }

        break;
      case TokenType.Result:
      case TokenType.Variable:
      case TokenType.Func:
      case TokenType.Right:
        if (curType == TokenType.Unary) {
          return true;
        }

        break;
      }
      switch (prevType) {
      case TokenType.Left:
      case TokenType.Unary:
      case TokenType.Binary:
        if (curType == TokenType.Right) {
          return true;
        }

        break;
      }
      return false;
    }

    /// <summary>
    /// Advances curPos past whitespace; returns true only at the end of input, and throws
    /// IllegalEndOperator there if the last token still needs an operand (function, unary or
    /// binary).
    /// </summary>
    private static bool SkipWhiteSpace(string expression,
      ref int curPos,
      TokenType prevType)
    {
      int len = expression.Length;
      while (true) {
        if (curPos == len) {
          if ((prevType == TokenType.Func) ||
              (prevType == TokenType.Unary) ||
              (prevType == TokenType.Binary)) {
            throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalEndOperator);
          }
          return true;
        }
        if (!char.IsWhiteSpace(expression, curPos)) {
          break;
        }
        curPos++;
      }
      return false;
    }

    /// <summary>
    /// Like SkipWhiteSpace but never throws and ignores token kinds; used within number text.
    /// </summary>
    private static void SkipWhiteSpaceRaw(string expression, ref int curPos) {
      int len = expression.Length;
      while (curPos < len && char.IsWhiteSpace(expression, curPos))
        curPos++;
    }

    /// <summary>
    /// Scans digits, an optional fraction and an exponent with an explicit sign, then parses the
    /// scanned span. An E not followed by + or - is left unread, so for "2E5" only "2" is parsed;
    /// an E or a sign at the very end makes the number invalid.
    /// </summary>
    private static bool SkipNumber(string expression, ref int curPos, out double val) {
      val = 0;
      int oldPos = curPos;
      int len = expression.Length;

      while (char.IsDigit(expression, curPos)) {
        curPos++;
        if (curPos >= len) return SkipNumberDone(expression, oldPos, curPos, out val);
      }
      if (expression[curPos] == '.') {
        curPos++;
        if (curPos >= len) return SkipNumberDone(expression, oldPos, curPos, out val);

        while (char.IsDigit(expression, curPos)) {
          curPos++;
          if (curPos >= len) return SkipNumberDone(expression, oldPos, curPos, out val);
        }
      }

      if (char.ToUpper(expression[curPos]) == 'E') {
        curPos++;
        if (curPos >= len) return false;  // not a valid number
        if (expression[curPos] == '-' || expression[curPos] == '+') {
          curPos++;
          if (curPos >= len) return false;  // not a valid number
        } else {
          curPos--;
          return SkipNumberDone(expression, oldPos, curPos, out val);
        }
        while (char.IsDigit(expression, curPos)) {
          curPos++;
          if (curPos >= len) return SkipNumberDone(expression, oldPos, curPos, out val);
        }
      }

      return SkipNumberDone(expression, oldPos, curPos, out val);
    }

    /// <summary>
    /// Parses with NumberStyles.Any in en-US; false for any span TryParse rejects.
    /// </summary>
    private static bool SkipNumberDone(string expression, int oldPos, int curPos, out double val) {
      if (!double.TryParse(expression.Substring(oldPos, curPos - oldPos), NumberStyles.Any, _skipNumberCulture,
        out val)) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Turns the collected number text into feet. A plain number passes through; a trailing "
    /// divides by 12, and a ' or ',' followed by a second number adds that number divided by 12, so
    /// 3' 4" gives 3 + 4/12 and 6" gives 0.5.
    /// </summary>
    private void GetValue(string numStr, ref int curPos, out double result) {
      int len = numStr.Length;
      // A '.' not followed by a digit is not a number, so a lone "." or ". 5" raises
      // IllegalNumber.
      if (numStr[curPos] == '.' && (curPos + 1 == len || !char.IsDigit(numStr, curPos + 1))) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
      }
      // Text starting with ',' has no feet part; it is read as 0 feet followed by inches, so ",6"
      // gives 0.5.
      if (numStr[curPos] == ',') {
        result = 0;
      } else {
        if (!SkipNumber(numStr, ref curPos, out result)) {
          throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
        }
        SkipWhiteSpaceRaw(numStr, ref curPos);
        // All text consumed: a plain number.
        if (curPos == len) return;
      }
      char ch = numStr[curPos];
      // A second number after whitespace, as in "3 4", is rejected rather than multiplied.
      if (ch == '.' || char.IsDigit(ch)) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
      }
      // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
      if ((_handler.Flags & SktEvaluatorFlags.NoFeetInches) > 0) return;

      switch (ch) {
        case '"':
          // 4" means convert inches to feet (divide inches by 12)
          curPos++;
          result /= 12;
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos == len) return;
          throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
        // A feet mark or comma with nothing after it keeps the feet value, so "3'" gives 3.
        case '\'':
        case ',':
          // 3' 4" and 3', 4" add the inches converted to feet (divide inches by 12)
          char prevCh = ch;
          curPos++;
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos < len) {
            ch = numStr[curPos];
            if (prevCh == '\'' && ch == ',') {
              curPos++;
              SkipWhiteSpaceRaw(numStr, ref curPos);
            }
            if (!SkipNumber(numStr, ref curPos, out double val)) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
            }
            SkipWhiteSpaceRaw(numStr, ref curPos);
            // The inch number may end with an optional " and nothing may follow it.
            if (curPos < len && numStr[curPos] == '"') {
              curPos++;
              SkipWhiteSpaceRaw(numStr, ref curPos);
            }
            if (curPos != len) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalNumber, numStr);
            }
            result += val / 12;
          }
          break;
      }
    }

    /// <summary>
    /// Collects the characters of one number literal into numStr and leaves curPos after them. With
    /// feet-inch notation allowed it also takes ' " and ',', so a comma between digits, as in 1,6,
    /// reaches GetValue as 1 foot 6 inches and gives 1.5.
    /// </summary>
    private void GetNumber(Token evalTok, TokenType prevType, string expression,
      ref int curPos) {
      string numStr = "";
      // A number right after a value, name, function name or ')' is a MissingOperator error, so "a
      // 2" and "(1)2" fail while "2 a" becomes an implied multiplication.
      if (prevType == TokenType.Result || prevType == TokenType.Variable ||
          prevType == TokenType.Func || prevType == TokenType.Right) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingOperator,
          expression);
      }
      evalTok.Type = TokenType.Result;
      evalTok.StartPosition = curPos;
      int len = expression.Length;
      char prevCh = '\0';
      bool exponent = false;
      while (true) {
        if (curPos >= len) break;
        char ch = expression[curPos];
        // After an E only a sign continues the number; otherwise the loop stops with the E unread,
        // see the step back after the loop.
        if (exponent && ch != '+' && ch != '-') break;
        // Spaces are kept, so "3 4" reaches GetValue as one text and is rejected there.
        if (char.IsDigit(ch) || ch == '.' || ch == ' ') {
          numStr += expression[curPos];
        } else if (((ch == '\'' || ch == '"' || ch == ',')
          // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
          && (_handler.Flags & SktEvaluatorFlags.NoFeetInches) == 0)) {
            numStr += expression[curPos];
        } else {
          if (exponent) {
            numStr += "E" + expression[curPos];
            exponent = false;
          } else {
            // An E starts an exponent only right after a digit or '.', as in 1.5E-3; any other
            // letter or symbol ends the number.
            if (char.ToUpper(ch) != 'E' || (!char.IsDigit(prevCh) && prevCh != '.')) break;
            exponent = true;
          }
        }
        curPos++;
        prevCh = ch;
      }
      // For 2E5 the loop stopped on 5 with E already passed, so curPos steps back and E5 is
      // scanned next as a name.
      if (exponent) curPos--;  // we ended with E => it is not part of the number
      int pos = 0;
      // pos is a scratch index into numStr, not into the expression.
      GetValue(numStr, ref pos, out double result);
      evalTok.Result = result;
    }

    /// <summary>
    /// Reads a double-quoted literal; a backslash takes the next character literally, so an escaped
    /// quote stays in the text. Running out of input before the closing quote raises MissingQuote.
    /// </summary>
    private static void GetString(Token evalTok, TokenType prevType,
      string expression, ref int curPos) {
      if (prevType == TokenType.Result || prevType == TokenType.Variable ||
          prevType == TokenType.Func || prevType == TokenType.Right) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingOperator,
          expression);
      }
      int len = expression.Length;
      evalTok.Type = TokenType.Result;
      evalTok.StartPosition = curPos;
      var sb = new StringBuilder();
      curPos++;
      if (curPos >= len) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingQuote);
      }
      while (expression[curPos] != '"') {
        if (expression[curPos] == '\\') {
          curPos++;
          if (curPos >= len) {
            throw new SktEvaluatorErrorException(SktEvaluatorError.MissingQuote);
          }
        }
        sb.Append(expression[curPos]);
        curPos++;
        if (curPos >= len) {
          throw new SktEvaluatorErrorException(SktEvaluatorError.MissingQuote);
        }
      }
      evalTok.Result = sb.ToString();
      // Steps past the closing quote.
      curPos++;
    }

    /// <summary>
    /// Case-insensitive, so pi, True and FALSE are constants and no variable can use these names.
    /// </summary>
    static bool IsBuiltInConst(string name, out object result) {
      switch (name.ToUpper()) {
        case "PI":
          result = Math.PI;
          return true;
        case "FALSE":
          result = false;
          return true;
        case "TRUE":
          result = true;
          return true;
      }
      result = null;
      return false;
    }

    /// <summary>
    /// Reads a name from the current character, which GetToken has already checked, through
    /// letters, digits, '_', '$' and '.', so dotted names and $macro$ parts stay one token.
    /// </summary>
    private void GetVariableToken(Token evalTok, string expression,
      ref int curPos) {
      var varName = new StringBuilder();
      evalTok.StartPosition = curPos;
      int len = expression.Length;
      do {
        varName.Append(expression[curPos]);
        curPos++;
      } while (curPos < len &&
               (char.IsLetterOrDigit(expression, curPos) ||
                expression[curPos] == '_' ||
                expression[curPos] == '$' ||
                expression[curPos] == '.'));
      string refStr = varName.ToString();
      evalTok.Reference = refStr;
      // Constants become Result tokens at parse time; the name is still kept in Reference.
      if (IsBuiltInConst(refStr, out object konst)) {
        evalTok.Result = konst;
        evalTok.Type = TokenType.Result;
      } else {
        evalTok.Type = TokenType.Variable;
      }
    }

    /// <summary>
    /// Replaces each $name$ with the text of that variable's value, rescanning from the start after
    /// every replacement, so $ signs inside a value are expanded too. With N = 2, "Wall$N$.Len"
    /// becomes "Wall2.Len". A lone or unclosed $ raises MacroNotEnded, and a null value inserts
    /// nothing.
    /// </summary>
    public static string ReplaceMacros(SktEvalHandler handler, string name, string culture = null) {
      while (true) {
        int start = name.IndexOf('$');
        if (start < 0) break;
        if (start == name.Length - 1) {
          throw new SktEvaluatorErrorException(SktEvaluatorError.MacroNotEnded, name);
        }
        int end = name.IndexOf('$', start + 1);
        if (end < 0) {
          throw new SktEvaluatorErrorException(SktEvaluatorError.MacroNotEnded, name);
        }
        string token = name.Substring(start + 1, end - start - 1);
        object varVal = GetVar(handler, token, culture);
        name = name.Substring(0, start) + (varVal != null ? varVal.ToString() : null) +
               name.Substring(end + 1);
      }
      return name;
    }

    /// <summary>
    /// Looks up one variable: syntax-only runs get the placeholder; otherwise macros in the name
    /// are expanded and the handler asked. An int answer is turned into a double so the arithmetic
    /// helpers accept it.
    /// </summary>
    static object GetVar(SktEvalHandler handler, string name, string culture = null) {
      if ((handler.Flags & SktEvaluatorFlags.TestSyntaxOnly) > 0) return SktEvalTypeHolder.Instance;
      name = ReplaceMacros(handler, name, culture);
      if (!handler.EvalVar(name, out object val)) {
        string var = name;
        // For the error text only, the name may be translated by the optional SktSysLang delegate,
        // using the given culture, else the default thread culture, else en-US.
        if (Sketch.Data.Res.Extras.SktSysLang.ReplaceDataSetLanguage != null) {
          string s = culture ?? CultureInfo.DefaultThreadCurrentCulture?.Name ?? "en-US";
          var = (string)Sketch.Data.Res.Extras.SktSysLang.ReplaceDataSetLanguage(Sketch.Data.Res.Extras.SktSysLang.CoreUIDataPiece.CalcToDisplay, s, name);
        }
        throw new SktEvaluatorErrorException(SktEvaluatorError.UndefinedVar, var);
      }
      if (val is int) val = (double)(int)val;
      return val;
    }

    /// <summary>
    /// Reads one token at curPos, trying in order: end of input, a number, a string, an operator or
    /// function from the first-character group, then a name. Returns false only at the end of
    /// input.
    /// </summary>
    private bool GetToken(out Token evalTok,
      TokenType prevType,
      string expression,
      ref int curPos, string culture = null) {
      evalTok = new Token ();
      // Slot of a symbol that matched but was not allowed after prevType; reported only if nothing
      // else matches.
      int unfoundOperator = -1;
      int expressionLen = expression.Length;
      if (SkipWhiteSpace(expression, ref curPos, prevType)) return false;
      // A leading ',' starts a number only with feet-inch notation on; otherwise it is looked up
      // as the separator.
      if (char.IsDigit(expression[curPos]) || expression[curPos] == '.' ||
          // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
          (expression[curPos] == ',' && (_handler.Flags & SktEvaluatorFlags.NoFeetInches) == 0)) {
        GetNumber(evalTok, prevType, expression, ref curPos);
        return true;
      }
      // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
      bool nonNumericOnly = (_handler.Flags & SktEvaluatorFlags.NumericOnly) > 0;
      // Strings are refused outright under NumericOnly.
      if (expression[curPos] == '"') {
        if (nonNumericOnly) {
          throw new SktEvaluatorErrorException(
            SktEvaluatorError.IllegalType, RS.EVAL_USE_OF_STRING_TYPE);
        }
        GetString(evalTok, prevType, expression, ref curPos);
        return true;
      }
      // Upper-casing lets function names and word operators match in any case, such as sqr( or
      // And.
      int firstCharIndex = char.ToUpperInvariant(expression[curPos]) - _operatorFirstCharOffset;
      // Characters above the highest first character have no group and go straight to the name
      // check.
      if (firstCharIndex < _operatorsByFirstChar.Length) {
        string op = "";
        int opLen = -1;
        Operator[] opsByFirstChar = _operatorsByFirstChar[firstCharIndex];
        int cnt = opsByFirstChar.Length;
        for (int i = 0; i < cnt; i++) {
          Operator curOp = opsByFirstChar[i];
          int curOpLen = curOp.Symbol.Length;
          // Skips symbols longer than the remaining text.
          if (curPos + curOpLen > expressionLen) continue;
          if (curOp.NonNumericOnly && nonNumericOnly) continue;
          // The upper-cased slice of input is cached and cut again only when a candidate's length
          // differs from the previous one.
          if (opLen != curOpLen) {
            op = expression.Substring(curPos, curOpLen).ToUpperInvariant();
            opLen = curOpLen;
          }
          if (!string.Equals(op, curOp.Symbol, StringComparison.Ordinal)) continue;
          // For example '+' after a value skips the unary entry and goes on to binary +.
          if (IsIllegalOperator(prevType, curOp.Type)) {
            unfoundOperator = curOp.Index;
            continue;
          }
          int newPos = curPos + curOpLen;
          // Peeks past whitespace after the symbol without moving curPos; this can itself raise
          // IllegalEndOperator when input ends and prevType needs an operand.
          SkipWhiteSpace(expression, ref newPos, prevType);
          // A function name must be followed by '(' with optional spaces; if a letter or digit
          // follows, the match is dropped so names like ABSX or SIN2 become variables.
          if (newPos < expressionLen && curOp.Type == TokenType.Func) {
            char nextChar = expression[newPos];
            // In this case the function name is the start of a variable name, not an operator.
            if (char.IsLetterOrDigit(nextChar)) continue;
              if (nextChar != '(') {
                throw new SktEvaluatorErrorException(SktEvaluatorError.MissingLeftParen);
              }
          }
          evalTok.Type = curOp.Type;
          // Index is also the OperatorType value.
          evalTok.Operator = (OperatorType)curOp.Index;
          evalTok.Reference = curOp.Symbol;
          evalTok.StartPosition = curPos;
          curPos += curOpLen;
          return true;
        }
      }
      // A symbol that matched only in an illegal place, such as ')' right after '(', raises
      // IllegalOperator with that symbol.
      if (unfoundOperator != -1) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalOperator,
          _operator[unfoundOperator].Symbol);
      }
      // Names start with a letter, '_' or '$'; anything else, such as '#', is an UnknownOperator.
      if (char.IsLetter(expression[curPos]) || expression[curPos] == '_' || expression[curPos] == '$') {
        GetVariableToken(evalTok, expression, ref curPos);
        return true;
      }
      // None of the cases match.
      throw new SktEvaluatorErrorException(SktEvaluatorError.UnknownOperator,
        expression[curPos].ToString());
    }

    /// <summary>
    /// Per-level evaluation stack. Results[k] is the operand at level k and Operators[k] the
    /// operator between Results[k] and Results[k + 1]; unary and function entries act on Results[k
    /// + 1] alone. Reducing writes into Results[k] and drops to level k. Both lists grow together
    /// and never shrink, so a revisited slot may hold an older value until overwritten.
    /// </summary>
    private sealed class Stack
    {
      /// <summary>
      /// Current top level; starts at 0.
      /// </summary>
      public int Level { get; private set; }
      public readonly List<object> Results;
      public readonly List<OperatorType> Operators;
      /// <summary>
      /// Level whose boolean already decides an AND or OR; while set, ProcessStack discards
      /// operators instead of applying them and names above that level are not looked up.
      /// </summary>
      public int LogicShortcutLevel { get; private set; }

      public Stack() {
        Results = new List<object>();
        Operators = new List<OperatorType>();
        LogicShortcutLevel = -1;  // -1=none, otherwise level of shortcut
        // Ensures slot 0 exists.
        ResizeIfNecessary();
      }

      public void IncreaseLevel() {
        Level++;
        ResizeIfNecessary();
      }

      /// <summary>
      /// Dropping to or below the shortcut's level ends the shortcut: for false AND x the shortcut
      /// level is 0, and reducing back to level 0 clears it with false left in Results[0].
      /// </summary>
      public void DecreaseLevel() {
        Level--;
        if (LogicShortcutLevel >= 0 && LogicShortcutLevel >= Level) LogicShortcutLevel = -1;
      }

      /// <summary>
      /// Marks the current level, where the deciding left operand sits, before the operator is
      /// pushed above it.
      /// </summary>
      public void StartShortcut() {
        LogicShortcutLevel = Level;
      }

      /// <summary>
      /// Levels rise one at a time, so one added slot per list is enough; the ImpliedMultiply
      /// filler is overwritten when an operator is pushed.
      /// </summary>
      private void ResizeIfNecessary() {
        if (Results.Count <= Level) {
          Results.Add(null);
          Operators.Add(ImpliedMultiply);
        }
      }
    }

    /// <summary>
    /// Applies the function pushed at Level - 1 to the value at Level: a separator list is spread
    /// into one argument per element, anything else becomes a single argument. The caller drops the
    /// level afterwards.
    /// </summary>
    static void ProcessFunc(Stack evalStack, OperatorType oper)
    {
      object[] operands;
      var separated = evalStack.Results[evalStack.Level] as List<object>;
      if (separated != null) {
        int cnt = separated.Count;
        operands = new object[cnt];
        for (int i = 0; i < cnt; i++) operands[i] = separated[i];
      } else {
        operands = new object[1];
        operands[0] = evalStack.Results[evalStack.Level];
      }
      evalStack.Results[evalStack.Level - 1] = _operator[(int)oper].Func(operands);
    }

    /// <summary>
    /// Reduces from the top while the operator below the top binds at least as tightly as
    /// precedence, stopping at '(' or at level 0; with precedence 0 it reduces everything down to
    /// the nearest '('.
    /// </summary>
    private static void ProcessStack(Stack evalStack, int precedence) {
      while (true) {
        if (evalStack.Level == 0) break;
        OperatorType oper = evalStack.Operators[evalStack.Level - 1];
        if (_operator[(int)oper].Type == TokenType.Left ||
            _operator[(int)oper].Precedence < precedence) {
          break;
        }
        // Within a shortcut the pending operators above the deciding value, including the AND or
        // OR itself, are dropped without evaluation, leaving that value as the result.
        if (evalStack.LogicShortcutLevel >= 0) {
          evalStack.DecreaseLevel();
          continue;
        }
        object[] operands;
        switch (_operator[(int)oper].Type) {
          case TokenType.Binary:
            operands = new object[2];
            operands[0] = evalStack.Results[evalStack.Level - 1];
            operands[1] = evalStack.Results[evalStack.Level];
            evalStack.Results[evalStack.Level - 1] =
              _operator[(int)oper].Func(operands);
            break;
          case TokenType.Unary:
            // A null operand slot means the unary operator has nothing to act on.
            if (evalStack.Results[evalStack.Level] == null) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalOperator);
            }
            operands = new object[1];
            operands[0] = evalStack.Results[evalStack.Level];
            evalStack.Results[evalStack.Level - 1] =
              _operator[(int)oper].Func(operands);
            break;
          case TokenType.Func:
            ProcessFunc(evalStack, oper);
            break;
        }
        evalStack.DecreaseLevel();
      }
    }

    /// <summary>
    /// Called on ')' after ProcessStack has reduced down to the matching '(': checks that '(' is
    /// there, moves the inner value down over it and, if a function name precedes the '(', calls
    /// the function on that value.
    /// </summary>
    private static void ProcessRight(Stack evalStack, int precedence) {
      if (evalStack.Level == 0) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingLeftParen);
      }

      OperatorType oper = evalStack.Operators[evalStack.Level - 1];
      // Both parentheses have precedence 12, so this compares the '(' with the ')' being
      // processed.
      if (_operator[(int)oper].Type != TokenType.Left ||
          _operator[(int)oper].Precedence != precedence) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingLeftParen);
      }
      evalStack.Results[evalStack.Level - 1] = evalStack.Results[evalStack.Level];
      evalStack.DecreaseLevel();

      if (evalStack.Level == 0) return;
      oper = evalStack.Operators[evalStack.Level - 1];
      // For SQR(9): SQR sits at level 0, '(' at 1 and 9 at 2; after the copy 9 is at level 1, SQR
      // writes 3 into Results[0] and the level returns to 0.
      if (_operator[(int)oper].Type == TokenType.Func) {
        ProcessFunc(evalStack, oper);
        evalStack.DecreaseLevel();
      }
    }

    /// <summary>
    /// Evaluates expression text in one pass and returns whatever the final reduction leaves at
    /// level 0; blank text gives 0.0.
    /// </summary>
    public static object Calculate(string expression, SktEvalHandler handler, string culture = null) {
      var eval = new SktEvaluator(handler);
      var evalStack = new Stack ();
      int curPrecedence = 0;
      TokenType prevType = TokenType.None;
      int pos = 0;
      while (eval.GetToken(out Token evalTok, prevType, expression, ref pos, culture)) {
        CalculateProcessToken(handler, evalStack, evalTok, ref prevType, ref curPrecedence, culture);
      }
      return CalculatePostProcess(evalStack);
    }

    /// <summary>
    /// Evaluates tokens from Parse or built by hand; validate rechecks operator placement first,
    /// because these tokens do not pass through GetToken's checks.
    /// </summary>
    public static object Calculate(IEnumerable<Token> tokens, SktEvalHandler handler, string culture = null,
        bool validate = true) {
      if (validate) ValidateTokens(tokens);
      var evalStack = new Stack();
      int curPrecedence = 0;
      var prevType = TokenType.None;
      foreach (var tok in tokens) {
        CalculateProcessToken(handler, evalStack, tok, ref prevType, ref curPrecedence, culture);
      }
      return CalculatePostProcess(evalStack);
    }

    /// <summary>
    /// Feeds one token to the stack: operators reduce stacked operators as precedence and
    /// associativity require, then are pushed; '(' is pushed as a barrier; ')' reduces down to its
    /// '('; values are stored at the current level. A function, '(' or value directly after a
    /// value, name or ')' first gets an implied * pushed.
    /// </summary>
    static void CalculateProcessToken(SktEvalHandler handler, Busi.Data.SktEvaluator.Stack evalStack, Busi.Data.SktEvaluator.Token evalTok,
      ref TokenType prevType, ref int curPrecedence, string culture) {
      Assoc assoc;
      int precedence = _operator[(int)evalTok.Operator].Precedence;
      switch (evalTok.Type) {
        case TokenType.Func:
        case TokenType.Unary:
          // Implied multiplication before a function: 2 SIN(x) becomes 2 * SIN(x).
          // NoImpliedMultiply forbids it, and StrictImpliedMultiply forbids it after a name.
          if (evalTok.Type == TokenType.Func && (prevType == TokenType.Variable || prevType == TokenType.Result
              || prevType == TokenType.Right)) {
            // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
            if ((handler.Flags & SktEvaluatorFlags.NoImpliedMultiply) > 0 ||
                ((handler.Flags & SktEvaluatorFlags.StrictImpliedMultiply) > 0 && prevType == TokenType.Variable)) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.ImpliedMultiplyNotAllowed);
            }
            int impPrecedence = _operator[(int)ImpliedMultiply].Precedence;
            assoc = _operator[(int)ImpliedMultiply].Assoc;
            // Same reduction rule as for an explicit *.
            if (impPrecedence < curPrecedence ||
                (assoc == Assoc.LeftToRight && impPrecedence == curPrecedence)) {
              ProcessStack(evalStack, impPrecedence);
            }
            evalStack.Operators[evalStack.Level] = ImpliedMultiply;
            evalStack.IncreaseLevel();
            curPrecedence = impPrecedence;
          }
          // For example in 2 * -3 the unary minus (9) is pushed above * (7) without reducing it.
          assoc = _operator[(int)evalTok.Operator].Assoc;
          if (precedence < curPrecedence ||
              (assoc == Assoc.LeftToRight && precedence == curPrecedence)) {
            ProcessStack(evalStack, precedence);
          }
          evalStack.Operators[evalStack.Level] = evalTok.Operator;
          evalStack.IncreaseLevel ();
          curPrecedence = precedence;
          break;
        case TokenType.Binary:
          assoc = _operator[(int)evalTok.Operator].Assoc;
          if (precedence < curPrecedence ||
              (assoc == Assoc.LeftToRight && precedence == curPrecedence)) {
            ProcessStack(evalStack, precedence);
          }
          // Only one shortcut is tracked at a time; a new one starts only when none is active.
          if (evalStack.LogicShortcutLevel == -1) {
            switch (evalTok.Operator) {
              case OperatorType.AND:
              case OperatorType.AND2:
                // Results[Level] holds the left operand of this AND here, so a false value starts
                // a shortcut at this level.
                if (evalStack.Results[evalStack.Level] is bool flag) {
                  if (!flag) evalStack.StartShortcut();
                }
                break;
              case OperatorType.OR:
              case OperatorType.OR2:
                object x = evalStack.Results[evalStack.Level];
                if (x is bool) {
                  bool f = (bool)x;
                  if (f) evalStack.StartShortcut();
                }
                break;
              case OperatorType.IF:
                break;
            }
          }
          evalStack.Operators[evalStack.Level] = evalTok.Operator;
          evalStack.IncreaseLevel();
          curPrecedence = precedence;
          break;
        // Implied multiplication before '(': 2(3) and (1)(2) multiply.
        case TokenType.Left:
          if (prevType == TokenType.Variable || prevType == TokenType.Result
              || prevType == TokenType.Right) {
            // ReSharper disable PossiblyMistakenUseOfFlagsEnum
            // Theoretically, the underlying flags could be something like 7, which would mean
            // "both of the following" which is nonsensical, thus the warnings.
            if ((handler.Flags & SktEvaluatorFlags.NoImpliedMultiply) > 0) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.ImpliedMultiplyNotAllowed);
            }
            // ReSharper restore PossiblyMistakenUseOfFlagsEnum
            precedence = _operator[(int)ImpliedMultiply].Precedence;
            assoc = _operator[(int)ImpliedMultiply].Assoc;
            if (precedence < curPrecedence ||
                (assoc == Assoc.LeftToRight && precedence == curPrecedence)) {
              ProcessStack(evalStack, precedence);
            }
            evalStack.Operators[evalStack.Level] = ImpliedMultiply;
            evalStack.IncreaseLevel();
            curPrecedence = precedence;
          }
          // '(' leaves curPrecedence unchanged; ProcessStack stops at it instead, so in 2*(3+4)
          // the + does not reduce the *.
          evalStack.Operators[evalStack.Level] = evalTok.Operator;
          evalStack.IncreaseLevel();
          break;
        case TokenType.Right:
          // Reduces everything inside the parentheses first.
          ProcessStack(evalStack, 0);
          ProcessRight(evalStack, _operator[(int)evalTok.Operator].Precedence);
          // Restores the precedence of the operator now on top, or 0 at the bottom, so the next
          // operator compares against it.
          curPrecedence = evalStack.Level > 0
            ? _operator[(int)evalStack.Operators[evalStack.Level - 1]].Precedence : 0;
          break;
        case TokenType.Result:
        case TokenType.Variable:
          // A value right after a value, name or ')', as in 2 x or (a)b, gets an implied *.
          if (prevType == TokenType.Variable || prevType == TokenType.Result ||
              prevType == TokenType.Right) {
            // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
            if ((handler.Flags & SktEvaluatorFlags.NoImpliedMultiply) > 0) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.ImpliedMultiplyNotAllowed);
            }
            // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
            if ((handler.Flags & SktEvaluatorFlags.StrictImpliedMultiply) > 0 &&
                prevType == TokenType.Variable) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.ImpliedMultiplyNotAllowed);
            }
            precedence = _operator[(int)ImpliedMultiply].Precedence;
            assoc = _operator[(int)ImpliedMultiply].Assoc;
            if (precedence < curPrecedence ||
                (assoc == Assoc.LeftToRight && precedence == curPrecedence)) {
              ProcessStack(evalStack, precedence);
            }
            evalStack.Operators[evalStack.Level] = ImpliedMultiply;
            evalStack.IncreaseLevel();
            curPrecedence = precedence;
          }
          object val = null;
          if (evalTok.Type == TokenType.Variable) {
            // Names are not looked up while a shortcut started below the current level is active,
            // so false AND Undefined gives false without an UndefinedVar error.
            if ((evalStack.LogicShortcutLevel < 0 || evalStack.LogicShortcutLevel >= evalStack.Level)) {
              // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
              if ((handler.Flags & SktEvaluatorFlags.TestSyntaxOnly) > 0) {
                val = SktEvalTypeHolder.Instance;
              } else {
                val = GetVar(handler, evalTok.Reference, culture);
              }
            }
          } else {
            val = evalTok.Result;
          }
          // A skipped name leaves its slot untouched; the shortcut discards that level anyway.
          if (val != null) {
            // ReSharper disable once PossiblyMistakenUseOfFlagsEnum
            if ((handler.Flags & SktEvaluatorFlags.NumericOnly) > 0 && !(val is double)) {
              throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalType, RS.EVAL_USE_OF_STRING_TYPE);
            }
            evalStack.Results[evalStack.Level] = val;
          }
          break;
        default:
          break;
      }

      // Read by the next call to decide implied multiplication.
      prevType = evalTok.Type;
    }

    /// <summary>
    /// Reduces all remaining operators; anything left above level 0 is an unmatched '('.
    /// </summary>
    private static object CalculatePostProcess(Busi.Data.SktEvaluator.Stack evalStack) {
      ProcessStack(evalStack, 0);
      if (evalStack.Level != 0) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.MissingRightParen);
      }
      // Nothing stored at level 0, as for blank input, gives 0.0.
      if (evalStack.Results[0] == null) return 0.0;
      object result = evalStack.Results[0];
      // A list surviving to the end means commas were used outside a function call, as in a,b.
      if (result is List<object>) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.CommaUsedWithoutFunction);
      }
      return result;
    }

    /// <summary>
    /// Tokenizes without evaluating: names stay Variable tokens, and the list is checked for
    /// operator placement before it is returned.
    /// </summary>
    public static List<Token> Parse(string expression, SktEvalHandler handler) {
      var ret = new List<Token>();
      var eval = new SktEvaluator(handler);
      var prevType = TokenType.None;
      int pos = 0;
      while (eval.GetToken(out Token evalTok, prevType, expression, ref pos)) {
        ret.Add(evalTok);
        prevType = evalTok.Type;
      }
      ValidateTokens(ret);
      return ret;
    }

    /// <summary>
    /// Applies IsIllegalOperator to each adjacent pair, starting from None, and rejects a list that
    /// ends with a function, unary or binary operator.
    /// </summary>
    static void ValidateTokens(IEnumerable<Token> tokList) {
      TokenType prevType = TokenType.None;
      foreach(var evalTok in tokList) {
        TokenType curType = evalTok.Type;
        if (IsIllegalOperator(prevType, curType)) {
          throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalOperator,
            _operator[(int) evalTok.Operator].Symbol);
        }
        prevType = evalTok.Type;
      }
      if (prevType == TokenType.Func || prevType == TokenType.Unary || prevType == TokenType.Binary) {
        throw new SktEvaluatorErrorException(SktEvaluatorError.IllegalEndOperator);
      }
    }

    /// <summary>
    /// Finds the next name at or after pos, skipping names followed by '(' and text inside double
    /// or single quotes. On success pos is set to the name's first character and var holds it
    /// upper-cased, so the caller must move pos past it before calling again. Word operators and
    /// constants such as AND or PI are returned like any other name.
    /// </summary>
    public static bool NextUsageOfVariableInExpression(string expr, ref int pos, out string var) {
      var = "";
      int len = expr.Length;
      for (int i = pos; i < len; i++) {
        if (char.IsLetter(expr[i]) || expr[i] == '_') {
          int start = i;
          while (i < len && (char.IsLetterOrDigit(expr[i]) || expr[i] == '_' || expr[i] == '.')) {
            var += expr[i];
            i++;
          }
          while (i < len && char.IsWhiteSpace(expr[i])) {
            i++;
          }
          // A name followed by '(' with optional spaces is a function call, so scanning continues
          // after it.
          if (i < len && expr[i] == '(') {
            var = "";
            continue;
          }
          var = var.ToUpper();
          pos = start;
          return true;
        }

        // Quoted text is skipped to its closing quote or the end.
        switch (expr[i]) {
          case '"':
            for (i++; i < len && expr[i] != '"'; i++) {
            }
            break;
          case '\'':
            for (i++; i < len && expr[i] != '\''; i++) {
            }
            break;
        }
      }
      return false;
    }

    /// <summary>
    /// Converts stored text ('.' decimal, ',' group or separator) into the culture's separators,
    /// first character only. A ',' or '.' is swapped only when a digit follows or it ends the text,
    /// so for de-DE 1.5 becomes 1,5 while the comma in MAX(1, 2) stays.
    /// </summary>
    public static void SwapToCultureDelimiters(CultureInfo ci, ref string dispCalc) {
      char decimalDelim = ci.NumberFormat.NumberDecimalSeparator[0];
      char groupDelim = ci.NumberFormat.NumberGroupSeparator[0];
      // Cultures that already use '.' and ',' need no change.
      if (decimalDelim == '.' && groupDelim == ',') return;
      int len = dispCalc.Length;
      // Each position is visited once and every replacement is a single character, so len stays
      // valid and a swapped character is not swapped back.
      for (int i = 0; i < len; i++) {
        char c = dispCalc[i];
        if (c == ',') {
          if (i + 1 >= len || char.IsNumber(dispCalc[i + 1])) {
            dispCalc = dispCalc.Substring(0, i) + groupDelim + dispCalc.Substring(i + 1);
          }
        } else if (c == '.' && (i + 1 >= len || char.IsNumber(dispCalc[i + 1]))) {
          dispCalc = dispCalc.Substring(0, i) + decimalDelim + dispCalc.Substring(i + 1);
        }
      }
    }

    /// <summary>
    /// Inverse of SwapToCultureDelimiters, testing the decimal delimiter first; for de-DE 1,5
    /// becomes 1.5.
    /// </summary>
    public static void SwapFromCultureDelimiters(CultureInfo ci, ref string realCalc) {
      char decimalDelim = ci.NumberFormat.NumberDecimalSeparator[0];
      char groupDelim = ci.NumberFormat.NumberGroupSeparator[0];
      if (decimalDelim == '.' && groupDelim == ',') return;
      int len = realCalc.Length;
      for (int i = 0; i < len; i++) {
        if (realCalc[i] == decimalDelim) {
          if (i + 1 >= len || char.IsNumber(realCalc[i + 1])) {
            realCalc = realCalc.Substring(0, i) + '.' + realCalc.Substring(i + 1);
          }
        } else if (realCalc[i] == groupDelim) {
          if (i + 1 >= len || char.IsNumber(realCalc[i + 1])) {
            realCalc = realCalc.Substring(0, i) + ',' + realCalc.Substring(i + 1);
          }
        }
      }
    }
  }
}
