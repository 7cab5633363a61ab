/*
 * Holds the node types of a parsed FormsLang expression tree. Each node's Evaluate first evaluates
 * its child nodes against the same FormsLangContext, then passes the values to a static FormsLang
 * helper or returns them directly. Names are looked up through the context, and every other
 * operation goes through FormsLang. The && and || operators and the conditional evaluate only the
 * children they need. Call arguments are evaluated in order, and each is passed through ValueOf
 * before the call.
 */
using System.Collections.Generic;
using System.Linq;

namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// A node of a parsed FormsLang expression.
    /// </summary>
    internal abstract class FormsLangExpression
    {
        /// <summary>
        /// Nodes keep only readonly child references and no evaluation state, so the same tree can
        /// be evaluated again against another context.
        /// </summary>
        public abstract object Evaluate(FormsLangContext context);
    }

    internal class LiteralExpression : FormsLangExpression
    {
        /// <summary>
        /// The parser stores a double, a string, true, false or null here, or the name text that
        /// follows a '.'.
        /// </summary>
        private readonly object _value;

        public LiteralExpression(object value)
        {
            _value = value;
        }

        public override object Evaluate(FormsLangContext context)
        {
            return _value;
        }
    }

    /// <summary>
    /// A bare name: a field or group id, or the name of a token map ("Fields", "Tokens").
    /// </summary>
    internal class NameExpression : FormsLangExpression
    {
        private readonly string _name;

        public NameExpression(string name)
        {
            _name = name;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // The name keeps its case as written, and only the context decides what it maps to.
            return context.Resolve(_name);
        }
    }

    /// <summary>
    /// a.b and a[b]: a property of a token or option, a token of a token map, or a list item.
    /// </summary>
    internal class MemberExpression : FormsLangExpression
    {
        private readonly FormsLangExpression _target;
        private readonly FormsLangExpression _member;

        public MemberExpression(FormsLangExpression target, FormsLangExpression member)
        {
            _target = target;
            _member = member;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // The target is evaluated before the member. For a.b the member is a literal holding
            // the text "b", so a.b and a['b'] are looked up the same way.
            return FormsLang.GetMember(_target.Evaluate(context), _member.Evaluate(context));
        }
    }

    internal class UnaryExpression : FormsLangExpression
    {
        private readonly string _operator;
        private readonly FormsLangExpression _operand;

        public UnaryExpression(string op, FormsLangExpression operand)
        {
            _operator = op;
            _operand = operand;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // The operand is passed through ValueOf before either operator sees it.
            var value = FormsLang.ValueOf(_operand.Evaluate(context));
            if (_operator == "!")
            {
                return !FormsLang.IsTrue(value);
            }
            // Negation turns a null operand into null instead of a number. For example, -x with x
            // null gives null, and -x with x equal to 2 passes -2 through CheckNumber.
            return value == null ? null : (object)FormsLang.CheckNumber(-FormsLang.ToNumber(value));
        }
    }

    internal class BinaryExpression : FormsLangExpression
    {
        private readonly string _operator;
        private readonly FormsLangExpression _left;
        private readonly FormsLangExpression _right;

        public BinaryExpression(string op, FormsLangExpression left, FormsLangExpression right)
        {
            _operator = op;
            _left = left;
            _right = right;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // The right side of && and || is evaluated only when the left does not decide.
            if (_operator == "&&")
            {
                // The result is always a bool and never one of the operands, so 1 || 2 yields
                // true, not 1.
                return FormsLang.IsTrue(_left.Evaluate(context)) && FormsLang.IsTrue(_right.Evaluate(context));
            }
            if (_operator == "||")
            {
                return FormsLang.IsTrue(_left.Evaluate(context)) || FormsLang.IsTrue(_right.Evaluate(context));
            }
            // Every other operator evaluates both sides, left first, and Binary receives the
            // operator as its text, such as "+" or "<=".
            return FormsLang.Binary(_operator, _left.Evaluate(context), _right.Evaluate(context));
        }
    }

    internal class ConditionalExpression : FormsLangExpression
    {
        private readonly FormsLangExpression _condition;
        private readonly FormsLangExpression _whenTrue;
        private readonly FormsLangExpression _whenFalse;

        public ConditionalExpression(FormsLangExpression condition, FormsLangExpression whenTrue, FormsLangExpression whenFalse)
        {
            _condition = condition;
            _whenTrue = whenTrue;
            _whenFalse = whenFalse;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // Only the branch chosen by the condition is evaluated.
            return FormsLang.IsTrue(_condition.Evaluate(context)) ? _whenTrue.Evaluate(context) : _whenFalse.Evaluate(context);
        }
    }

    internal class CallExpression : FormsLangExpression
    {
        private readonly string _name;
        private readonly List<FormsLangExpression> _arguments;

        public CallExpression(string name, List<FormsLangExpression> arguments)
        {
            _name = name;
            _arguments = arguments;
        }

        public override object Evaluate(FormsLangContext context)
        {
            // For max(a, b), Call receives "max" and a two-item list holding the values of a and
            // b, in that order.
            return FormsLang.Call(_name, _arguments.Select(argument => FormsLang.ValueOf(argument.Evaluate(context))).ToList());
        }
    }
}
