/*
 * Evaluates infix formula text to a number, string or boolean in one left-to-right pass, using an
 * operator stack rather than a tree. GetToken reads one token at a time: numbers with optional
 * feet-and-inches notation, quoted strings, operators and function names found through a
 * first-character lookup table, and variables resolved through the EvalHandler.
 * CalculateProcessToken pushes each token onto a Stack and first reduces stacked operators that
 * bind at least as tightly as the incoming one; closing parentheses and the end of the text
 * trigger the remaining reductions. Comma separators chain function arguments into linked Result
 * cells that ProcessFunc hands to the function. The static operator table is built once, and its
 * order must match OperatorType, because enum values are used as array indexes.
 */
namespace Jalterel.Core.Project.Busi
{
  using System;
  using System.Text;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;

  using Jalterel.Core.Project.Busi;
  using Jalterel.Core.Project.Calculations;
  using Jalterel.Core.Calculations;
  using Jalterel.Core.ResourceStrings;
  using Jalterel.Core.ResourceStrings.General;

  public class Evaluator
  {
    /// <summary>
    /// Token category that drives both IsIllegalOperator and the switch in CalculateProcessToken:
    /// Result is a literal number or string, Variable a named value or built-in constant, Left and
    /// Right are the parentheses, and None only marks the position before the first token.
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
    /// Each value doubles as an index into _operator, so this order must match the entry order in
    /// InitOperators one for one; for example (int)SEPARATOR is 57, the last of the 58 entries.
    /// </summary>
    public enum OperatorType
    {
      RND_W_MIN,            // Func
      ASIN,                 // Func
      ACOS,                 // Func
      ATAN,                 // Func
      NZ_LT_EQ_NZ,          // Binary
      NZ_GT_EQ_NZ,          // Binary
      NZ_LT_GT_NZ,          // Binary
      ABS,                  // Func
      SQR,                  // Func
      RND,                  // Func
      RUP,                  // Func
      INT,                  // Func
      SIN,                  // Func
      COS,                  // Func
      TAN,                  // Func
      MAX,                  // Func
      MIN,                  // Func
      LEN,                  // Func
      LOG,                  // Func
      EXP,                  // Func
      AND,                  // Binary
      NOT,                  // Unary
      NZ_EQ_NZ,             // Binary
      NZ_LT_EQ,             // Binary
      NZ_GT_EQ,             // Binary
      NZ_LT_GT,             // Binary
      LT_EQ_NZ,             // Binary
      GT_EQ_NZ,             // Binary
      LT_GT_NZ,             // Binary
      NZ_LT_NZ,             // Binary
      NZ_GT_NZ,             // Binary
      EQ_NZ,                // Binary
      NZ_EQ,                // Binary
      NZ_LT,                // Binary
      NZ_GT,                // Binary
      LT_NZ,                // Binary
      GT_NZ,                // Binary
      OR,                   // Binary
      IF,                   // Func
      LARGER_OF_TWO,        // Binary
      SMALLER_OF_TWO,       // Binary
      LESS_EQUAL,           // Binary
      GRTR_EQUAL,           // Binary
      NOT_EQUAL,            // Binary
      EQUAL,                // Binary
      LEFT_PAREN,           // Left
      RIGHT_PAREN,          // Right
      UNARY_PLUS,           // Unary
      UNARY_MINUS,          // Unary
      POWER,                // Binary
      SQR2,                 // Unary
      TIMES,                // Binary
      /// <summary>
      /// IMP_MULTIPLY takes TIMES' value instead of a new one, so DIVIDE still follows TIMES and
      /// implied multiplication is evaluated exactly like "*".
      /// </summary>
      IMP_MULTIPLY = TIMES, // Binary
      DIVIDE,               // Binary
      PLUS,                 // Binary
      MINUS,                // Binary
      LESS_THAN,            // Binary
      GREATER,              // Binary
      SEPARATOR             // Binary
    }
    /// <summary>
    /// Decides whether an incoming operator of equal precedence first reduces the stacked one.
    /// RightToLeft does not, so "2^3^2" becomes 2^(3^2) = 512, and stacked commas keep their
    /// arguments in order.
    /// </summary>
    private enum Assoc
    {
      LeftToRight,
      RightToLeft
    };
    /// <summary>
    /// Value cell on the evaluation stack; next links to the following argument of a function call
    /// once Separator has run, and is otherwise null.
    /// </summary>
    public class Result
    {
      public object data;
      public Result next;

      public Result()
      {
      }

      /// <summary>
      /// Copies both the value and the argument link, so a copied slot keeps an argument chain but
      /// no longer shares the original cell, whose data may later be overwritten in place.
      /// </summary>
      public Result(Result peer)
      {
        this.data = peer.data;
        this.next = peer.next;
      }

      public object Data
      {
        get { return this.data; }
      }
    }
    /// <summary>
    /// Operators and functions receive their operands left to right in one array: two for binary,
    /// one for unary, and one or more for functions.
    /// </summary>
    private delegate object OperatorFunc(Result[] inParams);
    /// <summary>
    /// One row of the operator table: the symbol as matched in upper case, token kind,
    /// associativity, implementing function (null for the parentheses) and precedence, where a
    /// higher number binds tighter.
    /// </summary>
    private struct Operator
    {
      public string _symbol;
      public TokenType _type;
      public Assoc _assoc;
      public OperatorFunc _func;
      public int _precedence;
      public bool _nonNumericOnly;
      /// <summary>
      /// Equals both the OperatorType value and the entry's position in _operator; GetToken casts
      /// it back to set the token's operator.
      /// </summary>
      public int _index;

      public Operator(string symbol, TokenType type, Assoc assoc, OperatorFunc func, int precedence,
              bool nonNumericOnly, int index)
      {
        this._symbol = symbol;
        this._type = type;
        this._assoc = assoc;
        this._func = func;
        this._precedence = precedence;
        this._nonNumericOnly = nonNumericOnly;
        this._index = index;
      }
    }

    /// <summary>
    /// Supplies the Flags read during tokenizing and number parsing, and the EvalVar lookup for
    /// variable names; set once for each Calculate or Parse call.
    /// </summary>
    private EvalHandler _handler;

    /// <summary>
    /// Lowest first character among all operator symbols; subtracting it from an upper-cased
    /// character gives the bucket index into _operatorsByFirstChar.
    /// </summary>
    private static int _operatorFirstCharOffset;
    /// <summary>
    /// Operators grouped by the first character of their symbol, each group in table order;
    /// characters that start no operator have an empty group.
    /// </summary>
    private static Operator[][] _operatorsByFirstChar;
    /// <summary>
    /// Operator pushed when two operands, or an operand and "(" or a function, appear side by side;
    /// InitOperators sets it to IMP_MULTIPLY.
    /// </summary>
    private static OperatorType ImpliedMultiply;

    /// <summary>
    /// Built once by InitOperators, which also fills the three static fields above as a side
    /// effect.
    /// </summary>
    private static readonly Operator[] _operator = InitOperators();
    /// <summary>
    /// Fixed culture for parsing number text, so "." is the decimal point whatever the thread
    /// culture is; SwapFromCultureDelimiters converts culture-specific text into this form.
    /// </summary>
    private static readonly IFormatProvider _skipNumberCulture = new CultureInfo("en-US");

    private Evaluator(EvalHandler handler)
    {
      this._handler = handler;
    }

    /// <summary>
    /// Throws WrongNumParams unless exactly the expected count of arguments arrived; the message
    /// gives both counts.
    /// </summary>
    private static void CheckNumParameters(string func, Result[] p, int expecting)
    {
      int did = p.Length;
      if (did != expecting)
      {
        string msg = string.Format(RS.EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(func, did, expecting));
        throw new EvaluatorErrorException(EvaluatorError.WrongNumParams, msg);
      }
    }

    /// <summary>
    /// Inclusive range check, for example 1 to 2 for Rnd; a count outside it throws WrongNumParams.
    /// </summary>
    private static void CheckNumParameters(string func, Result[] p, int expectingLow, int expectingHigh)
    {
      int did = p.Length;
      if (did < expectingLow || did > expectingHigh)
      {
        string msg = string.Format(RS.EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(func, did, expectingLow, expectingHigh));
        throw new EvaluatorErrorException(EvaluatorError.WrongNumParams, msg);
      }
    }

    /// <summary>
    /// Checks every argument and reports the first one that is not a double, numbering arguments
    /// from 1 in the message. Callers test for EvalTypeHolder first, because a holder would fail
    /// this check.
    /// </summary>
    private static void CheckParamsForNumeric(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++)
      {
        object item = p[i].data;
        if (!(item is double))
        {
          string msg = string.Format(RS.EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(func,
            (i + 1).ToString()));
          throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
        }
      }
    }

    /// <summary>
    /// Same scan as the numeric check, but each argument must be a bool.
    /// </summary>
    private static void CheckParamsForBool(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++)
      {
        object item = p[i].data;
        if (!(item is bool))
        {
          string msg = string.Format(RS.EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(func,
            (i + 1).ToString()));
          throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
        }
      }
    }

    private static void CheckParamsForString(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++)
      {
        object item = p[i].data;
        if (!(item is string))
        {
          string msg = string.Format(RS.EVAL_EXPECTING_A_STRING_FOR_PARAMETER(func, (i + 1).ToString()));
          throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
        }
      }
    }

    /// <summary>
    /// Comma operator: links the left argument cell to the right one and keeps the left value.
    /// Because "," is RightToLeft, "MAX(1,2,3)" stacks all three values and reduces from the right:
    /// cell 2 links to 3, then cell 1 links to 2, which gives the chain 1, 2, 3 that ProcessFunc
    /// reads. ProcessStack writes the returned value back into p[0] itself, so the link survives.
    /// </summary>
    private static object Separator(Result[] p)
    {
      p[0].next = p[1];
      return p[0].data;
    }

    /// <summary>
    /// The single-argument functions follow this order: count check; an EvalTypeHolder argument is
    /// returned unchanged instead of being type-checked; then the numeric check and the math call.
    /// </summary>
    private static object Abs(Result[] p)
    {
      CheckNumParameters("Abs", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Abs", p);
      return Math.Abs((double) p[0].data);
    }

    /// <summary>
    /// Also reached through the unary "~" operator, so "~9" is 3. A value that SysMath.IsNegative
    /// reports as negative throws NegativeSquareRoot with the value as text.
    /// </summary>
    private static object Sqr(Result[] p)
    {
      CheckNumParameters("Sqr", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Sqr", p);
      double endVal = (double) p[0].data;
      if (SysMath.IsNegative(endVal))
      {
        throw new EvaluatorErrorException(EvaluatorError.NegativeSquareRoot, endVal.ToString());
      }
      return Math.Sqrt(endVal);
    }

    /// <summary>
    /// One argument rounds to a whole number. A second argument gives the digit count, truncated
    /// toward zero, so RND(x, 2.9) rounds to 2 digits; SysMath.Round does the rounding.
    /// </summary>
    private static object Rnd(Result[] p)
    {
      int nump = p.Length;
      CheckNumParameters("Rnd", p, 1, 2);
      if (nump == 1)
      {
        if (p[0].data is EvalTypeHolder)
          return p[0].data;
        CheckParamsForNumeric("Rnd", p);
        return SysMath.Round((double) p[0].data, 0);
      }
      // With two arguments, a holder in either one yields a new EvalTypeHolder.
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("Rnd", p);
      return SysMath.Round((double) p[0].data, (int) ((double) p[1].data));
    }

    /// <summary>
    /// Rounds to a whole number with a lower bound: the optional second argument is the minimum, 1
    /// by default. A value that SysMath.IsZero accepts as zero returns 0 before the bound applies,
    /// so RNDWMIN(0) is 0, RNDWMIN(-5) is 1 and RNDWMIN(7.6, 10) is 10.
    /// </summary>
    private static object RndWMin(Result[] p)
    {
      int nump = p.Length;
      CheckNumParameters("RndWMin", p, 1, 2);
      if (nump == 1)
      {
        if (p[0].data is EvalTypeHolder)
          return p[0].data;
        CheckParamsForNumeric("RndWMin", p);
        double endVal;
        endVal = (double) p[0].data;
        if (SysMath.IsZero(endVal))
          return 0.0;

        return Math.Max(SysMath.Round(endVal, 0), 1);
      }
      else
      {
        if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
          return new EvalTypeHolder();
        CheckParamsForNumeric("RndWMin", p);
        double val;
        val = (double) p[0].data;
        if (SysMath.IsZero(val))
          return 0.0;
        double rounded, min;
        rounded = SysMath.Round(val, 0);
        min = (double) p[1].data;

        return Math.Max(rounded, min);
      }
    }

    /// <summary>
    /// Rounds to 6 decimals before taking the ceiling, so binary noise such as 2.0000000001 gives 2
    /// rather than 3.
    /// </summary>
    private static object Rup(Result[] p)
    {
      CheckNumParameters("Rup", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Rup", p);
      return Math.Ceiling(SysMath.Round((double) p[0].data, 6));
    }

    /// <summary>
    /// Same 6-decimal rounding before the floor; the floor moves toward negative infinity, so
    /// INT(-2.5) is -3.
    /// </summary>
    private static object Int(Result[] p)
    {
      CheckNumParameters("Int", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Int", p);
      return Math.Floor(SysMath.Round((double) p[0].data, 6));
    }

    private static object Sin(Result[] p)
    {
      CheckNumParameters("Sin", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Sin", p);
      return Math.Sin((double) p[0].data);
    }

    private static object Cos(Result[] p)
    {
      CheckNumParameters("Cos", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Cos", p);
      return Math.Cos((double) p[0].data);
    }

    private static object Tan(Result[] p)
    {
      CheckNumParameters("Tan", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Tan", p);
      return Math.Tan((double) p[0].data);
    }

    /// <summary>
    /// Takes any number of arguments with no count check, because ProcessFunc always passes at
    /// least one. A holder anywhere yields a holder; otherwise the largest value is kept, so MAX(3,
    /// 7, 5) is 7.
    /// </summary>
    private static object Max(Result[] p)
    {
      for (int i = 0, n = p.Length; i < n; i++)
      {
        if (p[i].data is EvalTypeHolder)
          return new EvalTypeHolder();
      }
      CheckParamsForNumeric("Max", p);
      double endVal;
      endVal = (double) p[0].data;
      for (int i = 1, n = p.Length; i < n; i++)
      {
        double val = (double) p[i].data;
        if (val > endVal)
          endVal = val;
      }
      return endVal;
    }

    /// <summary>
    /// Same as Max, but Math.Min keeps the smallest value.
    /// </summary>
    private static object Min(Result[] p)
    {
      for (int i = 0, n = p.Length; i < n; i++)
      {
        if (p[i].data is EvalTypeHolder)
          return new EvalTypeHolder();
      }
      CheckParamsForNumeric("Min", p);
      double minVal;
      minVal = (double) p[0].data;
      for (int i = 1, n = p.Length; i < n; i++)
      {
        minVal = Math.Min((double) p[i].data, minVal);
      }
      return minVal;
    }

    private static object Asin(Result[] p)
    {
      CheckNumParameters("Asin", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Asin", p);
      return Math.Asin((double) p[0].data);
    }

    private static object Acos(Result[] p)
    {
      CheckNumParameters("Acos", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Acos", p);
      return Math.Acos((double) p[0].data);
    }

    private static object Atan(Result[] p)
    {
      CheckNumParameters("Atan", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Atan", p);
      return Math.Atan((double) p[0].data);
    }

    /// <summary>
    /// Natural logarithm through Math.Log, which returns negative infinity for 0 and NaN for
    /// negative input instead of throwing.
    /// </summary>
    private static object Log(Result[] p)
    {
      CheckNumParameters("Log", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Log", p);
      return Math.Log((double) p[0].data);
    }

    private static object Exp(Result[] p)
    {
      CheckNumParameters("Exp", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Exp", p);
      return Math.Exp((double) p[0].data);
    }

    /// <summary>
    /// Shared gate for the "@" comparisons. It returns false when either side is an EvalTypeHolder,
    /// so the caller yields a holder. It throws IllegalType when the sides differ in type or are
    /// not doubles, so true means both are doubles.
    /// </summary>
    private static bool Validate(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return false;

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (!(p[0].data is double))
      {
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<");
      }
      return true;
    }

    /// <summary>
    /// "@" on a side means that operand must be nonzero for the result to be true; here both sides
    /// must be, so "0 @&lt;=@ 5" is false and "2 @&lt;=@ 5" is true. The order tests use the sign
    /// of SysMath.CompareDoubles.
    /// </summary>
    private static object NzLtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) <= 0);
    }

    private static object NzGtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) >= 0);
    }

    private static object NzLtGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) != 0);
    }

    private static object NzEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) == 0);
    }

    /// <summary>
    /// Only the left operand must be nonzero: "0 @&lt;= 5" is false because the left side is zero,
    /// even though 0 &lt;= 5 holds.
    /// </summary>
    private static object NzLtEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) <= 0);
    }

    private static object NzGtEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) >= 0);
    }

    private static object NzLtGt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) != 0);
    }

    /// <summary>
    /// Mirror of the left-side forms: only the right operand must be nonzero, so "-3 &lt;=@ 0" is
    /// false although -3 &lt;= 0.
    /// </summary>
    private static object LtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) <= 0);
    }

    private static object GtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) >= 0);
    }

    private static object LtGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) != 0);
    }

    private static object NzLtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) < 0);
    }

    private static object NzGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) > 0);
    }

    /// <summary>
    /// EqNz and NzEq need only the marked side to be nonzero. Equality then forces the other side
    /// to match, so "0 =@ 0" is false and "4 =@ 4" is true.
    /// </summary>
    private static object EqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) == 0);
    }

    private static object NzEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) == 0);
    }

    private static object NzLt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) < 0);
    }

    private static object NzGt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(leftVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) > 0);
    }

    private static object LtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) < 0);
    }

    private static object GtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;
      return (SysMath.CompareDoubles(rightVal, 0.0) != 0)
        && (SysMath.CompareDoubles(leftVal, rightVal) > 0);
    }

    /// <summary>
    /// Returns the larger number; on a tie, as judged by SysMath.CompareDoubles, the left operand
    /// is returned.
    /// </summary>
    private static object LargerOfTheTwo(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("LargerOfTheTwo", p);
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;

      if (SysMath.CompareDoubles(leftVal, rightVal) >= 0)
        return leftVal;
      else
        return rightVal;
    }

    private static object SmallerOfTheTwo(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("SmallerOfTheTwo", p);
      double leftVal, rightVal;
      leftVal = (double) p[0].data;
      rightVal = (double) p[1].data;

      if (SysMath.CompareDoubles(leftVal, rightVal) <= 0)
        return leftVal;
      else
        return rightVal;
    }

    /// <summary>
    /// Returns the string length as a double so it can mix with arithmetic, for example LEN("abc")
    /// + 1 is 4.
    /// </summary>
    private static object Len(Result[] p)
    {
      CheckNumParameters("Len", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForString("Len", p);
      return (double) (((string) p[0].data).Length);
    }

    /// <summary>
    /// All three arguments are evaluated before If runs, so a holder in the branch that is not
    /// taken still makes the result a holder. The first argument must be a bool, and the chosen
    /// branch is returned as it is, whatever its type.
    /// </summary>
    private static object If(Result[] p)
    {
      CheckNumParameters("If", p, 3);
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder) || (p[2].data is EvalTypeHolder))
        return new EvalTypeHolder();
      if (!(p[0].data is bool))
      {
        string msg;
        msg = RS.EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if ((bool) p[0].data)
        return p[1].data;
      else
        return p[2].data;
    }

    /// <summary>
    /// Unary "+" still rejects non-numbers, so +"a" throws IllegalType.
    /// </summary>
    private static object UnaryPlus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("UnaryPlus", p);
      return (double) p[0].data;
    }

    private static object UnaryMinus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("UnaryMinus", p);
      return -((double) p[0].data);
    }

    private static object Power(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("Power", p);
      return Math.Pow((double) p[0].data, (double) p[1].data);
    }

    private static object Times(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("Multiply", p);
      return (double) p[0].data * (double) p[1].data;
    }

    /// <summary>
    /// A denominator that SysMath.IsZero treats as zero throws DivideBy0 instead of producing
    /// infinity.
    /// </summary>
    private static object Divide(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("Divide", p);
      double denominatorVal;
      denominatorVal = (double) p[1].data;
      if (SysMath.IsZero(denominatorVal))
      {
        throw new EvaluatorErrorException(EvaluatorError.DivideBy0);
      }
      return (double) p[0].data / denominatorVal;
    }

    /// <summary>
    /// Two strings concatenate, so "a" + "b" gives ab; a string mixed with a number fails the
    /// numeric check.
    /// </summary>
    private static object Plus(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data is string && p[1].data is string)
        return (string) p[0].data + (string) p[1].data;

      CheckParamsForNumeric("Plus", p);
      return (double) p[0].data + (double) p[1].data;
    }

    private static object Minus(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForNumeric("Minus", p);
      return (double) p[0].data - (double) p[1].data;
    }

    /// <summary>
    /// Both operands are already evaluated when And runs, so there is no short-circuit; both must
    /// be bool.
    /// </summary>
    private static object And(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForBool("And", p);
      return (bool) p[0].data && (bool) p[1].data;
    }

    private static object Or(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      CheckParamsForBool("Or", p);
      return (bool) p[0].data || (bool) p[1].data;
    }

    private static object LogicalNot(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForBool("Not", p);
      return !(bool) p[0].data;
    }

    /// <summary>
    /// Relational operators need both operands of the same runtime type. Doubles are compared
    /// through SysMath.CompareDoubles and strings through string.CompareTo, which uses the current
    /// culture's ordering; bools and other types throw IllegalType.
    /// </summary>
    private static object LessThan(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data is double)
        return SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) < 0;
      else if (p[0].data is string)
        return ((string) p[0].data).CompareTo((string) p[1].data) < 0;
      else
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<");
    }

    private static object GreaterThan(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (p[0].data.GetType() == 0.0.GetType())
      {
        return SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) > 0;
      }
      else if (p[0].data.GetType() == typeof (string))
      {
        return ((string) p[0].data).CompareTo((string) p[1].data) > 0;
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, ">");
    }

    private static object LessThanEquals(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (p[0].data.GetType() == 0.0.GetType())
      {
        return SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) <= 0;
      }
      else if (p[0].data.GetType() == typeof (string))
      {
        return ((string) p[0].data).CompareTo((string) p[1].data) <= 0;
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<=");
    }

    private static object GreaterThanEquals(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (p[0].data.GetType() == 0.0.GetType())
      {
        return SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) >= 0;
      }
      else if (p[0].data.GetType() == typeof (string))
      {
        return ((string) p[0].data).CompareTo((string) p[1].data) >= 0;
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, ">=");
    }

    /// <summary>
    /// Unlike the ordering operators, equality also accepts two bools, so TRUE = FALSE is valid and
    /// gives false.
    /// </summary>
    private static object Equals(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (p[0].data.GetType() == 0.0.GetType())
      {
        return (SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) == 0);
      }
      else if (p[0].data.GetType() == typeof (string))
      {
        return ((string) p[0].data).CompareTo((string) p[1].data) == 0;
      }
      else if (p[0].data is bool)
      {
        return (bool) p[0].data == (bool) p[1].data;
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "==");
    }

    private static object NotEquals(Result[] p)
    {
      if ((p[0].data is EvalTypeHolder) || (p[1].data is EvalTypeHolder))
        return new EvalTypeHolder();

      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg;
        msg = RS.EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      else if (p[0].data.GetType() == 0.0.GetType())
      {
        return (SysMath.CompareDoubles((double) p[0].data, (double) p[1].data) != 0);
      }
      else if (p[0].data.GetType() == typeof (string))
      {
        return ((string) p[0].data).CompareTo((string) p[1].data) != 0;
      }
      else if (p[0].data is bool)
      {
        return !((bool) p[0].data == (bool) p[1].data);
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "!=");
    }

    /// <summary>
    /// Builds the operator table, where three orderings matter. Each entry's position must equal
    /// its OperatorType value. Within a first character, "&lt;=@" comes before "&lt;=" and "&lt;",
    /// so the longest match wins. The unary "+" and "-" precede the binary ones, which lets
    /// IsIllegalOperator choose between them by position. Precedence runs from 1 for "," up to 12
    /// for the parentheses.
    /// </summary>
    private static Operator[] InitOperators()
    {

      Operator[] op = new Operator[]
      {
        // Operator(symbol, type, assoc, func, precedence, nonNumericOnly, index),
        new Operator("RNDWMIN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(RndWMin), 11, false, (int)OperatorType.RND_W_MIN),
        new Operator("ASIN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Asin), 11, false, (int)OperatorType.ASIN),
        new Operator("ACOS", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Acos), 11, false, (int)OperatorType.ACOS),
        new Operator("ATAN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Atan), 11, false, (int)OperatorType.ATAN),
        new Operator("@<=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLtEqNz), 5, false, (int)OperatorType.NZ_LT_EQ_NZ),
        new Operator("@>=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzGtEqNz), 5, false, (int)OperatorType.NZ_GT_EQ_NZ),
        new Operator("@<>@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLtGtNz), 5, false, (int)OperatorType.NZ_LT_GT_NZ),
        
        new Operator("ABS", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Abs), 11, false, (int)OperatorType.ABS),
        new Operator("SQR", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Sqr), 11, false, (int)OperatorType.SQR),
        new Operator("RND", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Rnd), 11, false, (int)OperatorType.RND),
        new Operator("RUP", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Rup), 11, false, (int)OperatorType.RUP),
        new Operator("INT", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Int), 11, false, (int)OperatorType.INT),
        new Operator("SIN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Sin), 11, false, (int)OperatorType.SIN),
        new Operator("COS", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Cos), 11, false, (int)OperatorType.COS),
        new Operator("TAN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Tan), 11, false, (int)OperatorType.TAN),
        new Operator("MAX", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Max), 11, false, (int)OperatorType.MAX),
        new Operator("MIN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Min), 11, false, (int)OperatorType.MIN),
        new Operator("LEN", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Len), 11, true, (int)OperatorType.LEN),
        new Operator("LOG", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Log), 11, false, (int)OperatorType.LOG),
        new Operator("EXP", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(Exp), 11, false, (int)OperatorType.EXP),
        new Operator("AND", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(And), 3, true, (int)OperatorType.AND),
        new Operator("NOT", TokenType.Unary, Assoc.RightToLeft, new 
          OperatorFunc(LogicalNot), 10, true, (int)OperatorType.NOT),
        new Operator("@=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzEqNz), 4, false, (int)OperatorType.NZ_EQ_NZ),
        new Operator("@<=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLtEq), 5, false, (int)OperatorType.NZ_LT_EQ),
        new Operator("@>=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzGtEq), 5, false, (int)OperatorType.NZ_GT_EQ),
        new Operator("@<>", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLtGt), 5, false, (int)OperatorType.NZ_LT_GT),
        new Operator("<=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LtEqNz), 5, false, (int)OperatorType.LT_EQ_NZ),
        new Operator(">=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(GtEqNz), 5, false, (int)OperatorType.GT_EQ_NZ),
        new Operator("<>@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LtGtNz), 4, false, (int)OperatorType.LT_GT_NZ),
        new Operator("@<@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLtNz), 5, false, (int)OperatorType.NZ_LT_NZ),
        new Operator("@>@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzGtNz), 5, false, (int)OperatorType.NZ_GT_NZ),
        new Operator("=@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(EqNz), 4, false, (int)OperatorType.EQ_NZ),
        new Operator("@=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzEq), 4, false, (int)OperatorType.NZ_EQ),
        new Operator("@<", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzLt), 5, false, (int)OperatorType.NZ_LT),
        new Operator("@>", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NzGt), 5, false, (int)OperatorType.NZ_GT),
        new Operator("<@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LtNz), 5, false, (int)OperatorType.LT_NZ),
        new Operator(">@", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(GtNz), 5, false, (int)OperatorType.GT_NZ),
        new Operator("OR", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Or), 2, true, (int)OperatorType.OR),
        new Operator("IF", TokenType.Func, Assoc.LeftToRight, new 
          OperatorFunc(If), 11, true, (int)OperatorType.IF),
        new Operator("?>", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LargerOfTheTwo), 5, true, (int)OperatorType.LARGER_OF_TWO),
        new Operator("?<", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(SmallerOfTheTwo), 5, true, (int)OperatorType.SMALLER_OF_TWO),
        new Operator("<=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LessThanEquals), 5, true, (int)OperatorType.LESS_EQUAL),
        new Operator(">=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(GreaterThanEquals), 5, true, (int)OperatorType.GRTR_EQUAL),
        new Operator("!=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(NotEquals), 4, true, (int)OperatorType.NOT_EQUAL),
        new Operator("=", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Equals), 4, true, (int)OperatorType.EQUAL),
        new Operator("(", TokenType.Left, Assoc.LeftToRight, null, 12, false, 
          (int)OperatorType.LEFT_PAREN),
        new Operator(")", TokenType.Right, Assoc.LeftToRight, null, 12, false, 
          (int)OperatorType.RIGHT_PAREN),
        new Operator("+", TokenType.Unary, Assoc.RightToLeft, new 
          OperatorFunc(UnaryPlus), 9, false, (int)OperatorType.UNARY_PLUS),
        new Operator("-", TokenType.Unary, Assoc.RightToLeft, new 
          OperatorFunc(UnaryMinus), 9, false, (int)OperatorType.UNARY_MINUS),
        new Operator("^", TokenType.Binary, Assoc.RightToLeft, new
          OperatorFunc(Power), 8, false, (int)OperatorType.POWER),
        new Operator("~", TokenType.Unary, Assoc.RightToLeft, new
          OperatorFunc(Sqr), 8, false, (int)OperatorType.SQR2),
        new Operator("*", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Times), 7, false, (int)OperatorType.TIMES),
        new Operator("/", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Divide), 7, false, (int)OperatorType.DIVIDE),
        new Operator("+", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Plus), 6, false, (int)OperatorType.PLUS),
        new Operator("-", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(Minus), 6, false, (int)OperatorType.MINUS),
        new Operator("<", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(LessThan), 5, true, (int)OperatorType.LESS_THAN),
        new Operator(">", TokenType.Binary, Assoc.LeftToRight, new 
          OperatorFunc(GreaterThan), 5, true, (int)OperatorType.GREATER), 
        new Operator(",", TokenType.Binary, Assoc.RightToLeft, new 
          OperatorFunc(Separator), 1, false, (int)OperatorType.SEPARATOR)
      };
      // Implied multiplication reuses the TIMES entry, so it takes precedence 7, left-to-right
      // associativity and the Times function.
      ImpliedMultiply = OperatorType.IMP_MULTIPLY;
      InitOperatorsByFirstChar(op);
      return op;
    }

    // This function is needed to expedite the readup of the next token in the string.
    // Organize the operators into groups by the first character of each.  There is a pretty
    // big speedup effect.  Note that the order of symbols in the operators array
    // is significant.  Symbols in the list are sorted by length from longest to shortest.
    private static void InitOperatorsByFirstChar(Operator[] ops)
    {
      // Finds the lowest and highest first characters so buckets can be indexed by character minus
      // the lowest; for this table these are "!" and "~".
      char low = ops[0]._symbol[0];
      char high = low;
      // 58 is the count of table entries and of OperatorType values; an added operator needs it
      // raised here and in the two loops below.
      for (int i = 1; i < 58; i++)
      {
        char cur = ops[i]._symbol[0];
        if (cur < low)
        {
          low = cur;
        }
        if (cur > high)
        {
          high = cur;
        }
      }
      int len = high - low + 1;
      _operatorFirstCharOffset = low;
      // The first pass counts entries for each first character. The counts then size each bucket
      // and, counted back down, place the entries.
      int[] churn = new int[len];
      for (int i = 0; i < 58; i++)
      {
        int j = ops[i]._symbol[0] - _operatorFirstCharOffset;
        churn[j]++;
      }
      _operatorsByFirstChar = new Operator[len][];
      for (int i = 0; i < len; i++)
      {
        _operatorsByFirstChar[i] = new Operator[churn[i]];
      }
      for (int i = 0; i < 58; i++)
      {
        int j = ops[i]._symbol[0] - _operatorFirstCharOffset;
        // The slot is the bucket size minus the entries still to place, so the first entry met
        // goes to slot 0. For "-" the bucket size is 2: unary minus lands at 0 and binary minus at
        // 1, which keeps table order inside every bucket.
        int curInit = _operatorsByFirstChar[j].Length - churn[j];
        _operatorsByFirstChar[j][curInit] = ops[i];
        churn[j]--;
      }
    }

    /// <summary>
    /// Rejects an operator kind that cannot follow the previous token. A binary operator cannot
    /// start the text or follow a binary operator or "(". A unary one cannot follow an operand, ")"
    /// or a function name. GetToken relies on this to choose between unary and binary "-": in "3-2"
    /// the unary match is illegal after a Result, so the binary entry is taken. A ")" right after
    /// "(" or an operator, as in "()" or "2+)", is rejected too.
    /// </summary>
    private static bool IsIllegalOperator(TokenType prevType, TokenType curType)
    {
      if ((prevType == TokenType.None) || 
        (prevType == TokenType.Binary) || 
        (prevType == TokenType.Left))
      {
        if (curType == TokenType.Binary)
          return true;
      }

      if ((prevType == TokenType.Result) || 
        (prevType == TokenType.Variable) || 
        (prevType == TokenType.Func) || 
        (prevType == TokenType.Right))
      {
        if (curType == TokenType.Unary)
          return true;
      }
      if ((prevType == TokenType.Left) || 
        (prevType == TokenType.Unary) || 
        (prevType == TokenType.Binary))
      {
        if (curType == TokenType.Right)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Advances past whitespace and returns true once the end is reached; ending right after a
    /// function name or an operator, as in "2+", throws IllegalEndOperator.
    /// </summary>
    private static bool SkipWhiteSpace(string expression, ref int curPos, TokenType prevType)
    {
      int len = expression.Length;
      while ((curPos < len) && char.IsWhiteSpace(expression, curPos))
      {
        curPos++;
      }
      if (curPos == len)
      {
        // Check that the expression did not end with a binary or unary operator.
        if ((prevType == TokenType.Func || 
          (prevType == TokenType.Unary) || 
          (prevType == TokenType.Binary)))
          throw new EvaluatorErrorException(EvaluatorError.IllegalEndOperator);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Same skip without the end check, used inside number text.
    /// </summary>
    private static void SkipWhiteSpaceRaw(string expression, ref int curPos)
    {
      int len = expression.Length;
      while ((curPos < len) && char.IsWhiteSpace(expression, curPos))
      {
        curPos++;
      }
    }

    /// <summary>
    /// Scans the longest number prefix: digits, an optional "." and more digits, then an exponent
    /// only when E is followed by a sign. It parses that span with the en-US culture, so "1.5E-3"
    /// gives 0.0015. curPos is left just past the span; false means the span did not parse, or the
    /// text ended right after E or its sign.
    /// </summary>
    private static bool SkipNumber(string expression, ref int curPos, out double val)
    {
      val = 0;
      int strt = curPos;
      int len = expression.Length;
      bool atEnd = false;
      while (char.IsDigit(expression, curPos))
      {
        curPos++;
        if (curPos >= len)
        {
          atEnd = true;
          break;
        }
      }
      if (!atEnd && (expression[curPos] == '.'))
      {
        curPos++;
        atEnd = curPos >= len;
      }
      if (!atEnd)
      {
        while (char.IsDigit(expression, curPos))
        {
          curPos++;
          if (curPos >= len)
          {
            atEnd = true;
            break;
          }
        }
      }
      if (!atEnd && (char.ToUpper(expression[curPos]) == 'E'))
      {
        curPos++;
        if (curPos >= len)
          return false;
        if ((expression[curPos] == '-') || (expression[curPos] == '+'))
        {
          curPos++;
          if (curPos >= len)
            return false;
          while (char.IsDigit(expression, curPos))
          {
            curPos++;
            if (curPos >= len)
              break;
          }
        }
        else
        {
          // An E without a sign is not an exponent; stepping back leaves it out of the parsed
          // span.
          curPos--;
        }
      }
      return double.TryParse(expression.Substring(strt, curPos - strt), 
        NumberStyles.Any, _skipNumberCulture, out val);
    }

    /// <summary>
    /// Turns the text collected by GetNumber into a value. A plain number is returned as it is;
    /// otherwise the rest is read as feet and inches, and the result is in feet. A second run of
    /// digits, as in "1 2", throws IllegalNumber, as does anything left after the inches.
    /// </summary>
    private void GetValue(string numStr, ref int curPos, out double result)
    {
      int len = numStr.Length;
      // A "." that is not followed by a digit, as in a lone ".", cannot begin a number.
      if ((numStr[curPos] == '.') && ((curPos+1 == len)||(!char.IsDigit(numStr, curPos + 1))))
      {
        throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
      }
      // Text starting with "," has no feet part: result starts at 0 and the inches after the comma
      // are added below, so ",6" gives 0.5.
      if (numStr[curPos] == ',')
      {
        result = 0;
      }
      else
      {
        if (!SkipNumber(numStr, ref curPos, out result))
          throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
        SkipWhiteSpaceRaw(numStr, ref curPos);
        if (curPos == len)
          return;
      }
      char ch = numStr[curPos];
      if ((ch == '.') || (char.IsDigit(ch)))
      {
        throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
      }
      // With feet and inches disabled, whatever follows the first number is left unread and that
      // number is the result.
      if ((this._handler.Flags & EvaluatorFlags.NoFeetInches) > 0)
        return;
      switch (ch)
      {
        // A double quote right after the number marks it as inches, so 18" becomes 18 / 12 = 1.5
        // and nothing may follow.
        case '"':
          curPos++;
          result /= 12;
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos != len)
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
          break;
        // An apostrophe or comma ends the feet part. The inches number follows, optionally after
        // "'," and optionally ending in a double quote; a separator with nothing after it, as in
        // 5', leaves just the feet value.
        case '\'':
        case ',':
          char sep = ch;
          curPos++;

          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos >= len)
            break;
          ch = numStr[curPos];
          if ((sep == '\'') && (ch == ','))
          { 
            // Can only allow the "'," version.  
            curPos++;
            SkipWhiteSpaceRaw(numStr, ref curPos);
          }

          double secVal;
          if (!SkipNumber(numStr, ref curPos, out secVal))
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
          SkipWhiteSpaceRaw(numStr, ref curPos);

          if ((curPos != len) && (numStr[curPos] == '"'))
          {
            curPos++;
            SkipWhiteSpaceRaw(numStr, ref curPos);
          }

          if (curPos != len)
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
          // Inches convert to feet: 5'6" or 5,6 gives 5 + 6 / 12 = 5.5.
          result = result + secVal / 12;
          break;
      }
    }
    
    /// <summary>
    /// Collects the characters that can form a number token: digits, ".", spaces and, unless
    /// NoFeetInches is set, the apostrophe, double quote and comma of feet-and-inches notation. It
    /// then hands them to GetValue. A number right after an operand, function name or ")", as in "x
    /// 2", is reported as MissingOperator rather than read as implied multiplication.
    /// </summary>
    private void GetNumber(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      string curVal = "";
      if ((prevType == TokenType.Result) ||
        (prevType == TokenType.Variable) ||
        (prevType == TokenType.Func) ||
        (prevType == TokenType.Right))
      {
        throw new EvaluatorErrorException(EvaluatorError.MissingOperator, expression);
      }
      evalTok.type = TokenType.Result;
      evalTok.StartPosition = curPos;
      int len = expression.Length;
      char prevChar = '\0';
      bool foundE = false;
      while (curPos < len)
      {
        // An E counts as an exponent only when the next character is a sign. In "2E5" the loop
        // stops at 5 and the E is put back below, so it is read as part of the next token.
        if (foundE && (expression[curPos] != '+') && (expression[curPos] != '-'))
        {
          break;
        }
        if (char.IsDigit(expression[curPos]) ||
          (expression[curPos] == '.') ||
          (expression[curPos] == ' '))
        {
          curVal += expression[curPos];
        }
        else if (((this._handler.Flags & EvaluatorFlags.NoFeetInches) == 0) && 
          ((expression[curPos] == '\'') || (expression[curPos] == '"') || (expression[curPos] == ',')))
        {
          curVal += expression[curPos];
        }
        else if (foundE)
        {
          // The E is appended only now, together with its sign, because it was not appended when
          // first seen.
          curVal += "E" + expression[curPos];
          foundE = false;
        }
        else if ((char.ToUpper(expression[curPos]) == 'E') &&
          (char.IsDigit(prevChar) || (prevChar == '.')))
        {
          foundE = true;
        }
        else
        {
          break;
        }
        curPos++;
        prevChar = expression[curPos - 1];
      }
      if (foundE)
      {
        curPos--;
      }
      int tmp = 0;
      double doubleVal;
      GetValue(curVal, ref tmp, out doubleVal);
      evalTok.Result.data = doubleVal;
    }


    /// <summary>
    /// Reads a double-quoted string literal. A backslash is dropped and the character after it kept
    /// as it is, so "a\"b" yields a"b. A missing closing quote throws MissingQuote, and, as with
    /// numbers, a string may not follow an operand or ")".
    /// </summary>
    private static void GetString(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      if ((prevType == TokenType.Result) ||
        (prevType == TokenType.Variable) ||
        (prevType == TokenType.Func) ||
        (prevType == TokenType.Right))
      {
        throw new EvaluatorErrorException(EvaluatorError.MissingOperator, expression);
      }
      int len = expression.Length;
      evalTok.type = TokenType.Result;
      evalTok.StartPosition = curPos;
      string curVal;
      curVal = "";
      curPos++;
      if (curPos >= len)
      {
        throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
      }
      while (expression[curPos] != '"')
      {
        if (expression[curPos] == '\\')
        {
          curPos++;
          if (curPos >= len)
          {
            throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
          }
        }
        curVal += expression[curPos];
        curPos++;
        if (curPos >= len)
        {
          throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
        }
      }
      evalTok.Result.data = curVal;
      curPos++;
    }

    /// <summary>
    /// PI, TRUE and FALSE match in any letter case and take priority over handler variables of the
    /// same name.
    /// </summary>
    private static bool IsBuiltInConst(string name, Result result)
    {
      switch(name.ToUpper())
      {
        case "PI":
          result.data = Math.PI;
          return true;
        case "FALSE":
          result.data = false;
          return true;
        case "TRUE":
          result.data = true;
          return true;
      }
      return false;
    }

    /// <summary>
    /// Reads a name of letters, digits, "_", "." and ":", and sets the token's value from a
    /// built-in constant or from the handler's EvalVar. An unknown name throws UndefinedVar; when
    /// SysLang.ReplaceDataSetLanguage is set, the name is first passed through it.
    /// </summary>
    private void GetVariable(Token evalTok, string expression, ref int curPos, string culture)
    {
      StringBuilder curVal = new StringBuilder();
      evalTok.type = TokenType.Variable;
      evalTok.StartPosition = curPos;
      int len = expression.Length;
      do
      {
        curVal.Append(expression[curPos]);
        curPos++;
      } while ((curPos < len) && 
        (char.IsLetterOrDigit(expression, curPos) || 
        (expression[curPos] == '_') || 
        (expression[curPos] == '.') || 
        (expression[curPos] == ':')));
      string varName = curVal.ToString();
      evalTok.Reference = varName;
      if (!IsBuiltInConst(varName, evalTok.Result))
      {
        object objVal;
        if (!this._handler.EvalVar(varName, out objVal))
        {
          string varNameRepl = varName;
          if(SysLang.ReplaceDataSetLanguage != null)
          {
            string cult;
            cult = culture;
            // Culture fallback for that translation: the caller's culture, then the default thread
            // culture, then en-US.
            if(cult == null)
            {
              if(CultureInfo.DefaultThreadCurrentCulture != null)
              {
                cult = CultureInfo.DefaultThreadCurrentCulture.Name;
              }
              if(cult == null)
              {
                cult = "en-US";
              }
            }
            varNameRepl = (string) SysLang.ReplaceDataSetLanguage(SysLang.CoreUIDataPiece.CalcToDisplay, cult, varName);
          }
          throw new EvaluatorErrorException(EvaluatorError.UndefinedVar, varNameRepl);
        }
        if (objVal is int) // This should never be necessary
          objVal = (double) ((int) objVal);
        evalTok.Result.data = objVal;
      }
    }

    /// <summary>
    /// Overload used by Parse; no culture is passed, so messages and name translation fall back to
    /// their defaults.
    /// </summary>
    private bool GetToken(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      return GetToken(evalTok, prevType, expression, ref curPos, null);
    }
    
    /// <summary>
    /// Reads the token at curPos into evalTok and moves curPos past it, returning false only at the
    /// end of the text. The order of attempts matters: numbers and strings first, then operators by
    /// longest match in the first-character bucket, then variables. A character that starts none of
    /// these throws UnknownOperator.
    /// </summary>
    private bool GetToken(Token evalTok, TokenType prevType, string expression, ref int curPos, string culture)
    {
      int illegalOperatorIndex = -1;
      int len;
      len = expression.Length;
      
      if (SkipWhiteSpace(expression, ref curPos, prevType)) 
        return false;
      // A comma starts a number, for inches written as ",6", unless NoFeetInches is set; only then
      // can "," reach the operator table as the argument separator.
      if (char.IsDigit(expression[curPos]) || (expression[curPos] == '.') || 
        ((expression[curPos] == ',') && ((this._handler.Flags & EvaluatorFlags.NoFeetInches) <= 0)))
      {
        GetNumber(evalTok, prevType, expression, ref curPos);
        return true;
      }
      bool nonNumericOnly;
      nonNumericOnly = (this._handler.Flags & EvaluatorFlags.NumericOnly) > 0;
      if (expression[curPos] == '"')
      {
        if (nonNumericOnly)
        {
          throw new EvaluatorErrorException(EvaluatorError.IllegalType,
            RS.EVAL_USE_OF_STRING_TYPE);
        }
        GetString(evalTok, prevType, expression, ref curPos);
        return true;
      }
      // Operator symbols are matched in upper case, so "sin(" and "SIN(" name the same function.
      int ind = char.ToUpperInvariant(expression[curPos]) - 
                _operatorFirstCharOffset;
      if (ind < _operatorsByFirstChar.Length)
      {
        string opStr = "";
        int opStrLen = -1;
        Operator[] ops = _operatorsByFirstChar[ind];
        int opsLen;
        opsLen = ops.Length;
        for (int i = 0; i < opsLen; i++)
        {
          Operator opr = ops[i];
          int symLen = opr._symbol.Length;
          // In numeric-only mode, operators marked nonNumericOnly are skipped, so comparisons,
          // AND, OR, NOT, IF, LEN, ?> and ?< are not recognised there.
          if (((curPos + symLen) <= len) && (!(opr._nonNumericOnly && nonNumericOnly)))
          {
            // Consecutive symbols of the same length share one upper-cased substring, which is
            // rebuilt only when the length changes.
            if (opStrLen != symLen)
            {
              opStr = expression.Substring(curPos, symLen).ToUpperInvariant();
              opStrLen = symLen;
            }

            if (string.Equals(opStr, opr._symbol, StringComparison.Ordinal))
            { 
              // A match that cannot appear here is remembered rather than thrown, so a later entry
              // with the same symbol can still match, such as binary "-" after unary "-".
              if (IsIllegalOperator(prevType, opr._type))
              {
                illegalOperatorIndex = opr._index;
              }
              else
              {
                int peekAheadFuncPts = curPos + symLen;
                // The look-ahead works on a copy of the position, so curPos stays at the symbol if
                // matching goes on.
                SkipWhiteSpace(expression, ref peekAheadFuncPts, prevType);
                // A function name directly followed by a letter, digit, "_" or "." is part of a
                // longer name, so "INTERIOR" is not read as INT. Matching continues, and the text
                // may end up read as a variable.
                if (peekAheadFuncPts < len && opr._type == TokenType.Func)
                {
                  char ch = expression[peekAheadFuncPts];
                  if (char.IsLetterOrDigit(ch) || (ch == '_') || (ch == '.'))
                  {
                    continue;
                  }
                  else if (ch != '(')
                  {
                    throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
                  }
                }
                
                evalTok.type = opr._type;
                evalTok.Operator = (OperatorType) opr._index;
                evalTok.Reference = opr._symbol;
                evalTok.StartPosition = curPos;
                curPos += symLen;
                return true;
              }
            }
          }
        }
      }
      // A symbol that matched only in an illegal position is reported when no entry matched
      // legally, before the text is tried as a variable; so "*2" throws an illegal-operator error
      // for "*".
      if (illegalOperatorIndex != -1)
        ThrowIllegalOperatorException(_operator[illegalOperatorIndex]._symbol, culture);
      // Only a letter or "_" can start a variable; later digits are read by GetVariable.
      if (char.IsLetter(expression[curPos]) || (expression[curPos] == '_'))
      {
        GetVariable(evalTok, expression, ref curPos, culture);
        return true;
      }
      throw new EvaluatorErrorException(EvaluatorError.UnknownOperator, expression[curPos].ToString());
    }

    /// <summary>
    /// Collects a function's arguments from the chain that starts in the top result slot. It counts
    /// the links first to size the array, then fills it in chain order and calls the function; the
    /// caller lowers _level afterwards.
    /// </summary>
    private static void ProcessFunc(Stack evalStack, OperatorType oper)
    {
      Result parm;
      parm = evalStack._results[evalStack._level].next;
      int endNo = 1;
      while (parm != null)
      {
        ++endNo;
        parm = parm.next;
      }
      Result[] parameters = new Result[endNo];
      int endCur = 0;
      parameters[0] = evalStack._results[evalStack._level];
      parm = parameters[0].next;
      while (parm != null)
      {
        ++endCur;
        parameters[endCur] = parm;
        parm = parm.next;
      }
      // The result goes into a new cell with no link, so a call that is itself an argument does
      // not pass its own argument chain on as extra arguments.
      evalStack._results[evalStack._level - 1] = new Result();
      evalStack._results[evalStack._level - 1].data = _operator[(int) oper]._func(parameters);
    }

    /// <summary>
    /// Reduces stacked operators from the top while their precedence is at least the given value,
    /// stopping at "(" or the bottom. Each reduction combines slots _level - 1 and _level, leaves
    /// the result in _level - 1 and drops one level; called with 0, it reduces everything above the
    /// nearest "(".
    /// </summary>
    private static void ProcessStack(Stack evalStack, int precedence)
    {
      while (evalStack._level > 0)
      {
        OperatorType op = evalStack._operators[evalStack._level - 1];
        if ((_operator[(int) op]._type == TokenType.Left) || 
          (_operator[(int) op]._precedence < precedence))
          break;
        Result[] parameters;
        switch (_operator[(int) op]._type)
        {
          // The result is written into the left operand's existing cell; Separator relies on this
          // to keep the link it sets on that cell.
          case TokenType.Binary:
            parameters = new Result[2];
            parameters[0] = evalStack._results[evalStack._level - 1];
            parameters[1] = evalStack._results[evalStack._level];
            evalStack._results[evalStack._level - 1].data = 
              _operator[(int) op]._func(parameters);
            break;
          case TokenType.Unary:
            if (evalStack._results[evalStack._level] == null) // null only in the case of a unary function
              // calling with no parameter and there are no other cases.
              throw new EvaluatorErrorException(EvaluatorError.IllegalOperator);
            parameters = new Result[1];
            parameters[0] = evalStack._results[evalStack._level];
            // A unary operator has no left operand, so a new cell replaces whatever the slot below
            // held.
            evalStack._results[evalStack._level - 1] = new Result();
            evalStack._results[evalStack._level - 1].data = 
              _operator[(int) op]._func(parameters);
            break;
          case TokenType.Func:
            ProcessFunc(evalStack, op);
            break;
        }
        evalStack._level--;
      }
    }

    /// <summary>
    /// Closes a parenthesis once ProcessStack has reduced its contents: the operator below them
    /// must be "(", otherwise MissingLeftParen is thrown. The contents' cell, links included, is
    /// copied down over the "(" slot. If a function sits below it, the function is applied at once
    /// and consumes its arguments.
    /// </summary>
    private static void ProcessRight(Stack evalStack, int precedence)
    {
      if (evalStack._level == 0)
      {
        throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
      }
      OperatorType op = evalStack._operators[evalStack._level - 1];
      if ((_operator[(int) op]._type != TokenType.Left) || 
        (_operator[(int) op]._precedence != precedence))
      {
        throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
      }
      evalStack._results[evalStack._level - 1] = new Result(evalStack._results[evalStack._level]);
      evalStack._level--;
      if (evalStack._level == 0)
        return;
      op = evalStack._operators[evalStack._level - 1];
      if (_operator[(int) op]._type == TokenType.Func)
      {
        ProcessFunc(evalStack, op);
        evalStack._level--;
      }
    }

    private static void StackIncreaseLevel(Stack evalStack)
    {
      evalStack._level++;
    }

    /// <summary>
    /// Parallel arrays: _operators[i] stands between _results[i] and _results[i + 1], and _level
    /// counts the stacked operators, so the newest operand sits at _results[_level].
    /// </summary>
    private sealed class Stack
    {
      public Result[] _results;
      public OperatorType[] _operators;
      public int _level;

      public Stack()
      {
        // Each stacked operator or parenthesis takes one slot, so an expression that needs more
        // than 80 levels cannot be evaluated.
        this._results = new Result[80];
        this._operators = new OperatorType[80];
      }
    }

    /// <summary>
    /// One token as GetToken reads it: its kind, its operator type, a value cell for numbers,
    /// strings and variables, the name or symbol in Reference, and its start offset in the text.
    /// </summary>
    public class Token
    {
      public TokenType type;

      public Token()
      {
        this.Result = new Result();
      }

      public TokenType Type
      {
        get { return this.type; }
      }

      /// <summary>
      /// Set only for operator tokens; for operands it keeps its default or whatever an earlier
      /// read of the same Token set.
      /// </summary>
      public OperatorType Operator { get; set; }

      public Result Result { get; set; }

      public string Reference { get; set; }

      public int StartPosition { get; set; }
    }

    public static object Calculate(string expression, EvalHandler handler)
    {
      return Calculate(expression, handler, null);
    }

    /// <summary>
    /// Evaluates in one pass: each token is processed as soon as it is read, then
    /// CalculatePostProcess reduces what remains. The culture only affects error messages and
    /// variable-name translation.
    /// </summary>
    public static object Calculate(string expression, EvalHandler handler, string culture)
    {

      Evaluator eval;
      eval = new Evaluator(handler);
      Stack evalStack;
      evalStack = new Stack();
      int precedence;
      precedence = 0;
      Token evalTok;
      // One Token is reused for every read; CalculateProcessToken copies its value cell before
      // stacking it, so later tokens do not overwrite stacked values.
      evalTok = new Token();
      int curPos;
      curPos = 0;
      TokenType prevType;
      prevType = TokenType.None;
      while (eval.GetToken(evalTok, prevType, expression, ref curPos, culture))
      {
        CalculateProcessToken(handler, evalStack, evalTok, ref prevType, ref precedence, culture);
      }
      
      return CalculatePostProcess(evalStack);
    }

    /// <summary>
    /// Final reduction; anything still stacked afterwards is an unclosed "(", reported as
    /// MissingRightParen.
    /// </summary>
    private static object CalculatePostProcess(Stack evalStack)
    {
      ProcessStack(evalStack, 0);
      if (evalStack._level != 0)
        throw new EvaluatorErrorException(EvaluatorError.MissingRightParen);

      // Empty or whitespace-only text never fills slot 0, so it evaluates to 0.0.
      if (evalStack._results[0] == null)
        return 0.0;

      return evalStack._results[0].data;
    }

    /// <summary>
    /// Places one token on the stack. Before an operator is pushed, stacked operators are reduced
    /// when the new one binds less tightly, or equally tightly and left to right; curPrecedence
    /// holds the precedence of the last pushed operator. Operands go into the top result slot, and
    /// an operand, "(" or function right after an operand or ")" first pushes an implied multiply.
    /// </summary>
    private static void CalculateProcessToken(EvalHandler handler, Stack evalStack, Token evalTok,
      ref TokenType prevType, ref int curPrecedence, string culture)
    {
      int curOpPrecedence;
      Assoc curOpAssoc;
      // For operand and parenthesis tokens this is not the token's own precedence; below it is
      // either overwritten or unused.
      curOpPrecedence = _operator[(int) evalTok.Operator]._precedence;
      switch (evalTok.type)
      {
        case TokenType.Unary:
        case TokenType.Func:
          // A function right after an operand, as in "2 SIN(x)", is an implied multiply.
          if ((evalTok.type == TokenType.Func) && ((prevType == TokenType.Variable) ||
            (prevType == TokenType.Result) || (prevType == TokenType.Right)))
          {
            if (((handler.Flags & EvaluatorFlags.NoImpliedMultiply) > 0) ||
              (((handler.Flags & EvaluatorFlags.StrictImpliedMultiply) > 0) && (prevType == TokenType.Variable)))
            {
              throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
            }
            int impPrecedence = _operator[(int) ImpliedMultiply]._precedence;
            curOpAssoc = _operator[(int) ImpliedMultiply]._assoc;
            if ((impPrecedence < curPrecedence) ||
              ((curOpAssoc == Assoc.LeftToRight) && (impPrecedence == curPrecedence)))
            {
              ProcessStack(evalStack, impPrecedence);
            }
            evalStack._operators[evalStack._level] = ImpliedMultiply;
            StackIncreaseLevel(evalStack);
            curPrecedence = impPrecedence;
          }
          curOpAssoc = _operator[(int) evalTok.Operator]._assoc;
          // Unary operators are right to left, so "--2" stacks both signs. In "-2^2", "^" has
          // precedence 8, below the sign's 9, so the sign is applied first and the result is 4.
          if ((curOpPrecedence < curPrecedence) ||
            ((curOpAssoc == Assoc.LeftToRight) && (curOpPrecedence == curPrecedence)))
          {
            ProcessStack(evalStack, curOpPrecedence);
          }
          evalStack._operators[evalStack._level] = evalTok.Operator;
          StackIncreaseLevel(evalStack);
          curPrecedence = curOpPrecedence;
          break;
        case TokenType.Binary:
          curOpAssoc = _operator[(int) evalTok.Operator]._assoc;
          // In "8-3-2" the second "-" meets an equal left-to-right precedence and first reduces
          // 8-3 to 5, giving 5-2 = 3. In "2+3*4" the "*" binds tighter and is pushed without
          // reducing, giving 14.
          if ((curOpPrecedence < curPrecedence) ||
            ((curOpAssoc == Assoc.LeftToRight) && (curOpPrecedence == curPrecedence)))
          {
            ProcessStack(evalStack, curOpPrecedence);
          }
          evalStack._operators[evalStack._level] = evalTok.Operator;
          if (evalTok.Operator == OperatorType.SEPARATOR)
          {
            // Must have a func before any separators to have any meaning.
            bool foundFunc;
            foundFunc = false;
            // Scans the whole operator stack, not only the nearest level, so a "," in nested
            // parentheses inside a function call is accepted, while "(1,2)" with no function below
            // it throws.
            for (int i = evalStack._level; i >= 0; i--)
            {
              OperatorType stackTop;
              stackTop = evalStack._operators[i];
              if (_operator[(int) stackTop]._type == TokenType.Func)
              {
                foundFunc = true;
                break;
              }
            }
            if (!foundFunc)
            {
              ThrowIllegalOperatorException(_operator[(int)evalTok.Operator]._symbol, culture);
            }
          }
          StackIncreaseLevel(evalStack);
          curPrecedence = curOpPrecedence;
          break;
        case TokenType.Left:
          // An operand or ")" directly before "(" inserts an implied multiply, so "2(3+1)" is 8.
          // StrictImpliedMultiply or NoImpliedMultiply turns this into an error.
          if (((prevType == TokenType.Variable) || (prevType == TokenType.Result)
            || (prevType == TokenType.Right)))
          {
            if ((handler.Flags & (EvaluatorFlags.StrictImpliedMultiply | 
              EvaluatorFlags.NoImpliedMultiply)) > 0)
            {
              throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
            }
            curOpPrecedence = _operator[(int) ImpliedMultiply]._precedence;
            curOpAssoc = _operator[(int) ImpliedMultiply]._assoc;
            if ((curOpPrecedence < curPrecedence) ||
              ((curOpAssoc == Assoc.LeftToRight) && (curOpPrecedence == curPrecedence)))
            {
              ProcessStack(evalStack, curOpPrecedence);
            }
            evalStack._operators[evalStack._level] = ImpliedMultiply;
            StackIncreaseLevel(evalStack);
            curPrecedence = curOpPrecedence;
          }
          // "(" leaves curPrecedence unchanged; an operator after it may call ProcessStack, which
          // stops at this "(" anyway.
          evalStack._operators[evalStack._level] = evalTok.Operator;
          StackIncreaseLevel(evalStack);
          break;
        case TokenType.Right:
          // Reduces the contents down to the matching "(" before ProcessRight removes it.
          ProcessStack(evalStack, 0);
          ProcessRight(evalStack, _operator[(int) evalTok.Operator]._precedence);
          // Tracking resumes from the operator now on top, or 0 when none is left, so in "2*(3)+1"
          // the "*" is still reduced before "+" is pushed.
          curPrecedence = (evalStack._level > 0) ?
            _operator[(int) evalStack._operators[evalStack._level - 1]]._precedence : 0;
          break;
        case TokenType.Result:
        case TokenType.Variable:
          // Two adjacent operands, as in "2 x", multiply. StrictImpliedMultiply still allows a
          // number or ")" followed by a variable, but not a variable followed by another operand.
          if (((prevType == TokenType.Variable) || (prevType == TokenType.Result)
            || (prevType == TokenType.Right)))
          {
            if ((handler.Flags & EvaluatorFlags.NoImpliedMultiply) > 0)
            {
              throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
            }
            if (((handler.Flags & EvaluatorFlags.StrictImpliedMultiply) > 0) && 
              (prevType == TokenType.Variable))
            {
              throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
            }
            curOpPrecedence = _operator[(int) ImpliedMultiply]._precedence;
            curOpAssoc = _operator[(int) ImpliedMultiply]._assoc;
            if ((curOpPrecedence < curPrecedence) ||
              ((curOpAssoc == Assoc.LeftToRight) && (curOpPrecedence == curPrecedence)))
            {
              ProcessStack(evalStack, curOpPrecedence);
            }
            evalStack._operators[evalStack._level] = ImpliedMultiply;
            StackIncreaseLevel(evalStack);
            curPrecedence = curOpPrecedence;
          }
          // In numeric-only mode every value, including TRUE, FALSE and variables, must be
          // numeric.
          if (((handler.Flags & EvaluatorFlags.NumericOnly) > 0) && 
            (!(evalTok.Result.data is double)))
          {
            throw new EvaluatorErrorException(EvaluatorError.IllegalType,
              culture != null? RC.GetStr("EVAL_USE_OF_STRING_TYPE", culture) : RS.EVAL_USE_OF_STRING_TYPE);
          }
          // The copy makes the stacked cell independent of the reused token cell; binary
          // reductions later write into this cell in place.
          evalStack._results[evalStack._level] = new Result(evalTok.Result);
          break;
      }
      // Every token, operators included, becomes the previous type for the next legality and
      // implied-multiply checks.
      prevType = evalTok.type;
    }

    /// <summary>
    /// Tokenizes without evaluating, using a new Token for each entry so the list holds distinct
    /// cells. Variables are still looked up through the handler, so an unknown name throws here
    /// too, and number tokens already hold their parsed values.
    /// </summary>
    public static List<Token> Parse(string expression, EvalHandler handler)
    {
      List<Token> tokens = new List<Token>();
      Evaluator eval;
      eval = new Evaluator(handler);

      int curPos;
      curPos = 0;
      TokenType prevType;
      prevType = TokenType.None;
      while (true)
      {
        Token evalTok;
        evalTok = new Token();
        if (!eval.GetToken(evalTok, prevType, expression, ref curPos))
          break;
        tokens.Add(evalTok);
        prevType = evalTok.type;
      }

      return tokens;
    }

    /// <summary>
    /// Finds the next name from pos that is not a function call, skipping text inside double or
    /// single quotes, and returns it upper-cased with pos set to its first character. Because pos
    /// stays at the start, the caller must move past the name before calling again, or the same
    /// name comes back. Names may contain "." but not ":", and words such as AND or PI are returned
    /// like any other name.
    /// </summary>
    public static bool NextUsageOfVariableInExpression(string expr, ref int pos, out string var)
    {
      var = "";
      for (int i = pos, max = expr.Length; i < max; i++)
      {
        if (char.IsLetter(expr[i]) || (expr[i] == '_'))
        {
          int intStart = i;
          while ((i < max) && (char.IsLetterOrDigit(expr[i]) || expr[i] == '_' || expr[i] == '.')) 
          {
            var = var + expr[i];
            i++;
          }
          while ((i < max) && char.IsWhiteSpace(expr[i])) 
            i++;
          // A name followed by "(", even after spaces, is a function call and is dropped; the scan
          // carries on after it.
          if ((i < max) && (expr[i] == '('))
            var = "";
          else
          {
            var = var.ToUpper();
            pos = intStart;
            return true;
          }
        }
        else
        {
          switch(expr[i])
          {
            case '"':
              i++;
              while((i < max) && (expr[i] != '"'))
                i++;
              break;
            case '\'':
              i++;
              while((i < max) && (expr[i] != '\''))
                i++;
              break;
          }
        }
      }
      
      return false;
    }
    
    /// <summary>
    /// Rewrites formula text for display in the given culture: a "." or "," that is followed by a
    /// digit, or ends the text, becomes the culture's decimal or group separator. With decimal ","
    /// and group ".", "1.5" becomes "1,5", while the comma in "MAX(a, b)" stays because a space
    /// follows it. Each position is visited once, so the two swaps cannot undo each other, and only
    /// the first character of each separator is used.
    /// </summary>
    public static void SwapToCultureDelimiters(CultureInfo ci, ref string dispCalc)
    {
      char decSep, groupSep;
      decSep = ci.NumberFormat.NumberDecimalSeparator[0];
      groupSep = ci.NumberFormat.NumberGroupSeparator[0];
      if ((decSep == '.') && (groupSep == ','))
      {
        // Nothing to do the server always goes to US culture thus the calculation as sent by them
        // will match what they currently expect.
        return;
      }
      int len = dispCalc.Length;
      for (int i = 0; i < len; i++)
      {
        char ch = dispCalc[i];
        switch (ch)
        {
          case ',':
            if ((i+1 >= len) || char.IsNumber(dispCalc[i+1]))
              dispCalc = dispCalc.Substring(0, i) + groupSep + dispCalc.Substring(i + 1);
            break;
          case '.':
            if ((i + 1 >= len) || char.IsNumber(dispCalc[i + 1]))
              dispCalc = dispCalc.Substring(0, i) + decSep + dispCalc.Substring(i + 1);
            break;
        }
      }
    }

    /// <summary>
    /// Reverse of SwapToCultureDelimiters: the culture's decimal and group separators, when
    /// followed by a digit or at the end, become "." and "," so the text parses under the en-US
    /// rules in SkipNumber. The decimal separator is tested first.
    /// </summary>
    public static void SwapFromCultureDelimiters(CultureInfo ci, ref string realCalc)
    {
      char decSep, groupSep;
      decSep = ci.NumberFormat.NumberDecimalSeparator[0];
      groupSep = ci.NumberFormat.NumberGroupSeparator[0];
      if((decSep == '.') && (groupSep == ','))
      {
        // Nothing to do the server always goes to US culture thus the calculation as sent by them
        // will match what they currently expect.
        return;
      }
      int strLen;
      strLen = realCalc.Length;
      for (int i = 0; i < strLen; i++)
      {
        if (realCalc[i] == decSep) 
        {
          if ((i + 1 >= strLen) || char.IsNumber(realCalc[i + 1]))
            realCalc = realCalc.Substring(0, i) + '.' + realCalc.Substring(i + 1);
        } 
        else if (realCalc[i] == groupSep)
        {
          if ((i + 1 >= strLen) || char.IsNumber(realCalc[i + 1]))
            realCalc = realCalc.Substring(0, i) + ',' + realCalc.Substring(i + 1);
        }
      }
    }

    /// <summary>
    /// When a culture name is given, the symbol is shown in that culture's delimiters, so the ","
    /// separator appears as the culture's group separator; an unknown culture name makes the
    /// CultureInfo constructor throw instead.
    /// </summary>
    public static void ThrowIllegalOperatorException(string illegalOperator, string culture)
    {
      if (culture != null)
      {
        CultureInfo ci;
        ci = new CultureInfo(culture);
        SwapToCultureDelimiters(ci, ref illegalOperator);
      }
      throw new EvaluatorErrorException(EvaluatorError.IllegalOperator, illegalOperator);
    }
  }
}
