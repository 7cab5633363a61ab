/*
 * Concrete coverage model backed by a CombinedCoverageDoc. The document serves as the base
 * CoverageBase and is also exposed with its own type. The read-only and zero defaults are
 * inherited.
 */
namespace Shared.Project
{
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;

    public sealed class CombinedCoverageModel : BaseCoverageModel
    {
        private readonly CombinedCoverageDoc _combinedCoverageDoc;

        protected override BaseCoverageDoc CoverageBase { get => _combinedCoverageDoc; }
        public CombinedCoverageDoc CombinedCoverageDoc { get => _combinedCoverageDoc; }

        public CombinedCoverageModel(EstData estData, IXm8EstimateOperations xm8Operations, CombinedCoverageDoc coverageDoc) : base(estData, xm8Operations)
        {
            _combinedCoverageDoc = coverageDoc;
        }
    }
}
