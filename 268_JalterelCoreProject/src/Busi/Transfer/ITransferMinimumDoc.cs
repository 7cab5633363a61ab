/*
 * Describes a minimum charge in a transfer: category and selector, description and amount, tax,
 * OPable, phase and depreciation settings, edit flags, and coverage and sublimit links by ID and
 * name.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferMinimumDoc
    {
        string Category { get; set; }
        string Selector { get; set; }
        string Description { get; set; }
        double Amount { get; set; }
        bool Taxable { get; set; }
        int TaxJobType { get; set; }
        bool OPable { get; set; }
        int PhaseID { get; set; }
        double DepreciationPercent { get; set; }
        bool Recoverable { get; set; }
        /// <summary>
        /// DescModified, AmountModified and ApplyModified are separate booleans that sit alongside
        /// Description, Amount and Apply.
        /// </summary>
        bool DescModified { get; set; }
        bool AmountModified { get; set; }
        bool PWI { get; set; }
        bool Apply { get; set; }
        bool ApplyModified { get; set; }
        int RefID { get; set; }
        int LineNumber { get; set; }
        int LastModifiedSessionID { get; set; }
        /// <summary>
        /// LockedAmount is nullable, so null can mark that no locked amount is held, apart from a
        /// locked amount of zero.
        /// </summary>
        double? LockedAmount { get; set; }
        int KnownCoverageID { get; set; }
        int KnownSublimitID { get; set; }
        CovBaseType CoverageBaseType { get; set; }
        string CoverageName { get; set; }
        AdditionalCovType AdditionalCoverageType { get; set; }
        string SublimitName { get; set; }
        int ID { get; set; }
        string PLId { get; set; }
    }
}
