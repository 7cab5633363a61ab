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
        // Named by 172 (Ixrerio.Busi's ExpressionExtensions), which no version of the enum held; added at the end, no number moved.
        Starts_With,
    }
}
