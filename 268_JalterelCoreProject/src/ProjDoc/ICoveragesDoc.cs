using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The coverage collection plus project-wide limit and deductible options, all of them
    /// read-only.
    /// </summary>
    public interface ICoveragesDoc : ICollectionDoc<ICoverageDoc>
    {
        /// <summary>
        /// Retreive whether a limit will be applied to a project.
        /// </summary>
        bool ApplyLimits { get; }
        /// <summary>
        /// Retreive the limit on the loss of use coverage for a project.
        /// </summary>
        double LossOfUseCovLimit { get; }
        /// <summary>
        /// Retreive the amount on the loss of use total for a project.
        /// </summary>
        double LossOfUseTotal { get; }
        /// <summary>
        /// Retreives previous coverages that had been using before.
        /// </summary>
        int LastUsedCov { get; }
        /// <summary>
        /// Retreives subcoverages that came from previous coverages.
        /// </summary>
        int LastUsedSub { get; }
        /// <summary>
        /// Retreive whether any potential deductions were applied to the building first.
        /// </summary>
        bool ApplyDeductibleToBuildingFirst { get; }
    }//public interface ICoveragesDoc : ICollectionDoc<ICoverageDoc>

}//namespace Jalterel.Core.Project.ProjDoc
