/*
 * Binds a combined coverage document to the shared coverage model. It supplies the document as
 * CoverageBase, so the base class's ID, name and limit logic works on it, and also exposes it by
 * its concrete type.
 */
namespace Shared.Project
{
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Busi.EstimateData;
	using global::Xm8Operations;

    public sealed class CombinedCoverageModel : BaseCoverageModel
	{
		private readonly CombinedCoverageDoc _combinedCoverageDoc;

		protected override BaseCoverageDoc CoverageBase
		{
			get { return this._combinedCoverageDoc; }
		}

		public CombinedCoverageDoc CombinedCoverageDoc
		{
			get { return this._combinedCoverageDoc; }
		}
				
		public CombinedCoverageModel(EstData estData, IXm8EstimateOperations xm8Operations, CombinedCoverageDoc coverageDoc, bool isXactContentsInstance) 
			: base(estData, xm8Operations, isXactContentsInstance)
		{
			this._combinedCoverageDoc = coverageDoc;
		}
	}
}
