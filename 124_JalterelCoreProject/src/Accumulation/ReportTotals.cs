using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    ///     Container for all report totals.
    /// </summary>
    public partial class ReportTotals
    {
        #region Private Members

        /// <summary>
        ///     Project amounts.
        /// </summary>
        private readonly ProjAmounts _projAmts;

        /// <summary>
        ///     Coverages.  Used for optimization.
        /// </summary>
        private readonly SysSortedList<int, CovBaseType> _covs;

        /// <summary>
        ///     The number of addon categories.
        /// </summary>
        private int _numAddonCat;

        /// <summary>
        ///     The number of taxes.
        /// </summary>
        private int _numTaxes;

        /// <summary>
        ///     The country code is for Canada.
        /// </summary>
        private readonly bool _isCanada;

        /// <summary>
        ///     The country code is for SF.
        /// </summary>
        private readonly bool _isSF;

        /// <summary>
        ///     Indicates if the new 28% calc should be used.
        /// </summary>
        private readonly bool _useNew28Calc;

        /// <summary>
        ///     Indicates if a factored item exists on the estimate.  (This is used for optimization.)
        /// </summary>
        private bool _isFactorItems;

        /// <summary>
        ///     A collection of all tax numbers applicable to the estimate.  (This is used for optimization.)
        /// </summary>
        private List<int> _taxNums;

        /// <summary>
        ///     A collection of all tax numbers that the addons on tax taxes is set to 'Yes'.  (This is used for optimization.)
        /// </summary>
        private List<int> _addonsOnTaxTaxNums;

        #endregion

        #region Protected Labor Mins Total

        /// <summary>
        ///     The item total.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotal;

        /// <summary>
        ///     The un-adjusted labor hours.
        /// </summary>
        internal BreakdownByIdDoubleVal _labMins;

        /// <summary>
        ///     The item total PWI.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalPWI;

        /// <summary>
        ///     The item total no PWI.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalNoPWI;

        /// <summary>
        ///     The Broker fee factored non-Pwi RCV plus Acm/OP.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredItemTotalNoPWI;


        /// <summary>
        ///     The item total PWI with addons on tax tax.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesPwi;

        /// <summary>
        ///     The item total no PWI with addons on tax tax.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithAddonsOnTaxTaxesNoPwi;

        /// <summary>
        ///     The item total replserv.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalReplServ;

        /// <summary>
        ///     The item total with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithAddons;

        /// <summary>
        ///     The item total with permit and fees.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithPermitFees;
        
        /// <summary>
        /// The item total no PWI with permit and fees
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalNoPwiWithPermitFees;
        
        /// <summary>
        /// The non contractor supplied total with tax.
        /// </summary>
        internal BreakdownByIdDoubleVal _nonContSuppliedTotalWithTax;

        /// <summary>
        ///     The BSC total.
        /// </summary>
        internal BreakdownByIdDoubleVal _bsc;

        /// <summary>
        ///     The BSC PWI total.
        /// </summary>
        internal BreakdownByIdDoubleVal _bscPWI;

        /// <summary>
        ///     The BSC addons on tax tax total.
        /// </summary>
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTax;

        /// <summary>
        ///     The BSC addons on tax tax PWI total.
        /// </summary>
        internal BreakdownByIdDoubleVal _bscWithAddonsOnTaxTaxPwi;

        /// <summary>
        ///     The BSC with addons and tax.
        /// </summary>
        internal BreakdownByIdDoubleVal _bscWithAddonsAndTax;

        /// <summary>
        ///     The subtotal.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotal;

        /// <summary>
        ///     The subtotal pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalPWI;

        /// <summary>
        ///     The subtotal no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalNoPWI;

        /// <summary>
        ///     Broker fee factored non-Pwi Subtotal plus Acm/Op.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredSubtotalNoPwi;

        /// <summary>
        ///     The subtotal with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalWithAddons;

        /// <summary>
        ///     The subtotal with addons on tax tax.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxes;

        /// <summary>
        ///     The subtotal with addons on tax tax without pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesNoPWI;

        /// <summary>
        ///     The subtotal with addons on tax tax with pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _subtotalWithAddonsOnTaxTaxesPWI;

        /// <summary>
        ///     The sales tax line item amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxLineItemAmount;

        /// <summary>
        ///     The sales tax item repl serv amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxItemReplServAmount;

        /// <summary>
        ///     The sales tax subtotal amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalAmount;

        /// <summary>
        ///     The sales tax subtotal pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIAmount;

        /// <summary>
        ///     The sales tax subtotal no pwi no pf amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfAmount;

        /// <summary>
        ///     The sales tax amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmount;

        /// <summary>
        ///     The sales tax no pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNoPwiAmount;

        /// <summary>
        ///     The factored sales tax no pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _factoredSalesTaxNoPwiAmount;
        
        /// <summary>
        ///     The sales tax pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxPWIAmount;

        /// <summary>
        /// The sales tax no pwi no pf amount
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPf;
        
        /// <summary>
        /// The sales tax no pwi no addl charges amount
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoAddlCharges;
        
        /// <summary>
        /// The sales tax no pwi no pf no bsc amount
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmountNoPwiNoPfNoBsc;
        
        /// <summary>
        /// The sales tax pwi only no pf no bsc amount
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmountPwiOnlyNoPfNoBsc;
        
        /// <summary>
        ///     The sales tax no pf no bsc amount
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAmountNoPfNoBsc;
        
        /// <summary>
        ///     The permit and fees additional charges sales tax amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxPfAmount;


        /// <summary>
        ///     The sales tax w non-recoverable depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxWNonRecDeprAmount;

        /// <summary>
        ///     The sales tax no pwi w non-recoverable depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNoPWIWNonRecDeprAmount;

        /// <summary>
        ///     The sales tax material amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxMaterialAmount;

        /// <summary>
        ///     The sales tax non material amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonMaterialAmount;

        /// <summary>
        ///     The sales tax non material on addons amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsAmount;

        /// <summary>
        ///     The sales tax cont supplied amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxContSuppliedAmount;

        /// <summary>
        ///     The sales tax cs div mat amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxCSDivMatAmount;

        /// <summary>
        ///     The sales tax cs div mat on addons amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsAmount;

        /// <summary>
        ///     The sales tax non cont supplied amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedAmount;

        /// <summary>
        ///     The sales tax ncs div mat amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNCSDivMatAmount;

        /// <summary>
        ///     The sales tax ncs div mat on addons amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsAmount;

        /// <summary>
        ///     The sales tax addons amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsAmount;


        /// <summary>
        ///     The sales tax addons no pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsAmountNoPWI;

        /// <summary>
        ///     The sales tax addons minus non-recoverable depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprAmount;

        /// <summary>
        ///     The sales tax addons ACV amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsACVAmount;


        /// <summary>
        ///     The sales tax addons recoverable depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsRecDeprAmount;

        /// <summary>
        ///     The sales tax addons non recoverable depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsNonRecDeprAmount;

        /// <summary>
        ///     The sales tax addons depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsDeprAmount;

        /// <summary>
        ///     The sales tax on addons on pwi amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxOnAddonsOnPWIAmount;

        /// <summary>
        ///     The sales tax on depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxOnDeprAmount;

        /// <summary>
        ///     The sales tax on rec depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxOnRecDeprAmount;

        /// <summary>
        ///     The sales tax on n rec depr amount.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxOnNRecDeprAmount;

        /// <summary>
        ///     The sales tax line item base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxLineItemBase;

        /// <summary>
        ///     The sales tax subtotal base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalBase;

        /// <summary>
        ///     The sales tax subtotal pwi base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalPWIBase;

        /// <summary>
        ///     The sales tax subtotal no pwi no pf base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxSubtotalNoPwiNoPfBase;

        /// <summary>
        ///     The sales tax base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxBase;

        /// <summary>
        ///     The sales tax no pwi base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNoPwiBase;

        /// <summary>
        ///     The sales tax pwi base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxPWIBase;

        /// <summary>
        /// The sales tax base no pwi no pf
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxBaseNoPwiNoPf;
        
        /// <summary>
        ///     The sales tax pf base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxPfBase;

        /// <summary>
        ///     The sales tax addons base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsBase;


        /// <summary>
        ///     The sales tax addons no pwi base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsBaseNoPWI;

        /// <summary>
        ///     The sales tax addons minus non-recoverable depr base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsMinusNRDeprBase;

        /// <summary>
        ///     The sales tax addons ACV base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxAddonsACVBase;

        /// <summary>
        ///     The sales tax material base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxMaterialBase;

        /// <summary>
        ///     The sales tax non material base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonMaterialBase;

        /// <summary>
        ///     The sales tax non material on addons base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonMaterialOnAddonsBase;

        /// <summary>
        ///     The sales tax cont supplied base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxContSuppliedBase;

        /// <summary>
        ///     The sales tax cs div mat base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxCSDivMatBase;

        /// <summary>
        ///     The sales tax cs div mat on addons base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxCSDivMatOnAddonsBase;

        /// <summary>
        ///     The sales tax non cont supplied base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNonContSuppliedBase;

        /// <summary>
        ///     The sales tax ncs div mat base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNCSDivMatBase;

        /// <summary>
        ///     The sales tax ncs div mat on addons base.
        /// </summary>
        internal BreakdownByTwoIDs _salesTaxNCSDivMatOnAddonsBase;

        /// <summary>
        ///     The item total with taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalWithTaxes;

        /// <summary>
        ///     The item total repl serv with taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _itemTotalReplServWithTaxes;

        /// <summary>
        ///     The RCV no taxes no addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddons;

        /// <summary>
        ///     The RCV no taxes no addons no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvNoTaxesNoAddonsNoPwi;

        /// <summary>
        ///     The RCV.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcv;

        /// <summary>
        ///     The RCV pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvPWI;

        /// <summary>
        ///     The RCV no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvNoPWI;

        /// <summary>
        ///     The RCV with taxes and addons no pf.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithTaxesAndAddonsNoPF;

        /// <summary>
        ///     The RCV repl serv.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvReplServ;

        /// <summary>
        ///     The RCV repl serv owed by insured (this is an additional estimate line not in Jalterel).
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsured;

        /// <summary>
        ///     Includes only the Repserv items which do not have C/S% > 0
        ///     and where Not Covered Line Item? is set to false
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvReplServOwedByInsuredSF;

        /// <summary>
        ///     The advance payments.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmts;

        /// <summary>
        ///     The advance payments adjusted ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsAdjACV;

        /// <summary>
        ///     The advance payments adjusted replacement cost.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsAdjRC;

        /// <summary>
        ///     The residual advance payments.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidual;

        /// <summary>
        ///     The residual RC pwi advance payments.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWI;

        /// <summary>
        ///     The adjusted residual advance payments.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidualAdj;

        /// <summary>
        ///     The residual RC pwi advance payments adjusted.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidualRCPWIAdj;

        /// <summary>
        ///     The advance payments residual ACV pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWI;

        /// <summary>
        ///     The advance payments residual ACV pwi adjusted.
        /// </summary>
        internal BreakdownByIdDoubleVal _advancePmtsResidualACVPWIAdj;

        /// <summary>
        ///     The amt paid deds.
        /// </summary>
        internal BreakdownByIdDoubleVal _ptDeds;

        /// <summary>
        ///     The RCV with addons no BSC.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBSC;

        /// <summary>
        /// The RCV with addons no BSC PWI
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoBscPwi;
        
        /// <summary>
        ///     The RCV with addons no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithAddonsNoPWI;

        /// <summary>
        ///     The RCV with addons and pl fees no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithAddonsAndPlFeesNoPWI;


        /// <summary>
        ///     The RCV with addons pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithAddonsPWI;

        /// <summary>
        /// The address permit and fees total.
        /// </summary>
        internal BreakdownByIdDoubleVal _pmtFees;
        
        /// <summary>
        /// The address permit and fees total after tax and addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _pmtFeesWithAddonsAndTax;
        
        /// <summary>
        /// The project level additional charges
        /// </summary>
        internal BreakdownByIdDoubleVal _plFees;
        
        /// <summary>
        /// The project level additional charges total after tax and addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _plFeesWithTaxAndAddons;
        
        /// <summary>
        /// The RCV with permits and fees
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFees;
        
        /// <summary>
        /// The RCV with permits, fees, and no PWI
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPermitAndFeesNoPwi;
        
        /// <summary>
        /// The Broker fee factored RCV with permits, fees, and no PWI plus Acm/Op.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredRCVWithPermitAndFeesNoPwi;
        
        /// <summary>
        /// The homeowner total
        /// </summary>
        internal BreakdownByIdDoubleVal _homeownerTotal;
        
        /// <summary>
        /// The contractor total
        /// </summary>
        internal BreakdownByIdDoubleVal _contractorTotal;

        /// <summary>
        ///     The recoverable deprec no taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _recDeprecNoTaxes;

        /// <summary>
        ///     The non recoverable deprec no taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _nonRecDeprecNoTaxes;

        /// <summary>
        ///     The total deprec no taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalDeprecNoTaxes;

        /// <summary>
        ///     The recoverable depr with addons on taxes taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _recDeprecWithAddonsOnTaxTaxes;

        /// <summary>
        ///     The non recoverable depr with addons on taxes taxes.
        /// </summary>
        internal BreakdownByIdDoubleVal _nonRecDeprecWithAddonsOnTaxTaxes;

        /// <summary>
        ///     The addons on taxes taxes depr.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalDeprecWithAddonsOnTaxTaxes;

        /// <summary>
        ///     The recoverable deprec.
        /// </summary>
        internal BreakdownByIdDoubleVal _recoverableDeprec;

        /// <summary>
        ///     The non recoverable depr.
        /// </summary>
        internal BreakdownByIdDoubleVal _nonRecoverableDeprec;

        /// <summary>
        ///     The total depr.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalDeprec;

        /// <summary>
        ///     The recoverable depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _recoverableDeprecWithAddons;

        /// <summary>
        ///     The factored recoverable depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredRecoverableDeprecWithAddons;

        /// <summary>
        ///     The nonr ecoverable depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _nonRecoverableDeprecWithAddons;

        /// <summary>
        ///     The factored nonr ecoverable depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredNonRecoverableDeprecWithAddons;

        /// <summary>
        ///     The removal depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _removalDeprecWithAddons;

        /// <summary>
        ///     The total depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalDeprecWithAddons;

        /// <summary>
        ///     The total factored depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalFactoredDeprecWithAddons;

        /// <summary>
        ///     The actual recoverable depr with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _actualRecDeprecWithAddons;

        /// <summary>
        ///     The EBRCB recoverable depr.
        /// </summary>
        internal BreakdownByIdDoubleVal _ebrcbRecDepr;

        /// <summary>
        ///     The SF Summary tab recoverable depr.
        /// </summary>
        internal BreakdownByIdDoubleVal _sfSummaryRecDeprec;

        /// <summary>
        ///     The addons1 base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1Base;

        /// <summary>
        ///     The addons1 amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1Amount;

        /// <summary>
        ///     The addons1 base by coverage and category.
        /// </summary>
        internal BreakdownByTwoIDs _addons1BaseByCovAndCat;

        /// <summary>
        ///     The addons1 base total by coverage and category.
        /// </summary>
        internal BreakdownByTwoIDs _addons1BaseTotalByCovAndCat;

        /// <summary>
        ///     The addons1 amount by coverage and category.
        /// </summary>
        internal BreakdownByTwoIDs _addons1AmountByCovAndCat;

        /// <summary>
        ///     The addons1 amount total by coverage and category.
        /// </summary>
        internal BreakdownByTwoIDs _addons1AmountTotalByCovAndCat;

        /// <summary>
        ///     The addons1 BSC base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1BSCBase;

        /// <summary>
        ///     The addons1 BSC amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1BSCAmount;

        /// <summary>
        ///     The addons1 nonpwi amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPWIAmount;

        /// <summary>
        /// The Addon1 no PWI with Pl add. charges amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPwiWithPlFeesAmount;
        
        /// <summary>
        /// The addons1 with permit and fees base
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesBase;
        
        /// <summary>
        /// The addons1 with permit and fees amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesAmount;
        
        /// <summary>
        /// The addons1 with permit and fees and no pwi base
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiBase;
        
        /// <summary>
        /// The addons1 with permit and fees no pwi amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithPermitAndFeesNoPwiAmount;
        
        /// <summary>
        /// The factored Addon1 with permit and fees no pwi amount
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredAddons1WithPermitAndFeesNoPwiAmount;
        
        /// <summary>
        /// The factored Addon2 with permit and fees no pwi amount
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredAddons2WithPermitAndFeesNoPwiAmount;
        /// <summary>
        /// The Addon no PWI no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPwiNoPfNoBscAmount;
        
        /// <summary>
        /// The Addon PWI only no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PwiOnlyNoPfNoBscAmount;
        
        /// <summary>
        /// The Addon no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPfNoBscAmount;
        /// <summary>
        ///     The addons1 with depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithDeprecBase;

        /// <summary>
        ///     The addons1 with depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithDeprecAmount;

        /// <summary>
        ///     The addons1 no PWI with depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecBase;

        /// <summary>
        ///     The addons1 no PWI with depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPWIWithDeprecAmount;

        /// <summary>
        ///     The addons1 recoverable base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1RecoverableBase;

        /// <summary>
        ///     The addons1 recoverable amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1RecoverableAmount;

        /// <summary>
        ///     The addons1 non recoverable base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NonRecoverableBase;

        /// <summary>
        ///     The addons1 non recoverable amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NonRecoverableAmount;

        /// <summary>
        ///     The addons1 with non recoverable depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecBase;

        /// <summary>
        ///     The addons1 with non recoverable depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1WithNonRecoverableDeprecAmount;

        /// <summary>
        ///     The addons1 no PWI with non recoverable depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecBase;

        /// <summary>
        ///     The addons1 no PWI with non recoverable depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1NoPWIWithNonRecoverableDeprecAmount;

        /// <summary>
        ///     The addons1 on depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1OnDeprecBase;

        /// <summary>
        ///     The addons1 on depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1OnDeprecAmount;

        /// <summary>
        ///     The addons1 on permit and fees base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesBase;

        /// <summary>
        ///     The addons1 on permit and fees amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PermitAndFeesAmount;
        
        /// <summary>
        /// The addon1 pl fees amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PlFeesAmount;
        /// <summary>
        ///     The addons1 PWI base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PWIBase;

        /// <summary>
        ///     The addons1 PWI total.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons1PWIAmount;

        /// <summary>
        ///     The addons2 base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2Base;

        /// <summary>
        ///     The addons2 amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2Amount;


        /// <summary>
        ///     The addons2 BSC base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2BSCBase;

        /// <summary>
        ///     The addons2 BSC total.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2BSCAmount;

        /// <summary>
        ///     The addons2 nonpwi total.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPWIAmount;

        /// <summary>
        /// The Addon2 no PWI with Pl add. charges amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPwiWithPlFeesAmount;
        
        /// <summary>
        /// The addons2 with permit and fees base
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesBase;
        
        /// <summary>
        /// The addons2 with permit and fees amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesAmount;
        
        /// <summary>
        /// The addons2 with permit and fees and no pwi base
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiBase;
        
        /// <summary>
        /// The addons2 with permit and fees no pwi amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithPermitAndFeesNoPwiAmount;

        /// <summary>
        /// The Addon2 no PWI no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPwiNoPfNoBscAmount;
        
        /// <summary>
        /// The Addon2 PWI only no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PwiOnlyNoPfNoBscAmount;
        
        /// <summary>
        /// The Addon2 no permit and pf amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPfNoBscAmount;
        /// <summary>
        ///     The addons2 with depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithDeprecBase;

        /// <summary>
        ///     The addons2 with depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithDeprecAmount;

        /// <summary>
        ///     The addons2 no PWI with depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecBase;

        /// <summary>
        ///     The addons2 no PWI with depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPWIWithDeprecAmount;

        /// <summary>
        ///     The addons2 recoverable base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2RecoverableBase;

        /// <summary>
        ///     The addons2 recoverable amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2RecoverableAmount;

        /// <summary>
        ///     The addons2 non recoverable base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NonRecoverableBase;

        /// <summary>
        ///     The addons2 non recoverable amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NonRecoverableAmount;

        /// <summary>
        ///     The addons2 with non recoverable depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecBase;

        /// <summary>
        ///     The addons2 with non recoverable depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2WithNonRecoverableDeprecAmount;

        /// <summary>
        ///     The addons2 no PWI with non recoverable depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecBase;

        /// <summary>
        ///     The addons2 no PWI with non recoverable depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2NoPWIWithNonRecoverableDeprecAmount;

        /// <summary>
        ///     The addons2 on depr base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2OnDeprecBase;

        /// <summary>
        ///     The addons2 on depr amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2OnDeprecAmount;

        /// <summary>
        ///     The addons2 on permit and fees base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesBase;

        /// <summary>
        ///     The addons2 on permit and fees amount.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PermitAndFeesAmount;

        /// <summary>
        /// The addon2 pl fees amount
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PlFeesAmount;
        /// <summary>
        ///     The addons2 PWI base.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PWIBase;

        /// <summary>
        ///     The addons2 PWI total.
        /// </summary>
        internal BreakdownByIdDoubleVal _addons2PWIAmount;

        /// <summary>
        ///     The RCV with PF and addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddons;

        /// <summary>
        ///     The rcv with pf and addons no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwi;
        
        /// <summary>
        ///     The Broker fee factored rcv with pf and addons no pwi plus Acm/Op.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredRCVWithPFAndAddonsNoPwi;
        
        /// <summary>
        ///     The ACV less non-recoverable dep with PF and addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddons;

        /// <summary>
        ///     The ACV less non-recoverable dep with PF and addons & no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNRWithPFAndAddonsNoPwi;

        /// <summary>
        ///     The ACV with PF and addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvWithPFAndAddons;

        /// <summary>
        ///     The ACV with PF and addons & no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvWithPFAndAddonsNoPwi;
        
        /// <summary>
        ///     The Broker fee factored ACV with PF and addons & no pwi plus Acm/Op.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredACVWithPFAndAddonsNoPwi;
        /// <summary>
        ///     The ACV no taxes no addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddons;

        /// <summary>
        ///     The ACV no taxes no addons no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoTaxesNoAddonsNoPwi;

        /// <summary>
        ///     The ACV no BSC.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoBSC;

        /// <summary>
        ///     The acv subtotal.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvSubtotal;

        /// <summary>
        ///     The acv subtotal no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvSubtotalNoPWI;

        /// <summary>
        ///     The ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _acv;

        /// <summary>
        ///     The acv no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoPWI;

        /// <summary>
        ///     The acv with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvWithAddons;

        /// <summary>
        ///     The acv with addons no BSC.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBSC;

        /// <summary>
        ///     The acv with addons no BSC no pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvWithAddonsNoBscNoPwi;

        /// <summary>
        ///     The acv no PWI with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddons;

        /// <summary>
        ///     The coins acv.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsACV;

        /// <summary>
        ///     The coins acv adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsACVAdj;

        /// <summary>
        ///     The coins rc.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsRC;

        /// <summary>
        ///     The coins rc adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsRCAdj;

        /// <summary>
        ///     The coins rc pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsRCPWI;

        /// <summary>
        ///     The coins rc adj pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsRCAdjPWI;

        /// <summary>
        ///     The coins acv pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsACVPWI;

        /// <summary>
        ///     The coins acv adj pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _coinsACVAdjPWI;

        /// <summary>
        ///     The amt over limits ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsACV;

        /// <summary>
        ///     The amt over limits ACV adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsACVAdj;
        
        /// <summary>
        ///     The factored amt over limits ACV adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredAmtOverLimitsACVAdj;

        /// <summary>
        ///     The amt over limits full RC.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsFullRC;

        /// <summary>
        ///     The amt over limits RC.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsRC;

        /// <summary>
        ///     The amt over limits RC adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsRCAdj;

        /// <summary>
        ///     The amt over limits residual.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsRes;

        /// <summary>
        ///     The amt over limits residual adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsResAdj;

        /// <summary>
        ///     The amt over limits residual RC pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWI;

        /// <summary>
        ///     The amt over limits residual rc pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsResRCPWIAdj;

        /// <summary>
        ///     The amt over limits residual ACV pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWI;

        /// <summary>
        ///     The amt over limits residual ACV pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsResACVPWIAdj;

        /// <summary>
        ///     The amt over limits RC diff.
        /// </summary>
        internal BreakdownByIdDoubleVal _amtOverLimitsRCDiff;

        /// <summary>
        ///     The deduction.
        /// </summary>
        internal BreakdownByIdDoubleVal _deduct;

        /// <summary>
        ///     The deduction adj ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductAdjACV;

        /// <summary>
        ///     The deduction adj RC.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductAdjRC;

        /// <summary>
        ///     The full deduction residual.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductFullResidual;

        /// <summary>
        ///     The deduction residual RC pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductResidualRCPWI;

        /// <summary>
        ///     The deduction residual.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductResidual;

        /// <summary>
        ///     The deduction residual rc pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductResidualRCPWIAdj;

        /// <summary>
        ///     The deduction residual ACV pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductResidualACVPWI;

        /// <summary>
        ///     The deduction residual ACV pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductResidualACVPWIAdj;

        /// <summary>
        ///     The deduction absorbed.
        /// </summary>
        internal BreakdownByIdDoubleVal _deductAbsorbed;

        /// <summary>
        ///     The SR adj ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _srAdjACV;

        /// <summary>
        ///     The SR adj RC.
        /// </summary>
        internal BreakdownByIdDoubleVal _srAdjRC;

        /// <summary>
        ///     The SR full residual.
        /// </summary>
        internal BreakdownByIdDoubleVal _srFullResidual;

        /// <summary>
        ///     The SR residual RC pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _srResidualRCPWI;

        /// <summary>
        ///     The SR residual.
        /// </summary>
        internal BreakdownByIdDoubleVal _srResidual;

        /// <summary>
        ///     The SR residual rc pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _srResidualRCPWIAdj;

        /// <summary>
        ///     The SR residual ACV pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _srResidualACVPWI;

        /// <summary>
        ///     The SR residual ACV pwi adj.
        /// </summary>
        internal BreakdownByIdDoubleVal _srResidualACVPWIAdj;

        /// <summary>
        ///     The salvage insured.
        /// </summary>
        internal BreakdownByIdDoubleVal _salvageInsured;

        /// <summary>
        ///     The salvage salvor.
        /// </summary>
        internal BreakdownByIdDoubleVal _salvageSalvor;

        /// <summary>
        ///     The PWI total with RecDeprTotal.
        /// </summary>
        internal BreakdownByIdDoubleVal _pwiTotalWithRecDeprTotal;

        /// <summary>
        ///     The ACVT no salv.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvtNoSalv;

        /// <summary>
        ///     The ACV settlement.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvSettlement;

        /// <summary>
        ///     The ACV t settlement.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvtSettlement;

        /// <summary>
        ///     The acv no PWI with addons no ded no sr.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvNoPWIWithAddonsNoDedNoSR;

        /// <summary>
        ///     The acv tno PWI with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _acvtNoPWIWithAddons;

        /// <summary>
        ///     The nacvp no PWI with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _nacvpNoPWIWithAddons;

        /// <summary>
        ///     The factored total.
        /// </summary>
        internal BreakdownByIdDoubleVal _factoredTotal;

        /// <summary>
        ///     The factor deduction.
        /// </summary>
        internal BreakdownByIdDoubleVal _factorDeduction;

        /// <summary>
        ///     The net claim ACV.
        /// </summary>
        internal BreakdownByIdDoubleVal _netClaimACV;

        /// <summary>
        ///     The net claim RC.
        /// </summary>
        internal BreakdownByIdDoubleVal _netClaimRC;

        /// <summary>
        ///     The net claim with recoverable.
        /// </summary>
        internal BreakdownByIdDoubleVal _netClaimWithRecoverable;

        /// <summary>
        /// The actual PWI available
        /// </summary>
        internal BreakdownByIdDoubleVal _actualPWIAvailable;

        /// <summary>
        /// The net claim with recoverable and actual PWI
        /// </summary>
        internal BreakdownByIdDoubleVal _netClaimWithRecoverableAndPWI;

        /// <summary>
        /// The net claim sol usa
        /// </summary>
        internal BreakdownByIdDoubleVal _netClaimRCSOL;

        /// <summary>
        ///     The addl amt.
        /// </summary>
        internal BreakdownByIdDoubleVal _addlAmt;

        /// <summary>
        ///     The addl amt subtotal no pwi plus addons
        /// </summary>
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddons;

        /// <summary>
        ///     The addl amt subtotal no pwi plus addons canadian
        /// </summary>
        internal BreakdownByIdDoubleVal _addlAmtSubtotalNoPWIWithAddonsCanadian;

        /// <summary>
        ///     The t m a a ai i PWI with addons.
        /// </summary>
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddons;

        /// <summary>
        ///     The t m a a ai i PWI with addons canadian.
        /// </summary>
        internal BreakdownByIdDoubleVal _tmaaaiiPWIWithAddonsCanadian;

        /// <summary>
        ///     The taoc i i PWI neg.
        /// </summary>
        internal BreakdownByIdDoubleVal _taociiPWINeg;

        /// <summary>
        ///     The taoc i i PWI neg canadian.
        /// </summary>
        internal BreakdownByIdDoubleVal _taociiPWINegCanadian;

        /// <summary>
        ///     The taoc i i PWI.
        /// </summary>
        internal BreakdownByIdDoubleVal _taociiPWI;

        /// <summary>
        ///     The taoc i i PWI canadian.
        /// </summary>
        internal BreakdownByIdDoubleVal _taociiPWICanadian;

        /// <summary>
        ///     The total contractor costs.
        /// </summary>
        internal BreakdownByIdDoubleVal _totalContractorCosts;

        /// <summary>
        ///     The net contractor payment.
        /// </summary>
        internal BreakdownByIdDoubleVal _netContractorPayment;

        /// <summary>
        ///     The labor hours total.
        /// </summary>
        internal BreakdownByIdDoubleVal _laborHoursTotal;

        /// <summary>
        ///     The labor hours total pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _laborHoursTotalPwi;

        /// <summary>
        ///     The un-adjusted labor hours total.
        /// </summary>
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotal;

        /// <summary>
        ///     The un-adjusted labor hours total pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _unadjLaborHoursTotalPwi;

        /// <summary>
        ///     The labor units total.
        /// </summary>
        internal BreakdownByIdDoubleVal _laborUnitsTotal;

        /// <summary>
        ///     The labor units total pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _laborUnitsTotalPwi;

        /// <summary>
        ///     The homeowner labor hours total.
        /// </summary>
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotal;

        /// <summary>
        ///     The homeowner labor hours total pwi.
        /// </summary>
        internal BreakdownByIdDoubleVal _hmOwLaborHoursTotalPwi;

        #endregion

        #region Protected Non-ID Totals

        /// <summary>
        ///     The restored mat extracted total.
        /// </summary>
        internal double _restoredMatExtracted;

        /// <summary>
        ///     The restored mat restored total.
        /// </summary>
        internal double _restoredMatRestored;

        /// <summary>
        ///     The lab total amount no permit and fees.
        /// </summary>
        internal double _labNoFees;

        /// <summary>
        ///     The lab total amount no permit and fees no pwi.
        /// </summary>
        internal double _labNoFeesNoPwi;

        /// <summary>
        ///     The material total no permit and fees.
        /// </summary>
        internal double _matNoFees;

        /// <summary>
        ///     The material total amount no permit and fees no pwi.
        /// </summary>
        internal double _matNoFeesNoPwi;

        /// <summary>
        ///     The equipment total amount no permit and fees.
        /// </summary>
        internal double _eqpNoFees;

        /// <summary>
        ///     The equipment total amount no permit and fees no pwi.
        /// </summary>
        internal double _eqpNoFeesNoPwi;

        /// <summary>
        ///     The soft costs total no permit and fees.
        /// </summary>
        internal double _softCostsNoFees;

        /// <summary>
        ///     The soft costs total amount no permit and fees no pwi.
        /// </summary>
        internal double _softCostsNoFeesNoPwi;

        #endregion Protected Non-ID Totals

        #region Modules

        /// <summary>
        /// The trade summary totals module. Unlike the readonly manual adjustments field, this one
        /// is not readonly, so it may be set or replaced after construction. Writing "= null" gives
        /// it the same value a reference field gets by default, so removing that initializer
        /// changes nothing.
        /// </summary>
        private TradeSummaryTotals _tradeSummaryTotals = null;

        /// <summary>
        ///     The category totals.
        /// </summary>
        private CategoryReportTotals _catTotals;

        /// <summary>
        ///     The report totals manual adjustments.
        /// </summary>
        private readonly ReportTotalManualAdjustments _rtManualAdj;

        /// <summary>
        ///     The ING cash settlement totals.
        /// </summary>
        private MideViaTotals _MideViaTotals;

        /// <summary>
        ///     The report totals by coverage base type.
        /// </summary>
        private ReportTotalsByCovBaseType _rtByCovBaseType;

        /// <summary>
        ///     The report totals operating as pwi.
        /// </summary>
        private ReportTotalsOpAsPwi _rtOpAsPwi;

        #endregion
    }
}
