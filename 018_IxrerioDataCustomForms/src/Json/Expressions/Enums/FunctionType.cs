/*
 * Enumerates eight function kinds a FunctionExpression can name, from Sum through Quotient.
 */
namespace Ixrerio.Data.CustomForms.Json.Expressions.Enums
{
    public enum FunctionType
    {
        Sum,
        Product,
        IsOtherSelected,
        IsNull,
        HasSelection,
        Contains,
        CountSelected,
        Quotient,
    }
}
