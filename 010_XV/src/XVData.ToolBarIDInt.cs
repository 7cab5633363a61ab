namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Page ids of the residential valuation's shared pages, interview mode first (after its five own pages, 0-4)
		/// then the worksheet mode. Written from its one user, 097's XVWriterRes, which lists them in this order for
		/// its two navigation orders; no part held it. Every id is below 32, as PutPageVisitedInInterview keeps them
		/// as bits.
		/// </summary>
		public enum ToolBarIDInt
		{
			Errors_Start = 5,
			Results_Start,
			Features_Start,
			Features_End,
			AdditionalFeatures,
			FinishAndFeatures,
			Parameters,
			Worksheet,
			Errors_End,
			Results_End,
			FeaturesFS_Start,
			FeaturesFS_End,
			AdditionalFeaturesFS,
			FinishAndFeaturesFS,
			ParametersFS,
		}
	}
}
