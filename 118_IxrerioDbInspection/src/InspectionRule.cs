/*
 * Carries one rule assembled from five tables. The class implements all five row interfaces, so
 * each table's reader fills only its own columns on one shared object. Properties declared by
 * several interfaces, such as RuleId and ProfileId, map to a single property, and the last table
 * to write wins.
 */
namespace Ixrerio.Db.Inspection
{
    using System;
    using Interfaces;

    public class InspectionRule : IFemaRow, IMvpRow, IOverridesRow, IProfileRow, IRuleRow
    {
        public string RuleId { get; set; }
        public string ProfileId { get; set; }
        public bool RunOnFemaFinalReportUpload { get; set; }
        public bool RunOnFemaPreliminaryReportUpload { get; set; }
        public bool RunOnFemaProofOfLossReportUpload { get; set; }
        public bool RunOnFemaAdvancePaymentRequest { get; set; }
        /// <summary>
        /// Filled from the Mvp table's Key column, which the Int32 overload of ShouldRun searches
        /// as the xml id.
        /// </summary>
        public Int32 Key { get; set; }
        public String Name { get; set; }
        public Boolean IsCustomRule { get; set; }
        public Boolean IsRequiredField { get; set; }
        public Double? Maximum { get; set; }
        public String RuleRelatedString { get; set; }
        public bool RunOnComplete { get; set; }
        public bool RunOnPrint { get; set; }
        public bool RunOnCalculation { get; set; }
        public bool RunOnAdvancePayment { get; set; }
        public bool RunSilent { get; set; }
        public bool RunAuto { get; set; }
        public ErrorType Type { get; set; }
        public InspectionCategory Category { get; set; }
        public string Description { get; set; }
        public bool CanRunRuleOnCalculation { get; set; }
        public bool SaveViolationForReporting { get; set; }
        public bool RunOnMenuClick { get; set; }
    }
}
