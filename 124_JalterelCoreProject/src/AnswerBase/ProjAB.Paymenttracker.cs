/*
 * Answers a report question from payment tracker data by walking a chain of `ABPair` filters one
 * level at a time: coverage, then worksheet or receipts, then header, item, item activity and,
 * past that, receipts. Each level narrows the context (a coverage ID list, a header, an item, an
 * activity) and passes the next filter down. When no filter follows, it switches on `QuestionID`,
 * stores the value in the shared `_answer` field and returns `OK`. A question a level does not
 * know returns `NotHandled`, and a header, item or activity ID that does not resolve returns
 * `NotFound`. The sublimit ID list is filled only when the estimate's coverage-select setting is
 * on, and is otherwise passed on empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Entry point at the coverage level; `covID` is either a real coverage ID or one of the
        /// markers -1 and -2. `wsAmounts` may be null, and most worksheet-based answers then fall
        /// back to 0. `isForPayment` picks, for two questions, between `wsAmounts` and
        /// `PayTrackAffdAmounts.WSAmounts`.
        /// </summary>
        private ABStatus GetValueFromPaymentTrackerCov(ABPair filter, int covID, IPaymentTrackerDoc pt, PaymentTracker.WorksheetAmounts wsAmounts, bool isForPayment)
        {
            // The following filter is read first, because it decides both how -1 is expanded and
            // whether the question is answered here or deeper in the chain.
            var nextFilter = filter.Next;
            var covIDList = new CoverageIDList();
            if (covID == -1)
            {
                // With no further filter, -1 answers over the coverages in use. When the chain
                // goes on to a worksheet or loss-of-use level, it covers every coverage instead.
                covIDList = nextFilter == null ? AllUsedCoverageIDList : AllCoverageIDList;
            }
            else if (covID == -2)
            {
                // The marker -2 takes the coverage set from
                // `TokenSerializer.FilteredCoverageIDList`, the same list the `FILTER` question
                // checks membership in.
                covIDList = TokenSerializer.FilteredCoverageIDList;
            }
            else
            {
                // Any other value is used as a single coverage, so the list holds exactly one ID.
                covIDList.Add(covID);
            }
            var sublimitIDList = new SubLimitIDList();
            // Sublimits are filtered only under coverage select. Otherwise the empty list is
            // handed to the sublimit-aware calls below as it is.
            if (_estData.Estimate.Setting.CoverageTypes.CoverageSelect)
            {
                _estData.Estimate.FillWithFilteredSublimits(sublimitIDList, covIDList);
            }

            // Terminal questions are handled only when this is the last filter in the chain;
            // otherwise control falls through to the dispatch on the next filter's question.
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.BASE:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.BSC:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ADDONS:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.SALES_TAX:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.REPLACEMENT_COST:
                        // With no category filter, the precomputed worksheet total is used. With
                        // categories filtered, the payment tracker recomputes restricted to those
                        // categories, and that path does not depend on `wsAmounts` being present.
                        // The `REC_DEPREC`, `NON_REC_DEPREC` and `ACV` cases below follow the same
                        // split.
                        if (FilteredCategoryList.Count == 0)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDList, sublimitIDList) : 0;
                        }
                        else
                        {
                            _answer = pt.GetReplacementCost(covIDList, sublimitIDList, FilteredCategoryList);
                        }
                        return ABStatus.OK;

                    case ABID.SF_ESTIMATE_TOTAL_LESS_FEES:
                        // Fees are gathered per coverage from the report totals, summed and
                        // rounded to cents before the subtraction. For example, an SF total of
                        // 1200.456 rounds to 1200.46, and fees of 100 and 50.2 sum to 150.2,
                        // giving 1050.26.
                        var totalFees = SysMath.Round((covIDList.Select(cov => _projAmounts.ReportTots.GetPermitAndFeesByCov(cov)).Sum()), 2);
                        var sfEstTotal = wsAmounts != null ? SysMath.Round(wsAmounts.GetWorksheetDataPiece(PTDataPiece.SFEstimateTotal, covIDList, sublimitIDList), 2) : 0;
                        // The difference is rounded again so the stored answer carries two
                        // decimals.
                        _answer = SysMath.Round(sfEstTotal - totalFees, 2);
                        return ABStatus.OK;

                    case ABID.SF_ACV_SUBTOTAL:
                        _answer = wsAmounts != null ? wsAmounts.GetSFACVSubtotal(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.SF_AMOUNT_DUE_CUSTOMER:
                        _answer = wsAmounts != null ? wsAmounts.GetTotalPaymentPending(covIDList) : 0;
                        // When printing from the payment tracker, the current payment is added to
                        // the pending total. For example, 500 pending plus a current payment of
                        // 200 gives 700. The `wsAmounts` check keeps the call from running on a
                        // missing worksheet.
                        if (PrintingFromPaymentTracker && wsAmounts != null)
                        {
                            _answer = (double) _answer + wsAmounts.GetCurrentPaymentAmount(covIDList);
                        }
                        return ABStatus.OK;

                    case ABID.DIRECT_REPLACEMENT:
                        _answer = wsAmounts != null ? wsAmounts.GetDirectReplacement(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.PERMIT_AND_FEES:
                        // Permits and fees come from the payment tracker document with the
                        // estimate passed in, not from `wsAmounts`, so this answer does not fall
                        // back to 0 when `wsAmounts` is null.
                        _answer = pt.GetPermitsAndFees(_estData.Estimate, covIDList);
                        return ABStatus.OK;

                    case ABID.REC_DEPREC:
                        if (FilteredCategoryList.Count == 0)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, sublimitIDList) : 0;
                        }
                        else
                        {
                            _answer = pt.GetRecoverableDepreciation(covIDList, sublimitIDList, FilteredCategoryList);
                        }
                        return ABStatus.OK;

                    case ABID.NON_REC_DEPREC:
                        if (FilteredCategoryList.Count == 0)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, sublimitIDList) : 0;
                        }
                        else
                        {
                            _answer = pt.GetNonRecoverableDepreciation(covIDList, sublimitIDList, FilteredCategoryList);
                        }
                        return ABStatus.OK;

                    case ABID.ACV:
                        if (FilteredCategoryList.Count == 0)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.ACV, covIDList, sublimitIDList) : 0;
                        }
                        else
                        {
                            _answer = pt.GetACV(covIDList, sublimitIDList, FilteredCategoryList);
                        }
                        return ABStatus.OK;

                    case ABID.ACV_TOTAL:
                        _answer = wsAmounts != null ? wsAmounts.GetACVTotal(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.COINSURANCE:
                        // Coinsurance, exceeding limits, deductible and settlement factor are read
                        // straight from the payment tracker document for the coverage list.
                        _answer = pt.GetCoinsuranceACV(covIDList);
                        return ABStatus.OK;

                    case ABID.EXCEEDING_LIMITS:
                        _answer = pt.GetAmountOverLimitsACV(covIDList);
                        return ABStatus.OK;

                    case ABID.SF_LESS_AMOUNT_OVER_LIMITS:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.SFOverage, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.DEDUCT:
                        _answer = pt.GetDeduct(covIDList);
                        return ABStatus.OK;

                    case ABID.SALVAGE_INSURED:
                        _answer = wsAmounts != null ? wsAmounts.GetSalvageInsured(covIDList) :0;
                        return ABStatus.OK;

                    case ABID.SETTLEMENT:
                        _answer = pt.GetSettlementFactor(covIDList);
                        return ABStatus.OK;

                    case ABID.ACV_TOTAL_SETTLEMENT:
                        _answer = wsAmounts != null ? wsAmounts.GetTotalAcvSettlement(covIDList, sublimitIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ADJUSTED_ACV:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.AdjustedTotal, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ADJUSTED_ACV_SETTLEMENT:
                        _answer = wsAmounts != null ? wsAmounts.GetAdjACVSet(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ACTUAL_REPL_COST:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.ARC, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ADVANCED_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetAdvancesPaid(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ACV_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetACVPaid(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ACV_PMTS_IGNORE_LAST_PMT:
                        _answer = pt.GetACVPaymentsAFFD(covIDList);
                        return ABStatus.OK;

                    case ABID.DEFERRED:
                        // For a payment, the deferred adjustment comes from the worksheet amounts
                        // passed in. Otherwise it comes from `PayTrackAffdAmounts`, which is used
                        // without a null check.
                        if (isForPayment)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetDeferredPaymentAdjustment(covIDList) : 0;
                        }
                        else
                        {
                            _answer = PayTrackAffdAmounts.WSAmounts.GetDeferredPaymentAdjustment(covIDList);
                        }
                        return ABStatus.OK;

                    case ABID.ACV_PAID:
                        _answer = wsAmounts != null ? wsAmounts.GetACVPaid(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.OUTSTANDING_ACV:
                        _answer = wsAmounts != null ? wsAmounts.GetOutstandingACVSettlementCov(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.OUTSTANDING_ACV_ADJ:
                        _answer = wsAmounts != null ? wsAmounts.GetEffectiveOutstandingACVSettlementCov(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.OUTSTANDING_ACV_ADJ_IGNORE_LAST_PMT:
                        // The same payment/non-payment split as `DEFERRED`, but this call also
                        // takes the sublimit list.
                        if (isForPayment)
                        {
                            _answer = wsAmounts != null ? wsAmounts.GetEffectiveOutstandingACVSettlement(covIDList, sublimitIDList) : 0;
                        }
                        else
                        {
                            _answer = PayTrackAffdAmounts.WSAmounts.GetEffectiveOutstandingACVSettlement(covIDList, sublimitIDList);
                        }
                        return ABStatus.OK;

                    case ABID.RCB_ESTIMATED_TOTAL:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.RCB_PAID:
                        // This call takes the single `covID` argument as given, not the expanded
                        // coverage list.
                        _answer = wsAmounts != null ? wsAmounts.GetRCPaid(covID) : 0;
                        return ABStatus.OK;

                    case ABID.RCB_PAID_DEL_ITMS:
                        // The estimate's `UseFixedCodeForDefect` check chooses between the reduced
                        // and the total RCB-paid figure for deleted items; both calls pass -1 as
                        // the second argument.
                        _answer = wsAmounts != null ? (_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982) ? wsAmounts.GetReducedRCBPaidOfDeletedItems(covIDList, -1) : wsAmounts.GetTotalRCBPaidOfDeletedItems(covIDList, -1)) : 0;
                        return ABStatus.OK;

                    case ABID.RCB_ESTIMATED_REMAINING:
                        _answer = wsAmounts != null ? wsAmounts.GetRCBEstRem(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.RCB_DEFERRED_PAYMENT:
                        _answer = wsAmounts != null ? wsAmounts.GetRCBDeferredPaymentCov(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.ALE_PAYMENTS:
                        // The three loss-of-use cases share one payment tracker call and differ
                        // only in the `LossOfUseCoverageType` they pass.
                        _answer = pt.GetTotalLossOfUsePayments(_estData.Estimate, covIDList, LossOfUseCoverageType.ALE);
                        return ABStatus.OK;

                    case ABID.FAIR_RENTAL_PAYMENTS:
                        _answer = pt.GetTotalLossOfUsePayments(_estData.Estimate, covIDList, LossOfUseCoverageType.FairRental);
                        return ABStatus.OK;

                    case ABID.CIVIC_AUTH_PAYMENTS:
                        _answer = pt.GetTotalLossOfUsePayments(_estData.Estimate, covIDList, LossOfUseCoverageType.CivilAuthority);
                        return ABStatus.OK;

                    case ABID.LOSS_OF_USE_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetTotLOUPaid(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.SF_NON_LOSS_OF_USE_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetTotNonLOUPaid(covIDList) : 0;
                        // This is the mirror of `SF_AMOUNT_DUE_CUSTOMER`: when printing from the
                        // payment tracker, the current payment is taken out of non-loss-of-use
                        // paid. For example, 1000 paid minus a current payment of 200 gives 800.
                        if (PrintingFromPaymentTracker && wsAmounts != null)
                        {
                            _answer = (double)_answer - wsAmounts.GetCurrentPaymentAmount(covIDList);
                        }
                        return ABStatus.OK;

                    case ABID.NON_LOSS_OF_USE_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetTotNonLOUPaid(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.TOTAL_PAYMENTS:
                        _answer = wsAmounts != null ? wsAmounts.GetTotalPayments(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.TOTAL_PAYMENTS_PENDING:
                        _answer = wsAmounts != null ? wsAmounts.GetTotalPaymentPending(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.SALVAGE:
                        _answer = wsAmounts != null ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalvageTotal, covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.TOTAL_INDEMNITY:
                        _answer = wsAmounts != null ? wsAmounts.GetTotalIndemnityCosts(covIDList) : 0;
                        return ABStatus.OK;

                    case ABID.OVERAGE:
                        var _overage = wsAmounts != null ? wsAmounts.GetOverpayment(covIDList) : 0;
                        // The plain overpayment is stored first, so it stands unless the profile
                        // branch below replaces it.
                        _answer = _overage;
                        // For profile "2T", a negative outstanding ACV settlement is set against
                        // the overpayment, and the result is clamped at zero. For example, an
                        // overage of 100 with an outstanding ACV of -30 gives 70, and an
                        // outstanding ACV of -150 gives 0. This branch applies only when wsAmounts
                        // is present.
                        if (wsAmounts != null && _estData.GetGeneralDataProvider().GetProfileCode() == "2T")
                        {
                            var oACVValue = wsAmounts.GetOutstandingACVSettlementCov(covIDList);
                            if (SysMath.CompareDoubles(oACVValue, 0) < 0)
                                _answer = SysMath.AtLeastZero((double)_overage + oACVValue);
                        }
                        return ABStatus.OK;

                    case ABID.FILTER:
                        // This answers a boolean: whether the raw `covID` argument appears in the
                        // token serializer's filtered coverage list.
                        _answer = TokenSerializer.FilteredCoverageIDList.Contains(covID);
                        return ABStatus.OK;

                    case ABID.HAS_RECEIPT_ITEMS:
                        // This checks only the single `covID` passed in, not the list expanded
                        // above, so a marker value such as -1 is placed in the list as is.
                        var tempCoveredIDList = new CoverageIDList();
                        tempCoveredIDList.Add(covID);
                        // With `AllCategories` set, null is passed as the category list; otherwise
                        // the marked categories are passed. `Any()` turns the non-empty result
                        // into a yes/no answer.
                        _answer = pt.Worksheet.GetNonEmpty(tempCoveredIDList, AccumSettings.AllCategories ? null : AccumSettings.MarkedCats, true, true).Any();
                        return ABStatus.OK;

                    case ABID.HAS_ITEMS:
                        var catList = AccumSettings.AllCategories ? null : AccumSettings.MarkedCats;
                        // Unlike `HAS_RECEIPT_ITEMS`, this uses the full expanded coverage list
                        // and passes false for both trailing flags.
                        _answer = pt.Worksheet.GetNonEmpty(covIDList, catList, false, false).Any();
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // When the chain continues, only worksheet, receipts and loss-of-use filters are
            // routed onward; anything else is not handled at the coverage level.
            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.WORKSHEET:
                case ABID.RECEIPTS:
                    // Worksheet and receipts filters share one path, which carries the already
                    // expanded coverage list.
                    return GetValueFromPaymentTrackerWorksheet(nextFilter, covIDList);

                case ABID.LOSS_OF_USE:
                    return GetValueFromPaymentTrackerLossOfUse(nextFilter, covIDList);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The worksheet level only forwards to a header; a worksheet filter that ends the chain
        /// answers nothing.
        /// </summary>
        private ABStatus GetValueFromPaymentTrackerWorksheet(ABPair filter, CoverageIDList covIDList)
        {
            var nextFilter = filter.Next;
            if (nextFilter == null)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.HEADER:
                    // Null is passed as the category list here, the value the coverage level uses
                    // when all categories are selected.
                    return GetValueFromPaymentTrackerHeader(nextFilter, covIDList, null);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves the header by the ID in the filter's answer, then either answers a header-level
        /// total for the given coverages, sublimits and categories, or forwards to an item.
        /// </summary>
        private ABStatus GetValueFromPaymentTrackerHeader(ABPair filter, Jalterel.Core.Collections.CoverageIDList covIDList, IReadOnlySet<string> catList)
        {
            var pt = _estData.Estimate.PaymentTracker;
            // An unknown header ID stops the walk with `NotFound` before any sublimit work is
            // done.
            if (!_estData.Estimate.Get(filter.Answer.GetInt(), out IPTHeaderDoc header))
            {
                return ABStatus.NotFound;
            }

            var nextFilter = filter.Next;
            // The sublimit list is rebuilt here from the coverage list, because the coverage
            // level's list is not passed down.
            var tempSubLimitIDList = new SubLimitIDList();
            if (_estData.Estimate.Setting.CoverageTypes.CoverageSelect)
            {
                _estData.Estimate.FillWithFilteredSublimits(tempSubLimitIDList, covIDList);
            }

            // Most totals are computed by the header from the payment tracker `pt`; `ACV_PAID` is
            // the one call that does not take `pt`.
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.NAME:
                        _answer = header.Name;
                        return ABStatus.OK;
                    case ABID.BASE:
                        _answer = header.GetBaseAmount(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.BSC:
                        _answer = header.GetBSC(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.ADDONS:
                        _answer = header.GetAddons(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.SALES_TAX:
                        _answer = header.GetSalesTax(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.REPLACEMENT_COST:
                        _answer = header.GetReplacementCost(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.REC_DEPREC:
                        _answer = header.GetRecoverableDepreciation(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.NON_REC_DEPREC:
                        _answer = header.GetNonRecoverableDepreciation(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.ACV:
                        _answer = header.GetACV(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.SALVAGE_INSURED:
                        _answer = header.GetSalvageInsured(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.ADJUSTED_ACV:
                        _answer = header.GetAdjustedTotal(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.ACV_PAID:
                        _answer = header.GetACVPaid(covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.ACTUAL_REPL_COST:
                        _answer = header.GetARC(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.RCB_ESTIMATED_TOTAL:
                        _answer = header.GetRCBEstimatedTotal(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.RCB_PAID:
                        _answer = header.GetRCBPaid(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.RCB_ESTIMATED_REMAINING:
                        _answer = header.GetRCBEstimatedRemaining(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.RCB_DEFERRED_PAYMENT:
                        _answer = header.GetRCBDeferredPayment(pt, covIDList, tempSubLimitIDList, catList);
                        return ABStatus.OK;
                    case ABID.HAS_RECEIPT_ITEMS:
                        // Only the boolean result is kept as the answer; the item found through
                        // the out parameter is discarded.
                        _answer = header.GetFirstNonEmpty(out IPTItemDoc dummyPTItem, covIDList, catList, true, true);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // Only a `PT_ITEM` filter continues past a header, and its answer supplies the item
            // ID.
            if ((ABID)nextFilter.Question.QuestionID == ABID.PT_ITEM)
            {
                var itemID = nextFilter.Answer.GetInt();
                return GetValueFromPaymentTrackerItem(nextFilter, itemID);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves a payment tracker item by ID, then answers an item-level field or forwards to
        /// one of its activities.
        /// </summary>
        private ABStatus GetValueFromPaymentTrackerItem(ABPair filter, int itemID)
        {
            // Both a failed lookup and a null item give `NotFound`, so the cases below can
            // dereference `item` freely.
            if (!_estData.Estimate.Get(itemID, out IPTItemDoc item) || item == null)
            {
                return ABStatus.NotFound;
            }

            var nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.CAT:
                        _answer = item.Cat;
                        return ABStatus.OK;

                    case ABID.SEL:
                        _answer = item.Sel;
                        return ABStatus.OK;

                    case ABID.DESC:
                        // The description is translated for display using the item's category and
                        // selector, and the flag comes from the estimate's
                        // `EmbeddedPL.NonEnglishBased`.
                        _answer = _estData.GetGeneralDataProvider().GetTranslator().ItemDescToDisplay(item.Cat, item.Sel, item.Desc, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                        return ABStatus.OK;

                    case ABID.PREFIXED_DESC:
                        // At the item level no activity is known, so null stands in for the
                        // activity argument and the item's own `IsPWI()` supplies the flag.
                        _answer = PayTrackInfo.GetTranslatedItemDesc(item, null, item.IsPWI(), false);
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // Only an `ACT` filter continues past an item, and its answer holds the activity ID.
            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.ACT:
                    var itemActID = nextFilter.Answer.GetInt();
                    return GetValueFromPaymentTrackerItemAct(nextFilter, item, itemActID);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Resolves one activity of an item and answers its amounts and attributes; the item is
        /// passed along because several activity calls need it.
        /// </summary>
        private ABStatus GetValueFromPaymentTrackerItemAct(ABPair filter, IPTItemDoc item, int itemActID)
        {
            // As at the item level, a failed lookup and a null result both give `NotFound`.
            if (!_estData.Estimate.Get(itemActID, out IPTItemActDoc act) || act == null)
            {
                return ABStatus.NotFound;
            }

            var nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        // Unlike `PREFIXED_DESC` on the item, this passes the activity's own code
                        // and PWI flag into the translated description.
                        _answer = PayTrackInfo.GetTranslatedItemDesc(item, act.Act, act.IsPWI, false);
                        return ABStatus.OK;

                    case ABID.LINE_ITEM_NUM:
                        // The line number is worked out from the activity together with its parent
                        // item, not stored on the activity alone.
                        _answer = act.LineNumber(item);
                        return ABStatus.OK;

                    case ABID.SUPPLEMENT:
                        _answer = act.SupplementNum;
                        return ABStatus.OK;

                    case ABID.ACT:
                        _answer = act.Act;
                        return ABStatus.OK;
                    case ABID.BASE:
                        _answer = act.BaseAmount;
                        return ABStatus.OK;
                    case ABID.BSC:
                        _answer = act.BSCAmount;
                        return ABStatus.OK;
                    case ABID.ADDONS:
                        _answer = act.GetAddons();
                        return ABStatus.OK;
                    case ABID.SALES_TAX:
                        _answer = act.GetSalesTax();
                        return ABStatus.OK;
                    case ABID.REPLACEMENT_COST:
                        _answer = act.GetReplacementCost();
                        return ABStatus.OK;
                    case ABID.REC_DEPREC:
                        _answer = act.RecDepreciation;
                        return ABStatus.OK;
                    case ABID.NON_REC_DEPREC:
                        _answer = act.NonRecDepreciation;
                        return ABStatus.OK;
                    case ABID.ACV:
                        _answer = act.GetACV();
                        return ABStatus.OK;
                    case ABID.SALVAGE_INSURED:
                        _answer = act.SalvageInsured;
                        return ABStatus.OK;
                    case ABID.ADJUSTED_ACV:
                        _answer = act.AdjustedTotal();
                        return ABStatus.OK;
                    case ABID.ACTUAL_REPL_COST:
                        // `ARC` is nullable, so an activity without an actual replacement cost
                        // answers 0.
                        _answer = act.ARC ?? 0;
                        return ABStatus.OK;
                    case ABID.RCB_ESTIMATED_TOTAL:
                        // The RCB estimated total and remaining amounts are computed against
                        // `PayTrackInfo.PaymentTracker` and the parent item, not the `pt` used at
                        // the header level.
                        _answer = act.RCBEstimatedTotal(PayTrackInfo.PaymentTracker, item);
                        return ABStatus.OK;
                    case ABID.RCB_PAID:
                        _answer = act.RCBPaid;
                        return ABStatus.OK;
                    case ABID.RCB_ESTIMATED_REMAINING:
                        _answer = act.RCBEstimatedRemaining(PayTrackInfo.PaymentTracker, item);
                        return ABStatus.OK;
                    case ABID.RCB_DEFERRED_PAYMENT:
                        _answer = act.GetRCBDeferredPayment(PayTrackInfo.PaymentTracker);
                        return ABStatus.OK;
                    case ABID.RCB_DEFERRED_NOTE:
                        _answer = act.RCBDeferredNote;
                        return ABStatus.OK;
                    case ABID.DELETED:
                        _answer = act.Deleted;
                        return ABStatus.OK;
                    case ABID.QTY:
                        _answer = act.Quantity;
                        return ABStatus.OK;
                    case ABID.RECEIPTS:
                        // At this level `RECEIPTS` answers only whether the activity has receipts;
                        // the same question as a following filter descends into them instead.
                        _answer = act.HasReceipts();
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // The only filter accepted below an activity is `RECEIPTS`, which hands the resolved
            // activity on to the receipts level.
            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.RECEIPTS:
                    return GetValueFromPaymentTrackerItemActReceipts(nextFilter, act);
            }

            return ABStatus.NotHandled;
        }
    }
}
