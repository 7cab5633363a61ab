namespace Jalterel.Core.Project.ProjDoc
{
	// Doc for each element in the list of CoveragesDoc.CombinedCoverages
	public interface ICombinedCoverageDoc
	{
		/// <summary>
		/// Limit shared by the coverages that point here through CombinedCoverageRefID.
		/// </summary>
		int ID { get; set; }
		string Name { get; set; }
		double PolicyLimit { get; set; }
	}
}
