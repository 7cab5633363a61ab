/*
 * Declares the stored state of the public partial class ReportTotals and contains no methods.
 * Every partial declaration of a class compiles into one type, so these fields are shared by all
 * members of ReportTotals wherever they are declared. Most of the state is a long run of internal
 * fields of two types, BreakdownByIdDoubleVal and BreakdownByTwoIDs, plus a few plain doubles. Any
 * code in the same assembly may read or overwrite these directly. A smaller group of private
 * fields, some of them readonly, holds values fixed at construction along with helper objects that
 * can be replaced later.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// A group class to hold totals for a report
    /// </summary>
    public partial class ReportTotals
    {
        /// <summary>
        /// Readonly, so the reference can be assigned only in a field initializer or a constructor
        /// of ReportTotals. Readonly fixes only which ProjAmounts object is held, not that object's
        /// own state, so it can still change through the reference.
        /// </summary>
        private readonly ProjAmounts _projAmts;
        /// <summary>
        /// Readonly collection reference keyed by int with CovBaseType values. The field can never
        /// point to another collection after construction, but readonly does not stop entries from
        /// being added to or removed from the collection it holds.
        /// </summary>
        private readonly SysSortedList<int, CovBaseType> _covs;
        /// <summary>
        /// Plain int counters, not readonly, so any member of the class may update them after
        /// construction. Until they are assigned they hold the default value 0, so code that sizes
        /// arrays or loops from them sees an empty range rather than an error.
        /// </summary>
        private int _numAddonCat;
        private int _numTaxes;

        /// <summary>
        /// Three readonly flags set once during construction. Any branching on them stays the same
        /// for the whole lifetime of an instance, so changing one of these modes means building a
        /// new ReportTotals.
        /// </summary>
        private readonly bool _isCanada;
        private readonly bool _isSF;
        private readonly bool _useNew28Calc;

        /// <summary>
        /// Mutable list references that are null until assigned. Enumerating them or reading Count
        /// before assignment throws NullReferenceException, and because they are not readonly a
        /// member can swap in a new list at any time.
        /// </summary>
        private List<int> _taxNums;
        private List<int> _addonsOnTaxTaxNums;

        /// <summary>
        /// Private, non-readonly references to a GroupInfo and three ActivityBreakdown objects.
        /// Each is null until some member assigns it, so a reader must check for null or rely on
        /// the order in which the class fills them.
        /// </summary>
        private GroupInfo _grpInfo;
        private ActivityBreakdown _subtotals;
        private ActivityBreakdown _subtotalsWithPriceListFees;
        private ActivityBreakdown _totals;

        /// <summary>
        /// Internal rather than private, so any type in the same assembly can read these fields or
        /// replace the objects they point to. The class therefore does not control every write to
        /// them. Each is a reference type and holds null until assigned.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotal;
        internal BreakdownByIdDoubleVal _labMins;        
        internal BreakdownByIdDoubleVal _itemTotalPWI;
        internal BreakdownByIdDoubleVal _itemTotalNoPWI;
        internal BreakdownByIdDoubleVal _factoredItemTotalNoPWI;
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesPwi;
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesNoPwi;
        internal BreakdownByIdDoubleVal _itemTotalReplServ;
        internal BreakdownByIdDoubleVal _itemTotalWithAddons;
        internal BreakdownByIdDoubleVal _itemTotalWithPermitFees;
        internal BreakdownByIdDoubleVal _itemTotalNoPwiWithPermitFees;
        internal BreakdownByIdDoubleVal _nonContSuppliedTotalWithTax;
        internal BreakdownByIdDoubleVal _bsc;
        internal BreakdownByIdDoubleVal _bscPWI;
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTax;
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTaxPwi;
        internal BreakdownByIdDoubleVal _bscWithAddonsAndTax;
        internal BreakdownByIdDoubleVal _subtotal;
        internal BreakdownByIdDoubleVal _subtotalPWI;
        internal BreakdownByIdDoubleVal _subtotalNoPWI;
        internal BreakdownByIdDoubleVal _factoredSubtotalNoPwi;
        internal BreakdownByIdDoubleVal _subtotalWithAddons;
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxes;
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesNoPWI;
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesPWI;

        /// <summary>
        /// This run switches to BreakdownByTwoIDs and continues almost unbroken through
        /// _salesTaxNCSDivMatOnAddonsBase. Like the fields above, these are internal, null until
        /// assigned, and open to direct writes from anywhere in the assembly.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxLineItemAmount;
        internal BreakdownByTwoIDs _salesTaxItemReplServAmount;
        internal BreakdownByTwoIDs _salesTaxSubtotalAmount;
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIAmount;
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfAmount;
        internal BreakdownByTwoIDs _salesTaxAmount;
        internal BreakdownByTwoIDs _salesTaxNoPwiAmount;
        internal BreakdownByTwoIDs _factoredSalesTaxNoPwiAmount;
        internal BreakdownByTwoIDs _salesTaxPWIAmount;
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPf;
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoAddlCharges;
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPfNoBsc;
        internal BreakdownByTwoIDs _salesTaxAmountPwiOnlyNoPfNoBsc;
        internal BreakdownByTwoIDs _salesTaxAmountNoPfNoBsc;
        internal BreakdownByTwoIDs _salesTaxPfAmount;
        internal BreakdownByTwoIDs _salesTaxWNonRecDeprAmount;
        internal BreakdownByTwoIDs _salesTaxNoPWIWNonRecDeprAmount;
        internal BreakdownByTwoIDs _salesTaxMaterialAmount;
        internal BreakdownByTwoIDs _salesTaxNonMaterialAmount;
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsAmount;
        internal BreakdownByTwoIDs _salesTaxContSuppliedAmount;
        internal BreakdownByTwoIDs _salesTaxCSDivMatAmount;
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsAmount;
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedAmount;
        internal BreakdownByTwoIDs _salesTaxNCSDivMatAmount;
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsAmountNoPWI;
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsACVAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsRecDeprAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsNonRecDeprAmount;
        internal BreakdownByTwoIDs _salesTaxAddonsDeprAmount;
        internal BreakdownByTwoIDs _salesTaxOnAddonsOnPWIAmount;
        internal BreakdownByTwoIDs _salesTaxOnDeprAmount;
        internal BreakdownByTwoIDs _salesTaxOnRecDeprAmount;
        internal BreakdownByTwoIDs _salesTaxOnNRecDeprAmount;
        /// <summary>
        /// The names of this BreakdownByTwoIDs group end in Base, where the group above ends in
        /// Amount. Many names appear in both groups, but the declarations do not tie any Base field
        /// to its Amount field, so any pairing depends only on how the code uses them.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxLineItemBase;
        internal BreakdownByTwoIDs _salesTaxSubtotalBase;
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIBase;
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfBase;
        internal BreakdownByTwoIDs _salesTaxBase;
        internal BreakdownByTwoIDs _salesTaxNoPwiBase;

        /// <summary>
        /// The blank lines around this pair only separate the declarations. These two fields have
        /// the same type and internal access as the rest of the BreakdownByTwoIDs run.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxPWIBase;
        internal BreakdownByTwoIDs _salesTaxBaseNoPwiNoPf;

        internal BreakdownByTwoIDs _salesTaxPfBase;
        internal BreakdownByTwoIDs _salesTaxAddonsBase;
        internal BreakdownByTwoIDs _salesTaxAddonsBaseNoPWI;
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprBase;
        internal BreakdownByTwoIDs _salesTaxAddonsACVBase;
        internal BreakdownByTwoIDs _salesTaxMaterialBase;
        internal BreakdownByTwoIDs _salesTaxNonMaterialBase;
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsBase;
        internal BreakdownByTwoIDs _salesTaxContSuppliedBase;
        internal BreakdownByTwoIDs _salesTaxCSDivMatBase;
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsBase;
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedBase;
        internal BreakdownByTwoIDs _salesTaxNCSDivMatBase;
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsBase;

        /// <summary>
        /// The declarations return to BreakdownByIdDoubleVal and stay with that type for the rest
        /// of the internal fields, apart from four BreakdownByTwoIDs fields further down.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithTaxes;
        internal BreakdownByIdDoubleVal _itemTotalReplServWithTaxes;
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddons;
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddonsNoPwi;
        internal BreakdownByIdDoubleVal _rcv;
        internal BreakdownByIdDoubleVal _rcvPWI;
        internal BreakdownByIdDoubleVal _rcvNoPWI;
        internal BreakdownByIdDoubleVal _rcvWithTaxesAndAddonsNoPF;
        internal BreakdownByIdDoubleVal _rcvReplServ;
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsured;
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsuredSF;
        internal BreakdownByIdDoubleVal _advancePmts;
        internal BreakdownByIdDoubleVal _advancePmtsAdjACV;
        internal BreakdownByIdDoubleVal _advancePmtsAdjRC;
        internal BreakdownByIdDoubleVal _advancePmtsResidual;
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWI;
        internal BreakdownByIdDoubleVal _advancePmtsResidualAdj;
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWIAdj;
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWI;
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWIAdj;
        internal BreakdownByIdDoubleVal _ptDeds;
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBSC;
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBscPwi;
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoPWI;
        internal BreakdownByIdDoubleVal _rcvWithAddonsAndPlFeesNoPWI;
        internal BreakdownByIdDoubleVal _rcvWithAddonsPWI;
        internal BreakdownByIdDoubleVal _pmtFees;
        internal BreakdownByIdDoubleVal _factoredPmtFees;
        internal BreakdownByIdDoubleVal _pmtFeesWithAddonsAndTax;
        internal BreakdownByIdDoubleVal _plFees;
        internal BreakdownByIdDoubleVal _plFeesWithTaxAndAddons;
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFees;
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFeesNoPwi;
        internal BreakdownByIdDoubleVal _factoredRCVWithPermitAndFeesNoPwi;
        internal BreakdownByIdDoubleVal _homeownerTotal;
        internal BreakdownByIdDoubleVal _contractorTotal;
        internal BreakdownByIdDoubleVal _recDeprecNoTaxes;
        internal BreakdownByIdDoubleVal _nonRecDeprecNoTaxes;
        internal BreakdownByIdDoubleVal _totalDeprecNoTaxes;
        internal BreakdownByIdDoubleVal _recDeprecWithAddonsOnTaxTaxes;
        internal BreakdownByIdDoubleVal _nonRecDeprecWithAddonsOnTaxTaxes;
        internal BreakdownByIdDoubleVal _totalDeprecWithAddonsOnTaxTaxes;
        internal BreakdownByIdDoubleVal _recoverableDeprec;
        internal BreakdownByIdDoubleVal _nonRecoverableDeprec;
        internal BreakdownByIdDoubleVal _totalDeprec;
        internal BreakdownByIdDoubleVal _recoverableDeprecWithAddons;
        internal BreakdownByIdDoubleVal _factoredRecoverableDeprecWithAddons;
        internal BreakdownByIdDoubleVal _nonRecoverableDeprecWithAddons;
        internal BreakdownByIdDoubleVal _factoredNonRecoverableDeprecWithAddons;
        internal BreakdownByIdDoubleVal _removalDeprecWithAddons;
        internal BreakdownByIdDoubleVal _totalDeprecWithAddons;
        internal BreakdownByIdDoubleVal _totalFactoredDeprecWithAddons;
        internal BreakdownByIdDoubleVal _actualRecDeprecWithAddons;
        internal BreakdownByIdDoubleVal _ebrcbRecDepr;
        internal BreakdownByIdDoubleVal _sfSummaryRecDeprec;
        /// <summary>
        /// The names of this block fall into an addons1 series that runs through _addons1PWIAmount
        /// and a parallel addons2 series after it. The declarations themselves do not link the two
        /// series, so a change to one series does not carry over to the other.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1Base;
        internal BreakdownByIdDoubleVal _addons1Amount;
        /// <summary>
        /// Four BreakdownByTwoIDs fields sit here inside the run of BreakdownByIdDoubleVal fields.
        /// Code that handles the neighbouring fields as a group has to treat these four separately,
        /// because they have a different type.
        /// </summary>
        internal BreakdownByTwoIDs _addons1BaseByCovAndCat;
        internal BreakdownByTwoIDs _addons1BaseTotalByCovAndCat;
        internal BreakdownByTwoIDs _addons1AmountByCovAndCat;
        internal BreakdownByTwoIDs _addons1AmountTotalByCovAndCat;
        internal BreakdownByIdDoubleVal _addons1BSCBase;
        internal BreakdownByIdDoubleVal _addons1BSCAmount;
        internal BreakdownByIdDoubleVal _addons1NoPWIAmount;
        internal BreakdownByIdDoubleVal _addons1NoPwiWithPlFeesAmount;
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesBase;
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesAmount;
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiBase;
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiAmount;
        internal BreakdownByIdDoubleVal _factoredAddons1WithPermitAndFeesNoPwiAmount;
        internal BreakdownByIdDoubleVal _factoredAddons2WithPermitAndFeesNoPwiAmount;
        internal BreakdownByIdDoubleVal _addons1NoPwiNoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons1PwiOnlyNoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons1NoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons1WithDeprecBase;
        internal BreakdownByIdDoubleVal _addons1WithDeprecAmount;
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecBase;
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecAmount;
        internal BreakdownByIdDoubleVal _addons1RecoverableBase;
        internal BreakdownByIdDoubleVal _addons1RecoverableAmount;
        internal BreakdownByIdDoubleVal _addons1NonRecoverableBase;
        internal BreakdownByIdDoubleVal _addons1NonRecoverableAmount;
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecBase;
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecAmount;
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecBase;
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecAmount;
        internal BreakdownByIdDoubleVal _addons1OnDeprecBase;
        internal BreakdownByIdDoubleVal _addons1OnDeprecAmount;
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesBase;
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesAmount;
        internal BreakdownByIdDoubleVal _addons1PlFeesAmount;
        internal BreakdownByIdDoubleVal _addons1PWIBase;
        internal BreakdownByIdDoubleVal _addons1PWIAmount;
        internal BreakdownByIdDoubleVal _addons2Base;
        internal BreakdownByIdDoubleVal _addons2Amount;
        internal BreakdownByIdDoubleVal _addons2BSCBase;
        internal BreakdownByIdDoubleVal _addons2BSCAmount;
        internal BreakdownByIdDoubleVal _addons2NoPWIAmount;
        internal BreakdownByIdDoubleVal _addons2NoPwiWithPlFeesAmount;
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesBase;
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesAmount;
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiBase;
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiAmount;
        internal BreakdownByIdDoubleVal _addons2NoPwiNoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons2PwiOnlyNoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons2NoPfNoBscAmount;
        internal BreakdownByIdDoubleVal _addons2WithDeprecBase;
        internal BreakdownByIdDoubleVal _addons2WithDeprecAmount;
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecBase;
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecAmount;
        internal BreakdownByIdDoubleVal _addons2RecoverableBase;
        internal BreakdownByIdDoubleVal _addons2RecoverableAmount;
        internal BreakdownByIdDoubleVal _addons2NonRecoverableBase;
        internal BreakdownByIdDoubleVal _addons2NonRecoverableAmount;
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecBase;
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecAmount;
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecBase;
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecAmount;
        internal BreakdownByIdDoubleVal _addons2OnDeprecBase;
        internal BreakdownByIdDoubleVal _addons2OnDeprecAmount;
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesBase;
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesAmount;
        internal BreakdownByIdDoubleVal _addons2PlFeesAmount;
        internal BreakdownByIdDoubleVal _addons2PWIBase;
        internal BreakdownByIdDoubleVal _addons2PWIAmount;
        /// <summary>
        /// More BreakdownByIdDoubleVal fields with the same internal access and null default. Many
        /// names differ only by suffixes such as NoPwi, Adj or a factored prefix, so check the
        /// exact name before reading or writing any of them.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddons;
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwi;
        internal BreakdownByIdDoubleVal _factoredRCVWithPFAndAddonsNoPwi;
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddons;
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddonsNoPwi;
        internal BreakdownByIdDoubleVal _acvWithPFAndAddons;
        internal BreakdownByIdDoubleVal _acvWithPFAndAddonsNoPwi;
        internal BreakdownByIdDoubleVal _factoredACVWithPFAndAddonsNoPwi;
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddons;
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddonsNoPwi;
        internal BreakdownByIdDoubleVal _acvNoBSC;
        internal BreakdownByIdDoubleVal _acvSubtotal;
        internal BreakdownByIdDoubleVal _acvSubtotalNoPWI;
        internal BreakdownByIdDoubleVal _acv;
        internal BreakdownByIdDoubleVal _acvNoPWI;
        internal BreakdownByIdDoubleVal _acvWithAddons;
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBSC;
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBscNoPwi;
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddons;
        internal BreakdownByIdDoubleVal _acvWithFactoredInsurancePortion;
        internal BreakdownByIdDoubleVal _coinsACV;
        internal BreakdownByIdDoubleVal _coinsACVAdj;
        internal BreakdownByIdDoubleVal _coinsRC;
        internal BreakdownByIdDoubleVal _coinsRCAdj;
        internal BreakdownByIdDoubleVal _coinsRCPWI;
        internal BreakdownByIdDoubleVal _coinsRCAdjPWI;
        internal BreakdownByIdDoubleVal _coinsACVPWI;
        internal BreakdownByIdDoubleVal _coinsACVAdjPWI;
        internal BreakdownByIdDoubleVal _amtOverLimitsACV;
        internal BreakdownByIdDoubleVal _factoredAmtOverLimitsAcv;
        internal BreakdownByIdDoubleVal _amtOverLimitsACVAdj;
        internal BreakdownByIdDoubleVal _amtOverLimitsFullRC;
        internal BreakdownByIdDoubleVal _factoredAmtOverLimitsFullRc;
        internal BreakdownByIdDoubleVal _amtOverLimitsRC;
        internal BreakdownByIdDoubleVal _factoredAmtOverLimitsRc;
        internal BreakdownByIdDoubleVal _amtOverLimitsRCAdj;
        internal BreakdownByIdDoubleVal _amtOverLimitsRes;
        internal BreakdownByIdDoubleVal _amtOverLimitsResAdj;
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWI;
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWIAdj;
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWI;
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWIAdj;
        internal BreakdownByIdDoubleVal _amtOverLimitsRCDiff;
        internal BreakdownByIdDoubleVal _factoredAmtOverLimitsRcDiff;
        internal BreakdownByIdDoubleVal _deduct;
        internal BreakdownByIdDoubleVal _deductAdjACV;
        internal BreakdownByIdDoubleVal _deductAdjRC;
        internal BreakdownByIdDoubleVal _deductFullResidual;
        internal BreakdownByIdDoubleVal _deductResidualRCPWI;
        internal BreakdownByIdDoubleVal _deductResidual;
        internal BreakdownByIdDoubleVal _deductResidualRCPWIAdj;
        internal BreakdownByIdDoubleVal _deductResidualACVPWI;
        internal BreakdownByIdDoubleVal _deductResidualACVPWIAdj;
        internal BreakdownByIdDoubleVal _deductAbsorbed;
        internal BreakdownByIdDoubleVal _srAdjACV;
        internal BreakdownByIdDoubleVal _srAdjRC;
        internal BreakdownByIdDoubleVal _srFullResidual;
        internal BreakdownByIdDoubleVal _srResidualRCPWI;
        internal BreakdownByIdDoubleVal _srResidual;
        internal BreakdownByIdDoubleVal _srResidualRCPWIAdj;
        internal BreakdownByIdDoubleVal _srResidualACVPWI;
        internal BreakdownByIdDoubleVal _srResidualACVPWIAdj;
        internal BreakdownByIdDoubleVal _salvageInsured;
        internal BreakdownByIdDoubleVal _salvageSalvor;
        internal BreakdownByIdDoubleVal _pwiTotalWithRecDeprTotal;
        internal BreakdownByIdDoubleVal _acvtNoSalv;
        internal BreakdownByIdDoubleVal _acvSettlement;
        internal BreakdownByIdDoubleVal _acvtSettlement;
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddonsNoDedNoSR;
        internal BreakdownByIdDoubleVal _factoredAcvNoPwiWithAddonsNoDedNoSr;
        internal BreakdownByIdDoubleVal _acvtNoPWIWithAddons;
        internal BreakdownByIdDoubleVal _factoredAcvtNoPwiWithAddons;
        internal BreakdownByIdDoubleVal _nacvpNoPWIWithAddons;
        internal BreakdownByIdDoubleVal _factoredNacvpNoPwiWithAddons;
        internal BreakdownByIdDoubleVal _factoredTotal;
        internal BreakdownByIdDoubleVal _factorDeduction;
        internal BreakdownByIdDoubleVal _netClaimACV;
        internal BreakdownByIdDoubleVal _netClaimRC;
        internal BreakdownByIdDoubleVal _netClaimWithRecoverable;
        internal BreakdownByIdDoubleVal _netClaimWithRecoverableAndPWI;
        internal BreakdownByIdDoubleVal _actualPWIAvailable;
        internal BreakdownByIdDoubleVal _netClaimRCSOL;
        internal BreakdownByIdDoubleVal _netClaimWithFactored;
        internal BreakdownByIdDoubleVal _netClaimWithFactoredAndRecoverableDepreciation;
        internal BreakdownByIdDoubleVal _addlAmt;
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddons;
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddonsCanadian;
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddons;
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddonsCanadian;
        internal BreakdownByIdDoubleVal _taociiPWINeg;
        internal BreakdownByIdDoubleVal _taociiPWINegCanadian;
        internal BreakdownByIdDoubleVal _taociiPWI;
        internal BreakdownByIdDoubleVal _taociiPWICanadian;
        internal BreakdownByIdDoubleVal _totalContractorCosts;
        internal BreakdownByIdDoubleVal _netContractorPayment;
        internal BreakdownByIdDoubleVal _laborHoursTotal;
        internal BreakdownByIdDoubleVal _laborHoursTotalPwi;
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotal;
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotalPwi;
        internal BreakdownByIdDoubleVal _laborUnitsTotal;
        internal BreakdownByIdDoubleVal _laborUnitsTotalPwi;
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotal;
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotalPwi;
        /// <summary>
        /// Last of the internal BreakdownByIdDoubleVal fields. Like the others, it stays null until
        /// assigned.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFeesNoPwiWithAllTaxTypes;

        /// <summary>
        /// Plain double fields, internal and not readonly. As value types they start at 0.0 instead
        /// of null, so reading them before assignment gives zero rather than an exception.
        /// </summary>
        internal double _restoredMatExtracted;
        internal double _restoredMatRestored;

        /// <summary>
        /// Eight internal doubles in four pairs, each with a NoPwi counterpart. They also default
        /// to 0.0, and nothing in the declarations keeps a field and its counterpart in step.
        /// </summary>
        internal double _labNoFees;
        internal double _labNoFeesNoPwi;
        internal double _matNoFees;
        internal double _matNoFeesNoPwi;
        internal double _eqpNoFees;
        internal double _eqpNoFeesNoPwi;
        internal double _softCostsNoFees;
        internal double _softCostsNoFeesNoPwi;

        /// <summary>
        /// Private helper objects, not readonly, so they can be replaced after construction. Each
        /// is null until assigned.
        /// </summary>
        private TradeSummaryTotals _tradeSummaryTotals;
        private CategoryReportTotals _catTotals;
        /// <summary>
        /// The only readonly reference in this group. It can be assigned only during construction,
        /// although the ReportTotalManualAdjustments object it points to is not frozen by readonly.
        /// </summary>
        private readonly ReportTotalManualAdjustments _rtManualAdj;
        private MideViaTotals _MideViaTotals;
        private ReportTotalsByCovBaseType _rtByCovBaseType;
    }
}
