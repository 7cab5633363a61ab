/*
 * Answers report queries about an estimate, where each query is a chain of ABPair filters plus the
 * current QuestionID. GetNextValue is the enumeration entry point: after TopLevelFilterCheck it
 * dispatches on the first pair's AnswerID to a handler for that family. Each handler writes the
 * value into _answer and returns an ABStatus; NotHandled means the chain or question is outside
 * its scope, and NotFound ends the enumeration. Enumerating handlers read the requested position
 * from _abEnum.ItemNum, and several keep a cursor in _abEnum.LastAnswer that the next call depends
 * on, so calls must run in ItemNum order. The private GetValueFrom methods return single values
 * for variation totals, labor-minimum variations and PCA reconciliations, and contact queries are
 * handed to ContactAB.
 */
using System;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Rpt.ContactAB;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Contact;
using VariationTypeEnum = Ixrerio.Data.VariationTypeEnum;
#pragma warning disable 122

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region private methods

        /// <summary>
        /// Returns one aggregate from _variationAmounts. The filter's AnswerID picks the variation
        /// type; ALL passes a null type. QuestionID then picks the figure: count, labor-minimum
        /// count, raw subtotal, upgraded-item total or final difference. An unknown family or
        /// question gives NotHandled, so another handler can try it.
        /// </summary>
        private ABStatus GetValueFromVariationTotal(
            [NotNull] ABPair filter)
        {
            ABStatus retval;
            if (!CheckFilter(filter, true, false, out retval))
                return retval;

            // The switch must return before the QuestionID switch on an unrecognised family,
            // because type is only assigned in the listed cases.
            var family = (ABID)filter.AnswerID;
            VariationTypeEnum? type;
            switch (family)
            {
                case ABID.ALL:
                    type = null;
                    break;
                case ABID.Add:
                    type = VariationTypeEnum.Add;
                    break;
                case ABID.Modify:
                    type = VariationTypeEnum.Modify;
                    break;
                case ABID.UpgradeLowCategory:
                    type = VariationTypeEnum.UpgradeLowCategory;
                    break;
                case ABID.UpgradeHighCategory:
                    type = VariationTypeEnum.UpgradeHighCategory;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.COUNT:
                    _answer = _variationAmounts.GetNumberOfVariations(type);
                    return ABStatus.OK;
                case ABID.LM_COUNT:
                    _answer = _variationAmounts.GetNumberOfLaborMinimumVariations(type);
                    return ABStatus.OK;
                case ABID.SUBTOTAL_DIFF:
                    _answer = _variationAmounts.GetRawVariationTotal(type);
                    return ABStatus.OK;
                case ABID.UPGRADED_ITEM:
                    _answer = _variationAmounts.GetUpgradedItemVariationTotal(type);
                    return ABStatus.OK;
                case ABID.DIFF:
                    _answer = _variationAmounts.GetVariationTotal(type);
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Resolves the filter's answer as an index into _variationAmounts.LaborMinimums. When this
        /// pair ends the chain, QuestionID reads a field of that labor minimum. Otherwise the next
        /// pair must be a VariationLabMin_Info question, which chooses between the entry's own
        /// figures and its price-list figures.
        /// </summary>
        private ABStatus GetValueFromVariationLaborMinimum(
            [NotNull] ABPair filter)
        {
            ABStatus retval;
            if (!CheckFilter(filter, false, false, out retval))
                return retval;

            var index = filter.Answer.GetInt();
            VariationLaborMin variationLaborMin;
            // The Count test comes first, so GetByIndex is never called with an index past the
            // end. Either failure reports NotFound rather than NotHandled.
            if (index >= _variationAmounts.LaborMinimums.Count
                || !_variationAmounts.LaborMinimums.GetByIndex(index, out variationLaborMin))
                return ABStatus.NotFound;

            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.CODE:
                        _answer = variationLaborMin.Code;
                        return ABStatus.OK;
                    case ABID.TYPE:
                        // The variation type is answered as its integer enum value, not as text.
                        _answer = (int)variationLaborMin.VariationType;
                        return ABStatus.OK;
                    case ABID.DIFF:
                        _answer = variationLaborMin.GetVariationAmount();
                        return ABStatus.OK;
                    case ABID.EXISTS_IN_PL:
                        _answer = variationLaborMin.ExistsInPriceList;
                        return ABStatus.OK;
                    case ABID.SAME_AS_PL:
                        _answer = variationLaborMin.SameAsPriceList();
                        return ABStatus.OK;
                    case ABID.SAME_DESC_AS_PL:
                        _answer = variationLaborMin.SameDescriptionAsPriceList();
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            if (next.Question.QuestionID != (int)ABID.VariationLabMin_Info)
                return ABStatus.NotHandled;

            return GetValueFromVariationLabMinInfo(next, variationLaborMin);
        }

        /// <summary>
        /// Reads a description, base amount or adjusted amount from one labor-minimum variation.
        /// The info pair must end the chain. Its AnswerID selects the price-list side
        /// (VariationLabMinInfo_PriceList) or the entry's own side (VariationLabMinInfo_Base).
        /// </summary>
        private ABStatus GetValueFromVariationLabMinInfo(
            [NotNull] ABPair filter,
            [NotNull] VariationLaborMin varLaborMin)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            var infoType = (ABID)filter.AnswerID;
            if (infoType != ABID.VariationLabMinInfo_Base
                && infoType != ABID.VariationLabMinInfo_PriceList)
                return ABStatus.NotHandled;

            bool priceListLabMinInfo = infoType == ABID.VariationLabMinInfo_PriceList;

            switch (QuestionID)
            {
                case ABID.DESC:
                    _answer = priceListLabMinInfo? varLaborMin.PriceListDescription : varLaborMin.Description;
                    return ABStatus.OK;
                case ABID.BASE:
                    _answer = priceListLabMinInfo ? varLaborMin.PriceListBaseAmount : varLaborMin.BaseAmount;
                    return ABStatus.OK;
                case ABID.AMOUNT:
                    // On the price-list side the adjusted amount comes from a method call; on the
                    // base side it is the stored AdjustedAmount property.
                    _answer = priceListLabMinInfo ? varLaborMin.GetPriceListAdjustedAmount() : varLaborMin.AdjustedAmount;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Answers questions about one PCA reconciliation of a summary item. The filter must be a
        /// single, non-wildcard PCA pair whose answer text carries both keys.
        /// </summary>
        private ABStatus GetValueFromPCA(
            [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            if (filter.Question.QuestionID != (int)ABID.PCA)
                return ABStatus.WildcardNotSupported;

            var next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            // The answer text has the form "itemID,reconID". For example, "12,3" gives item 12 and
            // reconciliation 3. A comma at position 0, or no comma at all (IndexOf gives -1),
            // means the item part is missing and the result is NotFound.
            var field = filter.Answer.GetString();
            var commaIndex = field.IndexOf(',');
            if (commaIndex < 1)
                return ABStatus.NotFound;

            var itemID = Convert.ToInt32(field.Substring(0, commaIndex));
            var reconID = Convert.ToInt32(field.Substring(commaIndex + 1));

            SumItemDoc sumItem;
            // The summary item is resolved through LaborMinimumVirtualizor. A false return or a
            // null item both report NotFound before PCARecons is indexed.
            if (!LaborMinimumVirtualizor.Get(itemID, out sumItem)
                || sumItem == null)
                return ABStatus.NotFound;

            PCAReconDoc recon;
            if ((recon = sumItem.PCARecons[reconID]) == null)
                return ABStatus.NotFound;

            switch (QuestionID)
            {
                case ABID.PCA_Desc:
                    string pcaDescAnswer = Translator.ItemDescToDisplay(sumItem.Cat, sumItem.Sel, sumItem.Desc);
                    _answer = pcaDescAnswer;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = recon.RCV;
                    return ABStatus.OK;

                case ABID.ACV:
                    // ACV is derived as RCV minus depreciation. For example, RCV 1000 with Deprec
                    // 200 gives 800.
                    _answer = recon.RCV - recon.Deprec;
                    return ABStatus.OK;

                case ABID.DEP_FLAG:
                    {
                        double depreciation = recon.Deprec;
                        // The depreciation is formatted with the "N" numeric format and wrapped in
                        // angle brackets when it is not recoverable. For example, 1234.5
                        // non-recoverable gives "<1,234.50>" under an en-US culture.
                        string stringDepreciation = depreciation.ToString("N");
                        if (!recon.Recoverable)
                            stringDepreciation = "<" + stringDepreciation + ">";
                        _answer = stringDepreciation;
                        return ABStatus.OK;
                    }

                case ABID.PCA_Recoverable:
                case ABID.PCA_DepreAmount:
                    {
                        // When the reconciliation carries a note, both questions answer 0 and the
                        // incurred/allowed arithmetic is skipped.
                        double recoverableDep = 0;
                        // Values of recoverableDep and nonrecoverableDep depend on which
                        // values are non-default. RCV first, which Allowed second.
                        if (recon.Note.Length > 0)
                        {
                            _answer = recoverableDep;
                            return ABStatus.OK;
                        }
                        // Worked case: RCV 1000 and Deprec 200 give nonrecoverableReconValue 800.
                        // With incurred 900 and allowed 0, RCV is not below 900, so recoverableDep
                        // = 900 - 800 = 100 and nonrecoverableDep = 900 - 100 - 800 = 0. With
                        // allowed 850, recoverableDep = 850 - 800 = 50 and nonrecoverableDep = 50.
                        double incurred = recon.Incurred;
                        double allowed = recon.Allowed;
                        double recoverableReconValue = recon.RCV;  //note recon.Recoverable not used in this function
                        double nonrecoverableReconValue = recon.RCV - recon.Deprec;
                        // Zero incurred, or an ACV above incurred, gives no recoverable
                        // depreciation. For example, incurred 700 against ACV 800 gives 0.
                        if (incurred == 0
                            || nonrecoverableReconValue > incurred)
                        {
                            recoverableDep = 0;
                        }
                        else if (allowed == 0)
                        {
                            // With no allowed amount, the cap is the smaller of RCV and incurred.
                            // CompareDoubles is used instead of a raw < test.
                            if (SysMath.CompareDoubles(recoverableReconValue, incurred) < 0)
                                recoverableDep = recoverableReconValue - nonrecoverableReconValue;
                            else
                                recoverableDep = incurred - nonrecoverableReconValue;
                        }
                        else
                        {
                            // With an allowed amount, the cap is the smaller of allowed and
                            // incurred.
                            if (SysMath.CompareDoubles(allowed, incurred) < 0)
                                recoverableDep = allowed - nonrecoverableReconValue;
                            else
                                recoverableDep = incurred - nonrecoverableReconValue;
                        }
                        // Nonrecoverable depreciation is what remains of incurred after the
                        // recoverable part and the ACV. It is then passed through
                        // SysMath.AtLeastZero; the incurred 700, ACV 800 case gives -100 here.
                        double nonrecoverableDep = incurred == 0 ? 0 : incurred - recoverableDep - nonrecoverableReconValue;
                        nonrecoverableDep = SysMath.AtLeastZero(nonrecoverableDep);
                        // PCA_DepreAmount answers the recoverable figure. PCA_Recoverable, the
                        // only other question that reaches this block, answers the nonrecoverable
                        // figure.
                        _answer = QuestionID == ABID.PCA_DepreAmount? recoverableDep : nonrecoverableDep;
                        return ABStatus.OK;
                    }

                case ABID.INCURRED:
                    // Incurred is answered as formatted text so that a non-empty note can take its
                    // place. ALLOWED below stays numeric.
                    _answer = recon.Note.Length == 0? recon.Incurred.ToString("N") : recon.Note;
                    return ABStatus.OK;

                case ABID.ALLOWED:
                    _answer = recon.Allowed;
                    return ABStatus.OK;
            }

            // Questions not listed in the switch fall through to NotHandled.
            return ABStatus.NotHandled;
        }

        #endregion

        #region XpertServer methods
        /// <summary>
        /// Enumeration entry point. Each handler below serves the family named by the first pair's
        /// AnswerID. Most receive the whole chain, but CUSTOM_ITEMS receives only the pair after
        /// it, and AUDIT_TRAIL receives no filter.
        /// </summary>
        protected override ABStatus GetNextValue(
            [NotNull] ABPair filter)
        {
            ABStatus retval = TopLevelFilterCheck(filter);
            if (retval != ABStatus.OK)
                return retval;

            var next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {                
                case ABID.ESTIMATE:
                    return GetNextValueFromEstimate(filter);
                case ABID.GROUPING:
                    return GetNextValueFromGrouping(filter, null, null);
                case ABID.ACTIVITY:
                    return GetNextValueFromActivity(filter);
                case ABID.CATEGORY:
                    return GetNextValueFromCategory(filter);
                case ABID.TAG:
                    return GetNextValueFromTag(filter);
                case ABID.PHASE:
                    return GetNextValueFromPhase(filter);
                case ABID.ITEM:
                    return GetNextValueFromItem(filter);
                case ABID.ITEM_IMAGE:
                    return GetNextValueFromItemImage(filter);
                case ABID.IMAGE:
                    return GetNextValueFromImage(filter);
                case ABID.ITEM_NOTE:
                    return GetNextValueFromItemNote(filter);
                case ABID.SUMMARY_ITEM:
                    return GetNextValueFromSummaryItem(filter, null, null);
                case ABID.STATS:
                    return GetNextValueFromStats(filter);
                case ABID.AUDIT_TRAIL:
                    return GetNextValueFromAudit();
                case ABID.COMPONENT:
                    return GetNextValueFromComponent(filter);
                case ABID.VARIATION_ITEM:
                    return GetNextValueFromVariationItem(filter);
                case ABID.SKETCH:
                    return GetNextValueFromSketch(filter);
                case ABID.CLAIM_INFO:
                    // Claim info is answered by ClaimAB, which writes _answer directly through its
                    // out parameter.
                    return ClaimAB.GetNextValueFromClaimInfo(filter, _question, _abEnum, out _answer);
                case ABID.PCA:
                    return GetNextValueFromPCA(filter);
                case ABID.PAYMENT_TRACKER:
                    return GetNextValueFromPaymentTracker(filter, _estData.PaymentTracker);
                case ABID.CORROSION_MITIGATION:
                    return GetNextValueFromCorrosionMitigation(filter);
                case ABID.VENDOR_INVOICE:
                    return GetNextValueFromVendorInvoice(filter);
                case ABID.PERMIT:
                    return GetNextValueFromPermitsAndFees(filter);
                case ABID.CUSTOM_ITEMS:
                    return GetNextValueFromCustomItems(next);
                case ABID.ReportQualityReview:
                case ABID.QualityReviewMisc:
                case ABID.QualityReviewHeader__RecommendationChanges:
                case ABID.QualityReviewHeader_QualityCheck:
                case ABID.QualityReviewHeader_Efficiency:
                case ABID.QualityReviewHeader_PricingAccuracy:
                case ABID.QualityReviewHeader_EstimatePosttiveChanges:
                case ABID.QualityReviewHeader_EstimateNegativeChanges:
                case ABID.QualityReviewHeader_EstimateNoChange:
                case ABID.QualityReviewHeader_Summary:
                {
                    // A ReportQualityReview pair only introduces the chain, so the pair after it
                    // is handed on. The header families are passed as they are.
                    ABPair qrFilter = filter.AnswerID == (int) ABID.ReportQualityReview? next : filter;
                    ABStatus returnStatus = QualityReviewAnswerBase.GetNextValue(qrFilter,
                        _question, _abEnum, out _answer);
                    // ItemNum is stepped back by one only after a successful quality-review
                    // answer, never after a failure.
                    if (returnStatus == ABStatus.OK)
                        _abEnum.ItemNum--;
                    return returnStatus;
                }
                case ABID.DISCOUNTED_ITEMS:
                    return GetNextValueFromDiscountedItems(filter);
                case ABID.ITEMS_BY_AGE:
                    return GetNextValueFromItemsByAge(filter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Handles chains that start with an ESTIMATE pair. With no further pair, QuestionID
        /// selects a top-level enumeration. Because next is null in that branch, the sales-tax and
        /// coverage handlers receive null and list every entry. With a further pair, that pair's
        /// question picks a contact, totals, coverage, sales-tax, checklist or XpertVars handler.
        /// </summary>
        private ABStatus GetNextValueFromEstimate(
            [NotNull] ABPair filter)
        {
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.SALES_TAX:
                        return GetNextValueFromSalesTax(next);
                    case ABID.COVERAGE:
                        return GetNextValueFromCoverage(next);
                    case ABID.SALES_TAX_W_OP_ON_TAX:
                        return GetNextValueFromSalesTaxWithOrWithoutOPOnTax(true);
                    case ABID.EST_IMAGE:
                        return GetNextValueFromEstImage();
                    case ABID.SF_PURCHASE_ORDER:
                        return GetNextValueFromSFPO();
                    case ABID.SALES_TAX_WO_OP_ON_TAX:
                        return GetNextValueFromSalesTaxWithOrWithoutOPOnTax(false);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch ((ABID) next.Question.QuestionID)
            {
                case ABID.CLIENT:
                    return GetNextValueFromClient(next);
                case ABID.CLAIM_REP:
                    return GetNextValueFromClaimRep(next);
                case ABID.ESTIMATOR:
                    return GetNextValueFromEstimator(next);
                case ABID.SALES_REP:
                    return GetNextValueFromSalesRep(next);
                case ABID.REFERENCE:
                    return GetNextValueFromReference(next);
                case ABID.CONTRACTOR:
                    return GetNextValueFromContractor(next);
                case ABID.PROPERTY_CONTACT:
                    return GetNextValueFromPropertyContact(next);
                case ABID.REPORT_TOTALS:
                    return GetNextValueFromReportTotals(next);
                case ABID.COVERAGE:
                    return GetNextValueFromCoverage(next);
                case ABID.SALES_TAX:
                    return GetNextValueFromSalesTax(next);
                case ABID.UNDERWRITING_CHECKLIST:
                    // The checklist handler gets the pair after UNDERWRITING_CHECKLIST, so it
                    // never sees the checklist pair itself.
                    return GetNextValueFromUnderwritingChecklist(next.Next);
                case ABID.XPERT_VARS:
                    var xpertVarFilter = next.Next;
                    // A scratch pair for the current question, starting with answer 0, is filled
                    // by GetIndexedAnswer for position ItemNum of the XpertVars selected by the
                    // remaining filter.
                    var pair = new ABPair(_question, new ABAnswer(0));
                    if (!_estData.Info.XpertVars.GetIndexedAnswer(
                        xpertVarFilter, _abEnum.ItemNum, pair))
                        return ABStatus.NotFound;
                    _answer = pair.Answer.Answer;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Answers the burden-tax type at position ItemNum of a component. It only answers for a
        /// component that exists and whose Div is "L". Any other component, or a missing burden
        /// entry, gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromLabBrdTax(int cmpID)
        {
            ComponentDoc component;
            if (!_estData.Get(cmpID, out component)
                || component.Div != "L")
                return ABStatus.NotFound;

            var burden = component.BurdenTaxes[_abEnum.ItemNum];
            if (burden == null)
                return ABStatus.NotFound;

            _answer = burden.Type;
            return ABStatus.OK;
        }

        /// <summary>
        /// With a null filter, it enumerates sales taxes by position and answers the position
        /// itself, ItemNum, while an entry exists there. With a filter, the pair must end the chain
        /// and the question must be SalesTaxExceptionAmount. The filter's answer then names a tax,
        /// and its exceptions are enumerated by position in the same way.
        /// </summary>
        private ABStatus GetNextValueFromSalesTax([CanBeNull] ABPair filter)
        {
            SalesTaxDoc salesTax;
            if (filter == null)
            {
                salesTax = _estData.SalesTaxes[_abEnum.ItemNum];
                if (salesTax == null)
                    return ABStatus.NotFound;

                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }

            if (filter.Next != null
                || QuestionID != ABID.SalesTaxExceptionAmount)
                return ABStatus.NotHandled;

            int taxID = filter.Answer.GetInt();
            salesTax = _estData.SalesTaxes[taxID];
            if (salesTax == null)
                return ABStatus.NotFound;

            ExceptionDoc exception = salesTax.Exceptions[_abEnum.ItemNum];
            if (exception == null)
                return ABStatus.NotFound;

            _answer = _abEnum.ItemNum;
            return ABStatus.OK;
        }

        /// <summary>
        /// Walks every sales tax in list order, counting only those whose TaxOP matches the
        /// requested mode. The answer is the tax's position in the full list, not in the filtered
        /// one. Example: with taxes [OPOnTax, other, OPOnTax], withOPOnTax true and ItemNum 1
        /// returns 2, while withOPOnTax false and ItemNum 0 returns 1.
        /// </summary>
        private ABStatus GetNextValueFromSalesTaxWithOrWithoutOPOnTax(bool withOPOnTax)
        {
            SalesTaxesDoc salesTaxes = _estData.SalesTaxes;
            SalesTaxDoc salesTax;
            var currentTaxItem = 0;
            var filteredItemCount = 0;
            if (salesTaxes.GetFirst(out salesTax))
            {
                do
                {
                    bool salesTaxWithOPOnTax = salesTax.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax;
                    if (salesTaxWithOPOnTax == withOPOnTax)
                    {
                        if (filteredItemCount == _abEnum.ItemNum)
                        {
                            _answer = currentTaxItem;
                            return ABStatus.OK;
                        }
                        filteredItemCount++;
                    }
                    currentTaxItem++;
                } while (salesTaxes.GetNext(ref salesTax));
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers the ID of the purchase-order component at position ItemNum. The first null
        /// position ends the enumeration.
        /// </summary>
        private ABStatus GetNextValueFromSFPO()
        {
            var purchaseOrderComponent = _estData.SFPurchaseOrder.Components[_abEnum.ItemNum];
            if (purchaseOrderComponent != null)
            {
                _answer = _estData.SFPurchaseOrder.Components[_abEnum.ItemNum].ID;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// With no filter, it enumerates coverage IDs. Otherwise the filter's answer is converted
        /// to an official coverage ID before any lookup below. A following pair may narrow the
        /// chain to that coverage's grouping or to one of its sublimits.
        /// </summary>
        private ABStatus GetNextValueFromCoverage(
            ABPair filter)
        {
            if (filter == null)
            {
                return GetNextCoverageID();
            }

            var next = filter.Next;
            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.GROUPING:
                        // The coverage pair itself, not the grouping pair, is passed on, together
                        // with the coverage ID and no sublimit.
                        return GetNextValueFromGrouping(filter, GetOfficialCoverageID(filter.Answer.GetInt()), null);
                    case ABID.SUBLIMIT:
                        return GetNextValueFromSublimit(next, GetOfficialCoverageID(filter.Answer.GetInt()));
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch (QuestionID)
            {
                case ABID.GROUPING:
                {
                    return GetNextValueFromGrouping(filter, GetOfficialCoverageID(filter.Answer.GetInt()), null);
                }
                case ABID.SALES_TAX:
                    // Under a coverage, sales taxes are still enumerated over the whole estimate;
                    // the coverage plays no part.
                    return GetNextValueFromSalesTax(null);

                case ABID.SUBLIMIT:
                    return GetNextSublimit(filter);

                case ABID.SALES_TAX_W_OP_ON_TAX:
                    return GetNextValueFromSalesTaxWithOrWithoutOPOnTax(true);
                case ABID.SALES_TAX_WO_OP_ON_TAX:
                    return GetNextValueFromSalesTaxWithOrWithoutOPOnTax(false);

                case ABID.STATEMENTOFLOSS:
                    return GetNextValueFromStatementOfLoss(filter);
                case ABID.ADDL_COV:
                    return GetNextValueFromAdditionalCov(filter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Enumerates the statement-of-loss items of the filter's coverage by position. It answers
        /// the position and also records it in LastAnswer.
        /// </summary>
        private ABStatus GetNextValueFromStatementOfLoss([NotNull] ABPair filter)
        {
            CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
            int oCovID = GetOfficialCoverageID(filter.Answer.GetInt());

            CoverageDoc coverage;
            // The Boolean result of GetByID is not used; the null test below decides NotFound
            // instead.
            coverages.GetByID(oCovID, out coverage);

            if (coverage == null)
                return ABStatus.NotFound;

            int itemNum = _abEnum.ItemNum;
            SOLItemDoc statementOfLoss = coverage.SOLData[itemNum];
            if (statementOfLoss != null)
            {
                _answer = itemNum;
                _abEnum.LastAnswer = itemNum;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }


        /// <summary>
        /// The filter is a sublimit pair whose answer is the sublimit ID. Grouping is allowed
        /// either as the next pair or as the question itself. Both paths pass the sublimit pair
        /// with the coverage and sublimit IDs.
        /// </summary>
        private ABStatus GetNextValueFromSublimit([NotNull] ABPair filter, int covID)
        {
            int slimitID = filter.Answer.GetInt();
            var next = filter.Next;
            if (next != null)
            {
                if (next.Question.QuestionID != (int)ABID.GROUPING)
                    return ABStatus.NotHandled;
                return GetNextValueFromGrouping(filter, covID, slimitID);
            }
            if (QuestionID != ABID.GROUPING)
                return ABStatus.NotHandled;

            return GetNextValueFromGrouping(filter, covID, slimitID);
        }

        /// <summary>
        /// Enumerates sublimit IDs of a coverage by chaining on the previous answer. The call with
        /// ItemNum 0 takes the first sublimit; each later call finds the ID stored in LastAnswer
        /// and returns the one after it. Example: with IDs [5, 9, 14], the calls return 5, then 9,
        /// then 14, and at ItemNum 3 the Count test returns NotFound.
        /// </summary>
        private ABStatus GetNextSublimit([NotNull] ABPair filter)
        {
            int oCoverageID = GetOfficialCoverageID(filter.Answer.GetInt());
            CoverageDoc coverage;
            if (!_estData.Adm.CoverageLossInfo.Coverages.GetByID(oCoverageID, out coverage))
                return ABStatus.NotFound;

            if (_abEnum.ItemNum >= coverage.SubLimits.Count)
                return ABStatus.NotFound;

            int subLimitItemID = 0;
            if (_abEnum.ItemNum == 0)
            {
                SubLimitDoc subLimit;
                if (!coverage.SubLimits.GetFirst(out subLimit))
                    return ABStatus.NotFound;
                subLimitItemID = subLimit.ID;
            }
            else
            {
                // LastAnswer is unboxed as an int, so it must hold the ID written by the previous
                // successful call.
                var prevID = (int)(object)_abEnum.LastAnswer;
                var subLimits = coverage.SubLimits;
                SubLimitDoc item;
                if (subLimits.GetFirst(out item))
                {
                    do
                    {
                        if (item.ID == prevID)
                        {
                            // When the previous sublimit was the last one, the enumeration ends
                            // with NotFound.
                            if (!subLimits.GetNext(ref item))
                                return ABStatus.NotFound;
                            subLimitItemID = item.ID;
                            break;
                        }
                    } while (subLimits.GetNext(ref item));
                }

                // A subLimitItemID still 0 means the previous ID was not in the list, which is
                // reported as Error rather than NotFound.
                if (subLimitItemID == 0)
                    return ABStatus.Error;
            }

            _answer = subLimitItemID;
            _abEnum.LastAnswer = subLimitItemID;
            return ABStatus.OK;
        }

        /// <summary>
        /// Enumerates the additional coverages tied to the filter's coverage, skipping any that
        /// CoverageIsInFilter rejects. The first call starts from the base coverage; later calls
        /// resume from the ID kept in LastAnswer. LastAnswer advances on every step, including
        /// rejected ones, so the next call resumes after them.
        /// </summary>
        private ABStatus GetNextValueFromAdditionalCov([NotNull] ABPair filter)
        {
            int oCoverageID = GetOfficialCoverageID(filter.Answer.GetInt());
            CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverage;
            if (!coverages.GetByID(oCoverageID, out coverage))
                return ABStatus.NotFound;

            CoverageDoc additionalCoverage;
            bool getfirstAddCov = _abEnum.ItemNum == 0;

            do
            {
                if (getfirstAddCov)
                {
                    // If the selected coverage is itself additional, the search starts from the
                    // coverage it belongs to. Asking from either one therefore lists the same
                    // siblings.
                    if (coverage.IsAdditionalCoverage)
                    {
                        oCoverageID = coverage.AssociatedCoverageID;
                    }
                    if (!coverages.GetFirstAdditionalCoverage(oCoverageID, out additionalCoverage))
                        return ABStatus.NotFound;

                    _abEnum.LastAnswer = additionalCoverage.ID;
                    getfirstAddCov = false;
                }
                else
                {
                    int prevID = (int)(object)_abEnum.LastAnswer;
                    if (coverages.GetByID(prevID, out additionalCoverage))
                    {
                        // The next sibling is searched under the previous entry's own
                        // AssociatedCoverageID.
                        if (!coverages.GetNextAdditionalCoverage(additionalCoverage.AssociatedCoverageID, ref additionalCoverage))
                            return ABStatus.NotFound;

                        _abEnum.LastAnswer = additionalCoverage.ID;
                    }
                    else
                        return ABStatus.Error;
                }
            } while (!CoverageIsInFilter(additionalCoverage));
            
            _answer = additionalCoverage.ID;
            return ABStatus.OK;
        }

        /// <summary>
        /// Returns true on every call, so the caller's success branch always runs.
        /// </summary>
        private bool GetProjImages(out ProjImagesDoc images)
        {
            images = _estData.Images;
            return true;
        }

        /// <summary>
        /// Enumerates report images. LastAnswer holds the array index of the last image returned,
        /// while _answer holds its image ID. At ItemNum 0 the scan starts at index 0; on later
        /// calls it starts one past the stored index. Null or excluded images are skipped. An image
        /// is accepted when all images are enabled or when its FilterID is in ImageFilterIDs.
        /// </summary>
        private ABStatus GetNextValueFromEstImage()
        {
            ProjImagesDoc images;
            if (GetProjImages(out images))
            {
                var count = images.Count;

                // LastAnswer is read as an int index, so a later call depends on the previous call
                // having stored one.
                for (int index = _abEnum.ItemNum == 0 ? 0 : (int)_abEnum.LastAnswer + 1; index < count; index++)
                {
                    var image = images[index];
                    if (image == null
                        || image.ExcludeFromReports)
                        continue;
                    if (_accumSettings.AllImages)
                    {
                        _answer = image.ID;
                        _abEnum.LastAnswer = index;
                        return ABStatus.OK;
                    }
                    if (_accumSettings.ImageFilterIDs.Contains(image.FilterID))
                    {
                        _answer = image.ID;
                        _abEnum.LastAnswer = index;
                        return ABStatus.OK;
                    }
                }
            }
            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromClient(
            ABPair filter)
        {
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromContact(_estData.Client,
                filter, _question, _abEnum, out _answer); 
        }

        private ABStatus GetNextValueFromClaimRep(
           ABPair filter)
        {
            // The claim rep is copied into a new EstimatorDoc by CloneReferenceFrom. The estimator
            // handler receives that copy rather than the stored contact.
            var claimRep = new EstimatorDoc();
            claimRep.CloneReferenceFrom(_estData.Contacts.ClaimRep);

            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromEstimator(claimRep,
                filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromSalesRep(
           ABPair filter)
        {
            // The sales rep is handled the same way as the claim rep: it is copied into a fresh
            // EstimatorDoc before delegation.
            var salesRep = new EstimatorDoc();
            salesRep.CloneReferenceFrom(_estData.Contacts.SalesRep);
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromEstimator(salesRep,
                filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromEstimator(
            ABPair filter)
        {
            // The estimator contact is passed directly, with no copy.
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromEstimator(_estData.Contacts.Estimator,
                filter, _question, _abEnum, out _answer);
        }

        private ABStatus GetNextValueFromPropertyContact(
            ABPair filter)
        {
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromPropertyContact(_estData.Contacts.PropertyContact,
                filter, _question, _abEnum, out _answer); 
        }

        private ABStatus GetNextValueFromReference(
           ABPair filter)
        {
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromReference(_estData.Contacts.Reference,
                filter, _question, _abEnum, out _answer); 
        }

        private ABStatus GetNextValueFromContractor(
            ABPair filter)
        {
            return Ixrerio.Rpt.ContactAB.ContactAB.GetNextValueFromContractor(_estData.Contacts.Contractor,
                filter, _question, _abEnum, out _answer); 
        }
        #endregion
    }
}
