namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Estimate sub-filter. ExcludeLaborMinimumsInFilter is nullable, so null means not set.
    /// </summary>
    public interface IEstFilterDoc
    {
        /// <summary>
        /// Retrieve the value of whether the exclusion minimums of the labor are utilized in the filter. 
        /// </summary>
        bool? ExcludeLaborMinimumsInFilter { get; }
        /// <summary>
        /// Retrieve the boolean value of whether the project is being sub-filtered. 
        /// </summary>
        bool Active { get; }
        /// <summary>
        /// Retrieve the string representation of the categories that are being sub-filtered under. 
        /// </summary>
        string Categories { get; }
    }
}
