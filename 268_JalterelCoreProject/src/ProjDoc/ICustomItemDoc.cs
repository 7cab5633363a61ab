namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Custom item price and unit.
    /// </summary>
    public interface ICustomItemDoc
    {
        /// <summary>
        /// Retrieve the monetary amount of the custom component being charged.
        /// </summary>
        double Price { get; }
        /// <summary>
        /// Retrieve the string representation of the unit of measurement.
        /// </summary>
		string Unit { get; }
    }
}
