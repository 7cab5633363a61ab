/*
 * Holds one operator's text, its type (1 is a unary prefix function and 2 a binary infix operator,
 * as Node and XVMathEvaluator test it) and its priority, where a lower number makes Node split at
 * it first.
 */
using System;

namespace Ixrerio.Data.XV {
    public class Operator {
        
        //operator string         e.g. "+"
        private string op;

        //operator type param     unary or binary
        private readonly int type;

        //priority of the operator
        private readonly int priority;

        public Operator(String o, int t, int p) {
            op = o;
            type = t;
            priority = p;
        }
        public String GetOperator() {
            return op;
        }
        public int GetOperatorType() {
            return type;
        }
        public int GetPriority() {
            return priority;
        }

        public void SetOperator(String o) {
            op = o;
        }

    }
}
