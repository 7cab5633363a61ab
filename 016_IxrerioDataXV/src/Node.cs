/*
 * Parses one expression string into a tree of nodes, splitting each node's text at the top-level
 * operator with the lowest priority and recursing into the parts. The constructor does all the
 * work. It normalizes the text and tries to read it as a number or variable through its own
 * XVMathEvaluator. Then it picks the operator and builds child nodes one level deeper.
 * XVMathEvaluator.Evaluate later walks the tree and stores each operator node's result, while
 * leaves keep the value read at parse time.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.XV {
    public class Node {
        public string _nString;
        public Operator _nOperator;
        public Node _nLeft;
        public Node _nRight;
        public Node _nParent;
        public int _nLevel;
        /// <summary>
        /// Set at parse time from GetDouble, so it is null unless the whole text is a number or a
        /// resolvable variable; Evaluate overwrites it for operator nodes.
        /// </summary>
        public double? _nValue;

        /// <summary>
        /// Each node builds its own evaluator to reach the operator table and number/variable
        /// parsing; children get the same EvalHandler through GetNode.
        /// </summary>
        public XVMathEvaluator Evaluator {
            get; private set;
        }

        public Node() {
        }

        public Node(string s, EvalHandler evalHandler) {
            Init(null, s, 0, evalHandler);
        }

        public Node(Node parent, string s, int level, EvalHandler evalHandler) {
            Init(parent, s, level, evalHandler);
        }

        private Node GetNode(Node parent, string s, int level) {
            return new Node(parent, s, level, Evaluator.EvalHandler);
        }

        //// 
        //// find the operator starting at the given position of the string
        //// 
        private Operator GetOperator(string s, int start) {
            Operator[] operators = Evaluator.GetOperators();
            string word = s.Substring(start);
            word = GetNextWord(word);
            // The first table entry that is a prefix of the word wins, so table order decides
            // between overlapping names: "sqrt" must precede "sqr", or "sqrt9" would match "sqr".
            for (int i = 0; i < operators.Length; i++) {
                if (word.StartsWith(operators[i].GetOperator())) {
                    return operators[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Cuts the text before the first character after position 0 that is not a lowercase
        /// letter, digit or one of &lt;=&gt;!, so "max(2" gives "max" and "&lt;=4)" gives "&lt;=4";
        /// the first character is always kept.
        /// </summary>
        private static string GetNextWord(string s) {
            int length = s.Length;
            for (int i = 1; i < length; i++) {
                char c = s[i];
                if ((c > 'z' || c < 'a') && (c > '9' || c < '0') && !"<=>!".Contains(c.ToString())) {
                    return s.Substring(0, i);
                }
            }
            return s;
        }

        public Node GetLeft() {
            return _nLeft;
        }

        public Node GetRight() {
            return _nRight;
        }

        public Node GetParent() {
            return _nParent;
        }

        public Operator GetOperator() {
            return _nOperator;
        }

        public int GetLevel() {
            return _nLevel;
        }

        /// <summary>
        /// Throws when nothing was stored; XVMathEvaluator.GetValue turns that into a null result.
        /// </summary>
        public double GetValue() {
            if (_nValue == null) {
                throw new InvalidOperationException();
            }
            return _nValue.Value;
        }

        public string GetString() {
            return _nString;
        }

        private void SetValuesFromNodeString(string s) {
            _nString = s;
            _nValue = Evaluator.GetDouble(s);
        }

        public void SetValue(double? val) {
            _nValue = val;
        }

        public void SetOperator(Operator oper) {
            _nOperator = oper;
        }

        public void SetLeft(Node nLeft) {
            _nLeft = nLeft;
        }

        public void SetRight(Node nRight) {
            _nRight = nRight;
        }

        //// 
        //// parse the string into this node and its children
        //// 
        private void Init(Node parent, string s, int level, EvalHandler evalHandler) {
            // The evaluator must exist before AddZero and the operator scan, because both read its
            // operator table.
            Evaluator = new XVMathEvaluator(evalHandler);
            // Order matters: spaces go first so bracket and sign checks see bare text, and outer
            // brackets go before AddZero, so "(-2)" becomes "0-2".
            s = RemoveIllegalCharacters(s);
            s = RemoveBrackets(s);
            s = AddZero(s);
            if (CheckBrackets(s) != 0) {
                throw new Exception("Wrong number of brackets in [" + s + "]");
            }
            SetValuesFromNodeString(s);
            _nParent = parent;
            _nLevel = level;

            int length = s.Length;
            int bracketLevel = 0;
            int operatorPosition = 0;
            // An operator directly after another is never chosen, so in "2*-3" the root is "*" and
            // the right child "-3" later becomes "0-3".
            bool lastWasOperator = false;
            for (int i = 0; i < length; i++) {
                if (s[i] == '(') {
                    bracketLevel++;
                    lastWasOperator = false;
                } else if (s[i] == ')') {
                    bracketLevel--;
                    lastWasOperator = false;
                } else if (bracketLevel == 0) {
                    Operator oper = GetOperator(_nString, i);
                    if (oper != null) {
                        //the operator with the lowest priority becomes the node's operator
                        if (_nOperator == null || _nOperator.GetPriority() >= oper.GetPriority()) {
                            if (!lastWasOperator) {
                                _nOperator = oper;
                                operatorPosition = i;
                                i += oper.GetOperator().Length - 1;
                            }
                        }
                        lastWasOperator = true;
                    } else {
                        lastWasOperator = false;
                    }
                }
            }

            if (_nOperator != null) {
                // A unary operator counts only at position 0, and its operand is the rest of the
                // text: "sqrt(16)" gets the left child "(16)", which that child's RemoveBrackets
                // turns into 16.
                if (operatorPosition == 0 && _nOperator.GetOperatorType() == 1) {
                    if (CheckBrackets(s.Substring(_nOperator.GetOperator().Length)) == 0) {
                        _nLeft = GetNode(this, s.Substring(_nOperator.GetOperator().Length), _nLevel + 1);
                        _nRight = null;
                        return;
                    }
                    throw new Exception("Error during parsing ... missing parenthesis in [" + s + "]");
                }
                // A binary operator needs text on its left; when that is missing, or a unary
                // operator was chosen mid-text, the node gets no children and stays a leaf.
                if (operatorPosition > 0 && _nOperator.GetOperatorType() == 2) {
                    _nLeft = GetNode(this, s.Substring(0, operatorPosition), _nLevel + 1);
                    _nRight = GetNode(this, s.Substring(operatorPosition + _nOperator.GetOperator().Length), _nLevel + 1);
                }
            }
        }

        //// 
        //// returns 0 if the brackets are balanced
        //// 
        private static int CheckBrackets(string s) {
            // Returns the count of '(' minus ')', but stops counting '(' once the count is
            // negative, so ")(" gives -1, not 0.
            int length = s.Length;
            int count = 0;
            for (int i = 0; i < length; i++) {
                if (s[i] == '(' && count >= 0) {
                    count++;
                } else if (s[i] == ')') {
                    count--;
                }
            }
            return count;
        }

        //// 
        //// a leading sign gets a zero in front, so that it can be handled as binary operator
        //// 
        private string AddZero(string s) {
            // At i = 0 the sign itself matches the "+" or "-" operator, so any text starting with
            // a sign gets the prefix: "-5" becomes "0-5".
            if (s.StartsWith("+") || s.StartsWith("-")) {
                int length = s.Length;
                for (int i = 0; i < length; i++) {
                    if (GetOperator(s, i) != null) {
                        return "0" + s;
                    }
                }
            }
            return s;
        }

        public bool HasChild() {
            return _nLeft != null || _nRight != null;
        }

        public bool HasOperator() {
            return _nOperator != null;
        }

        /// <summary>
        /// Strips one outer pair per call and recurses while the text changes: "((1+2))" becomes
        /// "(1+2)", then "1+2". "(1)+(2)" stays intact because its inside "1)+(2" counts to -1.
        /// </summary>
        public string RemoveBrackets(string s) {
            string ret = s.Trim();
            bool longEnough = s.Length > 2;
            bool startsWithBracket = ret.StartsWith("(");
            bool endsWithBracket = ret.EndsWith(")");
            bool balanced = longEnough && CheckBrackets(s.Substring(1, s.Length - 2)) == 0;
            if (longEnough && startsWithBracket && endsWithBracket && balanced) {
                ret = ret.Substring(1, ret.Length - 2);
            }
            if (ret != s) {
                return RemoveBrackets(ret);
            }
            return ret;
        }

        public string RemoveIllegalCharacters(string s) {
            char[] illegalCharacters = new char[] { ' ' };
            string ret = s;
            for (int i = 0; i < illegalCharacters.Length; i++) {
                string c = illegalCharacters[i].ToString();
                if (ret.Contains(c)) {
                    ret = ret.Replace(c, "");
                }
            }
            return ret;
        }
    }
}
