/*
 * Turns a JSON object's expressionType key into an empty instance of the matching expression
 * class, which both converters then fill with Populate. The key name is matched
 * case-insensitively, and its value is parsed as an ExpressionType name ignoring case, so "binary"
 * and "Binary" both give a BinaryExpression. A missing key throws, and so does a name that matches
 * no member.
 */
using Newtonsoft.Json.Linq;
using System;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    internal static class ConverterHelper
    {
        internal static object GetExpression(JObject jsonObject)
        {
            IExpression expression = null;

            JToken expressionTypeToken;
            if (!jsonObject.TryGetValue("expressionType", StringComparison.InvariantCultureIgnoreCase, out expressionTypeToken))
            {
                throw new Exception("ExpressionType property must be specified for IExpression to be deserialized properly.");
            }
            var expressionTypeString = expressionTypeToken.Value<string>();
            ExpressionType expressionType;
            if (!Enum.TryParse(expressionTypeString, true, out expressionType))
            {
                throw new Exception(string.Format("Unrecognized ExpressionType: {0}", expressionTypeString));
            }

            // Every ExpressionType member has a case here. The object stays empty until the caller
            // populates it from the same JSON object.
            switch (expressionType)
            {
                case ExpressionType.Binary:
                    expression = new BinaryExpression();
                    break;
                case ExpressionType.Conditional:
                    expression = new ConditionalExpression();
                    break;
                case ExpressionType.ControlReference:
                    expression = new ControlReferenceExpression();
                    break;
                case ExpressionType.Function:
                    expression = new FunctionExpression();
                    break;
                case ExpressionType.Literal:
                    expression = new LiteralExpression();
                    break;
                case ExpressionType.Unary:
                    expression = new UnaryExpression();
                    break;
            }

            return expression;
        }
    }
}
