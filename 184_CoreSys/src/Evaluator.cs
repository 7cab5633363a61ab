/*
 * Evaluates text formulas. GetToken splits the text into numbers (including feet-and-inch forms),
 * quoted strings, operators and names. Operators are found in a static table that is bucketed by
 * first character, and names are resolved through the EvalHandler. CalculateProcessToken feeds
 * each token into a level-indexed stack of pending operators and operand Results, which is reduced
 * by precedence and associativity by calling each operator's delegate. Commas chain function
 * arguments through Result.next, and an operand, function or "(" right after an operand is joined
 * to it by an implied multiply. Parse can tokenize once so Calculate can run later on the token
 * list, and other static helpers scan formulas for names or swap number delimiters for a culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Core.Sys
{
  /// <summary>
  /// Instances exist only to give the tokenizer access to a handler's Flags and EvalVar; everything
  /// after tokenizing is static and works on a Stack passed from call to call.
  /// </summary>
  public class Evaluator
  {
    /// <summary>
    /// Supplies the EvaluatorFlags checks and the variable values used by GetToken, GetNumber,
    /// GetValue and GetVariable.
    /// </summary>
    private EvalHandler _handler;
    /// <summary>
    /// Lowest first character among all operator symbols; it is subtracted from an upper-cased
    /// input character to index _operatorsByFirstChar.
    /// </summary>
    private static int _operatorFirstCharOffset;
    /// <summary>
    /// One array per character from the lowest to the highest first character, each holding the
    /// operators that start with it in table order; a character no symbol starts with gets an empty
    /// array.
    /// </summary>
    private static Operator[][] _operatorsByFirstChar;
    /// <summary>
    /// Must equal the number of entries InitOperators fills and the number of OperatorType values,
    /// because table indexes and enum values are cast into each other.
    /// </summary>
    private const int NumOperators = 58;
    /// <summary>
    /// Index of the "*" entry, set while the table is built; it is pushed whenever an operand, a
    /// function or "(" directly follows an operand.
    /// </summary>
    private static OperatorType ImpliedMultiply;
    /// <summary>
    /// Built by InitOperators, which also assigns the three static fields above. Those fields have
    /// no initializers, and static initializers run in textual order, so nothing runs after this
    /// one to overwrite the values. Each entry's position equals its OperatorType value.
    /// </summary>
    private static readonly Operator[] _operator = InitOperators();

    /// <summary>
    /// Private, so only Calculate and Parse create instances, one per call.
    /// </summary>
    Evaluator(EvalHandler handler) { _handler = handler; }

    /// <summary>
    /// Throws WrongNumParams unless exactly the expected count was passed; the fixed-count
    /// functions call it before their EvalTypeHolder and type tests.
    /// </summary>
    static void CheckNumParameters(string func, Result[] p, int expecting)
    {
      int numParams = p.Length;
      if (numParams != expecting)
      {
        string msg = string.Format(SysRS.EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(func, numParams, expecting));
        throw new EvaluatorErrorException(EvaluatorError.WrongNumParams, msg);
      }
    }

    /// <summary>
    /// Inclusive-range form, used by Rnd and RndWMin, which accept one or two arguments.
    /// </summary>
    static void CheckNumParameters(string func, Result[] p, int expectingLow, int expectingHigh)
    {
      int numParams = p.Length;
      if (numParams < expectingLow || numParams > expectingHigh)
      {
        string msg = string.Format(SysRS.EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(func, numParams, expectingLow, expectingHigh));
        throw new EvaluatorErrorException(EvaluatorError.WrongNumParams, msg);
      }
    }

    /// <summary>
    /// Throws IllegalType naming the first parameter, counted from 1, whose data is not a double.
    /// Callers run it after their EvalTypeHolder test, so a holder never triggers it.
    /// </summary>
    static void CheckParamsForNumeric(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++) if (!(p[i].data is double))
      {
        string msg = string.Format(SysRS.EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(func, (i+1).ToString()));
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
    }
    
    /// <summary>
    /// Same check for bool, used by And, Or and LogicalNot.
    /// </summary>
    static void CheckParamsForBool(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++) if (!(p[i].data is bool))
      {
        string msg = string.Format(SysRS.EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(func, (i+1).ToString()));
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
    }
    
    /// <summary>
    /// Same check for string, used only by Len.
    /// </summary>
    static void CheckParamsForString(string func, Result[] p)
    {
      int n = p.Length;
      for (int i = 0; i < n; i++) if (!(p[i].data is string))
      {
        string msg = string.Format(SysRS.EVAL_EXPECTING_A_STRING_FOR_PARAMETER(func, (i+1).ToString()));
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
    }

    /// <summary>
    /// Comma operator: links the left result to the right one through next and keeps the left
    /// value. ProcessStack writes the return value into the left Result in place, so the link
    /// survives. Right-to-left associativity reduces "b,c" before "a,b", so "a,b,c" builds the
    /// chain a, b, c.
    /// </summary>
    static object Separator(Result[] p) { p[0].next = p[1]; return p[0].data; }

    /// <summary>
    /// The single-argument functions share one pattern: check the count, hand an EvalTypeHolder
    /// argument straight back, then require a double.
    /// </summary>
    static object Abs(Result[] p) 
    {
      CheckNumParameters("Abs", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Abs", p);
      return Math.Abs((double)p[0].data);
    }

    /// <summary>
    /// Square root, also reached through the unary "~". Negative input, as judged by
    /// SysMath.IsNegative, raises NegativeSquareRoot with the value as text.
    /// </summary>
    static object Sqr(Result[] p)
    {
      CheckNumParameters("Sqr", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Sqr", p);
      double d = (double)p[0].data;
      if (SysMath.IsNegative(d))
        throw new EvaluatorErrorException(EvaluatorError.NegativeSquareRoot, d.ToString());
      return Math.Sqrt(d);
    }

    /// <summary>
    /// With one argument the value is rounded to 0 places. With two, the first is rounded to the
    /// number of places given by the second, whose fraction the int cast drops, so RND(x, 2.9) uses
    /// 2 places.
    /// </summary>
    static object Rnd(Result[] p)
    {
      int nparms = p.Length;
      CheckNumParameters("Rnd", p, 1, 2);

      if (nparms == 1)
      {
        if (p[0].data is EvalTypeHolder)
          return p[0].data;
        CheckParamsForNumeric("Rnd", p);
        return SysMath.Round((double)p[0].data, 0);
      }
      else
      {
        // With two arguments a holder in either slot gives a new EvalTypeHolder rather than the
        // one passed in.
        if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
          return new EvalTypeHolder();
        CheckParamsForNumeric("Rnd", p);
        return SysMath.Round((double)p[0].data, (int)(double)p[1].data);
      }
    }

    /// <summary>
    /// Rounds to a whole number with a lower bound. A zero input (per SysMath.IsZero) stays 0. Any
    /// other value gives at least 1, or at least the second argument when one is given. E.g. if 0.3
    /// rounds to 0 it is lifted to 1, and RNDWMIN(4.4, 6) gives 6.
    /// </summary>
    static object RndWMin(Result[] p)
    {
      int nparms = p.Length;
      CheckNumParameters("RndWMin", p, 1, 2);

      if (nparms == 1)
      {
        if (p[0].data is EvalTypeHolder)
          return p[0].data;
        CheckParamsForNumeric("RndWMin", p);
        double d = (double)p[0].data;
        if (SysMath.IsZero(d))
          return 0.0;
        return Math.Max(SysMath.Round(d, 0), 1);
      }
      else
      {
        if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
          return new EvalTypeHolder();
        CheckParamsForNumeric("RndWMin", p);
        double d = (double)p[0].data;
        if (SysMath.IsZero(d))
          return 0.0;
        double param1 = SysMath.Round(d, 0);
        // The lower bound is used as given, without rounding.
        double param2 = (double)p[1].data;
        return Math.Max(param1, param2);
      }
    }

    /// <summary>
    /// Rounding to 6 places before Math.Ceiling keeps a tiny representation error from lifting a
    /// whole number, so 2.0000000001 gives 2 rather than 3.
    /// </summary>
    static object Rup(Result[] p)
    {
      CheckNumParameters("Rup", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Rup", p);
      return Math.Ceiling(SysMath.Round((double)p[0].data, 6));
    }

    /// <summary>
    /// Floor after the same 6-place rounding, so 2.9999999999 gives 3 rather than 2.
    /// </summary>
    static object Int(Result[] p)
    {
      CheckNumParameters("Int", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Int", p);
      return Math.Floor(SysMath.Round((double)p[0].data, 6));
    }

    /// <summary>
    /// Sin, Cos and Tan take radians, as Math does.
    /// </summary>
    static object Sin(Result[] p) 
    {
      CheckNumParameters("Sin", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Sin", p);
      return Math.Sin((double)p[0].data);
    }
    
    static object Cos(Result[] p)
    {
      CheckNumParameters("Cos", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Cos", p);
      return Math.Cos((double)p[0].data);
    }
    
    static object Tan(Result[] p) 
    {
      CheckNumParameters("Tan", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Tan", p);
      return Math.Tan((double)p[0].data);
    }

    /// <summary>
    /// Takes any number of arguments and has no count check; the array ProcessFunc builds always
    /// has at least one element, so p[0] exists. A holder in any argument makes the result a new
    /// holder.
    /// </summary>
    static object Max(Result[] p)
    {
      for (int i = 0; i < p.Length; i++)
        if (p[i].data is EvalTypeHolder)
          return new EvalTypeHolder();
      CheckParamsForNumeric("Max", p);

      double retResult = (double)p[0].data;
      for (int i=1; i<p.Length; ++i)
      {
        double thisOne = (double)p[i].data;
        if (thisOne > retResult) 
          retResult = thisOne;
      }
      return retResult;
    }

    /// <summary>
    /// Works like Max, keeping the smallest value.
    /// </summary>
    static object Min(Result[] p)
    {
      for (int i = 0; i < p.Length; i++)
        if (p[i].data is EvalTypeHolder)
          return new EvalTypeHolder();
      CheckParamsForNumeric("Min", p);

      double retResult = (double)p[0].data;
      for (int i=1; i<p.Length; ++i)
        retResult = Math.Min((double)p[i].data, retResult);
      return retResult;
    }

    /// <summary>
    /// Asin, Acos and Atan return radians from Math.
    /// </summary>
    static object Asin(Result[] p)
    {
      CheckNumParameters("Asin", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Asin", p);
      return Math.Asin((double)p[0].data);
    }
    
    static object Acos(Result[] p)
    {
      CheckNumParameters("Acos", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Acos", p);
      return Math.Acos((double)p[0].data);
    }

    static object Atan(Result[] p)
    {
      CheckNumParameters("Atan", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Atan", p);
      return Math.Atan((double)p[0].data);
    }
    
    /// <summary>
    /// Natural logarithm through Math.Log.
    /// </summary>
    static object Log(Result[] p) 
    {
      CheckNumParameters("Log", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Log", p);
      return Math.Log((double)p[0].data);
    }
    
    static object Exp(Result[] p) 
    {
      CheckNumParameters("Exp", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("Exp", p);
      return Math.Exp((double)p[0].data);
    }

    /// <summary>
    /// Shared guard for the "@" comparisons. It returns false when either operand is an
    /// EvalTypeHolder, and the caller then returns a new holder. Otherwise both operands must have
    /// the same type, and that type must be double, or IllegalType is thrown.
    /// </summary>
    private static bool Validate(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return false;
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (!(p[0].data is double))
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<");

      return true;
    }

    /// <summary>
    /// In the "@" operators, an "@" on a side means that operand must be non-zero for a true
    /// result, on top of the plain comparison done by SysMath.CompareDoubles. E.g. 0 @&lt;=@ 5 is
    /// false although 0 &lt;= 5, while 3 @&lt;=@ 5 is true.
    /// </summary>
    static object NzLtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) <= 0;
    }

    /// <summary>
    /// Greater-or-equal with both operands required non-zero.
    /// </summary>
    static object NzGtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) >= 0;
    }

    /// <summary>
    /// Not-equal with both operands non-zero: 2 @&lt;&gt;@ 3 is true, while 0 @&lt;&gt;@ 3 is
    /// false.
    /// </summary>
    static object NzLtGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) != 0;
    }

    /// <summary>
    /// Equality with both operands non-zero, so 0 @=@ 0 is false.
    /// </summary>
    static object NzEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) == 0;
    }

    /// <summary>
    /// Only the left operand must be non-zero: 0 @&lt;= 1 fails on the zero rule, while 2 @&lt;= 0
    /// fails on the comparison.
    /// </summary>
    static object NzLtEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) <= 0;
    }

    /// <summary>
    /// Left operand non-zero and left &gt;= right.
    /// </summary>
    static object NzGtEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) >= 0;
    }

    /// <summary>
    /// Left operand non-zero and values different.
    /// </summary>
    static object NzLtGt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) != 0;
    }

    /// <summary>
    /// Only the right operand must be non-zero: 0 &lt;=@ 5 is true, while 0 &lt;=@ 0 is false.
    /// </summary>
    static object LtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) <= 0;
    }

    /// <summary>
    /// Right operand non-zero and left &gt;= right.
    /// </summary>
    static object GtEqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) >= 0;
    }

    /// <summary>
    /// Right operand non-zero and values different.
    /// </summary>
    static object LtGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) != 0;
    }

    /// <summary>
    /// Strict less-than with both operands non-zero.
    /// </summary>
    static object NzLtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();
      
      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) < 0;
    }

    /// <summary>
    /// Strict greater-than with both operands non-zero.
    /// </summary>
    static object NzGtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) > 0;
    }

    /// <summary>
    /// Equality that needs a non-zero right operand, so 0 =@ 0 is false.
    /// </summary>
    static object EqNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) == 0;
    }

    /// <summary>
    /// Equality that needs a non-zero left operand.
    /// </summary>
    static object NzEq(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) == 0;
    }

    /// <summary>
    /// Strict less-than that needs a non-zero left operand.
    /// </summary>
    static object NzLt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) < 0;
    }

    /// <summary>
    /// Strict greater-than that needs a non-zero left operand.
    /// </summary>
    static object NzGt(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, 0) != 0 && SysMath.CompareDoubles(left, right) > 0;
    }

    /// <summary>
    /// Strict less-than that needs a non-zero right operand.
    /// </summary>
    static object LtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) < 0;
    }

    /// <summary>
    /// Strict greater-than that needs a non-zero right operand.
    /// </summary>
    static object GtNz(Result[] p)
    {
      if (!Validate(p))
        return new EvalTypeHolder();

      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(right, 0) != 0 && SysMath.CompareDoubles(left, right) > 0;
    }

    /// <summary>
    /// Binary "?&gt;" returns the larger operand, so 3 ?&gt; 5 gives 5; on a tie per
    /// SysMath.CompareDoubles the left value is returned.
    /// </summary>
    static object LargerOfTheTwo(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("LargerOfTheTwo", p);
      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, right) >= 0 ? left : right;
    }

    /// <summary>
    /// Binary "?&lt;" returns the smaller operand; ties also keep the left value.
    /// </summary>
    static object SmallerOfTheTwo(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("SmallerOfTheTwo", p);
      double left = (double)p[0].data;
      double right = (double)p[1].data;
      return SysMath.CompareDoubles(left, right) <= 0 ? left : right;
    }
  
    /// <summary>
    /// Length of a string argument, returned as a double so it can take part in arithmetic.
    /// </summary>
    static object Len(Result[] p)
    {
      CheckNumParameters("Len", p, 1);
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForString("Len", p);
      return (double)((string)p[0].data).Length;
    }

    /// <summary>
    /// Needs exactly three arguments and a bool first. All three were reduced before this call, so
    /// an error such as DivideBy0 in the branch not taken still stops the evaluation. A holder in
    /// any argument, even the unused one, makes the result a holder.
    /// </summary>
    static object If(Result[] p)
    {
      CheckNumParameters("If", p, 3);
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder || p[2].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (!(p[0].data is bool))
      {
        string msg = SysRS.EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if ((bool)p[0].data) 
        return p[1].data;
      return p[2].data;
    }

    /// <summary>
    /// No count check is needed, because ProcessStack always builds a one-element array for unary
    /// operators.
    /// </summary>
    static object UnaryPlus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("UnaryPlus", p);
      return (double)p[0].data;
    }
    
    static object UnaryMinus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return p[0].data;
      CheckParamsForNumeric("UnaryMinus", p);
      return -(double)p[0].data;
    }

    /// <summary>
    /// Binary "^" is right-to-left, so 2^3^2 is 2^9 = 512.
    /// </summary>
    static object Power(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("Power", p);
      return Math.Pow((double)p[0].data, (double)p[1].data);
    }

    /// <summary>
    /// Serves both a written "*" and the implied multiply; its errors name it "Multiply".
    /// </summary>
    static object Times(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("Multiply", p);
      return ((double)p[0].data)*((double)p[1].data);
    }

    /// <summary>
    /// The zero test goes through SysMath.IsZero, so any divisor it treats as zero raises DivideBy0
    /// before the division.
    /// </summary>
    static object Divide(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("Divide", p);
      double div = (double)p[1].data;
      if (SysMath.IsZero(div))
        throw new EvaluatorErrorException(EvaluatorError.DivideBy0);
      return ((double)p[0].data)/div;
    }

    /// <summary>
    /// Two strings are concatenated; any other mix must be two doubles, so "a" + 1 raises
    /// IllegalType.
    /// </summary>
    static object Plus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data is string && p[1].data is string)
        return (string)p[0].data + (string)p[1].data;
      CheckParamsForNumeric("Plus", p);
      return ((double)p[0].data) + ((double)p[1].data);
    }

    static object Minus(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForNumeric("Minus", p);
      return ((double)p[0].data) - ((double)p[1].data);
    }

    /// <summary>
    /// Both operands are already evaluated when this runs, so the &amp;&amp; only combines two
    /// bools and nothing on the right side is skipped.
    /// </summary>
    static object And(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForBool("And", p);
      return ((bool)p[0].data) && ((bool)p[1].data);
    }

    static object Or(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForBool("Or", p);
      return ((bool)p[0].data) || ((bool)p[1].data);
    }
    
    /// <summary>
    /// NOT is a right-to-left unary at precedence 10, above unary "+" and "-" at 9.
    /// </summary>
    static object LogicalNot(Result[] p)
    {
      if (p[0].data is EvalTypeHolder)
        return new EvalTypeHolder();
      CheckParamsForBool("Not", p);
      return !((bool)p[0].data);
    }

    /// <summary>
    /// Operands must share a runtime type. Doubles go through SysMath.CompareDoubles and strings
    /// through string.CompareTo, which compares by the current culture. Bools and any other type
    /// raise IllegalType with the symbol.
    /// </summary>
    static object LessThan(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data is double)
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) < 0;
      if (p[0].data is string)
        return ((string)p[0].data).CompareTo((string)p[1].data) < 0;
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<");
    }

    #region GreaterThan

    /// <summary>
    /// Same scheme as LessThan; comparing GetType with the type of a boxed 0.0 is the same test as
    /// "is double".
    /// </summary>
    static object GreaterThan(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data.GetType() == ((object)0.0).GetType())
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) > 0;
      if (p[0].data.GetType() == typeof(string))
        return ((string)p[0].data).CompareTo((string)p[1].data) > 0;
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, ">");
    }

    #endregion

    #region LessThanEquals

    static object LessThanEquals(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data.GetType() == ((object)0.0).GetType())
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) <= 0;
      if (p[0].data.GetType() == typeof(string))
        return ((string)p[0].data).CompareTo((string)p[1].data) <= 0;
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "<=");
    }

    #endregion

    #region GreaterThanEquals

    static object GreaterThanEquals(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data.GetType() == ((object)0.0).GetType())
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) >= 0;
      if (p[0].data.GetType() == typeof(string))
        return ((string)p[0].data).CompareTo((string)p[1].data) >= 0;
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, ">=");
    }

    #endregion


    #region Equals

    /// <summary>
    /// Unlike the ordering comparisons, Equals and NotEquals also accept two bools.
    /// </summary>
    static object Equals(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data.GetType() == ((object)0.0).GetType())
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) == 0;
      if (p[0].data.GetType() == typeof(string))
        return ((string)p[0].data).CompareTo((string)p[1].data) == 0;
      if (p[0].data is bool)
        return ((bool)p[0].data) == ((bool)p[1].data);
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "==");
    }

    #endregion

    #region NotEquals

    static object NotEquals(Result[] p)
    {
      if (p[0].data is EvalTypeHolder || p[1].data is EvalTypeHolder)
        return new EvalTypeHolder();
      if (p[0].data.GetType() != p[1].data.GetType())
      {
        string msg = SysRS.EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE;
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, msg);
      }
      if (p[0].data.GetType() == ((object)0.0).GetType())
        return SysMath.CompareDoubles((double)p[0].data, (double)p[1].data) != 0;
      if (p[0].data.GetType() == typeof(string))
        return ((string)p[0].data).CompareTo((string)p[1].data) != 0;
      if (p[0].data is bool)
        return !(((bool)p[0].data) == ((bool)p[1].data));
      throw new EvaluatorErrorException(EvaluatorError.IllegalType, "!=");
    }

    #endregion

    /// <summary>
    /// Fills the operator table in OperatorType order, then builds the first-character lookup.
    /// Entries that share a first character keep table order in their bucket, and GetToken takes
    /// the first legal match. So longer symbols are listed before their prefixes: "RNDWMIN" before
    /// "RND", "@&lt;=@" before "@&lt;=" before "@&lt;", and "&lt;=" before "&lt;".
    /// </summary>
    private static Operator[] InitOperators()
    {
      Operator[] op = new Operator[NumOperators];
      #region Initialize

      int n = 0;
      // Arguments are symbol, token kind, associativity, delegate, precedence, NumericOnly
      // exclusion and index.
      op[n++] = new Operator("RNDWMIN", TokenType.Func, Assoc.LeftToRight, RndWMin, 11, false, n);
      op[n++] = new Operator("ASIN", TokenType.Func, Assoc.LeftToRight, Asin, 11, false, n);
      op[n++] = new Operator("ACOS", TokenType.Func, Assoc.LeftToRight, Acos, 11, false, n);
      op[n++] = new Operator("ATAN", TokenType.Func, Assoc.LeftToRight, Atan, 11, false, n);
      // Precedences used below: 12 for parentheses, 11 for functions, 10 for NOT, 9 for unary +/-,
      // 8 for ^ and ~, 7 for * and /, 6 for binary +/-, 4 for =, !=, @=@, =@, @= and <>@, 5 for
      // the other comparisons and ?>/?<, 3 for AND, 2 for OR and 1 for the comma.
      op[n++] = new Operator("@<=@", TokenType.Binary, Assoc.LeftToRight, NzLtEqNz, 5, false, n);
      op[n++] = new Operator("@>=@", TokenType.Binary, Assoc.LeftToRight, NzGtEqNz, 5, false, n);
      op[n++] = new Operator("@<>@", TokenType.Binary, Assoc.LeftToRight, NzLtGtNz, 5, false, n);

      op[n++] = new Operator("ABS", TokenType.Func, Assoc.LeftToRight, Abs, 11, false, n);
      op[n++] = new Operator("SQR", TokenType.Func, Assoc.LeftToRight, Sqr, 11, false, n);
      op[n++] = new Operator("RND", TokenType.Func, Assoc.LeftToRight, Rnd, 11, false, n);
      op[n++] = new Operator("RUP", TokenType.Func, Assoc.LeftToRight, Rup, 11, false, n);
      op[n++] = new Operator("INT", TokenType.Func, Assoc.LeftToRight, Int, 11, false, n);
      op[n++] = new Operator("SIN", TokenType.Func, Assoc.LeftToRight, Sin, 11, false, n);
      op[n++] = new Operator("COS", TokenType.Func, Assoc.LeftToRight, Cos, 11, false, n);
      op[n++] = new Operator("TAN", TokenType.Func, Assoc.LeftToRight, Tan, 11, false, n);
      op[n++] = new Operator("MAX", TokenType.Func, Assoc.LeftToRight, Max, 11, false, n);
      op[n++] = new Operator("MIN", TokenType.Func, Assoc.LeftToRight, Min, 11, false, n);
      // The true flag marks operators that are skipped while EvaluatorFlags.NumericOnly is set. LEN,
      // AND, NOT, OR, IF and the plain comparisons are not recognised in that mode, so such a word
      // falls through to variable lookup.
      op[n++] = new Operator("LEN", TokenType.Func, Assoc.LeftToRight, Len, 11, true, n);
      op[n++] = new Operator("LOG", TokenType.Func, Assoc.LeftToRight, Log, 11, false, n);
      op[n++] = new Operator("EXP", TokenType.Func, Assoc.LeftToRight, Exp, 11, false, n);

      op[n++] = new Operator("AND", TokenType.Binary, Assoc.LeftToRight, And, 3, true, n);
      op[n++] = new Operator("NOT", TokenType.Unary, Assoc.RightToLeft, LogicalNot, 10, true, n);
      op[n++] = new Operator("@=@", TokenType.Binary, Assoc.LeftToRight, NzEqNz, 4, false, n);
      op[n++] = new Operator("@<=", TokenType.Binary, Assoc.LeftToRight, NzLtEq, 5, false, n);
      op[n++] = new Operator("@>=", TokenType.Binary, Assoc.LeftToRight, NzGtEq, 5, false, n);
      op[n++] = new Operator("@<>", TokenType.Binary, Assoc.LeftToRight, NzLtGt, 5, false, n);
      op[n++] = new Operator("<=@", TokenType.Binary, Assoc.LeftToRight, LtEqNz, 5, false, n);
      op[n++] = new Operator(">=@", TokenType.Binary, Assoc.LeftToRight, GtEqNz, 5, false, n);
      op[n++] = new Operator("<>@", TokenType.Binary, Assoc.LeftToRight, LtGtNz, 4, false, n);
      op[n++] = new Operator("@<@", TokenType.Binary, Assoc.LeftToRight, NzLtNz, 5, false, n);
      op[n++] = new Operator("@>@", TokenType.Binary, Assoc.LeftToRight, NzGtNz, 5, false, n);
      op[n++] = new Operator("=@", TokenType.Binary, Assoc.LeftToRight, EqNz, 4, false, n);
      op[n++] = new Operator("@=", TokenType.Binary, Assoc.LeftToRight, NzEq, 4, false, n);
      op[n++] = new Operator("@<", TokenType.Binary, Assoc.LeftToRight, NzLt, 5, false, n);
      op[n++] = new Operator("@>", TokenType.Binary, Assoc.LeftToRight, NzGt, 5, false, n);
      op[n++] = new Operator("<@", TokenType.Binary, Assoc.LeftToRight, LtNz, 5, false, n);
      op[n++] = new Operator(">@", TokenType.Binary, Assoc.LeftToRight, GtNz, 5, false, n);
      op[n++] = new Operator("OR", TokenType.Binary, Assoc.LeftToRight, Or, 2, true, n);
      op[n++] = new Operator("IF", TokenType.Func, Assoc.LeftToRight, If, 11, true, n);
      op[n++] = new Operator("?>", TokenType.Binary, Assoc.LeftToRight, LargerOfTheTwo, 5, true, n);
      op[n++] = new Operator("?<", TokenType.Binary, Assoc.LeftToRight, SmallerOfTheTwo, 5, true, n);
      op[n++] = new Operator("<=", TokenType.Binary, Assoc.LeftToRight, LessThanEquals, 5, true, n);
      op[n++] = new Operator(">=", TokenType.Binary, Assoc.LeftToRight, GreaterThanEquals, 5, true, n);
      op[n++] = new Operator("!=", TokenType.Binary, Assoc.LeftToRight, NotEquals, 4, true, n);
      op[n++] = new Operator("=", TokenType.Binary, Assoc.LeftToRight, Equals, 4, true, n);

      // Parentheses carry no delegate; ProcessStack stops at "(" and ProcessRight pops it.
      op[n++] = new Operator("(", TokenType.Left, Assoc.LeftToRight, null, 12, false, n);
      op[n++] = new Operator(")", TokenType.Right, Assoc.LeftToRight, null, 12, false, n);
      op[n++] = new Operator("+", TokenType.Unary, Assoc.RightToLeft, UnaryPlus, 9, false, n);
      op[n++] = new Operator("-", TokenType.Unary, Assoc.RightToLeft, UnaryMinus, 9, false, n);
      op[n++] = new Operator("^", TokenType.Binary, Assoc.RightToLeft, Power, 8, false, n);
      // Unary "~" is another way to take a square root, at the precedence of "^".
      op[n++] = new Operator("~", TokenType.Unary, Assoc.RightToLeft, Sqr, 8, false, n);
      // Captured before the increment, so it holds the slot of the "*" entry that follows.
      ImpliedMultiply = (OperatorType)n;
      op[n++] = new Operator("*", TokenType.Binary, Assoc.LeftToRight, Times, 7, false, n);
      op[n++] = new Operator("/", TokenType.Binary, Assoc.LeftToRight, Divide, 7, false, n);
      op[n++] = new Operator("+", TokenType.Binary, Assoc.LeftToRight, Plus, 6, false, n);
      op[n++] = new Operator("-", TokenType.Binary, Assoc.LeftToRight, Minus, 6, false, n);
      op[n++] = new Operator("<", TokenType.Binary, Assoc.LeftToRight, LessThan, 5, true, n);
      op[n++] = new Operator(">", TokenType.Binary, Assoc.LeftToRight, GreaterThan, 5, true, n);
      // The last entry uses op[n] without ++, filling the final slot, NumOperators - 1. Its
      // right-to-left associativity is what builds argument chains in order.
      op[n] = new Operator(",", TokenType.Binary, Assoc.RightToLeft, Separator, 1, false, n);
      // "op[n++] = new Operator(..., n)" hands each entry the next slot's number (the index is
      // taken before the increment, the argument after it); each entry gets its own slot here.
      for (int i = 0; i < NumOperators; i++)
        op[i]._index = i;

      #endregion
      // Must run after the index loop: the buckets receive copies of the struct entries, so the
      // corrected indexes have to be in place first.
      InitOperatorsByFirstChar(op);
      return op;
    }

    /// <summary>
    /// Buckets operators by first character so that GetToken only tries symbols that can match.
    /// Input is upper-cased before lookup, which is why every letter symbol in the table is written
    /// in upper case.
    /// </summary>
    private static void InitOperatorsByFirstChar(Operator[] ops)
    {
      /* Calculate the maximum and minimum values of the first char of the operators */

      char minFirstSym = ops[0]._symbol[0];
      // Despite its name, this tracks the highest first character.
      char prevFirstSym = minFirstSym;

      for (int i = 1; i < NumOperators; i++)
      {
        char firstSym = ops[i]._symbol[0];

        if (firstSym < minFirstSym)
          minFirstSym = firstSym;

        if (firstSym > prevFirstSym)
          prevFirstSym = firstSym;
      }

      // Buckets cover every character from the lowest to the highest, including characters no
      // symbol starts with.
      int numFirstSyms = prevFirstSym-minFirstSym+1;

      _operatorFirstCharOffset = minFirstSym;

      // init count -- array to count the number of operators which start with each char

      int[] count = new int[numFirstSyms];

      /* Count the number of operators which start with each given letter */

      for (int i = 0; i < NumOperators; i++)
      {
        int firstSymOffset = ops[i]._symbol[0]-_operatorFirstCharOffset;
        count[firstSymOffset]++;
      }

      /* Now allocate the multi-dim array makeup of operators */

      _operatorsByFirstChar = new Operator[numFirstSyms][];

      for (int i = 0; i < numFirstSyms; i++)
        _operatorsByFirstChar[i] = new Operator[count[i]];

      /* Now assign the operators into the operatorsByFirstChar structure */

      for (int i = 0; i < NumOperators; i++)
      {
        int firstSymOffset = ops[i]._symbol[0]-_operatorFirstCharOffset;
        // count holds how many of this bucket's entries are still to be placed, so Length - count
        // is the next free slot from the front; the first operator met goes to slot 0, which keeps
        // table order.
        int opOffset = _operatorsByFirstChar[firstSymOffset].Length - count[firstSymOffset];

        _operatorsByFirstChar[firstSymOffset][opOffset] = ops[i];
        count[firstSymOffset]--;
      }
    }

    #region Parsing expressions

    /// <summary>
    /// Rejects a token kind that cannot follow the previous one. A binary operator needs an operand
    /// or ")" before it, a unary operator cannot follow an operand, a function or ")", and ")"
    /// cannot follow "(" or an operator, so "()" and "2 + )" both fail. GetToken uses the answer to
    /// choose between unary and binary "+" and "-".
    /// </summary>
    private static bool IsIllegalOperator(TokenType prevType, TokenType curType)
    {
      if ((prevType == TokenType.None || prevType == TokenType.Binary || prevType == TokenType.Left) && curType == TokenType.Binary)
        return true;
      if ((prevType == TokenType.Result || prevType == TokenType.Variable || prevType == TokenType.Func || prevType == TokenType.Right) && curType == TokenType.Unary)
        return true;
      if ((prevType == TokenType.Left || prevType == TokenType.Unary || prevType == TokenType.Binary) && curType == TokenType.Right)
        return true;
      
      return false;
    }

    // 
    // ERROR:	 <error> if the expression ends in a function, unary or binary operator.
    // 
    private static bool SkipWhiteSpace(string expression, ref int curPos, TokenType prevType)
    {
      // Returns true only at the end of input, leaving curPos at the length; otherwise it stops on
      // the first non-white character and returns false.
      int max = expression.Length;

      for (; ; curPos++)
      {
        if (curPos == max)
        {
          if (prevType == TokenType.Func || prevType == TokenType.Unary || prevType == TokenType.Binary)
            throw new EvaluatorErrorException(EvaluatorError.IllegalEndOperator);

          return true;
        }
        if (!char.IsWhiteSpace(expression, curPos))
          break;
      }
      
      return false;
    }


    // skip whitespace without error checking
    private static void SkipWhiteSpaceRaw(string expression, ref int curPos)
    {
      // Used inside number text, where reaching the end of input is not an error.
      int max = expression.Length;

      if (curPos >= max)
        return;

      for (; curPos < max && char.IsWhiteSpace(expression, curPos); curPos++);
    }

    /// <summary>
    /// Reads digits, an optional "." with more digits, and an optional exponent, then converts that
    /// span with SysConvert.StringToDouble and returns its success. The exponent needs a sign: an
    /// "E" or a sign at the very end returns false, and an "E" followed by anything else is left
    /// out of the span.
    /// </summary>
    private static bool SkipNumber(string expression, ref int curPos, out double val)
    {
      val = 0.0;
      int startNum = curPos;
      int max = expression.Length;
      
      while (curPos < max && char.IsDigit(expression, curPos))
        curPos++;

      if (curPos < max && expression[curPos] == '.')
        curPos++;

      while (curPos < max && char.IsDigit(expression, curPos))
        curPos++;

      if (curPos < max && char.ToUpper(expression[curPos]) == 'E')
      {
        curPos++;
        if (curPos >= max)
          return false;

        if (expression[curPos] == '-' || expression[curPos] == '+')
        {
          curPos++;
          if (curPos >= max)
            return false;

          while (curPos < max && char.IsDigit(expression, curPos))
            curPos++;
        }
        else
        {
          curPos--;
        }
      }

      return SysConvert.StringToDouble(expression.Substring(startNum, curPos-startNum), out val);
    }

    /// <summary>
    /// Turns the text GetNumber collected into a value, with feet-and-inch marks read in feet.
    /// Plain numbers pass through, while "a'b"", "a,b" and "a',b" give a + b/12 and "b"" gives
    /// b/12. E.g. 2'6" gives 2.5 and 6" gives 0.5.
    /// </summary>
    private void GetValue(string numStr, ref int curPos, out double result)
    {
      int numStrLen = numStr.Length;

      // True when the text starts with a "." that has no digit right after it, such as "." alone.
      bool leadingZero = numStr[curPos] == '.' && !(curPos + 1 != numStrLen && char.IsDigit(numStr, curPos + 1));

      if (leadingZero)
        throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);

      // A leading comma means there is no foot part: result starts at 0 and the text after the
      // comma is read as inches, so ",6" gives 0.5.
      if (numStr[curPos] != ',')
      {
        if (!SkipNumber(numStr, ref curPos, out result))
          throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
        SkipWhiteSpaceRaw(numStr, ref curPos);
        if (curPos == numStrLen)
          return;
      }
      else
      {
        result = 0.0;
      }

      /*
       * entering this part of the function, we're not using the full string, but have
       * some extra chars after our initial num which tell us we're working with a
       * different type of number than a simple double
       */

      char decOrSep = numStr[curPos];

      // A second "." or more digits after a space, as in "1.2.3" or "1 2", cannot be a unit form.
      if (decOrSep == '.' || char.IsDigit(decOrSep))
        throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);

      // With the flag set, any leftover text is ignored and the value read so far is returned.
      if ((_handler.Flags & EvaluatorFlags.NoFeetInches) != 0)
        return;

      switch (decOrSep)
      {
        // feet and inches separator, ex: 2,6" is 2 feet 6 inches
        case '\'':
        case ',':
          curPos++;
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos >= numStrLen)
            return;
          char concat = numStr[curPos];
          // A comma right after the foot mark is skipped, so 2',6 reads like 2'6.
          if (decOrSep == '\'' && concat == ',')
          {
            curPos++;
            SkipWhiteSpaceRaw(numStr, ref curPos);
          }
          double tmp;
          if (!SkipNumber(numStr, ref curPos, out tmp))
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos < numStrLen && numStr[curPos] == '"')
          {
            curPos++;
            SkipWhiteSpaceRaw(numStr, ref curPos);
          }
          // Anything after the inches, apart from white space and one closing '"', makes the
          // number illegal.
          if (curPos != numStrLen)
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);

          result += (tmp / 12.0);

          break;
        // inches
        case '"':
          curPos++;
          result = result / 12.0;
          SkipWhiteSpaceRaw(numStr, ref curPos);
          if (curPos != numStrLen)
            throw new EvaluatorErrorException(EvaluatorError.IllegalNumber, numStr);
          break;
      }

    }

    /// <summary>
    /// Collects the characters of one number into cleanValue and hands them to GetValue. Spaces are
    /// kept, so "2 3" becomes one illegal number rather than two operands. While NoFeetInches is
    /// clear, foot, inch and comma marks are kept too, so a comma straight after digits belongs to
    /// the number and "2,6" reads as 2.5 rather than as two arguments.
    /// </summary>
    private void GetNumber(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      string cleanValue = string.Empty;
      // A number may not directly follow an operand, a function name or ")", as in "(2)3".
      if (prevType == TokenType.Result || prevType == TokenType.Variable || prevType == TokenType.Func || prevType == TokenType.Right)
        throw new EvaluatorErrorException(EvaluatorError.MissingOperator, expression);

      evalTok.type = TokenType.Result;
      evalTok.StartPosition = curPos;
      int max = expression.Length;
      char prevCh = '\0';
      bool sawExponential = false;
      
      for (; curPos < max; curPos++)
      {
        char ch = expression[curPos];
        // Only "+" or "-" may follow the E; any other character ends the number there.
        if (sawExponential && ch != '+' && ch != '-')
          break;
        if (char.IsDigit(ch) || ch == '.' || ch == ' ')
          cleanValue += expression[curPos];
        else
        {
          if ((ch == '\'' || ch == '"' || ch == ',') && (_handler.Flags & EvaluatorFlags.NoFeetInches) == 0)
          {
            cleanValue += expression[curPos];
          }
          else
          {
            if (sawExponential)
            {
              // The exponent is stored as an upper-case E with its sign, so "2e-3" is passed on as
              // "2E-3".
              cleanValue += "E" + expression[curPos];
              sawExponential = false;
            } // if saw exponential
            else if (char.ToUpper(ch) == 'E' && (char.IsDigit(prevCh) || prevCh == '.'))
            {
              sawExponential = true;
            }
            else
            {
              break;
            }
          }
        }
        prevCh = ch;
      }

      // An E that no sign followed is handed back, so "2E5" yields the number 2 and then the name
      // E5.
      if (sawExponential)
        curPos--;

      int pos = 0;
      double dlbResult;
      GetValue(cleanValue, ref pos, out dlbResult);
      evalTok.Result.data = dlbResult;
    }

    /// <summary>
    /// Reads a double-quoted literal, starting at the opening quote. A backslash is dropped and
    /// makes the next character literal, so "a\"b" gives a"b. Reaching the end before the closing
    /// quote raises MissingQuote, and curPos ends just past the closing quote.
    /// </summary>
    private static void GetString(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      // The same adjacency rule as for numbers.
      if (prevType == TokenType.Result || prevType == TokenType.Variable || prevType == TokenType.Func || prevType == TokenType.Right)
        throw new EvaluatorErrorException(EvaluatorError.MissingOperator, expression);
      
      int max = expression.Length;

      evalTok.type = TokenType.Result;
      evalTok.StartPosition = curPos;
      string tmpStr = "";
      curPos++;
      if (curPos >= max)
        throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
      while (expression[curPos] != '"')
      {
        if (expression[curPos] == '\\')
        {
          curPos++;
          if (curPos >= max)
            throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
        }
        tmpStr += expression[curPos];
        curPos++;
        if (curPos >= max)
          throw new EvaluatorErrorException(EvaluatorError.MissingQuote);
      }
      evalTok.Result.data = tmpStr;
      curPos++;
    }

    #endregion // Parsing expressions

    #region evaluating variables

    /// <summary>
    /// PI, TRUE and FALSE match in any case and are checked first, so the handler is never asked
    /// for a variable with one of these names.
    /// </summary>
    private static bool IsBuiltInConst(string name, Result result)
    {
      switch (name.ToUpper())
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

    private void GetVariable(Token evalTok, string expression, ref int curPos)
    {
      GetVariable(evalTok, expression, ref curPos, null );
    }

    /// <summary>
    /// Reads a name of letters, digits, "_", "." and ":"; its first character was already checked
    /// by GetToken. The name is resolved as a built-in constant or through the handler. An int
    /// value is widened to double, because the arithmetic functions accept only doubles.
    /// </summary>
    private void GetVariable(Token evalTok, string expression, ref int curPos, string culture)
    {
      StringBuilder variableName = new StringBuilder();
      evalTok.type = TokenType.Variable;
      evalTok.StartPosition = curPos;
      int max = expression.Length;

      do
      {
        variableName.Append(expression[curPos]);
        curPos++;
      }
      while (curPos < max && (char.IsLetterOrDigit(expression, curPos) || expression[curPos] == '_' ||
        expression[curPos] == '.' || expression[curPos] == ':'));
      
      string str = variableName.ToString();
      evalTok.Reference = str;
      if (IsBuiltInConst(str, evalTok.Result))
        return;
      object dataObj;
      // When the handler fails, the error shows the name passed through
      // SysLang.ReplaceDataSetLanguage if that delegate is set, using the given culture or else
      // the current thread's culture.
      if (!_handler.EvalVar(str, out dataObj))
        throw new EvaluatorErrorException(EvaluatorError.UndefinedVar, SysLang.ReplaceDataSetLanguage != null ? (string)SysLang.ReplaceDataSetLanguage(SysLang.CoreUIDataPiece.CalcToDisplay, culture??Thread.CurrentThread.CurrentCulture.Name, str) : str);

      if (dataObj is int)
        dataObj = (double) ((int) dataObj);

      evalTok.Result.data = dataObj;
    }

    #endregion // evaluating variables

    private bool GetToken(Token evalTok, TokenType prevType, string expression, ref int curPos)
    {
      return GetToken(evalTok, prevType, expression, ref curPos, null );
    }

    /// <summary>
    /// Reads one token at curPos into evalTok and moves curPos past it, returning false at the end
    /// of input. The order of tries sets the grammar: number, string, operator from the
    /// first-character bucket, then name. A character that none of these accepts raises
    /// UnknownOperator.
    /// </summary>
    private bool GetToken(Token evalTok, TokenType prevType, string expression, ref int curPos, string culture)
    {
      int illegalIndex = -1;
      int max = expression.Length;

      if (SkipWhiteSpace(expression, ref curPos, prevType))
        return false;

      // && binds tighter than ||, so a comma starts a number only when feet-and-inch input is
      // allowed; otherwise it reaches the operator table as the separator.
      if (char.IsDigit(expression[curPos]) ||
          expression[curPos] == '.' ||
          expression[curPos] == ',' && (_handler.Flags & EvaluatorFlags.NoFeetInches) == 0)
      {
        GetNumber(evalTok, prevType, expression, ref curPos);
        return true;
      }

      // Despite its name, sawString is true when strings are forbidden by the NumericOnly flag, not
      // when a string has been seen.
      bool sawString = (_handler.Flags & EvaluatorFlags.NumericOnly) != 0;

      if (expression[curPos] == '"')
      {
        if (sawString)
          throw new EvaluatorErrorException(EvaluatorError.IllegalType, SysRS.EVAL_USE_OF_STRING_TYPE);

        GetString(evalTok, prevType, expression, ref curPos);
        return true;
      }
                                                  
      // Upper-casing lets "sin" or "and" find the upper-case symbols.
      int index = char.ToUpperInvariant(expression[curPos]) - _operatorFirstCharOffset;

      // Characters beyond the highest first character skip the table.
      if (index < _operatorsByFirstChar.Length)
      {
        string trimExpression = "";
        int trimSize = -1;
        Operator[] opers = _operatorsByFirstChar[index];

        for (int i = 0, max2 = opers.Length; i < max2; i++)
        {
          Operator oper = opers[i];
          int symLen = oper._symbol.Length;

          // Skips symbols that would run past the end of input and those barred by NumericOnly.
          if (curPos+symLen <= max && !(oper._nonNumericOnly && sawString))
          {
            // Symbols in a bucket often share a length, so the upper-cased slice is rebuilt only
            // when the length changes.
            if (trimSize != symLen)
            {
              trimExpression = expression.Substring(curPos, symLen).ToUpperInvariant();
              trimSize = symLen;
            }
            if (string.Equals(trimExpression, oper._symbol, StringComparison.Ordinal))
            {
              // A symbol that matches but cannot stand here is remembered and the search goes on,
              // which is how "-" in "3-2" passes over unary minus to binary minus.
              if (IsIllegalOperator(prevType, oper._type))
              {
                illegalIndex = oper._index;
                continue;
              }
              
              int t = curPos + symLen;
              // This look-ahead uses the previous token's type, so it can itself throw
              // IllegalEndOperator when the operator ends the input after a function, unary or
              // binary token.
              SkipWhiteSpace(expression, ref t, prevType);
              // A function name followed by a letter, digit, "_" or "." is treated as the start of a
              // longer identifier, so "SINGLE" becomes a variable rather than SIN. Any other
              // following character must be "(". A function name at the very end of the input is
              // accepted here and fails later as an illegal ending.
              if (t < max && oper._type == TokenType.Func)
              {
                char curChar = expression[t];
                if (char.IsLetterOrDigit(curChar) || curChar == '_' || curChar == '.')
                  continue;
                else if (curChar != '(')
                  throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
              }
              evalTok.type = oper._type;
              evalTok.Operator = (OperatorType)oper._index;
              evalTok.Reference = oper._symbol;
              evalTok.StartPosition = curPos;
              curPos += symLen;
              return true;
            }
          }
        }
      }

      // Thrown only when some symbol matched but none was legal here, and before any name lookup,
      // so "AND x" at the start fails as an illegal operator rather than as a variable.
      if (illegalIndex != -1)
        throw new EvaluatorErrorException(EvaluatorError.IllegalOperator, _operator[illegalIndex]._symbol);

      // Names start with a letter or "_"; a leading digit has already been taken as a number.
      if (char.IsLetter(expression[curPos]) || expression[curPos] == '_')
      {
        GetVariable(evalTok, expression, ref curPos, culture);
        return true;
      }
      throw new EvaluatorErrorException(EvaluatorError.UnknownOperator, expression[curPos].ToString());
    }

    /// <summary>
    /// Gathers the Result at the current level and every Result chained from it through next into
    /// an argument array. It then calls the function's delegate and stores a new Result one level
    /// down. The new Result has no next link, so the argument chain ends there.
    /// </summary>
    private static void ProcessFunc(Stack evalStack, OperatorType oper)
    {
      Result tmp = evalStack._results[evalStack._level].next;
      int nparams = 1;
      for (; tmp != null; tmp = tmp.next) 
        nparams++;
      Result[] results = new Result[nparams];
      int index = 0;
      results[0] = evalStack._results[evalStack._level];
      tmp = results[0].next;
      for (; tmp != null; tmp = tmp.next) 
        results[++index] = tmp;
      evalStack._results[evalStack._level-1] = new Result {data = _operator[(int)oper]._func(results)};
    }

    /// <summary>
    /// Applies pending operators from the top down while they bind at least as tightly as
    /// precedence, stopping at a "(" or at the bottom. Each step combines slots level-1 and level
    /// and lowers the level by one, so a precedence of 0 reduces everything down to the nearest
    /// "(".
    /// </summary>
    private static void ProcessStack(Stack evalStack, int precedence)
    {
      for (; evalStack._level != 0; evalStack._level--)
      {
        OperatorType oper = evalStack._operators[evalStack._level-1];
        if (_operator[(int)oper]._type == TokenType.Left ||
            _operator[(int)oper]._precedence < precedence)
          break;

        Result[] results;
        switch (_operator[(int)oper]._type)
        {
          case TokenType.Binary:
            results = new Result[2];
            results[0] = evalStack._results[evalStack._level-1];
            results[1] = evalStack._results[evalStack._level];
            // Writing into the left operand's Result, rather than replacing it, keeps the next
            // link that Separator has just set on it.
            evalStack._results[evalStack._level-1].data = _operator[(int)oper]._func(results);
            break;
          case TokenType.Unary:
            // A unary operator with no operand stored at this level raises IllegalOperator.
            if (evalStack._results[evalStack._level] == null)
              throw new EvaluatorErrorException(EvaluatorError.IllegalOperator);
            results = new Result[1];
            results[0] = evalStack._results[evalStack._level];
            // A unary operator has no left operand, so the slot below gets a fresh Result instead
            // of having its data overwritten.
            evalStack._results[evalStack._level-1] = new Result();
            evalStack._results[evalStack._level-1].data = _operator[(int)oper]._func(results);
            break;
          case TokenType.Func:
            ProcessFunc(evalStack, oper);
            break;
        }
      }
    }

    /// <summary>
    /// Pops the "(" matching a ")" once ProcessStack has reduced down to it, moving the inner
    /// Result and its next chain down one level, and applies any function waiting under it. E.g.
    /// with NoFeetInches set, MAX(1,2) leaves MAX, "(" and "," in operator slots 0 to 2, with 1 and
    /// 2 in result slots 2 and 3. Reducing the comma links 1 to 2, the pop moves that chain to slot
    /// 1, and ProcessFunc stores 2 in slot 0.
    /// </summary>
    private static void ProcessRight(Stack evalStack, int precedence)
    {
      // "2)" gets here with level 0, since ProcessStack has already reduced everything.
      if (evalStack._level == 0)
        throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
      OperatorType oper = evalStack._operators[evalStack._level-1];
      if (_operator[(int)oper]._type != TokenType.Left || _operator[(int)oper]._precedence != precedence)
        throw new EvaluatorErrorException(EvaluatorError.MissingLeftParen);
      evalStack._results[evalStack._level-1] = new Result(evalStack._results[evalStack._level]);
      evalStack._level--;
      if (evalStack._level == 0)
        return;
      oper = evalStack._operators[evalStack._level-1];
      if (_operator[(int)oper]._type == TokenType.Func)
      {
        ProcessFunc(evalStack, oper);
        evalStack._level--;
      }
    }

    private static void StackIncreaseLevel(Stack evalStack)
    {
      evalStack._level++;
    }

    /// <summary>
    /// Parallel arrays indexed by level. For a binary operator, _operators[level-1] waits between
    /// _results[level-1] and _results[level]. Pushing an operator stores it at _level and then
    /// increments the level, while an operand is stored at _level. Each pending operator, every "("
    /// included, takes one of the 80 slots.
    /// </summary>
    private sealed class Stack
    {
      internal Stack()
      {
        _results = new Result [MaxStack];
        _operators = new OperatorType[MaxStack];
      }

      private const int MaxStack = 80;

      internal Result []    _results;
      internal OperatorType [] _operators;
      internal int          _level;
    }

    #region After evaluation

    /// <summary>
    /// Evaluates a formula meant to yield a number. Empty text gives true and 0 without evaluating.
    /// On success the value is stored, rounded to 2 places by SysMath.Round when round is set. Only
    /// EvaluatorErrorException is caught, giving false with its ErrorString.
    /// </summary>
    public static bool GetQtyFromTOLCalcString(string calcString, EvalHandler handler, out double retResult, out string errorStr, bool round)
    {
      errorStr = "";
      retResult = 0.0;
      if (calcString.Length == 0)
        return true;
      try
      {
        double dlbResult = (double) (Calculate(calcString, handler));
        if (round)
          dlbResult = SysMath.Round(dlbResult, 2);
        
        retResult = dlbResult;
        
        return true;
      }
      catch (EvaluatorErrorException ex)
      {
        errorStr = ex.ErrorString;
        return false;
      }
    }

    /// <summary>
    /// Drops the error text; because retResult is set to 0 before evaluating, any evaluator error
    /// comes back as 0.
    /// </summary>
    public static double GetQtyFromTOLCalcString(string calcString, EvalHandler handler, bool round)
    {
      double dlbRetCalcStr;
      string dummy;
      GetQtyFromTOLCalcString(calcString, handler, out dlbRetCalcStr, out dummy, round);
      return dlbRetCalcStr;
    }

    public static object Calculate(string expression, EvalHandler handler)
    {
      return Calculate(expression, handler, null );
    }

    /// <summary>
    /// Tokenizes and evaluates in one pass. A single Token is reused for every step, which is why
    /// operand values are copied onto the stack when stored. The culture only changes the error
    /// text for unknown names and for strings refused by NumericOnly.
    /// </summary>
    public static object Calculate(string expression, EvalHandler handler, string culture)
    {
      Evaluator eval = new Evaluator(handler);

      Stack evalStack = new Stack();
      int curPrecedence = 0;
      Token evalTok = new Token();
      int curPos = 0;
      TokenType prevType = TokenType.None;
      // GetToken returns false at the end of input, after which the remaining stack is reduced.
      while (eval.GetToken(evalTok, prevType, expression, ref curPos, culture))
        CalculateProcessToken(handler, evalStack, evalTok, ref prevType, ref curPrecedence, culture);

      return CalculatePostProcess(evalStack);
    }

    public static object Calculate(IEnumerable<Token> tokens, EvalHandler handler)
    {
      return Calculate(tokens, handler, null );
    }

    /// <summary>
    /// Evaluates a token list after ValidateTokens has checked its order and ending. For a list
    /// from Parse, names were resolved during parsing, so their values are the ones from that time.
    /// The tokens themselves are not written to.
    /// </summary>
    public static object Calculate(IEnumerable<Token> tokens, EvalHandler handler, string culture)
    {
      ValidateTokens(tokens);

      Stack evalStack = new Stack();
      int curPrecedence = 0;
      TokenType prevType = TokenType.None;
      foreach (Token evalTok in tokens)
        CalculateProcessToken(handler, evalStack, evalTok, ref prevType, ref curPrecedence, culture);

      return CalculatePostProcess(evalStack);
    }

    /// <summary>
    /// Routes one token to its handler and records its kind as prevType for the next call. evtPrec
    /// is looked up from evalTok.Operator for every token but is meaningful only for operator
    /// tokens.
    /// </summary>
    private static void CalculateProcessToken(EvalHandler handler, Stack evalStack, Token evalTok, ref TokenType prevType, ref int curPrecedence, string culture)
    {
      int evtPrec = _operator[(int) evalTok.Operator]._precedence;
      switch (evalTok.type)
      {
        case TokenType.Unary:
        case TokenType.Func:
          // A function right after an operand, as in "2 SIN(x)", is an implied multiply.
          if (evalTok.type == TokenType.Func && (prevType == TokenType.Variable || prevType == TokenType.Result || prevType == TokenType.Right))
          {
            // NoImpliedMultiply always refuses the implied multiply here, while
            // StrictImpliedMultiply refuses it only after a variable, so "2 SIN(x)" is still
            // allowed under that flag.
            if ((handler.Flags & EvaluatorFlags.NoImpliedMultiply) != 0 ||
                ((handler.Flags & EvaluatorFlags.StrictImpliedMultiply) != 0 && prevType == TokenType.Variable))
              throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
            // The implied "*" is pushed first through the same path as a function, and then the
            // function itself, so "2 SIN(0)" evaluates as 2 * SIN(0).
            ProcessTokenFunc(evalStack, new Token { Operator = ImpliedMultiply }, _operator[(int)ImpliedMultiply]._precedence, ref curPrecedence);
          }
          ProcessTokenFunc(evalStack, evalTok, evtPrec, ref curPrecedence);
          break;
        case TokenType.Binary:
          ProcessTokenBinary(evalStack, evalTok, evtPrec, ref curPrecedence);
          break;
        case TokenType.Left:
          ProcessTokenLeft(handler, evalStack, evalTok, prevType, ref evtPrec, ref curPrecedence);
          break;
        case TokenType.Right:
          ProcessTokenRight(evalStack, evalTok, ref evtPrec, out curPrecedence);
          break;
        case TokenType.Result:
        case TokenType.Variable:
          ProcessTokenResultVariable(handler, evalStack, evalTok, prevType, ref evtPrec, ref curPrecedence, culture);
          break;
      }
      prevType = evalTok.type;
    }

    /// <summary>
    /// Unary operators also come through here. A new operator first reduces pending ones of higher
    /// precedence, and of equal precedence only when it is left-to-right, and is then pushed.
    /// Right-to-left unary operators therefore stack, so "- -3" keeps both minuses and gives 3.
    /// </summary>
    private static void ProcessTokenFunc(Stack evalStack, Token evalTok, int evtPrec, ref int curPrecedence)
    {
      OperatorType evtOper = evalTok.Operator;
      Assoc evtAssoc = _operator[(int) evtOper]._assoc;
      if (evtPrec < curPrecedence || (evtAssoc == Assoc.LeftToRight && evtPrec == curPrecedence))
        ProcessStack(evalStack, evtPrec);
      evalStack._operators[evalStack._level] = evtOper;
      StackIncreaseLevel(evalStack);
      curPrecedence = evtPrec;
    }

    /// <summary>
    /// E.g. "2+3*4": "*" (7) outranks "+" (6) and is pushed on top, and at the end ProcessStack
    /// applies 3*4 = 12, then 2+12 = 14. In "2*3+4" the "+" finds curPrecedence 7 and reduces 2*3
    /// first.
    /// </summary>
    private static void ProcessTokenBinary(Stack evalStack, Token evalTok, int evtPrec, ref int curPrecedence)
    {
      OperatorType evtOper = evalTok.Operator;
      Assoc evtAssoc = _operator[(int) evtOper]._assoc;
      if (evtPrec < curPrecedence || (evtAssoc == Assoc.LeftToRight && evtPrec == curPrecedence))
        ProcessStack(evalStack, evtPrec);
      evalStack._operators[evalStack._level] = evtOper;
      StackIncreaseLevel(evalStack);
      curPrecedence = evtPrec;
    }

    /// <summary>
    /// Both NoImpliedMultiply and StrictImpliedMultiply forbid an operand followed by "(", as in
    /// "2(3)", whatever kind of operand it is. The "(" is pushed without changing curPrecedence; a
    /// stale value is harmless because ProcessStack never reduces past a "(".
    /// </summary>
    private static void ProcessTokenLeft(EvalHandler handler, Stack evalStack, Token evalTok, TokenType prevType, ref int evtPrec, ref int curPrecedence)
    {
      if (prevType == TokenType.Variable || prevType == TokenType.Result || prevType == TokenType.Right)
      {
        if ((handler.Flags & (EvaluatorFlags.NoImpliedMultiply | EvaluatorFlags.StrictImpliedMultiply)) != 0)
          throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
        evtPrec = _operator[(int)ImpliedMultiply]._precedence;
        Assoc evtAssoc = _operator[(int)ImpliedMultiply]._assoc;
        if (evtPrec < curPrecedence || (evtAssoc == Assoc.LeftToRight && evtPrec == curPrecedence))
          ProcessStack(evalStack, evtPrec);
        evalStack._operators[evalStack._level] = ImpliedMultiply;
        StackIncreaseLevel(evalStack);
        curPrecedence = evtPrec;
      }
      evalStack._operators[evalStack._level] = evalTok.Operator;
      StackIncreaseLevel(evalStack);
    }

    private static void ProcessTokenRight(Stack evalStack, Token evalTok, ref int evtPrec, out int curPrecedence)
    {
      ProcessStack(evalStack, 0);
      // The precedence of ")" is passed so ProcessRight can check it against the "(" below.
      ProcessRight(evalStack, _operator[(int) evalTok.Operator]._precedence);
      // After the pop, curPrecedence is taken from the operator still pending below the new
      // level, or 0 when none is.
      curPrecedence = evalStack._level > 0 ? _operator[(int) evalStack._operators[evalStack._level - 1]]._precedence : 0;
    }

    private static void ProcessTokenResultVariable(EvalHandler handler, Stack evalStack, Token evalTok, TokenType prevType, ref int evtPrec, ref int curPrecedence, string culture)
    {
      // Two operands in a row imply multiplication, so "2 x" gives 2*x. StrictImpliedMultiply
      // forbids this only when the previous token was a variable.
      if (prevType == TokenType.Variable || prevType == TokenType.Result || prevType == TokenType.Right)
      {
        if ((handler.Flags & EvaluatorFlags.NoImpliedMultiply) != 0)
          throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
        if ((handler.Flags & EvaluatorFlags.StrictImpliedMultiply) != 0 && prevType == TokenType.Variable)
          throw new EvaluatorErrorException(EvaluatorError.ImpliedMultiplyNotAllowed);
        // From here the implied "*" is handled exactly like a written binary "*".
        evtPrec = _operator[(int)ImpliedMultiply]._precedence;
        Assoc evtAssoc = _operator[(int)ImpliedMultiply]._assoc;
        if (evtPrec < curPrecedence || (evtAssoc == Assoc.LeftToRight && evtPrec == curPrecedence))
          ProcessStack(evalStack, evtPrec);
        evalStack._operators[evalStack._level] = ImpliedMultiply;
        StackIncreaseLevel(evalStack);
        curPrecedence = evtPrec;
      }
      // With NumericOnly set, any non-double operand is rejected, including TRUE and FALSE from
      // constants and string values from variables.
      if ((handler.Flags & EvaluatorFlags.NumericOnly) != 0 && !(evalTok.Result.data is double))
        throw new EvaluatorErrorException(EvaluatorError.IllegalType, culture != null ? RC.GetStr( "EVAL_USE_OF_STRING_TYPE", culture ) : SysRS.EVAL_USE_OF_STRING_TYPE);
      // A copy is stored because Calculate(string) reuses one Token, whose Result the next token
      // overwrites; copying also leaves a caller's tokens untouched.
      evalStack._results[evalStack._level] = new Result(evalTok.Result);
    }

    /// <summary>
    /// Reduces whatever is left; a remaining level means some "(" was never closed. Empty input
    /// leaves no result and gives 0.0.
    /// </summary>
    private static object CalculatePostProcess(Stack evalStack)
    {
      ProcessStack(evalStack, 0);
      if (evalStack._level != 0)
        throw new EvaluatorErrorException(EvaluatorError.MissingRightParen);
      if (evalStack._results[0] == null)
        return 0.0;
      return evalStack._results[0].data;
    }

    /// <summary>
    /// Tokenizes the whole expression, giving each step a fresh Token so that the list entries stay
    /// distinct. Names are resolved through the handler now, with no culture, so an unknown name
    /// throws here.
    /// </summary>
    public static List<Token> Parse(string expression, EvalHandler handler)
    {
      List<Token> tokList = new List<Token>();

      Evaluator eval = new Evaluator(handler);

      TokenType prevType = TokenType.None;
      int curPos = 0;
      for ( ; ; )
      {
        Token evalTok = new Token();
        if (!eval.GetToken(evalTok, prevType, expression, ref curPos))
          break;
        tokList.Add(evalTok);
        prevType = evalTok.type;
      }
      return tokList;
    }

    /// <summary>
    /// Applies GetToken's order checks to a ready token list: each kind must be allowed after the
    /// previous one, and the list may not end with a function, unary or binary operator. An empty
    /// list passes.
    /// </summary>
    private static void ValidateTokens(IEnumerable<Token> tokList)
    {
      TokenType prevType = TokenType.None;

      foreach (Token curTok in tokList)
      {
        TokenType curType = curTok.Type;
        if (IsIllegalOperator(prevType, curType))
          throw new EvaluatorErrorException(EvaluatorError.IllegalOperator, _operator[(int)curTok.Operator]._symbol);
        prevType = curTok.Type;
      }
      if (prevType == TokenType.Func || prevType == TokenType.Unary || prevType == TokenType.Binary)
        throw new EvaluatorErrorException(EvaluatorError.IllegalEndOperator);
    }

    /// <summary>
    /// Finds the next name at or after pos, returns it upper-cased and sets pos to its first
    /// character. Names followed by "(" after optional white space are function calls and are
    /// skipped, as is text inside double or single quotes. Since pos is left at the start of the
    /// name, a caller looping over all names must move pos past each one itself. Unlike
    /// GetVariable, ":" is not part of a name, and keywords such as AND, PI or TRUE are returned
    /// like any other name.
    /// </summary>
    public static bool NextUsageOfVariableInExpression(string expr, ref int pos, out string var)
    {
      var = "";
      for (int i = pos, max = expr.Length; i < max; i++)
      {
        if (char.IsLetter(expr[i]) || expr[i] == '_')
        {
          int startOfString = i;
          for (; i < max && (char.IsLetterOrDigit(expr[i]) || expr[i] == '_' || expr[i] == '.'); i++)
            var += expr[i];
          for (; i < max && char.IsWhiteSpace(expr[i]); i++);
          if (i < max && expr[i] == '(')
          {
            var = "";
            continue;
          }
          var = var.ToUpper();
          pos = startOfString;
          return true;
        }
        switch (expr[i])
        {
          case '"':
            for (i++; i < max && expr[i] != '"'; i++) ;
            continue;
          case '\'':
            for (i++; i < max && expr[i] != '\''; i++);
            continue;
        }
      }
      return false;
    }

    /// <summary>
    /// Translate english delimiters [,.] => [culture-specific delimiters]
    /// </summary>
    /// <remarks>
    /// these replace all the decimal points and thousand delimiters with
    /// the culture's, as long as they aren't the english ones already.  only
    /// delimiters at the end or followed by a digit are replaced.
    /// </remarks>
    public static void SwapToCultureDelimiters(CultureInfo ci, ref string dispCalc)
    {
      char delimDec = ci.NumberFormat.NumberDecimalSeparator[0];
      char delimThou = ci.NumberFormat.NumberGroupSeparator[0];
      // Nothing to do when the culture already uses "." for decimals and "," for groups; only the
      // first character of each separator is used.
      if (delimDec == '.' && delimThou == ',')
        return;

      // Each character is visited once and replaced with a single character, so the fixed length i
      // stays valid and a symbol just swapped is not swapped back. E.g. with "," for decimals and
      // "." for groups, "1.5" becomes "1,5" and "2,6" becomes "2.6".
      for (int i = dispCalc.Length, j = 0; j < i; j++)
      {
        char ch = dispCalc[j];
        switch (ch)
        {
          case ',':
            if (j + 1 >= i || char.IsNumber(dispCalc[j+1]))
              dispCalc = dispCalc.Substring(0, j) + delimThou + dispCalc.Substring(j+1);
            break;
          case '.':
            if (j + 1 >= i || char.IsNumber(dispCalc[j+1]))
              dispCalc = dispCalc.Substring(0, j) + delimDec + dispCalc.Substring(j+1);
            break;
        }
      }
    }

    /// <summary>
    /// Translate culture-specific delimiters [,.] => [english delimiters]
    /// </summary>
    /// <remarks>
    /// these replace all the decimal points and thousand delimiters with
    /// the english delimiters, as long as they are different to the culture's ones already.  only
    /// delimiters at the end or followed by a digit are replaced.
    /// </remarks>
    public static void SwapFromCultureDelimiters(CultureInfo ci, ref string realCalc)
    {
      char delimDec = ci.NumberFormat.NumberDecimalSeparator[0];
      char delimThou = ci.NumberFormat.NumberGroupSeparator[0];
      if (delimDec == '.' && delimThou == ',')
        return;
      // Same single pass and one-for-one replacement; with "," for decimals and "." for groups,
      // "1,5" becomes "1.5".
      int l = realCalc.Length;
      for (int i = 0; i < l; ++i)
      {
        if (realCalc[i] == delimDec)
        {
          if (i + 1 >= l || char.IsNumber(realCalc[i + 1]))
            realCalc = realCalc.Substring(0, i) + '.' + realCalc.Substring(i + 1);
        }
        else if (realCalc[i] == delimThou)
        {
          if (i + 1 >= l || char.IsNumber(realCalc[i + 1]))
            realCalc = realCalc.Substring(0, i) + ',' + realCalc.Substring(i + 1);
        }
      }
    }

    #endregion // After evaluation
    #region Internal Classes

    /// <summary>
    /// Operand slot on the evaluation stack. next links comma-separated arguments for ProcessFunc,
    /// and Data exposes the value publicly.
    /// </summary>
    public class Result
    {
      internal Result()
      {
      }

      /// <summary>
      /// Copies both the value and the link, which ProcessRight relies on to move an argument chain
      /// down a level.
      /// </summary>
      internal Result(Result peer)
      {
        data = peer.data;
        next = peer.next;
      }

      public object Data {
        get { return data; }
        set { data = value; }
      }

      internal object data;
      internal Result  next;
    }

    /// <summary>
    /// One lexical unit, made by GetToken or built by a caller for Calculate over tokens. type
    /// decides the handling, Operator indexes the operator table, Result carries an operand value,
    /// Reference holds the symbol or name text and StartPosition where it began.
    /// </summary>
    public class Token
    {
      public Token()
      {
        Result = new Result();
      }

      public TokenType Type {
        get { return type; }
        // Setting Left or Right through this setter also fills Operator, so tokens built outside
        // the tokenizer point at the "(" and ")" entries; GetToken writes the type field directly
        // and sets Operator itself.
        set
        {
          type = value;
          if (type == TokenType.Left)
            Operator = OperatorType.LEFT_PAREN;
          else if (type == TokenType.Right)
            Operator = OperatorType.RIGHT_PAREN;
        }
      }

      public OperatorType Operator { get; set; }

      public Result Result { get; internal set; }

      public string Reference { get; internal set; }

      public int StartPosition { get; internal set; }

      internal TokenType type;
    }

    /// <summary>
    /// Operator-table entry. Being a struct, it is copied into the buckets, so its fields must be
    /// final before InitOperatorsByFirstChar runs.
    /// </summary>
    private struct Operator
    {
      internal Operator(   string   symbol,
                   TokenType  type,
                   Assoc assoc,
                   OperatorFunc func,
                   int        precedence,
                   bool       nonNumericOnly,
                   int        index)
      {
        _symbol      = symbol;
        _type        = type;
        _assoc       = assoc;
        _func        = func;
        _precedence  = precedence;
        _nonNumericOnly = nonNumericOnly;
        _index       = index;
      }

      internal string     _symbol;
      internal TokenType  _type;
      internal Assoc      _assoc;
      internal OperatorFunc  _func;
      internal int        _precedence;
      internal bool       _nonNumericOnly;
      /// <summary>
      /// Equals the entry's position; cast to OperatorType, it becomes a token's Operator.
      /// </summary>
      internal int        _index;
    }

    public enum TokenType : int 
    {
      /// <summary>
      /// None marks the start of input, Result a literal operand and Variable a named one.
      /// </summary>
      None, Unary, Binary, Func, Left, Right, Result, Variable
    }

    /// <summary>
    /// Decides whether a pending operator of equal precedence is reduced before a new one is
    /// pushed: it is for LeftToRight and is not for RightToLeft.
    /// </summary>
    private enum Assoc
    {
      LeftToRight, RightToLeft
    }

    /// <summary>
    /// Add a value here only together with a table entry at the same position, since indexes and
    /// values are cast into each other; IMP_MULTIPLY shares the value of TIMES.
    /// </summary>
    public enum OperatorType : int
    {
      RND_W_MIN, ASIN, ACOS, ATAN, NZ_LT_EQ_NZ, NZ_GT_EQ_NZ, NZ_LT_GT_NZ,
      ABS, SQR, RND, RUP, INT, SIN, COS, TAN, MAX, MIN, LEN, LOG, EXP, AND, NOT,
      NZ_EQ_NZ, NZ_LT_EQ, NZ_GT_EQ, NZ_LT_GT, LT_EQ_NZ, GT_EQ_NZ, LT_GT_NZ,
      NZ_LT_NZ, NZ_GT_NZ, EQ_NZ, NZ_EQ, NZ_LT, NZ_GT, LT_NZ, GT_NZ, OR, IF,
      LARGER_OF_TWO, SMALLER_OF_TWO, LESS_EQUAL, GRTR_EQUAL, NOT_EQUAL, EQUAL,
      LEFT_PAREN, RIGHT_PAREN, UNARY_PLUS, UNARY_MINUS, POWER, SQR2, TIMES,
      IMP_MULTIPLY = TIMES, DIVIDE, PLUS, MINUS, LESS_THAN, GREATER, SEPARATOR
    };

    /// <summary>
    /// Receives the operand Results in left-to-right order and returns the new value.
    /// </summary>
    private delegate object OperatorFunc(Result[] inParams);

    #endregion // Internal Classes
  }
}
