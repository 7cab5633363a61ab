namespace Ixrerio.Busi.Inspections
{
	/// <summary>
	/// Describes an object that can be identified by an id.
	/// Depricate this interface as soon as possible.
	/// </summary>
	public interface Identifiable
	{
		/// <summary>
		/// Items are told apart by Id together with their coverage.
		/// </summary>
		int Id { get; }
	    int CoverageId { get; }
	}
}
