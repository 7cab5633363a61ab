/*
 * Holds the only unary operator, Not, used by UnaryExpression.
 */
namespace Ixrerio.Data.CustomForms.Json.Expressions.Enums
{
    public enum UnaryOperator
    {
        Not,
    }
}
