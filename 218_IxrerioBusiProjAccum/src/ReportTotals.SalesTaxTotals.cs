/*
 * Reads out the sales tax amounts and bases, along with the RCV, item and advance payment totals,
 * that ReportTotals keeps in fields this code never assigns. Each sales tax breakdown is a
 * BreakdownByTwoIDs object with up to three read paths. A by-tax method passes the tax number to
 * GetTotalByRightID. A by-filter method sends a filter string through GetSalesTaxValueByFilter to
 * GetSalesTaxValueByCovByFilter. A property returns the field's Total. Most of the later totals
 * call GetTotal on their field instead; some go through GetTotalAmountBasedOnApplyTo with an ACV
 * and an RC field, and one picks its field by the _isSF flag. Every value is whatever the fields
 * hold at the moment of the call, so read them only after the class has filled those fields.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        #region sales tax accessor methods
        /// <summary>
        /// Tax-number lookups like this one pass taxNum unchanged to GetTotalByRightID, so the tax
        /// number is matched as the right-hand ID of the two-ID breakdown. No range or existence
        /// check is made here, so the result for an unknown tax number is whatever
        /// GetTotalByRightID gives.
        /// </summary>
        public double GetSalesTaxAmountNoPwiNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountNoPwiNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Same keying as the lookup above, but it reads _salesTaxAmountPwiOnlyNoPfNoBsc, the field
        /// summarised on SalesTaxAmountPwiOnlyNoPfNoBscTotal. For one taxNum, the two can be read
        /// side by side from separate breakdowns.
        /// </summary>
        public double GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountPwiOnlyNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Reads _salesTaxAmountNoPfNoBsc, which lacks the NoPwi or PwiOnly restriction of the two
        /// fields above. Nothing here adds those two together or checks them against this one, so
        /// any relation between the three rests on how they are filled.
        /// </summary>
        public double GetSalesTaxAmountNoPfNoBscTotalByTax(int taxNum)
        {
            return _salesTaxAmountNoPfNoBsc.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// The Pf breakdown is read on its own. No accessor here adds it to, or takes it from, the
        /// NoPf breakdowns above.
        /// </summary>
        public double GetSalesTaxPfAmountTotalByTax(int taxNum)
        {
            return _salesTaxPfAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Tax-number total of the WNonRecDepr breakdown; its NoPWI variant below is a separate
        /// field read with the same key.
        /// </summary>
        public double GetSalesTaxWNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxWNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxNoPWIWNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// Filter lookups hand their breakdown to GetSalesTaxValueByFilter, the single route to
        /// GetSalesTaxValueByCovByFilter, so changing how filters are handled means changing that
        /// path, not these wrappers. This breakdown, and the others through NoPwiNoAddlCharges, has
        /// only a filter lookup and a Total property, with no tax-number lookup.
        /// </summary>
        public double GetSalesTaxLineItemAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxLineItemAmount);
        }

        /// <summary>
        /// Filter lookup on the ItemReplServ amounts. The same filter string gives comparable
        /// figures across breakdowns because every filter accessor takes the same path.
        /// </summary>
        public double GetSalesTaxItemReplServAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxItemReplServAmount);
        }

        public double GetSalesTaxSubtotalAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalAmount);
        }

        public double GetSalesTaxSubtotalPWIAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalPWIAmount);
        }

        /// <summary>
        /// NoPwiNoPf subtotal amounts; the matching base breakdown is read further down by
        /// GetSalesTaxSubtotalNoPwiNoPfBaseTotalByFilter through the same filter path.
        /// </summary>
        public double GetSalesTaxSubtotalNoPwiNoPfAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalNoPwiNoPfAmount);
        }

        /// <summary>
        /// _salesTaxAmount carries no NoPwi or PWI qualifier. The NoPwi and PWI breakdowns read
        /// next are separate fields, and no accessor here checks that they sum to this one.
        /// </summary>
        public double GetSalesTaxAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmount);
        }

        public double GetSalesTaxNoPwiAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPwiAmount);
        }

        public double GetSalesTaxPWIAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPWIAmount);
        }

        /// <summary>
        /// NoPwiNoAddlCharges is the only amount breakdown here qualified by AddlCharges rather
        /// than by Pf or Bsc. Like the others above it, it has only filter and Total forms.
        /// </summary>
        public double GetSalesTaxAmountNoPwiNoAddlChargesTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPwiNoAddlCharges);
        }

        /// <summary>
        /// The CanBeNullAttribute on filter marks null as accepted for this lookup and the next
        /// two. The value is passed on unchanged, so how null is handled is left to
        /// GetSalesTaxValueByCovByFilter.
        /// </summary>
        public double GetSalesTaxAmountNoPwiNoPfNoBscTotalByFilter([Core.Sys.CanBeNullAttribute] string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPwiNoPfNoBsc);
        }

        public double GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByFilter([Core.Sys.CanBeNullAttribute] string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountPwiOnlyNoPfNoBsc);
        }

        public double GetSalesTaxAmountNoPfNoBscTotalByFilter([Core.Sys.CanBeNullAttribute] string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAmountNoPfNoBsc);
        }

        /// <summary>
        /// From here on, the filter parameters carry no null annotation, although they follow the
        /// same path as the three annotated lookups above.
        /// </summary>
        public double GetSalesTaxPfAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPfAmount);
        }

        public double GetSalesTaxWNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxWNonRecDeprAmount);
        }

        public double GetSalesTaxNoPWIWNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPWIWNonRecDeprAmount);
        }

        /// <summary>
        /// Whole-breakdown totals read the field's Total with no tax number or filter applied. They
        /// match the filter accessors above one for one; for example,
        /// SalesTaxSubtotalNoPwiNoPfAmountTotal reads the same field as
        /// GetSalesTaxSubtotalNoPwiNoPfAmountTotalByFilter.
        /// </summary>
        public double SalesTaxLineItemAmountTotal
        {
            get
            {
                return _salesTaxLineItemAmount.Total;
            }
        }

        public double SalesTaxItemReplServAmountTotal
        {
            get
            {
                return _salesTaxItemReplServAmount.Total;
            }
        }

        public double SalesTaxSubtotalAmountTotal
        {
            get
            {
                return _salesTaxSubtotalAmount.Total;
            }
        }

        public double SalesTaxSubtotalPWIAmountTotal
        {
            get
            {
                return _salesTaxSubtotalPWIAmount.Total;
            }
        }

        public double SalesTaxSubtotalNoPwiNoPfAmountTotal
        {
            get
            {
                return _salesTaxSubtotalNoPwiNoPfAmount.Total;
            }
        }

        /// <summary>
        /// Total of the breakdown without a NoPwi or PWI qualifier; the two qualified totals that
        /// follow come from their own fields.
        /// </summary>
        public double SalesTaxAmountTotal
        {
            get
            {
                return _salesTaxAmount.Total;
            }
        }

        public double SalesTaxNoPwiAmountTotal
        {
            get
            {
                return _salesTaxNoPwiAmount.Total;
            }
        }

        public double SalesTaxPWIAmountTotal
        {
            get
            {
                return _salesTaxPWIAmount.Total;
            }
        }

        public double SalesTaxAmountNoPwiNoAddlChargesTotal
        {
            get
            {
                return _salesTaxAmountNoPwiNoAddlCharges.Total;
            }
        }

        public double SalesTaxAmountNoPwiNoPfNoBscTotal
        {
            get
            {
                return _salesTaxAmountNoPwiNoPfNoBsc.Total;
            }
        }
        /// <summary>
        /// track sales tax for PWI but not for Addl. Charges and Benefit charges
        /// </summary>
        public double SalesTaxAmountPwiOnlyNoPfNoBscTotal
        {
            get
            {
                return _salesTaxAmountPwiOnlyNoPfNoBsc.Total;
            }
        }

        public double SalesTaxAmountNoPfNoBscTotal
        {
            get
            {
                return _salesTaxAmountNoPfNoBsc.Total;
            }
        }

        public double SalesTaxPfAmountTotal
        {
            get
            {
                return _salesTaxPfAmount.Total;
            }
        }

        public double SalesTaxWNonRecDeprAmountTotal
        {
            get
            {
                return _salesTaxWNonRecDeprAmount.Total;
            }
        }

        public double SalesTaxNoPWIWNonRecDeprAmountTotal
        {
            get
            {
                return _salesTaxNoPWIWNonRecDeprAmount.Total;
            }
        }

        /// <summary>
        /// Every ByFilter accessor above and below funnels through here. It forwards the filter and
        /// the breakdown to GetSalesTaxValueByCovByFilter with the middle argument fixed at -1, so
        /// a caller that needs any other value there has to call GetSalesTaxValueByCovByFilter
        /// itself. The values parameter is marked NotNullAttribute, and because the method is
        /// public, outside callers must also pass a non-null breakdown.
        /// </summary>
        public double GetSalesTaxValueByFilter(string filter, [Core.Sys.NotNullAttribute] BreakdownByTwoIDs values)
        {
            return GetSalesTaxValueByCovByFilter(filter, -1, values);
        }

        #endregion

        #region sales tax material accessor methods
        /// <summary>
        /// This region reads nine breakdowns: Material, NonMaterial, NonMaterialOnAddons,
        /// ContSupplied, CSDivMat, CSDivMatOnAddons, NonContSupplied, NCSDivMat and
        /// NCSDivMatOnAddons. Each has a filter lookup, a tax-number lookup and a Total property
        /// over the same field.
        /// </summary>
        public double GetSalesTaxMaterialAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxMaterialAmount);
        }

        public double GetSalesTaxMaterialAmountTotalByTax(int taxNum)
        {
            return _salesTaxMaterialAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxMaterialAmountTotal
        {
            get
            {
                return _salesTaxMaterialAmount.Total;
            }
        }

        public double GetSalesTaxNonMaterialAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialAmount);
        }

        /// <summary>
        /// The OnAddons variants, here and for CSDivMat and NCSDivMat, are separate fields read
        /// exactly like their partner breakdowns. Nothing here sums a breakdown with its OnAddons
        /// partner.
        /// </summary>
        public double GetSalesTaxNonMaterialOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialOnAddonsAmount);
        }

        public double GetSalesTaxNonMaterialAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonMaterialAmountTotal
        {
            get
            {
                return _salesTaxNonMaterialAmount.Total;
            }
        }

        public double SalesTaxNonMaterialOnAddonsAmountTotal
        {
            get
            {
                return _salesTaxNonMaterialOnAddonsAmount.Total;
            }
        }

        /// <summary>
        /// ContSupplied amounts follow the same three forms. Its CSDivMat and CSDivMatOnAddons
        /// breakdowns come after it, and this group's order is repeated by the NonContSupplied
        /// group.
        /// </summary>
        public double GetSalesTaxContSuppliedAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxContSuppliedAmount);
        }

        public double GetSalesTaxContSuppliedAmountTotalByTax(int taxNum)
        {
            return _salesTaxContSuppliedAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxContSuppliedAmountTotal
        {
            get
            {
                return _salesTaxContSuppliedAmount.Total;
            }
        }

        public double GetSalesTaxCSDivMatAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatAmount);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxCSDivMatAmountTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxCSDivMatOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxCSDivMatAmountTotal
        {
            get
            {
                return _salesTaxCSDivMatAmount.Total;
            }
        }

        public double SalesTaxCSDivMatOnAddonsAmountTotal
        {
            get
            {
                return _salesTaxCSDivMatOnAddonsAmount.Total;
            }
        }

        /// <summary>
        /// NonContSupplied matches the ContSupplied group field for field, with NCS in place of CS,
        /// so a change to one group's accessors usually has a twin in the other.
        /// </summary>
        public double GetSalesTaxNonContSuppliedAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonContSuppliedAmount);
        }

        public double GetSalesTaxNonContSuppliedAmountTotalByTax(int taxNum)
        {
            return _salesTaxNonContSuppliedAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatAmount);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatOnAddonsAmount);
        }

        public double GetSalesTaxNCSDivMatAmountTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatOnAddonsAmountTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonContSuppliedAmountTotal
        {
            get
            {
                return _salesTaxNonContSuppliedAmount.Total;
            }
        }

        public double SalesTaxNCSDivMatAmountTotal
        {
            get
            {
                return _salesTaxNCSDivMatAmount.Total;
            }
        }

        public double SalesTaxNCSDivMatOnAddonsAmountTotal
        {
            get
            {
                return _salesTaxNCSDivMatOnAddonsAmount.Total;
            }
        }
        #endregion

        #region sales tax for Addons accessor methods
        // by tax ID
        public double GetSalesTaxAddonsAmountTotalByTax(int taxNum)
        {
            // Four Addons breakdowns (Addons, AddonsNoPWI, AddonsMinusNRDepr and AddonsACV) are
            // read here by tax number, then by filter, then as totals, following the by tax ID /
            // by filter / totals grouping.
            return _salesTaxAddonsAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsAmountNoPWITotalByTax(int taxNum)
        {
            return _salesTaxAddonsAmountNoPWI.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsACVAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsACVAmount.GetTotalByRightID(taxNum);
        }

        // by filter
        public double GetSalesTaxAddonsAmountTotalByFilter(string filter)
        {
            // Filter forms of the same four Addons fields, in the same order, through the shared
            // GetSalesTaxValueByFilter path.
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsAmount);
        }

        public double GetSalesTaxAddonsAmountNoPWITotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsAmountNoPWI);
        }

        public double GetSalesTaxAddonsMinusNRDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsMinusNRDeprAmount);
        }

        public double GetSalesTaxAddonsACVAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsACVAmount);
        }

        // totals
        public double SalesTaxAddonsAmountTotal
        {
            // Totals over each whole Addons breakdown, read from the same objects as the
            // tax-number and filter lookups above.
            get
            {
                return _salesTaxAddonsAmount.Total;
            }
        }

        public double SalesTaxAddonsAmountNoPWITotal
        {
            get
            {
                return _salesTaxAddonsAmountNoPWI.Total;
            }
        }

        public double SalesTaxAddonsMinusNRDeprAmountTotal
        {
            get
            {
                return _salesTaxAddonsMinusNRDeprAmount.Total;
            }
        }

        public double SalesTaxAddonsACVAmountTotal
        {
            get
            {
                return _salesTaxAddonsACVAmount.Total;
            }
        }
        #endregion

        #region sales tax for Depreciations accessor methods
        /// <summary>
        /// The depreciation region reads seven breakdowns. Three are Addons depreciation breakdowns
        /// (AddonsRecDepr, AddonsNonRecDepr and AddonsDepr) and four are sales tax On breakdowns
        /// (OnAddonsOnPWI, OnDepr, OnRecDepr and OnNRecDepr). Each has tax-number, filter and Total
        /// accessors.
        /// </summary>
        public double GetSalesTaxAddonsRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsNonRecDeprAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// AddonsDepr is a field of its own; no accessor here adds the RecDepr and NonRecDepr
        /// breakdowns to produce it.
        /// </summary>
        public double GetSalesTaxAddonsDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxAddonsDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnAddonsOnPWIAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxOnRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnRecDeprAmount.GetTotalByRightID(taxNum);
        }

        /// <summary>
        /// The public name says NonRec while the field is _salesTaxOnNRecDeprAmount. The matching
        /// filter lookup and Total property read the same field, so a rename on either side must
        /// keep all three in step.
        /// </summary>
        public double GetSalesTaxOnNonRecDeprAmountTotalByTax(int taxNum)
        {
            return _salesTaxOnNRecDeprAmount.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsRecDeprAmount);
        }

        public double GetSalesTaxAddonsNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsNonRecDeprAmount);
        }

        public double GetSalesTaxAddonsDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsDeprAmount);
        }

        public double GetSalesTaxOnAddonsOnPWIAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnAddonsOnPWIAmount);
        }

        public double GetSalesTaxOnDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnDeprAmount);
        }

        public double GetSalesTaxOnRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnRecDeprAmount);
        }

        public double GetSalesTaxOnNonRecDeprAmountTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxOnNRecDeprAmount);
        }

        public double SalesTaxAddonsRecDeprAmountTotal
        {
            get
            {
                return _salesTaxAddonsRecDeprAmount.Total;
            }
        }

        public double SalesTaxAddonsNonRecDeprAmountTotal
        {
            get
            {
                return _salesTaxAddonsNonRecDeprAmount.Total;
            }
        }

        public double SalesTaxAddonsDeprAmountTotal
        {
            get
            {
                return _salesTaxAddonsDeprAmount.Total;
            }
        }

        public double SalesTaxOnAddonsOnPWIAmountTotal
        {
            get
            {
                return _salesTaxOnAddonsOnPWIAmount.Total;
            }
        }

        public double SalesTaxOnDeprAmountTotal
        {
            get
            {
                return _salesTaxOnDeprAmount.Total;
            }
        }

        public double SalesTaxOnRecDeprAmountTotal
        {
            get
            {
                return _salesTaxOnRecDeprAmount.Total;
            }
        }

        public double SalesTaxOnNonRecDeprAmountTotal
        {
            get
            {
                return _salesTaxOnNRecDeprAmount.Total;
            }
        }
        #endregion

        #region sales tax base by filter

        /// <summary>
        /// Base breakdowns are read through the same filter path as the amounts. Unlike the
        /// LineItem and Subtotal amounts, these bases also have tax-number accessors, grouped below
        /// under base total by tax.
        /// </summary>
        public double GetSalesTaxLineItemBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxLineItemBase);
        }

        public double GetSalesTaxSubtotalBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalBase);
        }

        public double GetSalesTaxSubtotalPWIBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalPWIBase);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxSubtotalNoPwiNoPfBase);
        }

        public double GetSalesTaxBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxBase);
        }

        public double GetSalesTaxNoPwiBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNoPwiBase);
        }

        public double GetSalesTaxPWIBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPWIBase);
        }

        public double GetSalesTaxBaseNoPwiNoPfTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxBaseNoPwiNoPf);
        }

        public double GetSalesTaxPfBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxPfBase);
        }

        // base total on Addons
        public double GetSalesTaxAddonsBaseTotalByFilter(string filter)
        {
            // The Addons bases pair field for field with the Addons amounts in the Addons region,
            // for example _salesTaxAddonsACVBase alongside _salesTaxAddonsACVAmount, so an amount
            // and its base can be read with one filter string.
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsBase);
        }

        public double GetSalesTaxAddonsBaseNoPWITotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsBaseNoPWI);
        }

        public double GetSalesTaxAddonsMinusNRDeprBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsMinusNRDeprBase);
        }

        public double GetSalesTaxAddonsACVBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxAddonsACVBase);
        }

        // base total by tax
        public double GetSalesTaxLineItemBaseTotalByTax(int taxNum)
        {
            // Tax-number forms of the base breakdowns above, in the same order; each passes taxNum
            // unchanged to GetTotalByRightID.
            return _salesTaxLineItemBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalPWIBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalPWIBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxSubtotalNoPwiNoPfBaseTotalByTax(int taxNum)
        {
            return _salesTaxSubtotalNoPwiNoPfBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxBaseTotalByTax(int taxNum)
        {
            return _salesTaxBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNoPwiBaseTotalByTax(int taxNum)
        {
            return _salesTaxNoPwiBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPWIBaseTotalByTax(int taxNum)
        {
            return _salesTaxPWIBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxBaseNoPwiNoPfTotalByTax(int taxNum)
        {
            return _salesTaxBaseNoPwiNoPf.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxPfBaseTotalByTax(int taxNum)
        {
            return _salesTaxPfBase.GetTotalByRightID(taxNum);
        }

        // base total on Addons
        public double GetSalesTaxAddonsBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsBaseNoPWITotalByTax(int taxNum)
        {
            return _salesTaxAddonsBaseNoPWI.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsMinusNRDeprBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsMinusNRDeprBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxAddonsACVBaseTotalByTax(int taxNum)
        {
            return _salesTaxAddonsACVBase.GetTotalByRightID(taxNum);
        }

        // base totals
        public double SalesTaxLineItemBaseTotal
        {
            // Whole totals of the base breakdowns, read from Total with no tax number or filter
            // applied.
            get
            {
                return _salesTaxLineItemBase.Total;
            }
        }

        public double SalesTaxSubtotalBaseTotal
        {
            get
            {
                return _salesTaxSubtotalBase.Total;
            }
        }

        public double SalesTaxSubtotalPWIBaseTotal
        {
            get
            {
                return _salesTaxSubtotalPWIBase.Total;
            }
        }

        public double SalesTaxSubtotalNoPwiNoPfBaseTotal
        {
            get
            {
                return _salesTaxSubtotalNoPwiNoPfBase.Total;
            }
        }

        public double SalesTaxBaseTotal
        {
            get
            {
                return _salesTaxBase.Total;
            }
        }

        public double SalesTaxNoPwiBaseTotal
        {
            get
            {
                return _salesTaxNoPwiBase.Total;
            }
        }

        public double SalesTaxPWIBaseTotal
        {
            get
            {
                return _salesTaxPWIBase.Total;
            }
        }

        public double SalesTaxBaseNoPwiNoPfTotal
        {
            get
            {
                return _salesTaxBaseNoPwiNoPf.Total;
            }
        }

        public double SalesTaxPfBaseTotal
        {
            get
            {
                return _salesTaxPfBase.Total;
            }
        }

        // base total for Addons

        public double SalesTaxAddonsBaseTotal
        {
            get
            {
                return _salesTaxAddonsBase.Total;
            }
        }

        public double SalesTaxAddonsBaseNoPWITotal
        {
            get
            {
                return _salesTaxAddonsBaseNoPWI.Total;
            }
        }

        public double SalesTaxAddonsMinusNRDeprBaseTotal
        {
            get
            {
                return _salesTaxAddonsMinusNRDeprBase.Total;
            }
        }

        public double SalesTaxAddonsACVBaseTotal
        {
            get
            {
                return _salesTaxAddonsACVBase.Total;
            }
        }

        #endregion

        #region sales tax material base total by filter (delimited) or by tax number
        /// <summary>
        /// The material base region follows the material amount region with nine base breakdowns,
        /// each having filter, tax-number and Total accessors over one field.
        /// </summary>
        public double GetSalesTaxMaterialBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxMaterialBase);
        }

        public double GetSalesTaxMaterialBaseTotalByTax(int taxNum)
        {
            return _salesTaxMaterialBase.GetTotalByRightID(taxNum);
        }

        public double SalesTaxMaterialBaseTotal
        {
            get
            {
                return _salesTaxMaterialBase.Total;
            }
        }

        public double GetSalesTaxNonMaterialBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialBase);
        }

        public double GetSalesTaxNonMaterialOnAddonsBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonMaterialOnAddonsBase);
        }

        public double GetSalesTaxNonMaterialBaseTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNonMaterialOnAddonsBaseTotalByTax(int taxNum)
        {
            return _salesTaxNonMaterialOnAddonsBase.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonMaterialBaseTotal
        {
            get
            {
                return _salesTaxNonMaterialBase.Total;
            }
        }

        public double SalesTaxNonMaterialOnAddonsBaseTotal
        {
            get
            {
                return _salesTaxNonMaterialOnAddonsBase.Total;
            }
        }

        /// <summary>
        /// The ContSupplied base group lists its three filter lookups first, then its tax-number
        /// lookups, then its totals; the NonContSupplied group below keeps that order.
        /// </summary>
        public double GetSalesTaxContSuppliedBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxContSuppliedBase);
        }

        public double GetSalesTaxCSDivMatBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatBase);
        }

        public double GetSalesTaxCSDivMatOnAddonsBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxCSDivMatOnAddonsBase);
        }

        public double GetSalesTaxContSuppliedBaseTotalByTax(int taxNum)
        {
            return _salesTaxContSuppliedBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxCSDivMatBaseTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxCSDivMatOnAddonsBaseTotalByTax(int taxNum)
        {
            return _salesTaxCSDivMatOnAddonsBase.GetTotalByRightID(taxNum);
        }

        public double SalesTaxContSuppliedBaseTotal
        {
            get
            {
                return _salesTaxContSuppliedBase.Total;
            }
        }

        public double SalesTaxCSDivMatBaseTotal
        {
            get
            {
                return _salesTaxCSDivMatBase.Total;
            }
        }

        public double SalesTaxCSDivMatOnAddonsBaseTotal
        {
            get
            {
                return _salesTaxCSDivMatOnAddonsBase.Total;
            }
        }

        public double GetSalesTaxNonContSuppliedBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNonContSuppliedBase);
        }

        public double GetSalesTaxNCSDivMatBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatBase);
        }

        public double GetSalesTaxNCSDivMatOnAddonsBaseTotalByFilter(string filter)
        {
            return GetSalesTaxValueByFilter(filter, _salesTaxNCSDivMatOnAddonsBase);
        }

        public double GetSalesTaxNonContSuppliedBaseTotalByTax(int taxNum)
        {
            return _salesTaxNonContSuppliedBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatBaseTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatBase.GetTotalByRightID(taxNum);
        }

        public double GetSalesTaxNCSDivMatOnAddonsBaseTotalByTax(int taxNum)
        {
            return _salesTaxNCSDivMatOnAddonsBase.GetTotalByRightID(taxNum);
        }

        public double SalesTaxNonContSuppliedBaseTotal
        {
            get
            {
                return _salesTaxNonContSuppliedBase.Total;
            }
        }

        public double SalesTaxNCSDivMatBaseTotal
        {
            get
            {
                return _salesTaxNCSDivMatBase.Total;
            }
        }

        public double SalesTaxNCSDivMatOnAddonsBaseTotal
        {
            get
            {
                return _salesTaxNCSDivMatOnAddonsBase.Total;
            }
        }
        #endregion

        /// <summary>
        /// From here on, the fields are mostly read by calling GetTotal() instead of the Total
        /// property used above, and they offer no tax-number or filter forms.
        /// </summary>
        public double ItemTotalWithTaxes
        {
            get
            {
                return _itemTotalWithTaxes.GetTotal();
            }
        }

        public double ItemTotalReplServWithTaxes
        {
            get
            {
                return _itemTotalReplServWithTaxes.GetTotal();
            }
        }

        /// <summary>
        /// RCVNoTaxesNoAddons has a NoPwi variant, which is also offered factored and unfactored
        /// below.
        /// </summary>
        public double RCVNoTaxesNoAddonsTotal
        {
            get
            {
                return _rcvNoTaxesNoAddons.GetTotal();
            }
        }

        public double RCVNoTaxesNoAddonsNoPwiTotal
        {
            get
            {
                return _rcvNoTaxesNoAddonsNoPwi.GetTotal();
            }
        }

        /// <summary>
        /// The factored and unfactored totals both read _rcvNoTaxesNoAddonsNoPwi and differ only in
        /// the true or false flag passed to GetFactoredOrUnfactoredTotal.
        /// RCVNoTaxesNoAddonsNoPwiTotal calls GetTotal on the same field directly.
        /// </summary>
        public double RCVNoTaxesNoAddonsNoPwiFactoredTotal
        {
            get
            {
                return GetFactoredOrUnfactoredTotal(_rcvNoTaxesNoAddonsNoPwi, true);
            }
        }

        public double RCVNoTaxesNoAddonsNoPwiUnfactoredTotal
        {
            get
            {
                return GetFactoredOrUnfactoredTotal(_rcvNoTaxesNoAddonsNoPwi, false);
            }
        }

        /// <summary>
        /// The overall, PWI and NoPWI RCV totals each read their own field; nothing here derives
        /// one from the others.
        /// </summary>
        public double RCVTotal
        {
            get
            {
                return _rcv.GetTotal();
            }
        }

        public double RCVTotalPWI
        {
            get
            {
                return _rcvPWI.GetTotal();
            }
        }

        public double RCVTotalNoPWI
        {
            get
            {
                return _rcvNoPWI.GetTotal();
            }
        }

        public double RCVWithTaxesAndAddonsNoPFTotal
        {
            get
            {
                return _rcvWithTaxesAndAddonsNoPF.GetTotal();
            }
        }

        /// <summary>
        /// Total of _rcvReplServ, a separate field from the two OwedByInsured fields read next.
        /// </summary>
        public double RCVReplServTotal
        {
            get
            {
                return _rcvReplServ.GetTotal();
            }
        }

        /// <summary>
        /// The only accessor here that consults _isSF. When the flag is false it reads
        /// _rcvReplServOwedByInsured, and when it is true it reads _rcvReplServOwedByInsuredSF. For
        /// example, with 100 in the first field and 80 in the second, the result is 100 when _isSF
        /// is false and 80 when it is true, whatever the unused field holds.
        /// </summary>
        public double RCVReplServOwedByInsuredTotal
        {
            get
            {
                if (!_isSF)
                {
                    return _rcvReplServOwedByInsured.GetTotal();
                }
                else
                {
                    return _rcvReplServOwedByInsuredSF.GetTotal();
                }
            }
        }

        /// <summary>
        /// Advance payments have raw, ACV-adjusted and RC-adjusted fields; the raw total is read on
        /// its own and is not derived from the adjusted ones.
        /// </summary>
        public double AdvancePaymentsTotal
        {
            get
            {
                return _advancePmts.GetTotal();
            }
        }

        public double AdvancePaymentsAcvAdjustedTotal
        {
            get
            {
                return _advancePmtsAdjACV.GetTotal();
            }
        }

        public double AdvancePaymentsRcAdjustedTotal
        {
            get
            {
                return _advancePmtsAdjRC.GetTotal();
            }
        }

        /// <summary>
        /// Passes both adjusted fields to GetTotalAmountBasedOnApplyTo, ACV first and RC second,
        /// which produces the result from the pair. The same argument order is used in every call
        /// to it here, so keep it when adding one. AdvancePaymentsAcvAdjustedTotal and
        /// AdvancePaymentsRcAdjustedTotal read each field alone.
        /// </summary>
        public double AdvancePaymentsAdjustedTotal
        {
            get
            {
                return GetTotalAmountBasedOnApplyTo(_advancePmtsAdjACV, _advancePmtsAdjRC);
            }
        }

        /// <summary>
        /// The plain and adjusted residual totals each read a single field. The PWI residuals
        /// instead combine an ACV and an RC field through GetTotalAmountBasedOnApplyTo.
        /// </summary>
        public double AdvancePaymentsResidualTotal
        {
            get
            {
                return _advancePmtsResidual.GetTotal();
            }
        }
        // PWI
        public double AdvancePaymentsResidualPWITotal
        {
            get
            {
                return GetTotalAmountBasedOnApplyTo(_advancePmtsResidualACVPWI, _advancePmtsResidualRCPWI);
            }
        }

        public double AdvancePaymentsResidualAdjustedTotal
        {
            get
            {
                return _advancePmtsResidualAdj.GetTotal();
            }
        }

        /// <summary>
        /// Adjusted form of the PWI residual, taking the Adj ACV and RC PWI fields in the same
        /// ACV-then-RC order.
        /// </summary>
        public double AdvancePaymentsResidualPWIAdjTotal
        {
            get
            {
                return GetTotalAmountBasedOnApplyTo(_advancePmtsResidualACVPWIAdj, _advancePmtsResidualRCPWIAdj);
            }
        }

        /// <summary>
        /// RCVWithAddonsNoBSC and RCVWithAddonsNoBscPwi are separate fields read with GetTotal. BSC
        /// is spelled differently in the two names, so search for both spellings when tracing them.
        /// </summary>
        public double RCVWithAddonsNoBSCTotal
        {
            get
            {
                return _rcvWithAddonsNoBSC.GetTotal();
            }
        }

        public double RCVWithAddonsNoBscPwiTotal
        {
            get
            {
                return _rcvWithAddonsNoBscPwi.GetTotal();
            }
        }
    }
}
