/*
 * Contract for expression nodes: each one reports its ExpressionType tag.
 */
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public interface IExpression
    {
        ExpressionType ExpressionType { get; }
    }
}
