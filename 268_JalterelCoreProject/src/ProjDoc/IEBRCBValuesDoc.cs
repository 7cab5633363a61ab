namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Pairs the calculated value with the user's override.
    /// </summary>
    public interface IEBRCBValuesDoc
    {
        /// <summary>
        /// Retrieve a reference of the value assigned to the estimating by Jalterel
        /// </summary>
        IEBRCBValueDoc PreviouslyCalculated { get; }
        /// <summary>
        /// Retrieve a reference of the value assigned to the estimating by user.
        /// </summary>
        IEBRCBValueDoc ManuallyOverridden { get; }
    }
}
