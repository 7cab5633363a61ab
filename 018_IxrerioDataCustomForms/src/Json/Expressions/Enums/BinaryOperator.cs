namespace Ixrerio.Data.CustomForms.Json.Expressions.Enums
{
    /// <summary>
    /// Covers logical, comparison and arithmetic operators alike.
    /// </summary>
    public enum BinaryOperator
    {
        And,
        Or,
        Equals,
        NotEquals,
        GreaterThan,
        LessThan,
        GreaterThanOrEquals,
        LessThanOrEquals,
        Add,
        Subtract,
        Multiply,
        Divide,
        Mod,
    }
}
