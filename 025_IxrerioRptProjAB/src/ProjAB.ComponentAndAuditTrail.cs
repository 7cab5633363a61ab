/*
 * Answers report questions about one estimate by reading its components, coverage-filtered
 * component amounts, PWI and non-PWI splits, session and ownership statistics, audit trail entries
 * and sketch takeoffs. Each method switches on the current QuestionID and writes the result into
 * the shared _answer field. It returns an ABStatus that tells the caller whether a value was
 * produced (OK), the component was absent (NotFound) or the question could not be answered
 * (NotHandled). Filters arrive as a linked chain of ABPair objects: the pair's Question picks the
 * branch, its Answer supplies an index or coverage id, and Next hands the rest of the chain to a
 * more specific method. Session, ownership and audit lookups cache the last document and its
 * number in fields, so repeated questions about the same entry reuse it, and their times pass
 * through GetEstTimeZoneConverted before being returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Core.Data;
using Core.Data.ThirdPartyApps;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PL;
using System.Dynamic;
using Ixrerio.Data.PLDoc;
using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;

namespace Ixrerio.Rpt.ProjAB
    {
    /// <summary>
	/// Contains logic to retrieve a question's answer from an estimate.
	/// </summary>
	public partial class ProjAB : AnswerBase, IEstDataAB
        {
        /// <summary>
        /// Works in two stages. The first switch answers at once every question that needs only the
        /// ComponentInfo, returning NotFound when cmpInfo is null. The questions that need the
        /// ComponentDoc break out to the document lookup below. isFakeCreditBsc makes lookups use
        /// FakeCmpOrigID and turns money answers into credit amounts through
        /// Calculate.CreditAmount.
        /// </summary>
        private ABStatus GetValueFromComponent(ComponentInfo cmpInfo, bool isFakeCreditBsc)
            {
            // Stays -1 when cmpInfo is null; the document questions then look up id -1 and return
            // NotHandled if EstData.Get finds nothing.
            int cmpID = -1;
            bool copmInfoExists = false;
            if (cmpInfo != null)
                {
                // A fake credit BSC entry is looked up through the component it was derived from,
                // not through its own CmpID.
                cmpID = !isFakeCreditBsc ? cmpInfo.CmpID : cmpInfo.FakeCmpOrigID;
                copmInfoExists = true;
                }

            ComponentDoc cmpDoc;
            switch (QuestionID)
                {
                // Answered even when cmpInfo is null, which gives false.
                case ABID.CmpInfoExists_213:
                    _answer = copmInfoExists;
                    return ABStatus.OK;
                case ABID.CmpDiv_62:
                case ABID.CmpCode_28:
                case ABID.CmpDesc_61:
                case ABID.CmpUnit_206:
                case ABID.UNIT_PRICE:
                case ABID.IS_TAXABLE:
                case ABID.IS_CONT_SUPP:
                case ABID.PRICE_CHANGED:
                case ABID.BSC_QTY:
                case ABID.CmpRcvdPrm_496:
                case ABID.BSC_DESC:
                case ABID.BSC_QTY_CHANGED:
                case ABID.APPLY_TEXT:
                case ABID.APPLY:
                    // Simple things that can be returned regardless of whether or not the cmpInfo is NULL.
                    break;
                // These questions read the ComponentInfo object itself, so they need it to exist;
                // each inner case returns, so none of them fall through to the ComponentDoc stage.
                case ABID.EXT_PRICE_DIFF:
                case ABID.BSC_IS_PWI_ONLY:
                case ABID.LABOR_UNITS:
                case ABID.BSC_AMT:
                case ABID.QTY:
                case ABID.CmpExtendedAmount_270:
                case ABID.UNADJ_QTY:
                case ABID.BSC_IS_OP:
                case ABID.CmpBscFactoredInCoveragesAmounts_2317:
                case ABID.CmpBscUnfactoredInCoveragesAmounts_2318:
                    if (!copmInfoExists)
                        {
                        // Return early because none of the rest of the code depends on the component existing.
                        // Returning early has the advantage of not returning Unavailable below which would be useless.
                        // It is so useless that it messes up reports so we cannot do it.
                        return ABStatus.NotFound;
                        }

                    // The inner switch repeats the outer case labels and every branch returns, so
                    // control never reaches the code after the outer switch from this group.
                    switch (QuestionID)
                        {
                        case ABID.EXT_PRICE_DIFF:
                            // The rounding check compares the document's unit price against the
                            // component info, using the same include flags (true, true, false) as
                            // QTY.
                            if (EstData.Get(cmpID, out cmpDoc))
                                {
                                _answer = cmpInfo.HasRoundingIssue(EstData.GetComponentUnitPrice(cmpDoc), true, true, false);
                                return ABStatus.OK;
                                }

                            return ABStatus.NotHandled;
                        case ABID.BSC_IS_PWI_ONLY:
                            _answer = cmpInfo.BscIsPwiOnly;
                            return ABStatus.OK;
                        case ABID.LABOR_UNITS:
                            // Passing true for both flags counts non-PWI and PWI quantities
                            // together.
                            return GetCmpLaborUnits(cmpID, cmpInfo, true, true);
                        case ABID.BSC_AMT:
                            _answer = cmpInfo.GetBscAmt(_projAmounts.Settings);
                            return ABStatus.OK;
                        case ABID.QTY:
                            _answer = cmpInfo.GetQty(true, true, false);
                            return ABStatus.OK;
                        case ABID.CmpExtendedAmount_270:
                            double amt = cmpInfo.ExtendedAmount;
                            // For a fake credit entry the same extended amount is passed through
                            // Calculate.CreditAmount, as is the unit price below.
                            _answer = !isFakeCreditBsc ? amt : Calculate.CreditAmount(amt);
                            return ABStatus.OK;
                        case ABID.UNADJ_QTY:
                            _answer = cmpInfo.GetUnadjustedQty(true, true, false);
                            return ABStatus.OK;
                        case ABID.BSC_IS_OP:
                            _answer = cmpInfo.BscIsOP;
                            return ABStatus.OK;
                        case ABID.CmpBscFactoredInCoveragesAmounts_2317:
                            // The two coverage questions differ only in the coverage id set
                            // passed, FactoredCoverages for 2317 and UnfactoredCoverages for 2318.
                            _answer = cmpInfo.GetBscAmt(FactoredCoverages.CoverageIDs, _projAmounts.Settings);
                            return ABStatus.OK;
                        case ABID.CmpBscUnfactoredInCoveragesAmounts_2318:
                            _answer = cmpInfo.GetBscAmt(UnfactoredCoverages.CoverageIDs, _projAmounts.Settings);
                            return ABStatus.OK;
                        default:
                            // Unhandled question.
                            Debug.Assert(false);
                            return ABStatus.NotHandled;
                        }
                // Questions outside both groups are not answered by this method.
                default:
                    // Unhandled question.
                    Debug.Assert(false);
                    return ABStatus.NotHandled;
                }   // End switch.

            // All cases after this point actually require the ComponentDoc so it is not being left NULL anywhere.

            if (EstData.Get(cmpID, out cmpDoc))
                {
                switch (QuestionID)
                    {
                    case ABID.CmpDiv_62:
                        _answer = cmpDoc.Div;
                        break;
                    case ABID.CmpCode_28:
                        // Code and description go through Translator for display instead of being
                        // returned as stored in the document.
                        _answer = Translator.CmpCodeToDisplay(cmpDoc.Div, cmpDoc.Code);
                        break;
                    case ABID.CmpDesc_61:
                        _answer = Translator.CmpDescToDisplay(cmpDoc.Div, cmpDoc.Code, cmpDoc.Desc);
                        break;
                    case ABID.CmpUnit_206:
                        string displayUnits = cmpDoc.Unit;
                        // The stored unit code is turned into its display text.
                        displayUnits = Translator.UnitCodeToDisplay(displayUnits);
                        _answer = displayUnits;
                        break;
                    case ABID.UNIT_PRICE:
                        {
                        double unitAmount = EstData.GetComponentUnitPrice(cmpDoc);
                        _answer = !isFakeCreditBsc ? unitAmount : Calculate.CreditAmount(unitAmount);
                        }
                        break;
                    case ABID.IS_TAXABLE:
                        _answer = cmpDoc.Taxable;
                        break;
                    case ABID.IS_CONT_SUPP:
                        _answer = cmpDoc.ContractorSupplied;
                        break;
                    case ABID.PRICE_CHANGED:
                        _answer = cmpDoc.PriceModified;
                        break;
                    case ABID.BSC_QTY:
                        _answer = cmpDoc.BscQty;
                        break;
                    case ABID.BSC_DESC:
                        _answer = cmpDoc.BscDesc;
                        break;
                    case ABID.BSC_QTY_CHANGED:
                        _answer = cmpDoc.BscQtyModified;
                        break;
                    case ABID.APPLY:
                        // APPLY gives the apply type as an int, while APPLY_TEXT below gives its
                        // display string.
                        _answer = ((int)EstData.GetBscApplyType(cmpDoc));
                        break;
                    case ABID.APPLY_TEXT:
                        _answer = EstData.GetBscApplyTextForDisplay(cmpDoc);
                        break;
                    case ABID.CmpRcvdPrm_496:
                        // True only when all three hold: the labor cost model is PWI, the
                        // efficiencies type is CSV and the document's BscApplies is set.
                        _answer = (EstData.Prm.LaborCostModel == LCMChoice.PWI && EstData.LaborEfficienciesType == LaborEfficienciesType.CSV && cmpDoc.BscApplies);
                        break;
                    // Each question that breaks out of the first switch has a case here, so this
                    // branch is reached only if the two case lists stop matching.
                    default:
                        // Unhandled question
                        Debug.Assert(false);
                        break;
                    }   // End switch.
                }
            else
                {
                return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }   // End GetValueFromComponent().

        /// <summary>
        /// Produces labor units only for components whose document unit is exactly "HR" (ordinal
        /// string equality). It takes the unadjusted quantity, filtered by the two include flags,
        /// and converts it through Calculate.CmpLabUnits using _accumSettings.UnitsPerHour. Every
        /// other case returns NotHandled.
        /// </summary>
        private ABStatus GetCmpLaborUnits(int cmpID, [NotNull] ComponentInfo cmpInfo, bool includeNonPwi, bool includePwi)
            {
            ComponentDoc cmpDoc;
            if (EstData.Get(cmpID, out cmpDoc))
                {
                // Reset before the unit check, so a found component with another unit leaves 0 in
                // _answer while NotHandled is returned.
                _answer = 0d;
                if (cmpDoc.Unit == "HR")
                    {
                    // The final flag passed is false here, as in every quantity call in this
                    // class.
                    double cmpUnits = cmpInfo.GetUnadjustedQty(includeNonPwi, includePwi, false);
                    _answer = Calculate.CmpLabUnits(cmpUnits, _accumSettings.UnitsPerHour);
                    return ABStatus.OK;
                    }
                }
            return ABStatus.NotHandled;
            }

        /// <summary>
        /// The filter must be a CmpCovID pair whose answer names one coverage, or all of them. With
        /// no further pair, the question is answered from cmpInfo restricted to that coverage. With
        /// a BscDiv pair next, the coverage type is set and the chain continues into the
        /// component's ActivityBreakdown from _projAmounts.BSCList.
        /// </summary>
        private ABStatus GetValueFromComponentCov([NotNull] ComponentInfo cmpInfo, [NotNull] ABPair filter, bool isFakeCreditBsc)
            {
            if (filter.Question.QuestionID != (int)ABID.CmpCovID_202)
                {
                // Corruption or something changed.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            int covID;
            if (filter.Answer.AllAnswers)
                {
                // -1 is the any-coverage value passed on to GetQty, GetBscAmt and GetFirstNonZero
                // below.
                covID = -1;
                }
            else
                {
                covID = filter.Answer.GetInt();
                }

            ABPair firstFilterInSeries = filter.Next;
            if (firstFilterInSeries == null)
                {
                ComponentDoc cmpDoc;
                switch (QuestionID)
                    {
                    case ABID.CmpCovID_202:
                        // Echoes the chosen coverage id back, -1 when all answers were selected.
                        _answer = covID;
                        break;
                    case ABID.FIRST_NON_ZERO:
                        return GetFirstNonZero(cmpInfo, covID, null);
                    case ABID.QTY:
                        _answer = cmpInfo.GetQty(covID, true, true, false);
                        break;
                    case ABID.UNADJ_QTY:
                        _answer = cmpInfo.GetUnadjustedQty(covID, true, true, false);
                        break;
                    case ABID.CmpBscIsPrimary_2366:
                    case ABID.CmpBscIsSecondary_2367:
                        // Primary passes true and Secondary false, so GetFirstNonZero only
                        // considers factored or unfactored coverages respectively; FIRST_NON_ZERO
                        // passes null for no restriction.
                        return GetFirstNonZero(cmpInfo, covID, QuestionID == ABID.CmpBscIsPrimary_2366);
                    case ABID.BSC_AMT:
                        _answer = cmpInfo.GetBscAmt(covID, _projAmounts.Settings);
                        break;
                    case ABID.BSC_QTY:
                        {
                        // Same id choice as in GetValueFromComponent: a fake credit entry reads
                        // the BscQty of its original component.
                        int cmpIDToUseForBscQty = !isFakeCreditBsc ? cmpInfo.CmpID : cmpInfo.FakeCmpOrigID;
                        if (EstData.Get(cmpIDToUseForBscQty, out cmpDoc))
                            {
                            // The coverage's BSC fraction scales the document's quantity, so a
                            // fraction of 0.25 with BscQty 8 gives 2.
                            _answer = cmpInfo.GetBscQtyFrac(covID, _projAmounts.Settings) * cmpDoc.BscQty;
                            }
                        else
                            {
                            return ABStatus.NotHandled;
                            }
                        break;
                        }
                    case ABID.CmpFactoredIsValidCoverage_2294:
                        // Plain membership test of covID in _projAmounts.FactoredCoverages; with
                        // all answers selected, -1 is what gets tested.
                        _answer = _projAmounts.FactoredCoverages.Contains(covID);
                        break;
                    default:
                        // Corrupted or changed.
                        Debug.Assert(false);
                        return ABStatus.NotHandled;
                    }
                }
            else if (firstFilterInSeries.Question.QuestionID == (int)ABID.BscDiv_3)
                {
                // SetCoverageType is applied only for a specific coverage; with all coverages
                // selected the type is left as it is.
                if (covID != -1)
                    {
                    SetCoverageType(covID, firstFilterInSeries);	// Handles error checking.
                    }

                ActivityBreakdown activityBreakdown;
                // The activity breakdown is keyed by cmpInfo.CmpID; a component with no entry
                // yields NotHandled.
                if (_projAmounts.BSCList.TryGetValue(cmpInfo.CmpID, out activityBreakdown))
                    {
                    // The BscDiv pair and anything after it are handed on whole, so the activity
                    // breakdown code sees the rest of the chain.
                    return GetValueFromActivityBreakdown(activityBreakdown, filter.Next);
                    }

                return ABStatus.NotHandled;
                }
            else
                {
                // Corrupted or changed.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }

        /// <summary>
        /// Sets _answer to true when the component's BSC amount for covID is non-zero and no
        /// coverage earlier in TokenSerializer.FilteredCoverageIDList has a non-zero amount that
        /// passes the factored filter. getFactored null accepts any coverage; true or false
        /// requires FactoredCoverages.ContainsKey to give the same value. A zero amount leaves
        /// false, and OK is returned in every case.
        /// </summary>
        private ABStatus GetFirstNonZero([NotNull] ComponentInfo cmpInfo, int covID, bool? getFactored)
            {
            _answer = false;
            if (SysMath.IsZero(cmpInfo.GetBscAmt(covID, _projAmounts.Settings)) == false)
                {
                // The any-coverage value and _firstCovID are answered true at once when the
                // factored filter matches. Otherwise they fall through to the scan, where an id
                // missing from the list (IndexOf gives -1) or at index 0 skips the loop and still
                // ends true.
                if ((covID == -1) || (covID == _firstCovID))
                    {
                    // Any coverage or base structure coverage.
                    if ((getFactored == null) || (FactoredCoverages.ContainsKey(covID) == getFactored))
                        {
                        _answer = true;
                        return ABStatus.OK;
                        }
                    }

                bool bscIsZeroForAllLargerCovs = false;
                // The list is cast to List<int> to use IndexOf and the indexer; the loop walks
                // from index - 1 down to 0, over the coverages listed before covID.
                int index = ((List<int>)TokenSerializer.FilteredCoverageIDList).IndexOf(covID);
                if (index > 0)
                    {
                    for (int ii = index - 1; ii >= 0; --ii)
                        {
                        if (SysMath.IsZero(cmpInfo.GetBscAmt(((List<int>)TokenSerializer.FilteredCoverageIDList)[ii], _projAmounts.Settings)) == false)
                            {
                            if ((getFactored == null) || (FactoredCoverages.ContainsKey(((List<int>)TokenSerializer.FilteredCoverageIDList)[ii]) == getFactored))
                                {
                                // Set when an earlier coverage wins, and _answer is its negation.
                                // With the list [A, B, C], covID C and amounts A = 0, B = 5, B
                                // wins and the answer is false; with A and B both zero the answer
                                // is true.
                                bscIsZeroForAllLargerCovs = true;
                                break;
                                }
                            }
                        }
                    }
                _answer = !bscIsZeroForAllLargerCovs;
                }
            return ABStatus.OK;
            }

        private ABStatus GetValueFromComponentAmounts([NotNull] ComponentInfo cmpInfo, [NotNull] ABPair filter, bool isFakeCreditBsc)
            {
            // Only a lone CmpExtendedAmount pair is accepted; its AnswerID, not its Answer, picks
            // which group of amounts to use.
            if ((filter.Next != null) || (filter.Question.QuestionID != (int)ABID.CmpExtendedAmount_270))
                {
                // Corruption or something changed.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            ABID compsToUse = (ABID)filter.AnswerID;
            switch (compsToUse)
                {
                case ABID.PWI:
                    // PWI passes nonPwi false, which the callee turns into include flags (false,
                    // true), so only PWI amounts count; NON_PWI passes true for the reverse. Both
                    // work over all coverages (-1).
                    return GetValueFromComponentAmount(cmpInfo, -1, false, isFakeCreditBsc);
                case ABID.NON_PWI:
                    return GetValueFromComponentAmount(cmpInfo, -1, true, isFakeCreditBsc);
                default:
                    // Corruption or something changed.
                    Debug.Assert(false);
                    break;
                }

            return ABStatus.NotHandled;
            }

        /// <summary>
        /// nonPwi and its negation become the include-non-PWI and include-PWI flags, so exactly one
        /// of the two groups is counted in each answer. Questions not listed return NotHandled
        /// without asserting.
        /// </summary>
        private ABStatus GetValueFromComponentAmount([NotNull] ComponentInfo cmpInfo, int covID, bool nonPwi, bool isFakeCreditBsc)
            {
            // A fake credit BSC entry is looked up through the component it was derived from.
            int cmpID = !isFakeCreditBsc ? cmpInfo.CmpID : cmpInfo.FakeCmpOrigID;
            switch (QuestionID)
                {
                case ABID.QTY:
                    _answer = cmpInfo.GetQty(covID, nonPwi, !nonPwi, false);
                    break;
                case ABID.UNADJ_QTY:
                    _answer = cmpInfo.GetUnadjustedQty(covID, nonPwi, !nonPwi, false);
                    break;
                case ABID.CmpExtendedAmount_270:
                    double amt = cmpInfo.GetExtendedAmount(covID, nonPwi, !nonPwi, false);
                    _answer = !isFakeCreditBsc ? amt : Calculate.CreditAmount(amt);
                    break;
                case ABID.EXT_PRICE_DIFF:
                    ComponentDoc cmpDoc;
                    // The document is also checked for null, beyond the result of EstData.Get,
                    // before its unit price is read.
                    if (EstData.Get(cmpID, out cmpDoc) && cmpDoc != null)
                        {
                        _answer = cmpInfo.HasRoundingIssue(EstData.GetComponentUnitPrice(cmpDoc), nonPwi, !nonPwi, false);
                        break;
                        }

                    return ABStatus.NotHandled;
                case ABID.LABOR_UNITS:
                    // Labor units use the same split flags, so they still return NotHandled unless
                    // the document unit is "HR".
                    return GetCmpLaborUnits(cmpID, cmpInfo, nonPwi, !nonPwi);
                default:
                    // Corruption or something changed.
                    return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }

	    /// <summary>
	    /// Retrieves an answer and stores it in _answer.
	    /// </summary>
	    /// <param name="filter">Represents the question to be retrieved. Can contain more ABPs (hands off to next AB).</param>
	    /// <returns>Returns an ABStatus.</returns>
	    private ABStatus GetValueFromStats([NotNull] ABPair filter)
	        {
            // Note: No support for .Next's yet
            if (filter.Next != null)
                {
                // AB not yet supported.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

	        // Session and ownership lookups need one concrete number from Answer.GetInt, so
	        // selecting all answers is rejected.
	        if (filter.Answer.AllAnswers)
	            {
                // Invalid question.
	            Debug.Assert(false);
	            return ABStatus.NotHandled;
	            }

            switch ((ABID)filter.Question.QuestionID)
	            {
                case ABID.SESSION:
                    return GetValueFromSession(filter);
                case ABID.OWNERSHIP:
                    return GetValueFromOwnership(filter);
                default:
                    // Invalid question.
                    Debug.Assert(false);
                    return ABStatus.NotHandled;
	            }
	        }

        /// <summary>
        /// Takes the session number from the filter and fetches the SessionDoc from
        /// EstData.SessionStats only when it differs from _cachedSessionNum, so a run of questions
        /// about one session reuses the document. A null document, cached or fresh, gives
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromSession([NotNull] ABPair filter)
            {
            int sessionNum = filter.Answer.GetInt();
            if (sessionNum != _cachedSessionNum)
                {
                // The number is cached even when the fetched document is null, so asking again for
                // that number returns NotHandled without fetching again.
                _cachedSessionDoc = (SessionDoc)EstData.SessionStats[sessionNum];
                _cachedSessionNum = sessionNum;
                }

            if (_cachedSessionDoc == null)
                {
                return ABStatus.NotHandled;
                }

            switch (QuestionID)
                {
                case ABID.SessionUser_209:
                    // The ID is shown alone only when it equals the name ordinally. Because the
                    // comparison is case-sensitive, an ID "abc" with the name "Abc" still gives
                    // "(abc) Abc".
                    if (String.CompareOrdinal(_cachedSessionDoc.UserID, _cachedSessionDoc.UserName) == 0)
                        {
                        _answer = _cachedSessionDoc.UserID;
                        }
                    else
                        {
                        _answer = "(" + _cachedSessionDoc.UserID + ") " + _cachedSessionDoc.UserName;
                        }
                    break;
                case ABID.USER_NAME:
                    _answer = _cachedSessionDoc.UserName;
                    break;
                case ABID.HOURS:
                    _answer = _cachedSessionDoc.GetDurationInHours();
                    break;
                case ABID.START_TIME:
                    // START_TIME and END_TIME are converted to the estimate's time zone before
                    // being returned.
                    XWDateTime retTime = GetEstTimeZoneConverted(_cachedSessionDoc.StartTime);
                    _answer = retTime;
                    break;
                case ABID.END_TIME:
                    retTime = GetEstTimeZoneConverted(_cachedSessionDoc.EndTime);
                    _answer = retTime;
                    break;
                case ABID.ITEM_COUNT:
                    _answer = _cachedSessionDoc.EndItemCount;
                    break;
                case ABID.AMOUNT:
                    _answer = _cachedSessionDoc.EndAmount;
                    break;
                case ABID.SessionIsSameDay_1713:
                    // Compares the date parts of the stored start and end times, before any time
                    // zone conversion.
                    _answer = _cachedSessionDoc.StartTime.Date == _cachedSessionDoc.EndTime.Date;
                    break;
                default:
                    // Invalid question.
                    Debug.Assert(false);
                    return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }

        /// <summary>
        /// EstData.SessionStats.GetNthOwner gives the first and last session documents of the nth
        /// ownership. User and start time come from the start document; end time, item count and
        /// amount come from the end document. HOURS and SessionIsSameDay are not answered here.
        /// </summary>
        private ABStatus GetValueFromOwnership([NotNull] ABPair filter)
            {
            int ownershipNum = filter.Answer.GetInt();
            if (ownershipNum != _cachedOwnershipNum)
                {
                SessionDoc startDoc, endDoc;
                // On failure NotHandled is returned and the cached number and documents keep their
                // earlier values.
                if (!EstData.SessionStats.GetNthOwner(ownershipNum, out startDoc, out endDoc))
                    {
                    return ABStatus.NotHandled;
                    }
                _cachedOwnershipStartDoc = startDoc;
                _cachedOwnershipEndDoc = endDoc;
                // The number is stored only after a successful lookup, so a failed number is
                // looked up again on the next call.
                _cachedOwnershipNum = ownershipNum;
                }

            switch (QuestionID)
                {
                case ABID.SessionUser_209:
                    if (String.CompareOrdinal(_cachedOwnershipStartDoc.UserID, _cachedOwnershipStartDoc.UserName) == 0)
                        {
                        _answer = _cachedOwnershipStartDoc.UserID;
                        }
                    else
                        {
                        _answer = "(" + _cachedOwnershipStartDoc.UserID + ") " + _cachedOwnershipStartDoc.UserName;
                        }
                    break;
                case ABID.USER_NAME:
                    _answer = _cachedOwnershipStartDoc.UserName;
                    break;
                case ABID.START_TIME:
                    XWDateTime retTime = GetEstTimeZoneConverted(_cachedOwnershipStartDoc.StartTime);
                    _answer = retTime;
                    break;
                case ABID.END_TIME:
                    retTime = GetEstTimeZoneConverted(_cachedOwnershipEndDoc.EndTime);
                    _answer = retTime;
                    break;
                case ABID.ITEM_COUNT:
                    _answer = _cachedOwnershipEndDoc.EndItemCount;
                    break;
                case ABID.AMOUNT:
                    _answer = _cachedOwnershipEndDoc.EndAmount;
                    break;
                default:
                    // Invalid question.
                    Debug.Assert(false);
                    return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }

        // Adjust the time to estimate specific time
        private XWDateTime GetEstTimeZoneConverted([NotNull] XWDateTime retTime)
            {
            // Empty values and DateTime.MinValue are returned unchanged, with no conversion.
            if (retTime.IsEmpty || retTime.DateTime == DateTime.MinValue)
                return retTime;

            var result = retTime.DateTime;
            string timeZoneID;
            bool canAdjust;

            // GetZipGmtOffset supplies the time zone id and whether daylight saving may be
            // applied. When it returns false, the original DateTime is only rewrapped in a
            // UTC-format XWDateTime.
            if (EstData.GetZipGmtOffset((EstimateDoc)_estData, _estData.Xm8State, out timeZoneID, out canAdjust))
                {
                // The value is first moved to UTC and then shifted by the zone's offset. For
                // example, an offset of -5 hours turns 15:00 UTC into 10:00.
                result = result.ToUniversalTime();

                TimeSpan ts = new TimeSpan();
                EstData.GetTimeSpan(timeZoneID, out ts);
                result = result.Add(ts);

                if (canAdjust)
                    {
                    TimeZoneInfo timeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZonesInfo.GetTimeZoneID(timeZoneID, true));
                    // Daylight saving is tested at DateTime.UtcNow, so whether the extra hour is
                    // added depends on when the report runs; in the example above it would give
                    // 11:00.
                    if (timeZone.IsDaylightSavingTime(DateTime.UtcNow))
                        {
                        result = result.Add(new TimeSpan(1, 0, 0));
                        }
                    }
                }

            // The shifted value is wrapped with SaveFormat.Utc, so callers receive the zone-local
            // wall time in that format.
            return new XWDateTime(result, SaveFormat.Utc);
            }

        /// <summary>
        /// Retrieves a piece of audit trail data and stores it in _answer.
        /// </summary>
        /// <param name="filter">Represents the question to be retrieved. Can contain more ABPs (hands off to next AB).</param>
        /// <returns>Returns an ABStatus.</returns>
        private ABStatus GetValueFromAuditTrail([NotNull] ABPair filter)
            {
            // Note: No support for .Next's yet
            if (filter.Next != null)
                {
                // AB not yet supported.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            if (filter.Answer.AllAnswers)
                {
                // AB not yet supported.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            // Only a pair that selects an audit entry by number can be answered here.
            if (filter.Question.QuestionID != (int)ABID.SelAudEntryNum_372)
                {
                // AB not yet supported.
                Debug.Assert(false);
                return ABStatus.NotHandled;
                }

            // Cached like sessions: the entry is fetched from EstData.AuditEntries only when the
            // number changes, and a null entry is cached too, which gives NotHandled.
            int auditNum = filter.Answer.GetInt();
            if (auditNum != _cachedAuditNum)
                {
                _cachedAuditDoc = (AuditEntryDoc)EstData.AuditEntries[auditNum];
                _cachedAuditNum = auditNum;
                }

            if (_cachedAuditDoc == null)
                {
                return ABStatus.NotHandled;
                }

            switch (QuestionID)
                {
                case ABID.AudEntryTimeStamp_67:
                    XWDateTime retTime = GetEstTimeZoneConverted(_cachedAuditDoc.Time);
                    _answer = retTime;
                    break;
                case ABID.AudEntryUser_209:
                    // Unlike the session user, this always uses the "(id) name" form, even when
                    // the two are equal.
                    _answer = "(" + _cachedAuditDoc.UserID + ") " + _cachedAuditDoc.UserName;
                    break;
                case ABID.AudEntryAmount_270:
                    _answer = _cachedAuditDoc.AfterAmt;
                    break;
                case ABID.AudMessageType_205:
                    _answer = ((int)_cachedAuditDoc.Type);
                    break;
                case ABID.AudNote_142:
                    _answer = EstData.GetAuditExtendedNote(_cachedAuditDoc);
                    break;
                case ABID.AudBeforeAmount_1642:
                    _answer = _cachedAuditDoc.BeforeAmt;
                    break;
                case ABID.AudBeforeAndAfterAmtPercentDiff_979:
                    // Only a before amount greater than zero gives a percentage. Before 200 and
                    // after 250 gives 50 / 200 * 100 = 25, shown as "+25.0"; after 150 gives
                    // "-25.0"; an unchanged amount gives "0.0" with no sign.
                    if (SysMath.CompareDoubles(_cachedAuditDoc.BeforeAmt, 0) > 0)
                        {
                        double percent = _cachedAuditDoc.AfterAmt - _cachedAuditDoc.BeforeAmt;
                        percent = SysMath.Round(((percent / _cachedAuditDoc.BeforeAmt) * (double)100), 1);
                        _answer = percent.ToString("F1");
                        if (percent > 0)
                            {
                            _answer = "+" + _answer;
                            }
                        }
                    else
                        {
                        // A zero or negative before amount gives the string "N/A", so this
                        // question's answer is a string in both branches.
                        _answer = "N/A";
                        }
                    break;
                default:
                    // Invalid question.
                    Debug.Assert(false);
                    return ABStatus.NotHandled;
                }

            return ABStatus.OK;
            }

        /// <summary>
        /// With no further pair, takeoff questions first call UpdateTakeoffIfNeeded and then read a
        /// total from the sketch document for one TakeOff kind; HAS_ROOF asks the document
        /// directly. With a further pair, that pair's question sends the chain to the document,
        /// takeoff or roof report method.
        /// </summary>
        private ABStatus GetValueFromSketch([NotNull] ABPair filter)
            {
            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
                {
                switch (QuestionID)
                    {
                    case ABID.SketchWall_558:
                        // Each takeoff question calls UpdateTakeoffIfNeeded before GetTakeOff;
                        // HAS_ROOF does not call it.
                        UpdateTakeoffIfNeeded();
                        // A fresh collection is passed by ref each time; the answer is
                        // GetTakeOff's return value, and the filled collection is dropped.
                        TakeOffItemCollection takeOff5 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.Ceiling, ref takeOff5);
                        break;
                    case ABID.SketchDeckingFlooring_559:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff6 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.Floor, ref takeOff6);
                        break;
                    case ABID.SketchRoom_1487:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.Floor, ref takeOff);
                        break;
                    case ABID.SketchExRoom_1488:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff1 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.Ceiling, ref takeOff1);
                        break;
                    case ABID.SketchRoomBase_1489:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff2 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.Wall, ref takeOff2);
                        break;
                    case ABID.SketchExRoomBase_1490:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff3 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.ExWall, ref takeOff3);
                        break;
                    case ABID.SketchWallAndCeilingTotal_1503:
                        UpdateTakeoffIfNeeded();
                        TakeOffItemCollection takeOff4 = new TakeOffItemCollection();
                        _answer = _estData.SketchDocument.GetTakeOff(TakeOff.WallCeiling, ref takeOff4);
                        break;
                    case ABID.HAS_ROOF:
                        _answer = _estData.SketchDocument.HasRoof();
                        break;
                    default:
                        // Invalid question.
                        Debug.Assert(false);
                        return ABStatus.NotHandled;
                    }
                }
            else
                {
                // The next pair is handed on as it is, with the TakeOff kind chosen by its
                // question passed alongside for the takeoff cases.
                switch ((ABID)nextFilter.Question.QuestionID)
                    {
                    case ABID.DOCUMENTS:
                        return GetValueFromSketchDocs(nextFilter);
                    case ABID.SketchTakeOffFloor_1069:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.Floor);
                    case ABID.SketchTakeOffWall_1070:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.Wall);
                    case ABID.SketchTakeOffExFloor_1071:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.ExFloor);
                    case ABID.SketchTakeOffExWall_1072:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.ExWall);
                    case ABID.SketchDimension_1080:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.Opening);
                    case ABID.SketchOpening_1753:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.Soffit);
                    case ABID.SketchSoffit_1754:
                        return GetValueFromSketchTakeOff(nextFilter, TakeOff.ExSoffit);
                    case ABID.ROOF_RPT:
                        return GetValueFromSketchDocRoofRpt(nextFilter);
                    default:
                        // Invalid question.
                        Debug.Assert(false);
                        return ABStatus.NotHandled;
                    }
                }

            // Reached only by the direct sketch questions; every chained case has already
            // returned.
            return ABStatus.OK;
            }

        }
    }
