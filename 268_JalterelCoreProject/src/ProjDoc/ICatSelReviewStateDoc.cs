namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Column state of the category and selection review panel.
	/// </summary>
	public interface ICatSelReviewStateDoc
	{
        /// <summary>
        /// Retrieve a collection of the columns inside of the window panel. 
        /// </summary>
		IColumnsDoc Columns { get; }
	}
}
