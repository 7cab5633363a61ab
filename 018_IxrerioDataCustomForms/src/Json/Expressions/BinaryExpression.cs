/*
 * Expression node that joins its Left and Right operands with an Operator. Each operand goes
 * through ExpressionConverter, so JSON objects of any expression kind can nest here recursively.
 */
using Newtonsoft.Json;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class BinaryExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.Binary;
            }
        }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Left { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Right { get; set; }

        public BinaryOperator Operator { get; set; }
    }
}
