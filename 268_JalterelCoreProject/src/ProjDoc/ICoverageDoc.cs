using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A single coverage. Deductible and PolicyDeductible are separate settable values. The RefID
    /// members point to other coverages by ID, and RemoveLossRecapData drops LossRecapData.
    /// </summary>
    public interface ICoverageDoc
    {
        /// <summary>
        /// Retrieve the reference ID of the coverage.
        /// </summary>
        int ID { get; set; }
        /// <summary>
        /// Retrieve the descriptive name of the coverage.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Retrieve what type of coverage the coverage is considered.
        /// </summary>
        Pricelist.CovBaseType Type { get; }
        /// <summary>
        /// Retrieve the set limit on the coverage.
        /// </summary>
        double PolicyLimit { get; set; }
        /// <summary>
        /// Retrieve the ID of what coverage the current coverage is percentage based from.
        /// </summary>
        int PolicyLimitPercentOfRefID { get; set; }
        /// <summary>
        /// Retrieve the set deductible on the coverage.
        /// </summary>
        double Deductible { get; set; }
        /// <summary>
        /// Set the set deductible on the coverage.
        /// </summary>
        double PolicyDeductible { get; set; }
        /// <summary>
        /// Retrieve the string representation of the credit the deductible is given. 
        /// </summary>
        double DeductibleCredit { get; set; }
        /// <summary>
        /// Retrieve whatever the coverage is being applied to.
        /// </summary>
        CovApplyTo ApplyTo { get; }
        /// <summary>
        /// Retrieve what percentage of the claim is considered "Co-Insurance".
        /// </summary>
        int CoInsurancePercent { get; }
        /// <summary>
        /// Retrieve whether a factor is being applied to the project.
        /// </summary>
        bool ApplyFactor { get; set; }
        /// <summary>
        /// Retrieve the factor to be applied to the project.
        /// </summary>
        int Factor { get; set; }
        /// <summary>
        /// Retrieve the type of factor being applied to the project.
        /// </summary>
        FactorTypeEnum FactorType { get; set; }
        /// <summary>
        /// Retrieve the filter name for the factor type.
        /// </summary>
        string FactorItemFilterName { get; set; }
        /// <summary>
        /// Retrieve the filter for the factor item. 
        /// </summary>
        string FactorItemFilter { get; set; }
        /// <summary>
        /// Retrieve the type of roof being calculated with the factor.
        /// </summary>
        string RoofType { get; set; }
        /// <summary>
        /// Retrieve the age of the roof being calculated with the factor.
        /// </summary>
        int RoofAge { get; set; }
        /// <summary>
        /// Retrieve how much of the claim is our of pocket for the claimant.
        /// </summary>
        double ReserveAmount { get; }
        /// <summary>
        /// Retrieve what is considered to be an extended coverage with respect to the claim.
        /// </summary>
        AdditionalCovType AdditionalCoverageType { get; }
        /// <summary>
        /// Retrieve the limit for an item under a subclaim. 
        /// </summary>
        double AdditionalCoverageSingleItemLimit { get; }
        /// <summary>
        /// Retrieve whether the coverage is subject to the limits of a primary coverage.
        /// </summary>
        bool AdditionalCoverageSubjectToPrimaryCoverageLimit { get; }
        /// <summary>
        /// Retrieve the ID of which shared deductible the coverage uses. 
        /// </summary>
        int SharedDeductibleRefID { get; set; }
        /// <summary>
        /// Retrieve the ID of of the coverage the sharded limit uses. 
        /// </summary>
        int SharedLimitRefID { get; }
        /// <summary>
        /// Retrieve whether the roofing factor is set to default. 
        /// </summary>
        bool SetRoofingFactorDefault { get; }
        /// <summary>
        /// Retrieve the string representatation of the code coverage. 
        /// </summary>
        string CoverageCode { get; set; }
        /// <summary>
        /// Retrieve the string representation of the cause of loss. 
        /// </summary>
        string CauseOfLoss { get; set; }
        /// <summary>
        /// Retrieve the string representation of the coverage comment codes.
        /// </summary>
        string CommentCode { get; set; }
        /// <summary>
        /// Retrieve the string representation of the coverage options code. 
        /// </summary>
        string CoverageOptionsCode { get; set; }
        /// <summary>
        /// Retrieve the value of whether the coverage is currently safeguarded agains loss.
        /// </summary>
        bool IsRemovalProtection { get; }
        /// <summary>
        /// Retrieve the ID of which combinbed coverage the specfied coverage has been affiliated with.
        /// </summary>
        int CombinedCoverageRefID { get; }
        /// <summary>
        /// Retrieve a reference to the collection sub limits.
        /// </summary>
        ISubLimitsDoc SubLimits { get; }
        /// <summary>
        /// Retreive the ID of what Coverage this coverage is being considered SubCoverage of. 
        /// </summary>
        int AssociatedCoverageID { get; }
        /// <summary>
        /// Retrieve a reference to the coverage's loss recap data. 
        /// </summary>
        ILossDataDoc LossRecapData { get; }
        /// <summary>
        /// Retrieve a reference to the coverage's statement of loss data. 
        /// </summary>
        IStatementOfLossDoc SOLData { get; }
        /// <summary>
        /// Retrieve a reference to the coverage's progress item data. 
        /// </summary>
        IProgressItemDoc ProgressItem { get; }
        /// <summary>
        /// Method to nullify the instance of Loss Recap Data. 
        /// </summary>
        void RemoveLossRecapData();
    }
}
