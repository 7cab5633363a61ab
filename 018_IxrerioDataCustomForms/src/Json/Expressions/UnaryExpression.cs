/*
 * Expression node that applies a UnaryOperator, Not being the only one, to one Inner expression.
 * ExpressionConverter reads Inner as any node kind, or as null.
 */
using Newtonsoft.Json;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class UnaryExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.Unary;
            }
        }

        public UnaryOperator Operator { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Inner { get; set; }
    }
}
