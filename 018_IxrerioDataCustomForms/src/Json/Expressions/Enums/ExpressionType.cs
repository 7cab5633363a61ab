/*
 * Tags each kind of expression node; ConverterHelper maps every member to a class.
 */
namespace Ixrerio.Data.CustomForms.Json.Expressions.Enums
{
    public enum ExpressionType
    {
        Binary,
        Conditional,
        ControlReference,
        Function,
        Literal,
        Unary,
    }
}
