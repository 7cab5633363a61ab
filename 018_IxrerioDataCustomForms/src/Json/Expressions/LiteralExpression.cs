/*
 * Expression node holding one constant Value. Value has no converter attribute, so default
 * deserialization reads it.
 */
using Newtonsoft.Json;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class LiteralExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.Literal;
            }
        }

        public Value Value { get; set; }
    }
}
