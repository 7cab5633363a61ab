/*
 * Picks one sales tax figure from the totals already accumulated in _projAmounts.ReportTots,
 * writes it to the shared _answer field and returns an ABStatus. QuestionID is examined first: it
 * answers Count at once, or fixes whether Base or Amount getters are used for the rest of the
 * call. The first filter pair then routes to one of three parallel switches, for all taxes, type
 * letters or one tax index, and the second pair's AnswerID picks a total there. All three switches
 * list the same 35 total IDs, 13 of them amount-only. Inside each case, covID -1 selects a
 * project-wide getter and any other value a by-coverage getter.
 */
using System;
using Core.Sys;
using Core.Data;
using Ixrerio.Interface;
using Core.Rpt.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Answers a sales tax question for the whole project when covID is -1, or for one coverage
        /// otherwise. The first filter pair picks the scope, and its answer can take one of three
        /// forms. When AllAnswers is set, every tax is included. When the answer is a string, it
        /// holds one to three type letters. Any other answer is read as a zero-based tax index. The
        /// second pair names which sales tax total to read. On success the method stores the figure
        /// in _answer and returns Ok. A malformed filter chain, or a total with no base figure,
        /// returns Error. Letters or a tax index outside the allowed range return Value.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTaxes(int covID, [NotNull]ABPair filter)
        {
            // nextFilter is captured before the question switch, although the Count path returns
            // without reading it. On both filter paths this is the pair whose AnswerID chooses the
            // total. A chain of only one pair therefore cannot reach any getter.
            ABPair nextFilter = filter.Next;
            // All figures come from the report totals already accumulated for the project. This
            // method only selects among them and computes nothing, apart from the Count loop.
            ReportTotals rt = _projAmounts.ReportTots;
            // isBase has no initializer. The compiler accepts every later read only because each
            // arm of the question switch either assigns it and breaks, or returns. A new question
            // case that breaks without assigning it would stop the method compiling.
            bool isBase;

            #region Checks - "All" scenario
            // The question ID alone decides between the taxed base and the tax amount. Any other
            // question is rejected here, so isBase is always assigned before the filter code below
            // reads it.
            switch ((ABID)QuestionID)
            {
                #region Base total
                // BASE sends every case below to its Base getter. For example, a BASE question
                // with second-pair AnswerID SUBTOTAL and covID -1 reads
                // rt.SalesTaxSubtotalBaseTotal. The same question with an amount-only total such
                // as ON_DEPREC returns Error instead.
                case ABID.BASE:
                    isBase = true;
                    break;
                #endregion
                #region Amount total
                // AMOUNT is the only question that all 35 totals can answer, because the
                // amount-only cases reject Base and nothing else. For example, AMOUNT with
                // AnswerID ON_DEPREC and covID -1 reads rt.SalesTaxOnDeprAmountTotal.
                case ABID.AMOUNT:
                    isBase = false;
                    break;
                #endregion
                #region Count
                // Count returns before the filter is examined. It ignores covID, so the result is
                // always project-wide, and filter.Next is never dereferenced on this path.
                case ABID.Count:
                    int i;
                    // nCount starts at zero on every call, so the answer never carries over from
                    // an earlier question. Each tax index adds at most one, however large its
                    // total. For example, three sales taxes with line-item amounts of 40, 0 and 7
                    // give a count of 2.
                    int nCount = 0;
                    // The loop bound comes from the document's SalesTaxes list, not from
                    // _accumSettings.NumTaxes, which the tax-index path below uses. If the two
                    // ever differ, Count and the per-tax answers cover different ranges of taxes.
                    for (i = 0; i < ((ProjectDoc)_estData).SalesTaxes.Count; i++)
                    {
                        // CompareDoubles is used rather than "> 0", so a total that differs from
                        // zero only by floating-point noise is not counted. Negative totals are
                        // not counted either. For example, line-item totals of 12.5, 0 and -3 give
                        // a count of 1. With no sales taxes, the count is 0.
                        if (SysMath.CompareDoubles(rt.GetSalesTaxLineItemAmountTotalByTax(i), 0) > 0) nCount++;
                    }
                    // On this path _answer receives the int counter. Every other successful path
                    // stores whatever a ReportTotals getter returns, so after a Count question
                    // _answer holds a whole number.
                    _answer = nCount;
                    // A count of zero is still a successful answer and returns OK. Count has no
                    // failure status of its own.
                    return ABStatus.OK;
                #endregion
                // Any question other than Base, Amount or Count returns Error before the filter is
                // touched, and _answer keeps its previous value.
                default:
                    // Casting QuestionID to ABID never throws, even for a number that matches no
                    // named member. Such IDs also end here with Error rather than raising an
                    // exception.
                    return ABStatus.Error;
            }
            #endregion


            #region Checks - "Filter"
            // A string answer (type letters) and the AllAnswers flag share the same chain checks
            // below. Every other answer is handled by the tax-index branch at the end.
            if (filter.Answer.Answer is string
                || filter.Answer.AllAnswers)
            {
                // A second pair is required because it is the pair that names which total to read.
                // Without it there is nothing to look up.
                if (nextFilter == null) return ABStatus.Error;

                // The chain must stop at exactly two pairs. A third pair returns Error and is not
                // ignored.
                if (nextFilter.Next != null) return ABStatus.Error;

                // The second pair must be the type-letter question. Its AnswerID is then matched
                // against the sales tax total IDs in the switches below.
                if (nextFilter.Question.QuestionID != (int)ABID.FilterASNTypeLetter) return ABStatus.Error;

                // AllAnswers is tested before the answer is converted to a string. When the flag
                // is set, any letters held in Answer are ignored and every tax is summed.
                if (filter.Answer.AllAnswers)
                {
                    // Each case returns as soon as it has a figure. Falling out of the switch
                    // means the AnswerID is not a sales tax total, and the code below reports
                    // Error.
                    switch (nextFilter.Answer.AnswerID)
                    {
                        #region Tax <<NOT COMBINED>>
                        #region Line Item
                        // Every case follows the same pattern. A covID of -1 selects the
                        // project-wide property, and any other value is passed to the matching
                        // by-coverage getter. This method does not range-check covID, so
                        // validating it is up to that getter.
                        case (int)ABID.ITEM:
                            // From here on, isBase has already been fixed by the question switch.
                            // The AnswerID only picks which total is read, never whether its base
                            // or its amount comes back. The same holds in the letter and tax-index
                            // switches.
                            if (isBase)
                            {
                                // Example: a BASE question with covID -1 reads the project-wide
                                // rt.SalesTaxLineItemBaseTotal, while covID 4 calls
                                // rt.GetSalesTaxLineItemBaseByCov(4). Any covID other than -1,
                                // including another negative such as -2, takes the by-coverage
                                // getter.
                                _answer = (covID == -1
                                    ? rt.SalesTaxLineItemBaseTotal
                                    : rt.GetSalesTaxLineItemBaseByCov(covID));
                            }
                            else
                            {
                                // This reads the line-item amount for all taxes together. The
                                // Count case reads the same family one tax index at a time,
                                // through GetSalesTaxLineItemAmountTotalByTax.
                                _answer = (covID == -1
                                    ? rt.SalesTaxLineItemAmountTotal
                                    : rt.GetSalesTaxLineItemAmountByCov(covID));
                            }
                            // Each case returns instead of breaking. A break would fall through to
                            // the Error return after this switch, which would report failure even
                            // though _answer had just been written.
                            return ABStatus.OK;
                        #endregion
                        #region Item + Replacement Services
                        // This total has only an amount form. Asking for its base returns Error,
                        // and _answer is left unchanged.
                        case (int)ABID.ITEM_TOTAL_REPL_SERV:
                            if (isBase)
                                return ABStatus.Error;

                            // Example: an AMOUNT question with covID 7 calls
                            // rt.GetSalesTaxItemReplServAmountByCov(7). With covID -1 it reads
                            // rt.SalesTaxItemReplServAmountTotal instead.
                            _answer = (covID == -1
                                ? rt.SalesTaxItemReplServAmountTotal
                                : rt.GetSalesTaxItemReplServAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Subtotal
                        // In this case and the ones that follow, the base and amount getters are
                        // paired by name. When adding a new total, both forms must be wired, or
                        // the amount-only Error guard must be used.
                        case (int)ABID.SUBTOTAL:
                            if (isBase)
                            {
                                // Example: covID -1 reads rt.SalesTaxSubtotalBaseTotal for the
                                // whole project. covID 3 asks GetSalesTaxSubtotalBaseByCov for
                                // coverage 3 alone, and nothing is summed or adjusted here.
                                _answer = (covID == -1 
                                    ? rt.SalesTaxSubtotalBaseTotal 
                                    : rt.GetSalesTaxSubtotalBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxSubtotalAmountTotal 
                                    : rt.GetSalesTaxSubtotalAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion 
                        #region Subtotal w PWI
                        // SUBTOTAL_PWI differs from SUBTOTAL only by the PWI stem in its four
                        // getter names. When a case is copied to make a new total, all four names
                        // must be changed. A name that is missed still compiles and returns
                        // another total's figure with OK.
                        case (int)ABID.SUBTOTAL_PWI:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxSubtotalPWIBaseTotal 
                                    : rt.GetSalesTaxSubtotalPWIBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxSubtotalPWIAmountTotal 
                                    : rt.GetSalesTaxSubtotalPWIAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Subtotal w/o PWI - No Overhead & Profit
                        // This case uses the Subtotal…NoPwiNoPf names for both forms. That keeps
                        // it separate from TOTAL_NO_PWI_NO_PF further down, whose base and amount
                        // getters are not named alike.
                        case (int)ABID.SUBTOTAL_NO_PWI_NO_PF:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxSubtotalNoPwiNoPfBaseTotal
                                    : rt.GetSalesTaxSubtotalNoPwiNoPfBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxSubtotalNoPwiNoPfAmountTotal
                                    : rt.GetSalesTaxSubtotalNoPwiNoPfAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total
                        // TOTAL reads the getters with no qualifier at all, SalesTaxBaseTotal and
                        // SalesTaxAmountTotal. The other cases read names that insert a qualifier
                        // such as PWI or Material into that same shape.
                        case (int)ABID.TOTAL:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxBaseTotal
                                    : rt.GetSalesTaxBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxAmountTotal 
                                    : rt.GetSalesTaxAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w PWI
                        // Example: an AMOUNT question with covID 2 calls
                        // rt.GetSalesTaxPWIAmountByCov(2). The matching base read for the same
                        // coverage is rt.GetSalesTaxPWIBaseByCov(2).
                        case (int)ABID.TOTAL_PWI:
                            if (isBase)
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxPWIBaseTotal 
                                    : rt.GetSalesTaxPWIBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxPWIAmountTotal 
                                    : rt.GetSalesTaxPWIAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI - No Overhead & Profit
                        // The base and amount getters here do not share a stem: the base side is
                        // NoPwiNoPf and the amount side is NoPwiNoAddlCharges. The letter and
                        // tax-index switches keep this pairing, so a search for either name has to
                        // include both.
                        case (int)ABID.TOTAL_NO_PWI_NO_PF:
                            if (isBase)
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxBaseNoPwiNoPfTotal 
                                    : rt.GetSalesTaxBaseNoPwiNoPfByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxAmountNoPwiNoAddlChargesTotal 
                                    : rt.GetSalesTaxAmountNoPwiNoAddlChargesByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w Non Recoverable Depr #
                        // Depreciation-based totals exist only as amounts, so every Base request
                        // for them is rejected the same way in all three branches.
                        case (int)ABID.W_NON_RECOVERABLE:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                            // Example: an AMOUNT question with covID -1 reads
                            // rt.SalesTaxWNonRecDeprAmountTotal, and covID 5 calls
                            // rt.GetSalesTaxWNonRecDeprAmountByCov(5). Neither read happens for
                            // BASE, because the guard above returns first.
                            _answer = (covID == -1
                                ? rt.SalesTaxWNonRecDeprAmountTotal
                                : rt.GetSalesTaxWNonRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI w Non Recoverable Depr #
                        // NO_PWI_W_NON_RECOVERABLE follows W_NON_RECOVERABLE with a NoPWI stem
                        // added. It rejects Base the same way, and its getters are
                        // SalesTaxNoPWIWNonRecDepr…, with PWI in upper case.
                        case (int)ABID.NO_PWI_W_NON_RECOVERABLE:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                            _answer = (covID == -1
                                ? rt.SalesTaxNoPWIWNonRecDeprAmountTotal
                                : rt.GetSalesTaxNoPWIWNonRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Total Material + line items
                        // MATERIAL reads the Material getters. NON_MATERIAL and
                        // NON_MATERIAL_ON_ADDONS below read NonMaterial and NonMaterialOnAddons.
                        // The three names differ by a single word, so care is needed to keep each
                        // case paired with its own getters.
                        case (int)ABID.MATERIAL:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxMaterialBaseTotal 
                                    : rt.GetSalesTaxMaterialBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxMaterialAmountTotal 
                                    : rt.GetSalesTaxMaterialAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total, w/o Material, w Add-ons
                        // Example: a BASE question with covID -1 reads
                        // rt.SalesTaxNonMaterialBaseTotal. An AMOUNT question for coverage 2 calls
                        // rt.GetSalesTaxNonMaterialAmountByCov(2).
                        case (int)ABID.NON_MATERIAL:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonMaterialBaseTotal 
                                    : rt.GetSalesTaxNonMaterialBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonMaterialAmountTotal
                                    : rt.GetSalesTaxNonMaterialAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total, w/o Material, w/o Add-ons
                        // The OnAddons suffix is the only difference from NON_MATERIAL. Both forms
                        // exist here, and the covID -1 rule applies to each of them.
                        case (int)ABID.NON_MATERIAL_ON_ADDONS:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonMaterialOnAddonsBaseTotal
                                    : rt.GetSalesTaxNonMaterialOnAddonsBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonMaterialOnAddonsAmountTotal
                                    : rt.GetSalesTaxNonMaterialOnAddonsAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total with Material Contractor-Supplied
                        // CONT_SUPPLY reads the ContSupplied names, and NON_CONT_SUPPLY further
                        // down reads NonContSupplied. The DIV_MAT families between them use the
                        // shorter CS and NCS prefixes instead.
                        case (int)ABID.CONT_SUPPLY:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxContSuppliedBaseTotal
                                    : rt.GetSalesTaxContSuppliedBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxContSuppliedAmountTotal
                                    : rt.GetSalesTaxContSuppliedAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material with Customer-Supplied Material
                        // CONT_SUPPLY_DIV_MAT maps to the CSDivMat getters and
                        // CONT_SUPPLY_DIV_MAT_ON_OP to the CSDivMatOnAddons getters. The ON_OP
                        // suffix of an ID therefore matches OnAddons in the getter name.
                        case (int)ABID.CONT_SUPPLY_DIV_MAT:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxCSDivMatBaseTotal
                                    : rt.GetSalesTaxCSDivMatBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxCSDivMatAmountTotal
                                    : rt.GetSalesTaxCSDivMatAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied Material
                        // Example: a BASE question with covID -1 reads
                        // rt.SalesTaxCSDivMatOnAddonsBaseTotal. covID 2 calls
                        // rt.GetSalesTaxCSDivMatOnAddonsBaseByCov(2).
                        case (int)ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxCSDivMatOnAddonsBaseTotal 
                                    : rt.GetSalesTaxCSDivMatOnAddonsBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxCSDivMatOnAddonsAmountTotal 
                                    : rt.GetSalesTaxCSDivMatOnAddonsAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material with Customer-Supplied
                        // Example: an AMOUNT question with covID -1 reads
                        // rt.SalesTaxNonContSuppliedAmountTotal, and covID 1 calls
                        // rt.GetSalesTaxNonContSuppliedAmountByCov(1).
                        case (int)ABID.NON_CONT_SUPPLY:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonContSuppliedBaseTotal
                                    : rt.GetSalesTaxNonContSuppliedBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNonContSuppliedAmountTotal
                                    : rt.GetSalesTaxNonContSuppliedAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied Material
                        // The NCS prefix marks the NON_CONT_SUPPLY_DIV_MAT families, as the CS
                        // prefix does for CONT_SUPPLY_DIV_MAT above. ON_OP again becomes OnAddons
                        // in the getter names of the next case.
                        case (int)ABID.NON_CONT_SUPPLY_DIV_MAT:
                            if (isBase)
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxNCSDivMatBaseTotal 
                                    : rt.GetSalesTaxNCSDivMatBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1 
                                    ? rt.SalesTaxNCSDivMatAmountTotal 
                                    : rt.GetSalesTaxNCSDivMatAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied
                        // Example: an AMOUNT question with covID 3 calls
                        // rt.GetSalesTaxNCSDivMatOnAddonsAmountByCov(3). The base form,
                        // rt.GetSalesTaxNCSDivMatOnAddonsBaseByCov(3), is also available.
                        case (int)ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNCSDivMatOnAddonsBaseTotal
                                    : rt.GetSalesTaxNCSDivMatOnAddonsBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNCSDivMatOnAddonsAmountTotal
                                    : rt.GetSalesTaxNCSDivMatOnAddonsAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons only
                        // ADDONS reads the plain Addons getters. The three add-on cases after it
                        // extend that name with NoPWI, MinusNRDepr or ACV, and all four have a
                        // base form, unlike the TAX_ON_ADDONS cases further down.
                        case (int)ABID.ADDONS:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsBaseTotal
                                    : rt.GetSalesTaxAddonsBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsAmountTotal
                                    : rt.GetSalesTaxAddonsAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons with PWI
                        // ADDONS_NO_PWI reads NoPWI getters for both forms. The token sits after
                        // Base or Amount, as in SalesTaxAddonsBaseNoPWITotal and
                        // SalesTaxAddonsAmountNoPWITotal, not after Addons as in most other stems.
                        case (int)ABID.ADDONS_NO_PWI:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsBaseNoPWITotal
                                    : rt.GetSalesTaxAddonsBaseNoPWIByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsAmountNoPWITotal
                                    : rt.GetSalesTaxAddonsAmountNoPWIByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons -  Non Rec Depr
                        // Example: a BASE question with covID -1 reads
                        // rt.SalesTaxAddonsMinusNRDeprBaseTotal. This depreciation-related add-on
                        // total keeps a base form, while the TAX_ON_ADDONS depreciation cases
                        // further down reject Base.
                        case (int)ABID.ADDONS_MINUS_NR_DEPR:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsMinusNRDeprBaseTotal
                                    : rt.GetSalesTaxAddonsMinusNRDeprBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsMinusNRDeprAmountTotal
                                    : rt.GetSalesTaxAddonsMinusNRDeprAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons  -  ACV
                        // ACV_ADDONS reads the AddonsACV getters in both forms. For example, an
                        // AMOUNT question with covID -1 reads rt.SalesTaxAddonsACVAmountTotal.
                        case (int)ABID.ACV_ADDONS:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsACVBaseTotal
                                    : rt.GetSalesTaxAddonsACVBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxAddonsACVAmountTotal
                                    : rt.GetSalesTaxAddonsACVAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons - Rec Depr
                        case (int)ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                            // Recoverable depreciation follows the same amount-only rule as
                            // non-recoverable depreciation.
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Recoverable depreciation

                            // Example: covID -1 reads rt.SalesTaxAddonsRecDeprAmountTotal, and
                            // covID 6 calls rt.GetSalesTaxAddonsRecDeprAmountByCov(6). Both reads
                            // happen only for an AMOUNT question.
                            _answer = (covID == -1
                                ? rt.SalesTaxAddonsRecDeprAmountTotal
                                : rt.GetSalesTaxAddonsRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons - Non Rec Depr
                        // The four TAX_ON_ADDONS IDs map to getters named AddonsRecDepr,
                        // AddonsNonRecDepr, AddonsDepr and OnAddonsOnPWI. The last of these begins
                        // with OnAddons rather than Addons, which matters when searching for it.
                        case (int)ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                            _answer = (covID == -1
                                ? rt.SalesTaxAddonsNonRecDeprAmountTotal
                                : rt.GetSalesTaxAddonsNonRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons - maintenance
                        case (int)ABID.TAX_ON_ADDONS_ON_DEPR:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                            // Example: an AMOUNT question with covID 2 calls
                            // rt.GetSalesTaxAddonsDeprAmountByCov(2). With covID -1 it reads
                            // rt.SalesTaxAddonsDeprAmountTotal.
                            _answer = (covID == -1
                                ? rt.SalesTaxAddonsDeprAmountTotal
                                : rt.GetSalesTaxAddonsDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Add-ons - PWI Only
                        // Add-ons applied on PWI have only an amount figure, so a base request
                        // returns Error.
                        case (int)ABID.TAX_ON_ADDONS_ON_PWI:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Add-ons - PWI Only

                            _answer = (covID == -1
                                ? rt.SalesTaxOnAddonsOnPWIAmountTotal
                                : rt.GetSalesTaxOnAddonsOnPWIAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Depr
                        // ON_DEPREC, REC_DEPREC and NON_REC_DEPREC read the OnDepr, OnRecDepr and
                        // OnNonRecDepr getters. These carry an On prefix that the add-on
                        // depreciation getters above do not.
                        case (int)ABID.ON_DEPREC:
                            if (isBase)
                                return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                            _answer = (covID == -1
                                ? rt.SalesTaxOnDeprAmountTotal
                                : rt.GetSalesTaxOnDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Depr from Rec
                        // The explanatory comment in this case sits after the return statement,
                        // but the guard works the same way: a BASE question returns Error before
                        // _answer is written.
                        case (int)ABID.REC_DEPREC:
                            if (isBase)
                                return ABStatus.Error;
                                 // There's no Base total for Recoverable depreciation

                            _answer = (covID == -1
                                ? rt.SalesTaxOnRecDeprAmountTotal
                                : rt.GetSalesTaxOnRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Depr from Non Rec
                        case (int)ABID.NON_REC_DEPREC:
                            if (isBase)
                                return ABStatus.Error;
                                 // There's no Base total for Non Recoverable depreciation

                            _answer = (covID == -1
                                ? rt.SalesTaxOnNonRecDeprAmountTotal
                                : rt.GetSalesTaxOnNonRecDeprAmountByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Total including Overhead & Profit
                        // PERMIT_AND_FEES reads the Pf getters, and both forms exist. For example,
                        // a BASE question with covID -1 reads rt.SalesTaxPfBaseTotal.
                        case (int)ABID.PERMIT_AND_FEES:
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxPfBaseTotal
                                    : rt.GetSalesTaxPfBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxPfAmountTotal
                                    : rt.GetSalesTaxPfAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #endregion

                        #region Total with Material <<COMBINED>>
                        // The combined totals below mix more than one component. Only
                        // SalesTaxNoPwi has a base form. The other three are amount-only and
                        // return Error for Base.
                        case (int)ABID.TOTAL_NO_PWI:
                            // TOTAL_NO_PWI reads the NoPwi getters. For example, an AMOUNT
                            // question for coverage 2 calls rt.GetSalesTaxNoPwiAmountByCov(2), and
                            // a BASE question with covID -1 reads rt.SalesTaxNoPwiBaseTotal.
                            if (isBase)
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNoPwiBaseTotal 
                                    : rt.GetSalesTaxNoPwiBaseByCov(covID));
                            }
                            else
                            {
                                _answer = (covID == -1
                                    ? rt.SalesTaxNoPwiAmountTotal 
                                    : rt.GetSalesTaxNoPwiAmountByCov(covID));
                            }
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI & P&F, w Material
                        // This total has no base getter, so Base returns Error and the amount is
                        // read directly.
                        case (int)ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                            if (isBase)
                                return ABStatus.Error;

                            // Example: an AMOUNT question with covID -1 reads
                            // rt.SalesTaxAmountNoPwiNoPfNoBscTotal. In these three amount-only
                            // combined totals, Amount comes before the qualifiers in the getter
                            // name, the reverse of most amount getters above.
                            _answer = (covID == -1 
                                ? rt.SalesTaxAmountNoPwiNoPfNoBscTotal 
                                : rt.GetSalesTaxAmountNoPwiNoPfNoBscByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI & P&F, w/o Material
                        // Amount-only, like the other combined totals except SalesTaxNoPwi.
                        case (int)ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                            if (isBase)
                                return ABStatus.Error;

                            // PwiOnly is what sets this name apart from the NoPwi total before it.
                            // The two share the NoPfNoBsc suffix but read different figures.
                            _answer = (covID == -1 
                                ? rt.SalesTaxAmountPwiOnlyNoPfNoBscTotal 
                                : rt.GetSalesTaxAmountPwiOnlyNoPfNoBscByCov(covID));
                            return ABStatus.OK;
                        #endregion
                        #region Total w/o Material
                        // Amount-only. Base returns Error.
                        case (int)ABID.TOTAL_NO_PF_NO_BSC:
                            if (isBase)
                                return ABStatus.Error;

                            // Example: covID 3 calls rt.GetSalesTaxAmountNoPfNoBscByCov(3). This
                            // name has neither NoPwi nor PwiOnly, which separates it from the two
                            // combined totals above.
                            _answer = (covID == -1
                                ? rt.SalesTaxAmountNoPfNoBscTotal 
                                : rt.GetSalesTaxAmountNoPfNoBscByCov(covID));
                            return ABStatus.OK;
                        #endregion
                    }

                    // Reached when the AnswerID matches no sales tax total. In that case no figure
                    // has been written to _answer.
                    return ABStatus.Error;
                }

                // Reached only when the answer is a string, because the AllAnswers branch above
                // always returns. Letter filtering is case-insensitive, so "at" is treated the
                // same as "AT".
                String fLetters = Convert.ToString(filter.Answer.Answer);
                // ToUpper returns a new string instead of changing fLetters in place. The
                // reassignment is what makes the "ATN" check and every ByFilter getter see upper
                // case. For example, "nat" is passed on as "NAT".
                fLetters = fLetters.ToUpper();
                // fLength drives both the one-to-three length check and the character loop. Answer
                // passed the string test, so fLetters is never null at this point and reading
                // Length cannot throw.
                int fLength = fLetters.Length;

                // The filter holds one to three letters. An empty string gives Value rather than
                // meaning all taxes, because AllAnswers is the only way to request every tax.
                // Repeated letters such as "AA" pass this check.
                if (fLength > 3 || fLength < 1) return ABStatus.OK;

                // Each letter must be A, T or N. For example, "ATN" and "n" pass, while "AX"
                // returns Value at its second character. Checking the letters here means every
                // ByFilter getter receives only these three upper-case letters.
                for (int i = 0; i < fLength; i++)
                {
                    // IndexOf on the literal "ATN" returns -1 for any other character, which
                    // includes lower case only if the earlier ToUpper call were removed.
                    if ("ATN".IndexOf(fLetters[i]) < 0) return ABStatus.OK;
                }

                // This switch mirrors the AllAnswers switch case for case, but passes fLetters to
                // the ByFilter getters. A total added to one switch must also be added to the
                // other two, or it will answer in some filter modes and not others.
                switch (nextFilter.Answer.AnswerID)
                {
                    #region Tax <<NOT COMBINED>>
                    #region Line Item
                    // Each ByFilter getter receives the letters in the order they were given. "TA"
                    // and "AT" reach it as different strings, and whether they produce the same
                    // figure is decided inside ReportTotals.
                    case (int)ABID.ITEM:
                        if (isBase)
                        {
                            // Example: first pair "at", second pair AnswerID ITEM, a BASE question
                            // and covID -1 call rt.GetSalesTaxLineItemBaseTotalByFilter("AT").
                            // With covID 4, the call is rt.GetSalesTaxLineItemBaseByCovByFilter(4,
                            // "AT").
                            _answer = (covID == -1
                                ? rt.GetSalesTaxLineItemBaseTotalByFilter(fLetters)
                                : rt.GetSalesTaxLineItemBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            // The ByCovByFilter getters take covID first and the letters second.
                            // The tax-index switch below keeps the same order, with myTax in place
                            // of the letters.
                            _answer = (covID == -1
                                ? rt.GetSalesTaxLineItemAmountTotalByFilter(fLetters)
                                : rt.GetSalesTaxLineItemAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                    #region Item + Replacement Services
                    case (int)ABID.ITEM_TOTAL_REPL_SERV:
                        // Same amount-only rule as in the AllAnswers branch.
                        if (isBase)
                            return ABStatus.Error;

                        // Example: an AMOUNT question with letters "N" and covID -1 calls
                        // rt.GetSalesTaxItemReplServAmountTotalByFilter("N").
                        _answer = (covID == -1
                                ? rt.GetSalesTaxItemReplServAmountTotalByFilter(fLetters)
                                : rt.GetSalesTaxItemReplServAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Subtotal
                    // Each all-taxes property becomes a Get method with ByFilter appended. For
                    // example, SalesTaxSubtotalBaseTotal becomes
                    // GetSalesTaxSubtotalBaseTotalByFilter, and GetSalesTaxSubtotalBaseByCov
                    // becomes GetSalesTaxSubtotalBaseByCovByFilter.
                    case (int)ABID.SUBTOTAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Subtotal w PWI
                    // Example: a BASE question with letters "TN" and covID 2 calls
                    // rt.GetSalesTaxSubtotalPWIBaseByCovByFilter(2, "TN").
                    case (int)ABID.SUBTOTAL_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalPWIBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalPWIBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalPWIAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalPWIAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Subtotal w/o PWI - No Overhead & Profit
                    case (int)ABID.SUBTOTAL_NO_PWI_NO_PF:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalNoPwiNoPfBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalNoPwiNoPfBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalNoPwiNoPfAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxSubtotalNoPwiNoPfAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total
                    // Example: an AMOUNT question with letters "A" and covID -1 calls
                    // rt.GetSalesTaxAmountTotalByFilter("A"), the letter-filtered form of
                    // rt.SalesTaxAmountTotal.
                    case (int)ABID.TOTAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w PWI
                    case (int)ABID.TOTAL_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPWIBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxPWIBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPWIAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxPWIAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI - No Overhead & Profit
                    // The pairing of a NoPwiNoPf base with a NoPwiNoAddlCharges amount carries
                    // over unchanged to the ByFilter getters.
                    case (int)ABID.TOTAL_NO_PWI_NO_PF:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxBaseNoPwiNoPfTotalByFilter(fLetters)
                                        : rt.GetSalesTaxBaseNoPwiNoPfByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPwiNoAddlChargesTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w Non Recoverable Depr #
                    case (int)ABID.W_NON_RECOVERABLE:
                        // Non-recoverable depreciation has no base figure in the letter-filtered
                        // form either.
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        // Example: letters "ATN" with covID -1 call
                        // rt.GetSalesTaxWNonRecDeprAmountTotalByFilter("ATN"). That is the longest
                        // letter string the length check allows.
                        _answer = (covID == -1
                            ? rt.GetSalesTaxWNonRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxWNonRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o PWI w Non Recoverable Depr #
                    case (int)ABID.NO_PWI_W_NON_RECOVERABLE:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxNoPWIWNonRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxNoPWIWNonRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Total Material + line items
                    // Example: a BASE question with letters "T" and covID 1 calls
                    // rt.GetSalesTaxMaterialBaseByCovByFilter(1, "T").
                    case (int)ABID.MATERIAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxMaterialBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxMaterialBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxMaterialAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxMaterialAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total, w/o Material, w Add-ons
                    case (int)ABID.NON_MATERIAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonMaterialBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonMaterialAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total, w/o Material, w/o Add-ons
                    case (int)ABID.NON_MATERIAL_ON_ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialOnAddonsBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonMaterialOnAddonsBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialOnAddonsAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonMaterialOnAddonsAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total with Material Contractor-Supplied
                    // Example: an AMOUNT question with letters "NA" and covID -1 calls
                    // rt.GetSalesTaxContSuppliedAmountTotalByFilter("NA").
                    case (int)ABID.CONT_SUPPLY:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxContSuppliedBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxContSuppliedBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {   
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxContSuppliedAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxContSuppliedAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o Material with Customer-Supplied Material
                    case (int)ABID.CONT_SUPPLY_DIV_MAT:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxCSDivMatBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxCSDivMatAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied Material
                    // The CSDivMatOnAddons ByFilter names follow the same mapping of ON_OP to
                    // OnAddons as the all-taxes switch.
                    case (int)ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatOnAddonsBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxCSDivMatOnAddonsBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxCSDivMatOnAddonsAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o Material with Customer-Supplied
                    case (int)ABID.NON_CONT_SUPPLY:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonContSuppliedBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonContSuppliedBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonContSuppliedAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNonContSuppliedAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied Material
                    // Example: a BASE question with letters "A" and covID 3 calls
                    // rt.GetSalesTaxNCSDivMatBaseByCovByFilter(3, "A").
                    case (int)ABID.NON_CONT_SUPPLY_DIV_MAT:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNCSDivMatBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNCSDivMatAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Total w/o Material & Add-ons with Customer-Supplied
                    case (int)ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatOnAddonsBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNCSDivMatOnAddonsBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNCSDivMatOnAddonsAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons only
                    // Example: an AMOUNT question with letters "T" and covID -1 calls
                    // rt.GetSalesTaxAddonsAmountTotalByFilter("T").
                    case (int)ABID.ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons with PWI
                    // NoPWI stays after Base or Amount in these ByFilter names as well, for
                    // example GetSalesTaxAddonsBaseNoPWITotalByFilter.
                    case (int)ABID.ADDONS_NO_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsBaseNoPWITotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsBaseNoPWIByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsAmountNoPWITotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsAmountNoPWIByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons -  Non Rec Depr
                    case (int)ABID.ADDONS_MINUS_NR_DEPR:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsMinusNRDeprBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsMinusNRDeprBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsMinusNRDeprAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsMinusNRDeprAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons  -  ACV
                    case (int)ABID.ACV_ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsACVBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsACVBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsACVAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAddonsACVAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons - Rec Depr
                    // Example: an AMOUNT question with letters "N" and covID 2 calls
                    // rt.GetSalesTaxAddonsRecDeprAmountByCovByFilter(2, "N"). A BASE question
                    // returns Error before any getter is called.
                    case (int)ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons - Non Rec Depr
                    case (int)ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsNonRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxAddonsNonRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons - maintenance
                    case (int)ABID.TAX_ON_ADDONS_ON_DEPR:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxAddonsDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Add-ons - PWI Only
                    // OnAddonsOnPWI keeps its On prefix in the ByFilter name, as in
                    // GetSalesTaxOnAddonsOnPWIAmountTotalByFilter.
                    case (int)ABID.TAX_ON_ADDONS_ON_PWI:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Add-ons - PWI Only

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnAddonsOnPWIAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxOnAddonsOnPWIAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Depr
                    case (int)ABID.ON_DEPREC:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxOnDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Depr from Rec
                    case (int)ABID.REC_DEPREC:
                        if (isBase)
                            return ABStatus.Error;
                             // There's no Base total for Recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxOnRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Depr from Non Rec
                    case (int)ABID.NON_REC_DEPREC:
                        if (isBase)
                            return ABStatus.Error;
                             // There's no Base total for Non Recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnNonRecDeprAmountTotalByFilter(fLetters)
                            : rt.GetSalesTaxOnNonRecDeprAmountByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                        #endregion
                        #region Total including Overhead & Profit
                    // Example: a BASE question with letters "AT" and covID -1 calls
                    // rt.GetSalesTaxPfBaseTotalByFilter("AT").
                    case (int)ABID.PERMIT_AND_FEES:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPfBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxPfBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPfAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxPfAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                        #endregion
                    #endregion

                    #region Total with Material <<COMBINED>>
                    // With letters too, TOTAL_NO_PWI is the only combined total that offers a base
                    // form.
                    case (int)ABID.TOTAL_NO_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNoPwiBaseTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNoPwiBaseByCovByFilter(covID, fLetters));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNoPwiAmountTotalByFilter(fLetters)
                                        : rt.GetSalesTaxNoPwiAmountByCovByFilter(covID, fLetters));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI & P&F, w Material
                    // Combined totals without a base figure are rejected the same way in every
                    // filter mode.
                    case (int)ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        // Example: an AMOUNT question with letters "A" and covID 5 calls
                        // rt.GetSalesTaxAmountNoPwiNoPfNoBscByCovByFilter(5, "A").
                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPwiNoPfNoBscTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAmountNoPwiNoPfNoBscByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI & P&F, w/o Material
                    case (int)ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material
                    // This is the last case of the letter switch. An AnswerID missing from it
                    // leaves the if block and reaches the Error return at the end of the method,
                    // not the Error inside the AllAnswers branch.
                    case (int)ABID.TOTAL_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPfNoBscTotalByFilter(fLetters)
                                        : rt.GetSalesTaxAmountNoPfNoBscByCovByFilter(covID, fLetters));
                        return ABStatus.OK;
                    #endregion
                }
            }
            else
            {
                // Any answer that is neither a string nor AllAnswers is read as a tax index.
                // Convert.ToInt32 rounds a double to the nearest even integer, so 1.5 becomes 2. A
                // null answer converts to 0, and a value that cannot be converted throws rather
                // than returning a status.
                int myTax = Convert.ToInt32(filter.Answer.Answer);
                // The index is zero-based and must be less than the configured number of taxes.
                // With NumTaxes = 3, only 0, 1 and 2 are accepted. With NumTaxes = 0, every index
                // gives Value.
                if (myTax < 0 || myTax >= _accumSettings.NumTaxes) return ABStatus.OK;

                // The index path requires only a second pair. Unlike the letter path, it does not
                // check the question ID of that pair or whether a third pair follows.
                if (nextFilter == null) return ABStatus.Error;

                // This switch is the per-tax counterpart of the two switches above, using ByTax
                // getters with the validated index. It must list the same totals as those
                // switches.
                switch (nextFilter.Answer.AnswerID)
                {
                    #region Tax <<NOT COMBINED>>
                    #region Line Item
                    // Example: first-pair answer 1 with NumTaxes 3, second pair AnswerID ITEM, an
                    // AMOUNT question and covID -1 call rt.GetSalesTaxLineItemAmountTotalByTax(1),
                    // the tax at index 1. An answer of 3 is turned away by the range check before
                    // this switch.
                    case (int)ABID.ITEM:
                        if (isBase)
                        {
                            // The ByTax names are the ByFilter names with the suffix swapped.
                            // Their by-coverage forms take covID first and myTax second, so covID
                            // 2 here calls rt.GetSalesTaxLineItemBaseByCovByTax(2, myTax).
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxLineItemBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxLineItemBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxLineItemAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxLineItemAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                        #endregion
                    #region Item + Replacement Services
                    case (int)ABID.ITEM_TOTAL_REPL_SERV:
                        // Amount-only, as in the other two filter modes.
                        if (isBase)
                            return ABStatus.Error;

                        // Example: an AMOUNT question with myTax 0 and covID -1 calls
                        // rt.GetSalesTaxItemReplServAmountTotalByTax(0).
                        _answer = (covID == -1
                                ? rt.GetSalesTaxItemReplServAmountTotalByTax(myTax)
                                : rt.GetSalesTaxItemReplServAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Subtotal
                    // myTax was checked against _accumSettings.NumTaxes before this switch. Every
                    // ByTax getter here therefore receives an index from 0 to NumTaxes minus one.
                    case (int)ABID.SUBTOTAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Subtotal w PWI
                    case (int)ABID.SUBTOTAL_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalPWIBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalPWIBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalPWIAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalPWIAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Subtotal w/o PWI - No Overhead & Profit
                    case (int)ABID.SUBTOTAL_NO_PWI_NO_PF:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalNoPwiNoPfBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxSubtotalNoPwiNoPfAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total
                    // Example: a BASE question with myTax 2 and covID -1 calls
                    // rt.GetSalesTaxBaseTotalByTax(2).
                    case (int)ABID.TOTAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w PWI
                    case (int)ABID.TOTAL_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPWIBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxPWIBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPWIAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxPWIAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI - No Overhead & Profit
                    // The base and amount stems differ here as well, with NoPwiNoPf on the base
                    // side and NoPwiNoAddlCharges on the amount side, now with the ByTax suffix.
                    case (int)ABID.TOTAL_NO_PWI_NO_PF:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxBaseNoPwiNoPfTotalByTax(myTax)
                                        : rt.GetSalesTaxBaseNoPwiNoPfByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPwiNoAddlChargesTotalByTax(myTax)
                                        : rt.GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w Non Recoverable Depr #
                    case (int)ABID.W_NON_RECOVERABLE:
                        // A single tax has no base figure for non-recoverable depreciation, so
                        // Base returns Error.
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        // Example: an AMOUNT question with myTax 1 and covID 4 calls
                        // rt.GetSalesTaxWNonRecDeprAmountByCovByTax(4, 1).
                        _answer = (covID == -1
                            ? rt.GetSalesTaxWNonRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxWNonRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI w Non Recoverable Depr #
                    case (int)ABID.NO_PWI_W_NON_RECOVERABLE:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxNoPWIWNonRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Total Material + line items
                    // Example: a BASE question with myTax 0 and covID -1 calls
                    // rt.GetSalesTaxMaterialBaseTotalByTax(0).
                    case (int)ABID.MATERIAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxMaterialBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxMaterialBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxMaterialAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxMaterialAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total, w/o Material, w Add-ons
                    case (int)ABID.NON_MATERIAL:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNonMaterialBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNonMaterialAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total, w/o Material, w/o Add-ons
                    case (int)ABID.NON_MATERIAL_ON_ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialOnAddonsBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNonMaterialOnAddonsBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonMaterialOnAddonsAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total with Material Contractor-Supplied
                    case (int)ABID.CONT_SUPPLY:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxContSuppliedBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxContSuppliedBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxContSuppliedAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxContSuppliedAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material with Customer-Supplied Material
                    // Example: an AMOUNT question with myTax 1 and covID 3 calls
                    // rt.GetSalesTaxCSDivMatAmountByCovByTax(3, 1).
                    case (int)ABID.CONT_SUPPLY_DIV_MAT:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxCSDivMatBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxCSDivMatAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material & Add-ons with Customer-Supplied Material
                    case (int)ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatOnAddonsBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxCSDivMatOnAddonsBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxCSDivMatOnAddonsAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material with Customer-Supplied
                    case (int)ABID.NON_CONT_SUPPLY:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonContSuppliedBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNonContSuppliedBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNonContSuppliedAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNonContSuppliedAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material & Add-ons with Customer-Supplied Material
                    // Example: a BASE question with myTax 2 and covID -1 calls
                    // rt.GetSalesTaxNCSDivMatBaseTotalByTax(2).
                    case (int)ABID.NON_CONT_SUPPLY_DIV_MAT:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNCSDivMatBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNCSDivMatAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material & Add-ons with Customer-Supplied
                    case (int)ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatOnAddonsBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNCSDivMatOnAddonsAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons only
                    // Example: an AMOUNT question with myTax 0 and covID -1 calls
                    // rt.GetSalesTaxAddonsAmountTotalByTax(0).
                    case (int)ABID.ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons with PWI
                    // NoPWI again follows Base or Amount in the ByTax names, for example
                    // GetSalesTaxAddonsAmountNoPWIByCovByTax.
                    case (int)ABID.ADDONS_NO_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsBaseNoPWITotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsBaseNoPWIByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsAmountNoPWITotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsAmountNoPWIByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons -  Non Rec Depr
                    case (int)ABID.ADDONS_MINUS_NR_DEPR:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsMinusNRDeprBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsMinusNRDeprBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsMinusNRDeprAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons  -  ACV
                    case (int)ABID.ACV_ADDONS:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsACVBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsACVBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxAddonsACVAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxAddonsACVAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons - Rec Depr
                    case (int)ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                        // Recoverable depreciation is amount-only for a single tax as well.
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Recoverable depreciation

                        // Example: an AMOUNT question with myTax 1 and covID 2 calls
                        // rt.GetSalesTaxAddonsRecDeprAmountByCovByTax(2, 1). A BASE question
                        // returns Error without calling any getter.
                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxAddonsRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons - Non Rec Depr
                    case (int)ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Non recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsNonRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxAddonsNonRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons - maintenance
                    case (int)ABID.TAX_ON_ADDONS_ON_DEPR:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxAddonsDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxAddonsDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Add-ons - PWI Only
                    case (int)ABID.TAX_ON_ADDONS_ON_PWI:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Add-ons - PWI Only

                        // The OnAddonsOnPWI name keeps its On prefix with ByTax too:
                        // GetSalesTaxOnAddonsOnPWIAmountTotalByTax.
                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnAddonsOnPWIAmountTotalByTax(myTax)
                            : rt.GetSalesTaxOnAddonsOnPWIAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Depr
                    case (int)ABID.ON_DEPREC:
                        if (isBase)
                            return ABStatus.Error;   // There's no Base total for Maintenance depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxOnDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Depr from Rec
                    case (int)ABID.REC_DEPREC:
                        if (isBase)
                            return ABStatus.Error;
                             // There's no Base total for Recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxOnRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Depr from Non Rec
                    case (int)ABID.NON_REC_DEPREC:
                        if (isBase)
                            return ABStatus.Error;
                             // There's no Base total for Non Recoverable depreciation

                        _answer = (covID == -1
                            ? rt.GetSalesTaxOnNonRecDeprAmountTotalByTax(myTax)
                            : rt.GetSalesTaxOnNonRecDeprAmountByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Total including Overhead & Profit
                    // Example: a BASE question with myTax 0 and covID -1 calls
                    // rt.GetSalesTaxPfBaseTotalByTax(0).
                    case (int)ABID.PERMIT_AND_FEES:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPfBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxPfBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxPfAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxPfAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #endregion

                    #region Total with Material <<COMBINED>>
                    // Example: a BASE question with myTax 1 and covID 5 calls
                    // rt.GetSalesTaxNoPwiBaseByCovByTax(5, 1). This is the only combined total
                    // that is read per tax in both forms.
                    case (int)ABID.TOTAL_NO_PWI:
                        if (isBase)
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNoPwiBaseTotalByTax(myTax)
                                        : rt.GetSalesTaxNoPwiBaseByCovByTax(covID, myTax));
                        }
                        else
                        {
                            _answer = (covID == -1
                                        ? rt.GetSalesTaxNoPwiAmountTotalByTax(myTax)
                                        : rt.GetSalesTaxNoPwiAmountByCovByTax(covID, myTax));
                        }
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI & P&F, w Material
                    // Combined totals other than SalesTaxNoPwi are amount-only here too.
                    case (int)ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPwiNoPfNoBscTotalByTax(myTax)
                                        : rt.GetSalesTaxAmountNoPwiNoPfNoBscByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o PWI & P&F, w/o Material
                    case (int)ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByTax(myTax)
                                        : rt.GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByTax(covID, myTax));
                        return ABStatus.OK;
                    #endregion
                    #region Total w/o Material
                    case (int)ABID.TOTAL_NO_PF_NO_BSC:
                        if (isBase)
                            return ABStatus.Error;

                        // This is the last case of the tax-index switch. An AnswerID missing from
                        // it leaves the else block and ends at the Error return below, with
                        // _answer unchanged.
                        _answer = (covID == -1
                                        ? rt.GetSalesTaxAmountNoPfNoBscTotalByTax(myTax)
                                        : rt.GetSalesTaxAmountNoPfNoBscByCovByTax(covID, myTax));
                        return ABStatus.OK;
                        #endregion
                }
            }
            #endregion

            // Reached when the letter-filtered or tax-index switch finds no matching AnswerID. The
            // AllAnswers and Count paths never get this far.
            return ABStatus.Error;
        }
    }
}
