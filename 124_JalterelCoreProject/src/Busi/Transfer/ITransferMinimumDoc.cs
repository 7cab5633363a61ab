/*
 * Declares the settable record for one transferred minimum charge: category and selector,
 * description and amount, tax, phase and depreciation values, apply and modification flags,
 * coverage links, and its own id and price-list id.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferMinimumDoc
    {
        string              Category { get ; set ; }
        string              Selector { get ; set ; }
        string              Description { get ; set ; }
        double              Amount { get ; set ; }
        bool                Taxable { get ; set ; }
        int                 TaxJobType { get ; set ; }
        bool                OPable { get ; set ; }
        int                 PhaseID { get ; set ; }
        double              DepreciationPercent { get ; set ; }
        bool                Recoverable { get ; set ; }
        /// <summary>
        /// DescModified, AmountModified and ApplyModified are independent flags beside the values
        /// they name; setting a value does not set its flag through this interface.
        /// </summary>
        bool                DescModified { get ; set ; }
        bool                AmountModified { get ; set ; }
        bool                PWI { get ; set ; }
        bool                Apply { get ; set ; }
        bool                ApplyModified { get ; set ; }
        int                 RefID { get ; set ; }
        int                 LineNumber { get ; set ; }
        int                 LastModifiedSessionID { get ; set ; }
        /// <summary>
        /// Nullable, so a minimum may have no locked amount, which is distinct from a locked amount
        /// of zero.
        /// </summary>
        double?             LockedAmount { get ; set ; }
        int                 KnownCoverageID { get ; set ; }
        /// <summary>
        /// Named KnownSublimitID here but KnownSubLimitCoverageID on ITransferItemDoc, so copying
        /// between the two has to map the names explicitly.
        /// </summary>
        int                 KnownSublimitID { get ; set ; }
        CovBaseType         CoverageBaseType { get ; set ; }
        string              CoverageName { get ; set ; }
        AdditionalCovType   AdditionalCoverageType { get ; set ; }
        string              SublimitName { get ; set ; }

        /// <summary>
        /// ID and PLId are settable like the rest, so nothing here keeps them unique.
        /// </summary>
        int     ID { get; set; }
        string  PLId { get; set; }

    } // ITransferMinimumDoc
} // namespace
