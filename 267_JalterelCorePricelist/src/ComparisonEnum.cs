namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Describes how two values are compared.
    /// </summary>
    public enum ComparisonEnum
    {
        /// <summary>
        /// Kind of comparison between two values; Between needs two operands, the others one.
        /// </summary>
        Between,
        BeginsWith,
        EndsWith,
        Equals,
        Contains,
        GreaterThan,
        LessThan
    }
}
