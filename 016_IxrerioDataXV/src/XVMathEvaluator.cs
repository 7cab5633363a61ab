/*
 * Evaluates expression strings to numbers or booleans by parsing the text into a Node tree and
 * then computing each operator node from its children's values. Numbers are read with a fixed
 * culture, and other leaf words are resolved through the EvalHandler delegate. The operator table
 * built here drives both parsing priority and the calculation switch. GetValue and GetBooleanValue
 * catch every exception from parsing or evaluation, such as bad brackets, unresolved variables or
 * rounding overflow, and return null.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.XV {
    public class XVMathEvaluator {
        /// <summary>
        /// Node takes the first entry whose text prefixes a word, so the order of entries matters
        /// as well as their priorities.
        /// </summary>
        private Operator[] _operators; //contains all known operators

        public EvalHandler EvalHandler {
            get; set;
        }

        public XVMathEvaluator(EvalHandler evalHandler) {
            Init(evalHandler);
        }

        ////
        ////  Retrieve Members
        ////

        public double? GetValue(string expression) {
            if (expression == null) {
                return null;
            }
            // Only GetValue drops the marker; GetBooleanValue passes the text to Node as it is.
            expression = RemoveExpressionMarker(expression);
            try {
                Node n = new Node(expression, EvalHandler);
                return Evaluate(n);
            } catch (Exception) {
                return null;
            }
        }

        public bool? GetBooleanValue(string expression) {
            if (expression == null) {
                return null;
            }
            try {
                Node n = new Node(expression, EvalHandler);
                double val = Evaluate(n);
                // Rounds half up before the test, so 0.4 gives false and 0.5 gives true; NaN or a
                // value beyond int range makes XVJavaRound throw, which also yields null.
                return XVJavaRound(val) != 0 ? true : false;
            } catch (Exception) {
                return null;
            }
        }
        
        //// 
        //// When evaluating variables use an EvalHandler delegate registered with the XVMathEvaluator instead of internal variable tables.
        //// this enables to cache variables outside of an XVMathEvaluator instance 
        //// 
        public double? GetVariable(string s) {
            double? d = null;
            object o;
            // Only double and int results count; any other type, or a false return from EvalVar,
            // leaves d null, and for a leaf node that later makes Node.GetValue throw.
            if (EvalHandler.EvalVar(s, out o)) {
                if (o is double) {
                    d = (double) o;
                } else if (o is int) {
                    d = (double)((int) o);
                }
            }
            return d;
        }

        //// 
        //// value is not double -> try variable retrieval
        //// 

        public double? GetDouble(string s) {
            if (s == null) {
                return null;
            }
            double val;
            double? d;
            // NumberStyles.Number accepts signs, a decimal point and group separators but no
            // exponent, so "1e3" is not parsed here and goes to GetVariable instead.
            if (Double.TryParse(s, System.Globalization.NumberStyles.Number, SysLang.CULTURE_INFO_ENGLISH_US, out val)) {
                d = val;
            } else {
                d = GetVariable(s);
            }
            return d;
        }

        public Operator[] GetOperators() {
            return _operators;
        }

        private void Init(EvalHandler evalHandler) {
            // A new instance has no table yet, so each instance builds its own 34-entry table.
            if (GetOperators() == null) {
                InitializeOperators();
            }
            EvalHandler = evalHandler;
        }

        //
        // remove the "EXPRESSION:" marker from the beginning of the expression
        // it is some kind of documentation that the expression is an expression
        //
        private static string RemoveExpressionMarker(string expr) { 
            //
            // remove the "EXPRESSION:" marker from the beginning of the expression
            // it is some kind of documentation that the expression is an expression
            //
            // performance improvement: 
            // check if expression is bigger than 11 chars, "EXPRESSION:".Length
            if (expr.Length < "EXPRESSION:".Length) {
                return expr;
            }

            string s = expr.Substring(0, "EXPRESSION:".Length);
            string ret = expr;
            // The comparison ignores case, so "expression:1+2" becomes "1+2".
            if (String.Compare(s, "EXPRESSION:", true) == 0) {
                ret = expr.Substring("EXPRESSION:".Length);
            }
            return ret;
        }

        //// 
        //// the recursive evaluation method
        //// 
         protected double Evaluate(Node n) {
            // Leaves, and operator nodes that got no children during parsing, skip this and return
            // the value stored at parse time.
            if (n.HasOperator() && n.HasChild()) {
                //remove the type check if more than 2 operand operators are introduced
                if (n.GetOperator().GetOperatorType() == 1) {
                    // Unary nodes only have a left child, so the second operand is passed as null.
                    n.SetValue(EvaluateExpression(n.GetOperator(), Evaluate(n.GetLeft()), null));
                } else if (n.GetOperator().GetOperatorType() == 2) {
                    n.SetValue(EvaluateExpression(n.GetOperator(), Evaluate(n.GetLeft()), Evaluate(n.GetRight())));
                }
            }
            // Throws InvalidOperationException when the value is still null, for example for a
            // leaf word that is neither a number nor a resolvable variable.
            return n.GetValue();
        }

        public static int XVJavaRound(double val) {
            // Rounds half toward positive infinity: 2.5 gives 3 and -2.5 gives -2, whereas
            // Math.Round's default gives 2 for 2.5. The checked cast throws OverflowException for
            // NaN or results beyond int range.
            return checked((int) Math.Floor(val + 0.5));
        }

        private static double GetValueFromDouble(double? dbl) {
            // Throws when a binary operator receives no second operand.
            if (dbl == null) {
                throw new InvalidOperationException();
            }
            return dbl.Value;
        }
        
        protected double? EvaluateExpression(Operator o, double f1, double? f2) {

            //
            // if there should be more than 2 operands for operators, replace type check with number check
            //
            string s = o.GetOperator(); //get the operator
            double? d = null;
            // Cases match on the operator text; unary cases ignore f2, and most binary cases read
            // it through GetValueFromDouble, so a missing operand throws.
            switch (s) {
                case "+":
                    d = f1 + GetValueFromDouble(f2);
                    break;
                case "-":
                    d = f1 - GetValueFromDouble(f2);
                    break;
                case "*":
                    d = f1 * GetValueFromDouble(f2);
                    break;
                case "/":
                    // Division by zero follows double rules and yields infinity or NaN rather than
                    // an exception.
                    d = f1 / GetValueFromDouble(f2);
                    break;
                case "^":
                    d = Math.Pow(f1, GetValueFromDouble(f2));
                    break;
                case "%":
                    // The result keeps the sign of the dividend: -7 % 3 gives -1.
                    d = f1 % GetValueFromDouble(f2);
                    break;
                case "&":
                    // Both operands are rounded first, and the result is 1 only if neither rounds
                    // to zero: 0.4 & 1 gives 0 because 0.4 rounds to 0.
                    d = XVJavaRound(f1) * XVJavaRound(GetValueFromDouble(f2)) == 0 ? 0 : 1;
                    break;
                case "|":
                    // Tests the sum of the rounded operands against zero: 0 | 1 gives 1, and 0.3 |
                    // 0.2 gives 0 because both round to 0.
                    d = XVJavaRound(f1) + XVJavaRound(GetValueFromDouble(f2)) == 0 ? 0 : 1;
                    break;
                // Angles are in radians, as for Math.Cos and the other Math trigonometric
                // functions.
                case "cos":
                    d = Math.Cos(f1);
                    break;
                case "sin":
                    d = Math.Sin(f1);
                    break;
                case "tan":
                    d = Math.Tan(f1);
                    break;
                case "acos":
                    d = Math.Acos(f1);
                    break;
                case "asin":
                    d = Math.Asin(f1);
                    break;
                case "atan":
                    d = Math.Atan(f1);
                    break;
                case "sqr":
                    d = f1 * f1;
                    break;
                case "sqrt":
                    d = Math.Sqrt(f1);
                    break;
                case "log":
                    // log is base 10, while exp further down uses base e.
                    d = Math.Log10(f1);
                    break;
                case "min":
                    d = Math.Min(f1, GetValueFromDouble(f2));
                    break;
                case "max":
                    d = Math.Max(f1, GetValueFromDouble(f2));
                    break;
                case "nzlb":
                    { //NON ZERO LOWER BOUND:     use second operand as upper bound, if second operand is non positive, return 0
                        // The rounded second operand only decides the zero case; otherwise the
                        // smaller unrounded operand is returned. For example, 7 nzlb 5 gives 5, 3
                        // nzlb 5 gives 3, and 7 nzlb 0.4 gives 0 because 0.4 rounds to 0.
                        double lowerBound = XVJavaRound(GetValueFromDouble(f2));
                        if (lowerBound <= 0.0) {
                            d = 0.0;
                        } else if (GetValueFromDouble(f2) < f1) {
                            d = GetValueFromDouble(f2);
                        } else {
                            d = f1;
                        }
                    }
                    break;
                case "lowt":
                    {
                        // LOWER THRESHOLD:          return 0 if first operand is above  second operand
                        double upperBound = XVJavaRound(GetValueFromDouble(f2));
                        // f1 is tested against the rounded bound, but the result uses the
                        // unrounded f2: 3 lowt 5 gives 3, 6 lowt 5 gives 0, and 4.8 lowt 4.6 gives
                        // 4.6 because 4.6 rounds to 5, which is not below 4.8.
                        if (upperBound >= f1) {
                            if (GetValueFromDouble(f2) < f1) {
                                d = GetValueFromDouble(f2);
                            } else {
                                d = f1;
                            }
                        } else {
                            d = 0.0;
                        }
                    }
                    break;
                case "exp":
                    d = Math.Exp(f1);
                    break;
                case "floor":
                    d = Math.Floor(f1);
                    break;
                case "ceil":
                    d = Math.Ceiling(f1);
                    break;
                case "abs":
                    d = Math.Abs(f1);
                    break;
                case "neg":
                    d = -f1;
                    break;
                case "round":
                    d = XVJavaRound(f1);
                    break;
                // Comparisons yield 1 or 0; a null second operand makes the lifted comparison
                // false, giving 0.
                case "<=":
                    d = f1 <= f2 ? 1 : 0;
                    break;
                case "<":
                    d = f1 < f2 ? 1 : 0;
                    break;
                case ">=":
                    d = f1 >= f2 ? 1 : 0;
                    break;
                case ">":
                    d = f1 > f2 ? 1 : 0;
                    break;
                case "==":
                    // Equals compares exactly, so 0.1+0.2==0.3 gives 0; it also treats NaN as
                    // equal to NaN.
                    d = f1.Equals(f2) ? 1 : 0;
                    break;
                case "!=":
                    d = f1.Equals(f2) ? 0 : 1;
                    break;
                case "!":
                    d = XVJavaRound(f1) == 0 ? 1 : 0; //NOT operator evaluates to boolean
                    break;
            }
            return d;
        }

        //// 
        //// initialize supported operators
        //// the number describes the priority of the operator, the higher the number, the earlier an operator will be 
        //// evaluated, if found at the same nesting-level.
        //// 
        protected void InitializeOperators() {
            // Names that prefix other names come after them ("sqrt" before "sqr", "<=" before "<",
            // ">=" before ">", "!=" before "!"). Unary functions have the top priority, 20, so a
            // top-level binary operator is always split first: "sqrt(9)+1" adds 1 to sqrt(9).
            // Equal priorities group left, so 2^3^2 gives (2^3)^2 = 64.
            _operators = new Operator[34];
            _operators[0] = new Operator("+", 2, 5);
            _operators[1] = new Operator("-", 2, 5);
            _operators[2] = new Operator("*", 2, 10);
            _operators[3] = new Operator("/", 2, 10);
            _operators[4] = new Operator("^", 2, 15);
            _operators[5] = new Operator("%", 2, 10);
            _operators[6] = new Operator("&", 2, 2);
            _operators[7] = new Operator("|", 2, 1);
            _operators[8] = new Operator("cos", 1, 20);
            _operators[9] = new Operator("sin", 1, 20);
            _operators[10] = new Operator("tan", 1, 20);
            _operators[11] = new Operator("acos", 1, 20);
            _operators[12] = new Operator("asin", 1, 20);
            _operators[13] = new Operator("atan", 1, 20);
            _operators[14] = new Operator("sqrt", 1, 20);
            _operators[15] = new Operator("sqr", 1, 20);
            _operators[16] = new Operator("log", 1, 20);
            _operators[17] = new Operator("min", 2, 5);
            _operators[18] = new Operator("max", 2, 5);
            _operators[19] = new Operator("nzlb", 2, 5);
            _operators[20] = new Operator("lowt", 2, 5);
            _operators[21] = new Operator("exp", 1, 20);
            _operators[22] = new Operator("floor", 1, 20);
            _operators[23] = new Operator("ceil", 1, 20);
            _operators[24] = new Operator("abs", 1, 20);
            _operators[25] = new Operator("neg", 1, 20);
            _operators[26] = new Operator("round", 1, 20);
            _operators[27] = new Operator("<=", 2, 4);
            _operators[28] = new Operator("<", 2, 4);
            _operators[29] = new Operator(">=", 2, 4);
            _operators[30] = new Operator(">", 2, 4);
            _operators[31] = new Operator("==", 2, 3);
            _operators[32] = new Operator("!=", 2, 3);
            _operators[33] = new Operator("!", 1, 20);
        }

    }
}
