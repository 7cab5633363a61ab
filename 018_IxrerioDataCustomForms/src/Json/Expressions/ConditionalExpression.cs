/*
 * Expression node that picks Consequent or Alternative by its Condition. Each of the three
 * sub-expressions is read through ExpressionConverter, so any node kind, or a JSON null, can fill
 * it.
 */
using Newtonsoft.Json;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class ConditionalExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.Conditional;
            }
        }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Condition { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Consequent { get; set; }

        [JsonConverter(typeof(ExpressionConverter))]
        public IExpression Alternative { get; set; }
    }
}
