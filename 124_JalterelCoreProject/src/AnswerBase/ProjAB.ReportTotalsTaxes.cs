/*
 * Answers the project answerbase's sales-tax questions by reading figures from the project's
 * report totals. The question ID decides whether the figure is a taxable base, a tax amount or a
 * count of taxes. For base and amount, the filter's answer picks one of three routes: all taxes, a
 * one-to-three letter filter made of A, T and N, or a single tax index. The node after the filter
 * names the tax category. covID is -1 for a project-wide figure and any other value for one cov.
 * The result goes into the shared _answer field, and the returned ABStatus tells the caller
 * whether _answer was written.
 */
using System;

using Jalterel.Core;
using Jalterel.Core.Collections;

using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.AnswerBase
{
    using SysMath = Jalterel.Core.Calculations.SysMath;

    /// <summary>
    ///   This class encapsulates the estimate project wide 
    ///   answerbase and its internal answerbase structure.
    /// </summary>
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
       /// <summary>
       /// Reads one sales-tax figure and stores it in _answer. filter must not be null, because its
       /// Next is read before anything else. A covID of -1 asks for the project-wide figure; any
       /// other value, other negatives included, is passed as is to the per-cov getters. Returns OK
       /// once _answer holds the value. Returns NotHandled when the question, the node layout or
       /// the category is not one this method serves, and InvalidAnswer when the filter text or the
       /// tax index is out of range; _answer is not written in either case.
       /// </summary>
       private ABStatus GetValueFromReportTotalsTaxes(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            // The node after the filter carries the category, such as ITEM, SUBTOTAL or TOTAL. It
            // may be null at this point. The string route and the per-tax route both test it
            // before use, and a NUM_TAXES question never reads it.
            ABSymbolTree3Doc.ABPair subNode = filter.Next;
            // Every figure this method returns comes from this one ReportTotals object held by
            // _projAmounts. Results therefore reflect whatever that object has accumulated when
            // the question is asked; nothing here recalculates it.
            Jalterel.Core.Project.Accumulation.ReportTotals reportTots = _projAmounts.ReportTots;

            // After the question test, exactly one of base_ and amount_ is true, because every
            // other outcome of that test returns at once. In each case below, the amount_ branch
            // therefore always runs when base_ is false, so _answer is always written before OK is
            // returned.
            bool base_ = false;
            bool amount_ = false;
            
                   
            // If we are before the SalesTax node, must be base or amount
            // question
            if (QuestionID == ABID.BASE)
                base_ = true;
            else if (QuestionID == ABID.AMOUNT)
                amount_ = true;
            else if (QuestionID == ABID.NUM_TAXES)
            {
                // Count number of taxes that have sales tax amounts <> 0
                // to determine the number of taxes to consider

                int cntTaxesWithAmounts = 0;
                // The count walks the estimate's configured sales-tax list, not
                // AccumSettings.NumTaxes, which bounds the per-tax route further down. For
                // example, three taxes whose line-item amount totals are 12.5, 0.0 and 4.0 give a
                // count of 2.
                for (int salesTaxIdx = 0, n_TAXES = _estData.Estimate.Prm.SalesTaxes.Items.Count;
                    salesTaxIdx < n_TAXES;
                    salesTaxIdx++)
                {
                    // Only a total that compares greater than zero is counted. A tax whose
                    // line-item amount total is zero or negative leaves the count unchanged.
                    if (SysMath.CompareDoubles(reportTots.GetSalesTaxLineItemAmountTotalByTax(salesTaxIdx), 0.0) > 0)
                        ++cntTaxesWithAmounts;
                }

                // The count is stored as an int and returned at once. The filter's answer and the
                // category node therefore play no part in a NUM_TAXES question, whatever they
                // hold.
                _answer = cntTaxesWithAmounts;
                return ABStatus.OK;
            }
            else
                return ABStatus.NotHandled;
                        
            // taxtotals[BASE/AMOUNT].SALES_TAX[ITEM/SUBTOTAL/TOTAL/...]
            // [A/T/N]
            if (filter.Answer.Answer is string || filter.Answer.AllAnswers)
            {                
                // This route serves both all-answers filters and letter filters, and it needs
                // exactly one category node after the filter. A missing node, a node with a
                // further node after it, or a node whose question ID is not 205 each yields
                // NotHandled and leaves _answer untouched.
                if (subNode == null) // should not happen
                	return ABStatus.NotHandled;
                // no more subfilters allowed (BASE/AMOUNT/NUM_TAXES only)
                else if (subNode.Next != null) // should not happen
                	return ABStatus.NotHandled;
                else if (subNode.Question.QuestionID != 205)
                	return ABStatus.NotHandled; // should not happen
                else if (filter.Answer.AllAnswers)
                {
                   	// The AllAnswers flag takes precedence over a string answer, so a filter
                   	// marked all-answers always lands here even if its Answer is also a string.
                   	// The category ID is cast to ABID, and any value without a case below falls
                   	// through to default.
                   	switch ((ABID)(subNode.Answer.AnswerID))
                    {
                        // ITEM has both a base and an amount, taken from the SalesTaxLineItem
                        // members. For example, a base question with covID -1 reads
                        // SalesTaxLineItemBaseTotal, and with covID 2 it calls
                        // GetSalesTaxLineItemBaseByCov(2).
                        case ABID.ITEM:
                            // Each case in this switch uses the same ternary: the summed property
                            // when covID is -1, otherwise the ByCov getter for that cov. No check
                            // is made here that a per-cov ID exists.
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxLineItemBaseTotal : reportTots.GetSalesTaxLineItemBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxLineItemAmountTotal : reportTots.GetSalesTaxLineItemAmountByCov(covID);
                           // _answer has been set by one of the two branches above, because base_
                           // and amount_ cannot both be false at this point.
                           return ABStatus.OK;
                        // ITEM_TOTAL_REPL_SERV has only an amount figure, read from the
                        // SalesTaxItemReplServ members. A base question returns NotHandled without
                        // writing _answer. This category refuses a base question in the same way
                        // in the filter switch and the per-tax switch.
                        case ABID.ITEM_TOTAL_REPL_SERV:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxItemReplServAmountTotal : reportTots.GetSalesTaxItemReplServAmountByCov(covID);;
                            return ABStatus.OK;
                        // SUBTOTAL supports both base and amount, from the SalesTaxSubtotal base
                        // and amount members.
                        case ABID.SUBTOTAL:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalBaseTotal : reportTots.GetSalesTaxSubtotalBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalAmountTotal : reportTots.GetSalesTaxSubtotalAmountByCov(covID);
                            return ABStatus.OK;
                        // SUBTOTAL_PWI reads the SubtotalPWI pair, a separate figure from the
                        // plain subtotal above.
                        case ABID.SUBTOTAL_PWI:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalPWIBaseTotal : reportTots.GetSalesTaxSubtotalPWIBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalPWIAmountTotal : reportTots.GetSalesTaxSubtotalPWIAmountByCov(covID);
                            return ABStatus.OK;
                        // SUBTOTAL_NO_PWI_NO_PF reads the SubtotalNoPwiNoPf pair, with the same
                        // names for base and amount apart from the Base or Amount word.
                        case ABID.SUBTOTAL_NO_PWI_NO_PF:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalNoPwiNoPfBaseTotal : reportTots.GetSalesTaxSubtotalNoPwiNoPfBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxSubtotalNoPwiNoPfAmountTotal : reportTots.GetSalesTaxSubtotalNoPwiNoPfAmountByCov(covID);
                            return ABStatus.OK;
                        // TOTAL maps to the plain SalesTaxBaseTotal and SalesTaxAmountTotal
                        // members, whose names carry no category word.
                        case ABID.TOTAL:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxBaseTotal : reportTots.GetSalesTaxBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAmountTotal : reportTots.GetSalesTaxAmountByCov(covID);
                            return ABStatus.OK;
                        // TOTAL_NO_PWI reads the SalesTaxNoPwi pair for both base and amount.
                        case ABID.TOTAL_NO_PWI:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNoPwiBaseTotal : reportTots.GetSalesTaxNoPwiBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNoPwiAmountTotal : reportTots.GetSalesTaxNoPwiAmountByCov(covID);
                            return ABStatus.OK;
                        // TOTAL_PWI reads the SalesTaxPWI pair. Note the capitalised PWI here
                        // against NoPwi in the case above, which matters when a getter is searched
                        // for by name.
                        case ABID.TOTAL_PWI:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxPWIBaseTotal : reportTots.GetSalesTaxPWIBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxPWIAmountTotal : reportTots.GetSalesTaxPWIAmountByCov(covID);
                            return ABStatus.OK;
                        // In TOTAL_NO_PWI_NO_PF, the base and the amount use differently built
                        // names. The base reads SalesTaxBaseNoPwiNoPf, while the amount reads
                        // SalesTaxAmountNoPwiNoAddlCharges. Any rename of either getter must keep
                        // this pairing in all three switches.
                        case ABID.TOTAL_NO_PWI_NO_PF:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxBaseNoPwiNoPfTotal: reportTots.GetSalesTaxBaseNoPwiNoPfByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAmountNoPwiNoAddlChargesTotal : reportTots.GetSalesTaxAmountNoPwiNoAddlChargesByCov(covID);
                            return ABStatus.OK;
                        // W_NON_RECOVERABLE is amount-only and reads the SalesTaxWNonRecDepr
                        // members; a base question returns NotHandled.
                        case ABID.W_NON_RECOVERABLE:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxWNonRecDeprAmountTotal : reportTots.GetSalesTaxWNonRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // NO_PWI_W_NON_RECOVERABLE is amount-only as well and reads the
                        // SalesTaxNoPWIWNonRecDepr members.
                        case ABID.NO_PWI_W_NON_RECOVERABLE:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNoPWIWNonRecDeprAmountTotal : reportTots.GetSalesTaxNoPWIWNonRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // MATERIAL supports both base and amount, from the SalesTaxMaterial
                        // members.
                        case ABID.MATERIAL:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxMaterialBaseTotal : reportTots.GetSalesTaxMaterialBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxMaterialAmountTotal : reportTots.GetSalesTaxMaterialAmountByCov(covID);
                            return ABStatus.OK;                            
                        // NON_MATERIAL supports both base and amount, from the SalesTaxNonMaterial
                        // members.
                        case ABID.NON_MATERIAL:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonMaterialBaseTotal : reportTots.GetSalesTaxNonMaterialBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonMaterialAmountTotal : reportTots.GetSalesTaxNonMaterialAmountByCov(covID);
                            return ABStatus.OK;
                        // NON_MATERIAL_ON_ADDONS supports both, from the
                        // SalesTaxNonMaterialOnAddons members. It is a figure distinct from
                        // NON_MATERIAL.
                        case ABID.NON_MATERIAL_ON_ADDONS:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonMaterialOnAddonsBaseTotal : reportTots.GetSalesTaxNonMaterialOnAddonsBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonMaterialOnAddonsAmountTotal : reportTots.GetSalesTaxNonMaterialOnAddonsAmountByCov(covID);
                            return ABStatus.OK;
                        // CONT_SUPPLY maps to members spelled ContSupplied, not ContSupply, for
                        // both base and amount.
                        case ABID.CONT_SUPPLY:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxContSuppliedBaseTotal : reportTots.GetSalesTaxContSuppliedBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxContSuppliedAmountTotal : reportTots.GetSalesTaxContSuppliedAmountByCov(covID);
                            return ABStatus.OK;
                        // CONT_SUPPLY_DIV_MAT maps to the abbreviated CSDivMat members.
                        case ABID.CONT_SUPPLY_DIV_MAT:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxCSDivMatBaseTotal : reportTots.GetSalesTaxCSDivMatBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxCSDivMatAmountTotal : reportTots.GetSalesTaxCSDivMatAmountByCov(covID);
                            return ABStatus.OK;
                        // The ON_OP suffix of this ID pairs with members named CSDivMatOnAddons.
                        // Searching for OnOp in ReportTotals will not find them.
                        case ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxCSDivMatOnAddonsBaseTotal : reportTots.GetSalesTaxCSDivMatOnAddonsBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxCSDivMatOnAddonsAmountTotal : reportTots.GetSalesTaxCSDivMatOnAddonsAmountByCov(covID);
                            return ABStatus.OK;
                        // NON_CONT_SUPPLY maps to the NonContSupplied members for both base and
                        // amount.
                        case ABID.NON_CONT_SUPPLY:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonContSuppliedBaseTotal : reportTots.GetSalesTaxNonContSuppliedBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNonContSuppliedAmountTotal : reportTots.GetSalesTaxNonContSuppliedAmountByCov(covID);
                            return ABStatus.OK;
                        // NON_CONT_SUPPLY_DIV_MAT maps to the abbreviated NCSDivMat members.
                        case ABID.NON_CONT_SUPPLY_DIV_MAT:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNCSDivMatBaseTotal : reportTots.GetSalesTaxNCSDivMatBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNCSDivMatAmountTotal : reportTots.GetSalesTaxNCSDivMatAmountByCov(covID);
                            return ABStatus.OK;
                        // NON_CONT_SUPPLY_DIV_MAT_ON_OP maps to NCSDivMatOnAddons, following the
                        // same ON_OP-to-OnAddons pairing as the contractor-supplied case.
                        case ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxNCSDivMatOnAddonsBaseTotal : reportTots.GetSalesTaxNCSDivMatOnAddonsBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxNCSDivMatOnAddonsAmountTotal : reportTots.GetSalesTaxNCSDivMatOnAddonsAmountByCov(covID);
                            return ABStatus.OK;
                        // ADDONS supports both base and amount, from the SalesTaxAddons members.
                        case ABID.ADDONS:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsBaseTotal : reportTots.GetSalesTaxAddonsBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsAmountTotal : reportTots.GetSalesTaxAddonsAmountByCov(covID);                            
                            return ABStatus.OK;
                        // In the ADDONS_NO_PWI members, the NoPWI qualifier follows the Base or
                        // Amount word (AddonsBaseNoPWI, AddonsAmountNoPWI) instead of preceding
                        // it.
                        case ABID.ADDONS_NO_PWI:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsBaseNoPWITotal : reportTots.GetSalesTaxAddonsBaseNoPWIByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsAmountNoPWITotal : reportTots.GetSalesTaxAddonsAmountNoPWIByCov(covID);
                            return ABStatus.OK;
                        // ADDONS_MINUS_NR_DEPR supports both base and amount, from the
                        // AddonsMinusNRDepr members.
                        case ABID.ADDONS_MINUS_NR_DEPR:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsMinusNRDeprBaseTotal : reportTots.GetSalesTaxAddonsMinusNRDeprBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsMinusNRDeprAmountTotal : reportTots.GetSalesTaxAddonsMinusNRDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // ACV_ADDONS maps to members named AddonsACV, with the words in the
                        // reverse order of the ID.
                        case ABID.ACV_ADDONS:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsACVBaseTotal : reportTots.GetSalesTaxAddonsACVBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsACVAmountTotal : reportTots.GetSalesTaxAddonsACVAmountByCov(covID);
                            return ABStatus.OK;
                        // TAX_ON_ADDONS_ON_REC_DEPR is amount-only and reads
                        // SalesTaxAddonsRecDepr; a base question returns NotHandled.
                        case ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsRecDeprAmountTotal : reportTots.GetSalesTaxAddonsRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // TAX_ON_ADDONS_ON_NREC_DEPR is amount-only and reads the AddonsNonRecDepr
                        // members.
                        case ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsNonRecDeprAmountTotal : reportTots.GetSalesTaxAddonsNonRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // TAX_ON_ADDONS_ON_DEPR is amount-only and reads the AddonsDepr members.
                        case ABID.TAX_ON_ADDONS_ON_DEPR:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAddonsDeprAmountTotal : reportTots.GetSalesTaxAddonsDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // TAX_ON_ADDONS_ON_PWI is amount-only and reads the OnAddonsOnPWI members.
                        case ABID.TAX_ON_ADDONS_ON_PWI:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxOnAddonsOnPWIAmountTotal : reportTots.GetSalesTaxOnAddonsOnPWIAmountByCov(covID);
                            return ABStatus.OK;
                        // ON_DEPREC is amount-only and reads SalesTaxOnDepr. This is separate from
                        // the add-on depreciation cases above.
                        case ABID.ON_DEPREC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxOnDeprAmountTotal : reportTots.GetSalesTaxOnDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // REC_DEPREC is amount-only and reads the SalesTaxOnRecDepr members.
                        case ABID.REC_DEPREC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_) 
                                _answer = covID == -1 ? reportTots.SalesTaxOnRecDeprAmountTotal : reportTots.GetSalesTaxOnRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // NON_REC_DEPREC is amount-only and reads the SalesTaxOnNonRecDepr
                        // members.
                        case ABID.NON_REC_DEPREC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxOnNonRecDeprAmountTotal : reportTots.GetSalesTaxOnNonRecDeprAmountByCov(covID);
                            return ABStatus.OK;
                        // PERMIT_AND_FEES supports both base and amount, from the members
                        // abbreviated Pf.
                        case ABID.PERMIT_AND_FEES:
                            if(base_)
                                _answer = covID == -1 ? reportTots.SalesTaxPfBaseTotal : reportTots.GetSalesTaxPfBaseByCov(covID);
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxPfAmountTotal : reportTots.GetSalesTaxPfAmountByCov(covID);
                            return ABStatus.OK;
                        // TOTAL_NO_PWI_NO_PF_NO_BSC is amount-only. Its getter puts Amount before
                        // the qualifiers: SalesTaxAmountNoPwiNoPfNoBsc.
                        case ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAmountNoPwiNoPfNoBscTotal : reportTots.GetSalesTaxAmountNoPwiNoPfNoBscByCov(covID);
                            return ABStatus.OK;
                        // TOTAL_PWI_ONLY_NO_PF_NO_BSC is amount-only and reads
                        // SalesTaxAmountPwiOnlyNoPfNoBsc.
                        case ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAmountPwiOnlyNoPfNoBscTotal : reportTots.GetSalesTaxAmountPwiOnlyNoPfNoBscByCov(covID);
                            return ABStatus.OK;
                        // TOTAL_NO_PF_NO_BSC is amount-only and reads SalesTaxAmountNoPfNoBsc.
                        case ABID.TOTAL_NO_PF_NO_BSC:
                            if(base_)
                                return ABStatus.NotHandled;
                            else if(amount_)
                                _answer = covID == -1 ? reportTots.SalesTaxAmountNoPfNoBscTotal : reportTots.GetSalesTaxAmountNoPfNoBscByCov(covID);
                            return ABStatus.OK;
                        // Any category ID without a case here, NUM_TAXES included, returns
                        // NotHandled with _answer unchanged.
                        default:
                            return ABStatus.NotHandled;
                   	}
                }
                // filter answer is not all answers
                // filter by string: [totals]taxtotals[BASE/AMT].SALES_TAX[ITEM/...].FILTER
                // where [A/T/N]
                string filterStr = Convert.ToString(filter.Answer.Answer);
                // Upper-casing makes the letter test case-insensitive, so an answer of "at" is
                // accepted as "AT". The upper-cased string, not the raw answer, is what the
                // ByFilter getters receive.
                filterStr = filterStr.ToUpper();
                // The filter must be 1 to 3 characters long. An empty string gives InvalidAnswer,
                // and so does anything of four or more characters, such as "ATNA", before any
                // letter is looked at.
                int numChars = filterStr.Length;
                if (numChars > 3 || numChars < 1)
                    return ABStatus.InvalidAnswer;

                // Each character must be one of A, T or N, or the whole filter gives
                // InvalidAnswer. Repeats are not rejected: "AA" and "NNT" pass, while "AX" fails
                // at its second character. Order is kept, so "TA" and "AT" reach the getters as
                // different strings.
                for (int cIdx = 0; cIdx < numChars; cIdx++)
                {
                    if ("ATN".IndexOf(filterStr[cIdx]) < 0)
                        return ABStatus.InvalidAnswer;
                }
                
                // The filter switch has the same 35 categories and the same base refusals as the
                // all-answers switch. Each getter here takes filterStr, and the per-cov form takes
                // covID first.
                switch ((ABID)(subNode.Answer.AnswerID))
                {
                    // For example, an amount question with covID 4 and filter "at" reaches
                    // GetSalesTaxLineItemAmountByCovByFilter(4, "AT").
                    case ABID.ITEM:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxLineItemBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxLineItemBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxLineItemAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxLineItemAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // ITEM_TOTAL_REPL_SERV stays amount-only under a filter; a base question
                    // returns NotHandled before filterStr is used.
                    case ABID.ITEM_TOTAL_REPL_SERV:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxItemReplServAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxItemReplServAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // For example, a base question with covID -1 and filter "N" calls
                    // GetSalesTaxSubtotalBaseTotalByFilter("N").
                    case ABID.SUBTOTAL:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // SUBTOTAL_PWI uses the filtered SubtotalPWI getters for both base and amount.
                    case ABID.SUBTOTAL_PWI:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalPWIBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalPWIBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalPWIAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalPWIAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // SUBTOTAL_NO_PWI_NO_PF uses the filtered SubtotalNoPwiNoPf getters for both
                    // base and amount.
                    case ABID.SUBTOTAL_NO_PWI_NO_PF:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalNoPwiNoPfBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalNoPwiNoPfBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalNoPwiNoPfAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxSubtotalNoPwiNoPfAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // TOTAL uses the filtered plain SalesTaxBase and SalesTaxAmount getters, which
                    // have no category word.
                    case ABID.TOTAL:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // TOTAL_NO_PWI uses the filtered NoPwi getters for both base and amount.
                    case ABID.TOTAL_NO_PWI:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNoPwiBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNoPwiBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNoPwiAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNoPwiAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // TOTAL_PWI uses the filtered PWI getters for both base and amount.
                    case ABID.TOTAL_PWI:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxPWIBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxPWIBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxPWIAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxPWIAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // The base and amount getters have differently built names here as well:
                    // BaseNoPwiNoPf for the base and AmountNoPwiNoAddlCharges for the amount, as
                    // in the all-answers switch.
                    case ABID.TOTAL_NO_PWI_NO_PF:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxBaseNoPwiNoPfTotalByFilter(filterStr) : reportTots.GetSalesTaxBaseNoPwiNoPfByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPwiNoAddlChargesTotalByFilter(filterStr) : reportTots.GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // W_NON_RECOVERABLE stays amount-only under a filter.
                    case ABID.W_NON_RECOVERABLE:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxWNonRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxWNonRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // NO_PWI_W_NON_RECOVERABLE stays amount-only under a filter.
                    case ABID.NO_PWI_W_NON_RECOVERABLE:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNoPWIWNonRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNoPWIWNonRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;                
                    // MATERIAL supports both base and amount under a filter. For example, an
                    // amount question with covID 1 and filter "T" calls
                    // GetSalesTaxMaterialAmountByCovByFilter(1, "T").
                    case ABID.MATERIAL:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxMaterialBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxMaterialBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxMaterialAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxMaterialAmountByCovByFilter(covID, filterStr);

                        return ABStatus.OK;            
                    // NON_MATERIAL supports both base and amount under a filter.
                    case ABID.NON_MATERIAL:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNonMaterialBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNonMaterialAmountByCovByFilter(covID, filterStr);

                        return ABStatus.OK;
                    // NON_MATERIAL_ON_ADDONS supports both base and amount under a filter.
                    case ABID.NON_MATERIAL_ON_ADDONS:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialOnAddonsBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNonMaterialOnAddonsBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialOnAddonsAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNonMaterialOnAddonsAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // CONT_SUPPLY uses the filtered ContSupplied getters for both base and amount.
                    case ABID.CONT_SUPPLY:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxContSuppliedBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxContSuppliedBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxContSuppliedAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxContSuppliedAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // CONT_SUPPLY_DIV_MAT uses the filtered CSDivMat getters for both base and
                    // amount.
                    case ABID.CONT_SUPPLY_DIV_MAT:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxCSDivMatBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxCSDivMatAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // CONT_SUPPLY_DIV_MAT_ON_OP uses the filtered CSDivMatOnAddons getters for
                    // both base and amount.
                    case ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatOnAddonsBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxCSDivMatOnAddonsBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxCSDivMatOnAddonsAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // NON_CONT_SUPPLY uses the filtered NonContSupplied getters for both base and
                    // amount.
                    case ABID.NON_CONT_SUPPLY:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonContSuppliedBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNonContSuppliedBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNonContSuppliedAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNonContSuppliedAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // NON_CONT_SUPPLY_DIV_MAT uses the filtered NCSDivMat getters for both base
                    // and amount.
                    case ABID.NON_CONT_SUPPLY_DIV_MAT:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNCSDivMatBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNCSDivMatAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // NON_CONT_SUPPLY_DIV_MAT_ON_OP uses the filtered NCSDivMatOnAddons getters
                    // for both base and amount.
                    case ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatOnAddonsBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxNCSDivMatOnAddonsBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxNCSDivMatOnAddonsAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // ADDONS supports both base and amount under a filter.
                    case ABID.ADDONS:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsAmountByCovByFilter(covID, filterStr);                        
                        return ABStatus.OK;
                    // ADDONS_NO_PWI keeps the AddonsBaseNoPWI and AddonsAmountNoPWI word order in
                    // its filtered getters.
                    case ABID.ADDONS_NO_PWI:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsBaseNoPWITotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsBaseNoPWIByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsAmountNoPWITotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsAmountNoPWIByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // ADDONS_MINUS_NR_DEPR supports both base and amount under a filter.
                    case ABID.ADDONS_MINUS_NR_DEPR:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsMinusNRDeprBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsMinusNRDeprBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsMinusNRDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsMinusNRDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // ACV_ADDONS supports both base and amount under a filter, through the
                    // AddonsACV getters.
                    case ABID.ACV_ADDONS:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsACVBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsACVBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsACVAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsACVAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // The four TAX_ON_ADDONS cases that start here are all amount-only under a
                    // filter, as they are in the other two switches.
                    case ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    case ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsNonRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsNonRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // TAX_ON_ADDONS_ON_DEPR reads the filtered AddonsDepr amount getters.
                    case ABID.TAX_ON_ADDONS_ON_DEPR:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAddonsDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxAddonsDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // TAX_ON_ADDONS_ON_PWI reads the filtered OnAddonsOnPWI amount getters.
                    case ABID.TAX_ON_ADDONS_ON_PWI:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxOnAddonsOnPWIAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxOnAddonsOnPWIAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // ON_DEPREC, REC_DEPREC and NON_REC_DEPREC, which follow, are amount-only
                    // under a filter.
                    case ABID.ON_DEPREC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxOnDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxOnDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    case ABID.REC_DEPREC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_) 
                            _answer = covID == -1 ? reportTots.GetSalesTaxOnRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxOnRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    case ABID.NON_REC_DEPREC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxOnNonRecDeprAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxOnNonRecDeprAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // PERMIT_AND_FEES supports both base and amount under a filter, through the Pf
                    // getters.
                    case ABID.PERMIT_AND_FEES:
                        if(base_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxPfBaseTotalByFilter(filterStr) : reportTots.GetSalesTaxPfBaseByCovByFilter(covID, filterStr);
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxPfAmountTotalByFilter(filterStr) : reportTots.GetSalesTaxPfAmountByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // The three NO_BSC totals that start here are amount-only under a filter.
                    case ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPwiNoPfNoBscTotalByFilter(filterStr) : reportTots.GetSalesTaxAmountNoPwiNoPfNoBscByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    case ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByFilter(filterStr) : reportTots.GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    case ABID.TOTAL_NO_PF_NO_BSC:
                        if(base_)
                            return ABStatus.NotHandled;
                        else if(amount_)
                            _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPfNoBscTotalByFilter(filterStr) : reportTots.GetSalesTaxAmountNoPfNoBscByCovByFilter(covID, filterStr);
                        return ABStatus.OK;
                    // An unknown category returns NotHandled even though the filter letters have
                    // already passed validation.
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // Not all answers
            // taxtotals[A/T/).SALES_TAX[item/subtotal...][#]
           
            int taxIdx = Convert.ToInt32(filter.Answer.Answer); // sales tax index
            // Convert.ToInt32 turns the answer into an int before the range test, so a double
            // answer of 1.6 becomes 2. The index must lie between 0 and AccumSettings.NumTaxes -
            // 1: with NumTaxes of 3, answers 0, 1 and 2 pass, while -1 and 3 give InvalidAnswer.
            if (taxIdx < 0 || taxIdx >= AccumSettings.NumTaxes)
                return ABStatus.InvalidAnswer;

            // Only a missing category node is refused here; whether a further node follows it, or
            // what its question ID is, is not examined on this route. The index test runs first,
            // so a bad index returns InvalidAnswer even when the node is missing.
            if (subNode == null)
                return ABStatus.NotHandled;
            // The per-tax switch has the same 35 categories and the same base refusals as the
            // other two switches. Each getter takes taxIdx, with covID before it in the ByCov
            // form.
            switch ((ABID)(subNode.Answer.AnswerID))
            {
                // For example, a base question with covID -1 and tax index 0 calls
                // GetSalesTaxLineItemBaseTotalByTax(0). With covID 3 it calls
                // GetSalesTaxLineItemBaseByCovByTax(3, 0) instead.
                case ABID.ITEM:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxLineItemBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxLineItemBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxLineItemAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxLineItemAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // ITEM_TOTAL_REPL_SERV stays amount-only for a single tax.
                case ABID.ITEM_TOTAL_REPL_SERV:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxItemReplServAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxItemReplServAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // SUBTOTAL supports both base and amount for a single tax.
                case ABID.SUBTOTAL:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // SUBTOTAL_PWI supports both base and amount for a single tax.
                case ABID.SUBTOTAL_PWI:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalPWIBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalPWIBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalPWIAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalPWIAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // SUBTOTAL_NO_PWI_NO_PF supports both base and amount for a single tax.
                case ABID.SUBTOTAL_NO_PWI_NO_PF:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalNoPwiNoPfBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalNoPwiNoPfBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxSubtotalNoPwiNoPfAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxSubtotalNoPwiNoPfAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // For example, an amount question with covID -1 and index 2 calls
                // GetSalesTaxAmountTotalByTax(2).
                case ABID.TOTAL:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TOTAL_NO_PWI supports both base and amount for a single tax.
                case ABID.TOTAL_NO_PWI:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNoPwiBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNoPwiBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNoPwiAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNoPwiAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TOTAL_PWI supports both base and amount for a single tax.
                case ABID.TOTAL_PWI:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxPWIBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxPWIBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxPWIAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxPWIAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // For a single tax, the base getter is still BaseNoPwiNoPf and the amount getter
                // is still AmountNoPwiNoAddlCharges.
                case ABID.TOTAL_NO_PWI_NO_PF:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxBaseNoPwiNoPfTotalByTax(taxIdx) : reportTots.GetSalesTaxBaseNoPwiNoPfByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPwiNoAddlChargesTotalByTax(taxIdx) : reportTots.GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // W_NON_RECOVERABLE stays amount-only for a single tax.
                case ABID.W_NON_RECOVERABLE:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxWNonRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxWNonRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NO_PWI_W_NON_RECOVERABLE stays amount-only for a single tax.
                case ABID.NO_PWI_W_NON_RECOVERABLE:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNoPWIWNonRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNoPWIWNonRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;                
                // MATERIAL supports both base and amount for a single tax.
                case ABID.MATERIAL:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxMaterialBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxMaterialBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxMaterialAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxMaterialAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;            
                // NON_MATERIAL supports both base and amount for a single tax.
                case ABID.NON_MATERIAL:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNonMaterialBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNonMaterialAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NON_MATERIAL_ON_ADDONS supports both base and amount for a single tax.
                case ABID.NON_MATERIAL_ON_ADDONS:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialOnAddonsBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNonMaterialOnAddonsBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonMaterialOnAddonsAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNonMaterialOnAddonsAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // CONT_SUPPLY uses the per-tax ContSupplied getters for both base and amount.
                case ABID.CONT_SUPPLY:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxContSuppliedBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxContSuppliedBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxContSuppliedAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxContSuppliedAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // CONT_SUPPLY_DIV_MAT uses the per-tax CSDivMat getters for both base and amount.
                case ABID.CONT_SUPPLY_DIV_MAT:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxCSDivMatBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxCSDivMatAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // CONT_SUPPLY_DIV_MAT_ON_OP uses the per-tax CSDivMatOnAddons getters for both
                // base and amount.
                case ABID.CONT_SUPPLY_DIV_MAT_ON_OP:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatOnAddonsBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxCSDivMatOnAddonsBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxCSDivMatOnAddonsAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxCSDivMatOnAddonsAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NON_CONT_SUPPLY uses the per-tax NonContSupplied getters for both base and
                // amount.
                case ABID.NON_CONT_SUPPLY:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonContSuppliedBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNonContSuppliedBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNonContSuppliedAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNonContSuppliedAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NON_CONT_SUPPLY_DIV_MAT uses the per-tax NCSDivMat getters for both base and
                // amount.
                case ABID.NON_CONT_SUPPLY_DIV_MAT:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNCSDivMatBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNCSDivMatAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NON_CONT_SUPPLY_DIV_MAT_ON_OP uses the per-tax NCSDivMatOnAddons getters for
                // both base and amount.
                case ABID.NON_CONT_SUPPLY_DIV_MAT_ON_OP:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatOnAddonsBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxNCSDivMatOnAddonsBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxNCSDivMatOnAddonsAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxNCSDivMatOnAddonsAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // ADDONS supports both base and amount for a single tax.
                case ABID.ADDONS:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsAmountByCovByTax(covID, taxIdx);                    
                    return ABStatus.OK;
                // ADDONS_NO_PWI supports both base and amount for a single tax, keeping the
                // AddonsBaseNoPWI word order.
                case ABID.ADDONS_NO_PWI:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsBaseNoPWITotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsBaseNoPWIByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsAmountNoPWITotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsAmountNoPWIByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // ADDONS_MINUS_NR_DEPR supports both base and amount for a single tax.
                case ABID.ADDONS_MINUS_NR_DEPR:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsMinusNRDeprBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsMinusNRDeprBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsMinusNRDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsMinusNRDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // ACV_ADDONS supports both base and amount for a single tax, through the AddonsACV
                // getters.
                case ABID.ACV_ADDONS:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsACVBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsACVBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsACVAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsACVAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TAX_ON_ADDONS_ON_REC_DEPR is amount-only for a single tax; a base question
                // returns NotHandled before taxIdx is used.
                case ABID.TAX_ON_ADDONS_ON_REC_DEPR:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TAX_ON_ADDONS_ON_NREC_DEPR is amount-only for a single tax.
                case ABID.TAX_ON_ADDONS_ON_NREC_DEPR:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsNonRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsNonRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TAX_ON_ADDONS_ON_DEPR is amount-only for a single tax.
                case ABID.TAX_ON_ADDONS_ON_DEPR:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAddonsDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxAddonsDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TAX_ON_ADDONS_ON_PWI is amount-only for a single tax.
                case ABID.TAX_ON_ADDONS_ON_PWI:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxOnAddonsOnPWIAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxOnAddonsOnPWIAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // ON_DEPREC is amount-only for a single tax.
                case ABID.ON_DEPREC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxOnDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxOnDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // REC_DEPREC is amount-only for a single tax.
                case ABID.REC_DEPREC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_) 
                        _answer = covID == -1 ? reportTots.GetSalesTaxOnRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxOnRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // NON_REC_DEPREC is amount-only for a single tax.
                case ABID.NON_REC_DEPREC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxOnNonRecDeprAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxOnNonRecDeprAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // PERMIT_AND_FEES supports both base and amount for a single tax, through the Pf
                // getters.
                case ABID.PERMIT_AND_FEES:
                    if(base_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxPfBaseTotalByTax(taxIdx) : reportTots.GetSalesTaxPfBaseByCovByTax(covID, taxIdx);
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxPfAmountTotalByTax(taxIdx) : reportTots.GetSalesTaxPfAmountByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TOTAL_NO_PWI_NO_PF_NO_BSC is amount-only for a single tax.
                case ABID.TOTAL_NO_PWI_NO_PF_NO_BSC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPwiNoPfNoBscTotalByTax(taxIdx) : reportTots.GetSalesTaxAmountNoPwiNoPfNoBscByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TOTAL_PWI_ONLY_NO_PF_NO_BSC is amount-only for a single tax.
                case ABID.TOTAL_PWI_ONLY_NO_PF_NO_BSC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByTax(taxIdx) : reportTots.GetSalesTaxAmountPwiOnlyNoPfNoBscByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // TOTAL_NO_PF_NO_BSC is amount-only for a single tax.
                case ABID.TOTAL_NO_PF_NO_BSC:
                    if(base_)
                        return ABStatus.NotHandled;
                    else if(amount_)
                        _answer = covID == -1 ? reportTots.GetSalesTaxAmountNoPfNoBscTotalByTax(taxIdx) : reportTots.GetSalesTaxAmountNoPfNoBscByCovByTax(covID, taxIdx);
                    return ABStatus.OK;
                // An unknown category returns NotHandled even when the tax index was valid, and
                // _answer keeps its earlier value.
                default:
                    return ABStatus.NotHandled;
            }
        }       
    }
}
