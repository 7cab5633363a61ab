/*
 * Expression node that applies a FunctionType to an ordered list of Arguments.
 * ExpressionsConverter reads that list, picking each element's class from its expressionType key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class FunctionExpression : IExpression
    {
        public ExpressionType ExpressionType
        {
            get
            {
                return ExpressionType.Function;
            }
        }

        public FunctionType Function { get; set; }

        [JsonConverter(typeof(ExpressionsConverter))]
        public List<IExpression> Arguments { get; set; }
    }
}
