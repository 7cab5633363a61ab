/*
 * Holds the state of ReportTotals, a large set of named running totals grouped into regions:
 * non-tax totals, sales-tax amounts and bases, totals with taxes (replacement, depreciation,
 * add-on, limit, payment and settlement figures), labor totals, restore and fee scalars, and
 * helper total objects. Single-keyed totals use BreakdownByIdDoubleVal, and the tax region uses
 * BreakdownByTwoIDs. Most totals are internal fields, so any code in the same assembly can read or
 * write them directly, and nothing in these declarations restricts who assigns them or in what
 * order. Readonly fields are fixed during construction, while the other private fields, counters
 * and lists stay assignable afterwards.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Sketch.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        /// <summary>
        /// _projAmts is readonly and marked NotNull, so the field is bound while the object is
        /// constructed and cannot be reassigned to a different ProjAmounts afterwards.
        /// </summary>
        [NotNull]
        private readonly ProjAmounts _projAmts;

        /// <summary>
        /// _covs maps int keys to CovBaseType values; being readonly, the field itself cannot be
        /// reassigned after construction.
        /// </summary>
        [NotNull]
        private readonly SysSortedList<int, CovBaseType> _covs;

        /// <summary>
        /// _numAddonCat and _numTaxes are int fields that are not readonly, so they can be updated
        /// after construction, and they read as zero until something assigns them.
        /// </summary>
        private int _numAddonCat;
        private int _numTaxes;
        /// <summary>
        /// _isCanada, _isSF and _useNew28Calc are readonly, so each flag is fixed once construction
        /// finishes; any branch that tests one of them takes the same path for the whole life of
        /// the object.
        /// </summary>
        private readonly bool _isCanada;
        private readonly bool _isSF;
        private readonly bool _useNew28Calc;
        /// <summary>
        /// _taxNums and _addonsOnTaxTaxNums are neither readonly nor marked NotNull, unlike most
        /// non-numeric fields in this class, so they may be replaced after construction and code
        /// that reads them cannot lean on that annotation.
        /// </summary>
        private List<int> _taxNums;
        private List<int> _addonsOnTaxTaxNums;
        

        #region double totals

        #region non tax totals
        /// <summary>
        /// Every field in the non-tax region is a BreakdownByIdDoubleVal; apart from _labMins and
        /// _nonContSuppliedTotalWithTax, each is a variant of an item, bsc or subtotal figure
        /// distinguished only by suffix (PWI, NoPWI, WithAddons, WithPermitFees, AddonsOnTaxTaxes),
        /// so when one variant's meaning changes its suffixed siblings should be checked too.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _labMins;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalPWI;
        /// <summary>
        /// _itemTotalPWI and _itemTotalNoPWI are split by the PWI suffix; the same PWI/NoPWI split
        /// recurs for subtotals, sales tax, RCV, ACV, add-ons, fees and labor, so the counterpart
        /// of many totals is found by swapping that suffix.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalNoPWI;
        /// <summary>
        /// These two carry the AddonsOnTaxTaxes wording that also names the _addonsOnTaxTaxNums
        /// list, and are declared as a Pwi/NoPwi pair like the plain item totals.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalReplServ;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalWithPermitFees;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalNoPwiWithPermitFees;
        /// <summary>
        /// _nonContSuppliedTotalWithTax is the one field in the non-tax region whose name mentions
        /// tax, even though its type matches the rest of the region.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _nonContSuppliedTotalWithTax;
        /// <summary>
        /// The _bsc fields follow the item-total pattern: a plain figure, a PWI variant, and
        /// variants with add-ons on tax taxes or with add-ons and tax.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _bsc;
        [NotNull]
        internal BreakdownByIdDoubleVal _bscPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTax;
        [NotNull]
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTaxPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _bscWithAddonsAndTax;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalWithAddons;
        /// <summary>
        /// The subtotal fields repeat the item-total suffixes but have three AddonsOnTaxTaxes
        /// variants (plain, NoPWI and PWI) where the item totals have only the Pwi and NoPwi two.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesPWI;


        #endregion

        #region tax totals
        /// <summary>
        /// Every field in the tax region is a BreakdownByTwoIDs rather than the
        /// BreakdownByIdDoubleVal used by the non-tax totals; the Amount fields come first and the
        /// matching Base fields follow.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxLineItemAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxItemReplServAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNoPwiAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxPWIAmount;
        /// <summary>
        /// The amount variants here differ only in which layers their names exclude (NoPwi, NoPf,
        /// NoBsc, NoAddlCharges) or restrict to (PwiOnly), so the suffix word order must be matched
        /// exactly when looking up a field.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPf;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoAddlCharges;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPfNoBsc;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmountPwiOnlyNoPfNoBsc;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAmountNoPfNoBsc;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxPfAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxWNonRecDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNoPWIWNonRecDeprAmount;
        /// <summary>
        /// From here amounts come in complementary name pairs (Material/NonMaterial,
        /// ContSupplied/NonContSupplied, CSDivMat/NCSDivMat); NonMaterial and both DivMat fields
        /// also have an OnAddons variant, while Material, ContSupplied and NonContSupplied do not.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxMaterialAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonMaterialAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxContSuppliedAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxCSDivMatAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNCSDivMatAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsAmount;
        /// <summary>
        /// The add-on tax amounts cover the whole add-on figure, a NoPWI variant and slices named
        /// ACV, RecDepr, NonRecDepr, Depr and MinusNRDepr; the OnAddonsOnPWI and On...Depr fields
        /// after them are named for tax on those pieces.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsAmountNoPWI;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsACVAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsRecDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsNonRecDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxOnAddonsOnPWIAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxOnDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxOnRecDeprAmount;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxOnNRecDeprAmount;

        /// <summary>
        /// Every Base field has an Amount partner with the same stem, for example _salesTaxPfBase
        /// and _salesTaxPfAmount, but many amounts have none: _salesTaxItemReplServAmount,
        /// NoPwiNoAddlCharges, the three NoPfNoBsc variants and every depreciation-named amount
        /// except _salesTaxAddonsMinusNRDeprAmount.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxLineItemBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNoPwiBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxPWIBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxBaseNoPwiNoPf;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxPfBase;
        /// <summary>
        /// The Base list is not in the same order as the Amount list, since the add-on bases come
        /// before the material bases here, so pair fields by name rather than by position.
        /// </summary>
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsBaseNoPWI;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxAddonsACVBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxMaterialBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonMaterialBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxContSuppliedBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxCSDivMatBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNCSDivMatBase;
        [NotNull]
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsBase;

        #endregion

        #region totals with taxes

        /// <summary>
        /// _itemTotalWithTaxes and _itemTotalReplServWithTaxes are the with-tax names matching
        /// _itemTotal and _itemTotalReplServ in the non-tax region.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalWithTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _itemTotalReplServWithTaxes;

        /// <summary>
        /// RCV totals come in NoTaxesNoAddons, plain, PWI and NoPWI forms plus a variant with taxes
        /// and add-ons but NoPF; the name states which layers each one carries.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddonsNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcv;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithTaxesAndAddonsNoPF;

        [NotNull]
        internal BreakdownByIdDoubleVal _rcvReplServ;
        /// <summary>
        /// _rcvReplServOwedByInsuredSF shares the SF suffix of the _isSF flag and sits next to its
        /// unsuffixed twin.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsured;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsuredSF;

        /// <summary>
        /// The Residual RCPWI and ACVPWI forms, each with an Adj version, recur in the
        /// _amtOverLimits, _deduct and _sr groups below; _deduct and _sr have no plain ResidualAdj
        /// field but add a FullResidual one, and _amtOverLimits adds FullRC and RCDiff.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmts;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsAdjACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsAdjRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidual;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidualAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWIAdj;

        [NotNull]
        internal BreakdownByIdDoubleVal _ptDeds;

        /// <summary>
        /// These RCV-with-add-ons fields keep the NoBSC, NoPWI and PWI splits, and only the NoPWI
        /// one also has a variant carrying _plFees.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBSC;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBscPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithAddonsAndPlFeesNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithAddonsPWI;

        /// <summary>
        /// _pmtFees and _plFees each have a variant that includes tax and add-ons, and the two RCV
        /// fields after them fold permit and fees in with and without PWI.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _pmtFees;
        [NotNull]
        internal BreakdownByIdDoubleVal _pmtFeesWithAddonsAndTax;
        [NotNull]
        internal BreakdownByIdDoubleVal _plFees;
        [NotNull]
        internal BreakdownByIdDoubleVal _plFeesWithTaxAndAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFees;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFeesNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _homeownerTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _contractorTotal;
        /// <summary>
        /// Depreciation totals form four families, NoTaxes, WithAddonsOnTaxTaxes, plain and
        /// WithAddons, each with recoverable, non-recoverable and total members; only WithAddons
        /// adds a removal member and an actual-recoverable one.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _recDeprecNoTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _nonRecDeprecNoTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _totalDeprecNoTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _recDeprecWithAddonsOnTaxTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _nonRecDeprecWithAddonsOnTaxTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _totalDeprecWithAddonsOnTaxTaxes;
        [NotNull]
        internal BreakdownByIdDoubleVal _recoverableDeprec;
        [NotNull]
        internal BreakdownByIdDoubleVal _nonRecoverableDeprec;
        [NotNull]
        internal BreakdownByIdDoubleVal _totalDeprec;
        [NotNull]
        internal BreakdownByIdDoubleVal _recoverableDeprecWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _nonRecoverableDeprecWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _removalDeprecWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _totalDeprecWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _actualRecDeprecWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _ebrcbRecDepr;
        [NotNull]
        internal BreakdownByIdDoubleVal _sfSummaryRecDeprec;

        /// <summary>
        /// The addons1 block declares most add-on totals as Base/Amount pairs; its four ByCovAndCat
        /// fields are the only BreakdownByTwoIDs outside the tax region and have no twin in the
        /// addons2 block.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1Base;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1Amount;
        [NotNull]
        internal BreakdownByTwoIDs _addons1BaseByCovAndCat;
        [NotNull]
        internal BreakdownByTwoIDs _addons1BaseTotalByCovAndCat; 
        [NotNull]
        internal BreakdownByTwoIDs _addons1AmountByCovAndCat;
        [NotNull]
        internal BreakdownByTwoIDs _addons1AmountTotalByCovAndCat;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1BSCBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1BSCAmount;
        /// <summary>
        /// _addons1NoPWIAmount, the NoPwiWithPlFees amount, the three NoPfNoBsc amounts and
        /// _addons1PlFeesAmount have no Base partner in this block.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPWIAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPwiWithPlFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPwiNoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PwiOnlyNoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1RecoverableBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1RecoverableAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NonRecoverableBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NonRecoverableAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1OnDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1OnDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PlFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PWIBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons1PWIAmount;

        /// <summary>
        /// The addons2 block repeats the addons1 fields in the same order and with the same
        /// suffixes, apart from the ByCovAndCat fields; keeping the blocks parallel means adding
        /// any new add-on variant to both.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2Base;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2Amount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2BSCBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2BSCAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPWIAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPwiWithPlFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPwiNoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PwiOnlyNoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPfNoBscAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2RecoverableBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2RecoverableAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NonRecoverableBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NonRecoverableAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2OnDeprecBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2OnDeprecAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PlFeesAmount;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PWIBase;
        [NotNull]
        internal BreakdownByIdDoubleVal _addons2PWIAmount;

        /// <summary>
        /// _rcvWithPFAndAddons and the _acvNR and _acv WithPFAndAddons fields each have a NoPwi
        /// twin declared right after them.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddonsNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvWithPFAndAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvWithPFAndAddonsNoPwi;

        /// <summary>
        /// ACV totals reuse the RCV suffix words (NoTaxesNoAddons, NoBSC, WithAddons, NoPWI) and
        /// add the _acvSubtotal pair, which has no RCV counterpart.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddonsNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoBSC;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvSubtotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvSubtotalNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _acv;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBSC;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBscNoPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddons;

        /// <summary>
        /// The _coins fields cover the four ACV/RC and Adj combinations, each declared again with a
        /// PWI suffix, for eight fields; here Adj precedes PWI in the name, the reverse of the
        /// RCPWIAdj order used above, so search for both orders.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsACVAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsRCAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsRCPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsRCAdjPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsACVPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _coinsACVAdjPWI;

        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsACVAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsFullRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsRCAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsRes;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsResAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _amtOverLimitsRCDiff;

        [NotNull]
        internal BreakdownByIdDoubleVal _deduct;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductAdjACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductAdjRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductFullResidual;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductResidualRCPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductResidual;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductResidualRCPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductResidualACVPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductResidualACVPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _deductAbsorbed;

        [NotNull]
        internal BreakdownByIdDoubleVal _srAdjACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _srAdjRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _srFullResidual;
        [NotNull]
        internal BreakdownByIdDoubleVal _srResidualRCPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _srResidual;
        [NotNull]
        internal BreakdownByIdDoubleVal _srResidualRCPWIAdj;
        [NotNull]
        internal BreakdownByIdDoubleVal _srResidualACVPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _srResidualACVPWIAdj;

        /// <summary>
        /// _salvageInsured and _salvageSalvor are declared as a pair, and _acvtNoSalv below is the
        /// only other field whose name refers to salvage.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _salvageInsured;
        [NotNull]
        internal BreakdownByIdDoubleVal _salvageSalvor;

        [NotNull]
        internal BreakdownByIdDoubleVal _pwiTotalWithRecDeprTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvtNoSalv;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvSettlement;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvtSettlement;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddonsNoDedNoSR;
        [NotNull]
        internal BreakdownByIdDoubleVal _acvtNoPWIWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _nacvpNoPWIWithAddons;

        [NotNull]
        internal BreakdownByIdDoubleVal _factoredTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _factorDeduction;

        /// <summary>
        /// Net claim totals come in ACV, RC, with-recoverable and with-recoverable-and-PWI forms;
        /// _actualPWIAvailable and _netClaimRCSOL are declared alongside them.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _netClaimACV;
        [NotNull]
        internal BreakdownByIdDoubleVal _netClaimRC;
        [NotNull]
        internal BreakdownByIdDoubleVal _netClaimWithRecoverable;
        [NotNull]
        internal BreakdownByIdDoubleVal _netClaimWithRecoverableAndPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _actualPWIAvailable;
        [NotNull]
        internal BreakdownByIdDoubleVal _netClaimRCSOL;

        /// <summary>
        /// _addlAmtSubtotalNoPWIWithAddons and the tmaaaii and taocii fields below each have a
        /// Canadian-suffixed twin; these are the only fields whose names echo the _isCanada flag,
        /// and nothing in the declarations themselves links them to it.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _addlAmt;
        [NotNull]
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddonsCanadian;

        [NotNull]
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddons;
        [NotNull]
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddonsCanadian;
        [NotNull]
        internal BreakdownByIdDoubleVal _taociiPWINeg;
        [NotNull]
        internal BreakdownByIdDoubleVal _taociiPWINegCanadian;
        [NotNull]
        internal BreakdownByIdDoubleVal _taociiPWI;
        [NotNull]
        internal BreakdownByIdDoubleVal _taociiPWICanadian;

        [NotNull]
        internal BreakdownByIdDoubleVal _totalContractorCosts;
        [NotNull]
        internal BreakdownByIdDoubleVal _netContractorPayment;

        #endregion

        #region labor totals

        /// <summary>
        /// Labor totals use BreakdownByIdDoubleVal like the money totals, and each hours or units
        /// figure, including the unadjusted and _hmOw hours, has a Pwi twin.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal _laborHoursTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _laborHoursTotalPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotalPwi;
        [NotNull]
        internal BreakdownByIdDoubleVal _laborUnitsTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _laborUnitsTotalPwi;

        [NotNull]
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotal;
        [NotNull]
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotalPwi;


        #endregion

        #region restore totals

        /// <summary>
        /// These two are plain doubles rather than breakdowns, so each holds a single figure for
        /// the whole object and reads as 0.0 until assigned.
        /// </summary>
        internal double _restoredMatExtracted;
        internal double _restoredMatRestored;

        #endregion

        #region fee totals

        /// <summary>
        /// The _lab, _mat, _eqp and _softCosts NoFees figures are single doubles, each with a NoPwi
        /// twin; as plain fields they default to 0.0, so one read before it is set yields zero
        /// rather than an error.
        /// </summary>
        internal double _labNoFees;
        internal double _labNoFeesNoPwi;

        internal double _matNoFees;
        internal double _matNoFeesNoPwi;

        internal double _eqpNoFees;
        internal double _eqpNoFeesNoPwi;

        internal double _softCostsNoFees;
        internal double _softCostsNoFeesNoPwi;

        #endregion

        #region trade summary, cat summary
        /// <summary>
        /// _tradeSummaryTotals and _catTotals are private, NotNull and not readonly, so unlike
        /// _rtManualAdj they may be replaced with new instances after construction.
        /// </summary>
        [NotNull]
        private TradeSummaryTotals _tradeSummaryTotals;
        [NotNull]
        private CategoryReportTotals _catTotals;
        #endregion
        #region manual adjustments
        /// <summary>
        /// _rtManualAdj is readonly, so the field keeps the value it was given during construction
        /// for the object's lifetime.
        /// </summary>
        [NotNull]
        private readonly ReportTotalManualAdjustments _rtManualAdj;
        #endregion
        #region ing cash settlement totals

        /// <summary>
        /// _MideViaTotals is private and NotNull but not readonly, so like the trade and category
        /// totals it can be reassigned after construction.
        /// </summary>
        [NotNull]
        private MideViaTotals _MideViaTotals;
        
        #endregion

        #endregion double totals

        #region Reports totals organized by cov base type
        /// <summary>
        /// _rtByCovBaseType is the only helper-totals field without the NotNull annotation and is
        /// not readonly, so code that reads it should not assume it has been set.
        /// </summary>
        private ReportTotalsByCovBaseType _rtByCovBaseType;
        
        #endregion Reports totals organized by cov base type
    }
}
