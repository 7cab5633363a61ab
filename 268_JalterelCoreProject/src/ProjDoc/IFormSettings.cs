namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The maximum count, held as a plain int.
    /// </summary>
    public interface IFormSettings
    {
        /// <summary>
        /// Get the max amount of the origin form allowed onto an estimate
        /// </summary>
        int MaxAllowed { get; }
    }
}
