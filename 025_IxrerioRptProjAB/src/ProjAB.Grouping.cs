/*
 * Answers report questions about project groupings, permit and fee lines, and underwriting
 * checklist entries, writing each result into the shared _answer field and returning an ABStatus.
 * Filters arrive as chained ABPair lists, and each level checks the question ID of the current
 * pair and hands the Next pair to a deeper method. The GetNextValue methods enumerate one item per
 * call: when _abEnum.ItemNum is 0 they take the first item, otherwise they find the item named by
 * _abEnum.LastAnswer and advance, then store the new answer back into LastAnswer.
 * GetValueFromGrouping resolves a grouping ID, records it in _currentGroupID, and either
 * dispatches on a sub-filter or answers by QuestionID. The plain-area search methods call each
 * other while walking grouping siblings and parents, and both rely on WasAccumed.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Rpt.ProjAB {
    public partial class ProjAB : AnswerBase, IEstDataAB {
        private ABStatus GetNextValueFromPermitOrFee([NotNull] ABPair filter, int covID) {
            // Only a final filter pair may select this enumeration, and only for the permit-or-fee
            // question; any deeper chain or other question reports NotFound.
            if (filter.Next != null || QuestionID != ABID.PermitOrFeeID) {
                return ABStatus.NotFound;
            }
            // The first call starts at index 0; later calls resume one past the previous answer.
            // For example, a LastAnswer of 3 makes the search begin at index 4.
            int index = _abEnum.ItemNum == 0 ? 0 : ((int)_abEnum.LastAnswer) + 1;
            do {
                BaseFeeDoc fdoc = _estData.Prm.PermitsAndFees[index];
                // A null from PermitsAndFees is treated as running past that list. The same index
                // is then mapped into PLFees by subtracting the permit count, so with 5 permits an
                // index of 7 reads PLFees[2].
                if (fdoc == null) {
                    Int32 feeInd = index - _estData.Prm.PermitsAndFees.Count;
                    fdoc = _estData.Prm.PLFees[feeInd];
                    // A null from both lists ends the enumeration, so the answers form one
                    // combined index space across the two lists.
                    if (fdoc == null) {
                        return ABStatus.NotFound;
                    }
                }

                PLFeeDoc plFeeDoc = fdoc as PLFeeDoc;
                PermitFeeDoc pdoc = fdoc as PermitFeeDoc;
                // PL fees are accepted without any coverage check; only permit documents are
                // compared against covID.
                Boolean checkCov = plFeeDoc != null;

                // A document is accepted when there is no coverage filter (-1), when it is a PL
                // fee, when its calculation type carries no coverage ID, or when its known
                // coverage matches. Otherwise the loop tries the next index.
                if (covID == -1 || checkCov || !pdoc.IsCalcTypeThatHasACovID || pdoc.KnownCoverageID == covID) {
                    // The combined index is stored both as the answer and as LastAnswer, so the
                    // next call continues from the position after this one.
                    _answer = index;
                    _abEnum.LastAnswer = index;
                    return ABStatus.OK;
                }
                // The loop has no exit condition of its own; it ends only through one of the
                // returns above.
                index++;
            } while (true);
        }

        private ABStatus GetNextValueFromUnderwritingChecklist(ABPair filter) {
            // With no filter this level enumerates outer headings. With a filter, the first pair
            // must be an outer heading, and the rest of the chain is resolved inside that heading.
            if (filter == null) {
                if (QuestionID == ABID.UnderwritingOuterHeading) {
                    UnderwritingOuterHeadingDoc oHeadDoc;
                    if (_abEnum.ItemNum == 0) {
                        if (!(this.UwChecklistDoc.GetFirst(out oHeadDoc))) {
                            return ABStatus.NotFound;
                        }
                    }
                    else {
                        // To resume, the previous heading is looked up again by its ID string. If
                        // that lookup fails, the method reports CantFindPrevious instead of
                        // restarting from the first heading.
                        if (!(this.UwChecklistDoc.Get((_abEnum.LastAnswer).ToString(), out oHeadDoc))) {
                            return ABStatus.CantFindPrevious;
                        }
                        if (!(this.UwChecklistDoc.GetNext(ref oHeadDoc))) {
                            return ABStatus.NotFound;
                        }
                    }
                    // The heading ID is the answer because it is also the key that Get uses to
                    // resume on the next call.
                    _answer = oHeadDoc.ID;
                    _abEnum.LastAnswer = _answer;
                    return ABStatus.OK;
                }
            }
            else if ((ABID)filter.Question.QuestionID == ABID.UnderwritingOuterHeading) {
                return GetNextValueFromUwOuterHeading(filter);
            }
            return ABStatus.NotFound;
        }

        private ABStatus GetNextValueFromUwOuterHeading([NotNull] ABPair filter) {
            // The filter's answer is taken as the outer heading's ID string and is used to find
            // that heading in the checklist.
            String headID = filter.Answer.GetString();
            UnderwritingOuterHeadingDoc headDoc;
            // Both a missing heading and a heading without a Headings collection end the search
            // here, before headingsDoc is used.
            if (!(this.UwChecklistDoc.Get(headID, out headDoc)) || (headDoc.Headings == null)) {
                return ABStatus.NotFound;
            }
            UnderwritingHeadingsDoc headingsDoc = headDoc.Headings;
            ABPair abPair = filter.Next;
            if (abPair == null) {
                // With no further pair, the lines (headings) under the chosen outer heading are
                // enumerated using the same first/resume pattern as the outer level.
                if (QuestionID == ABID.UnderwritingLineID) {
                    UnderwritingHeadingDoc hdoc;
                    if (_abEnum.ItemNum == 0) {
                        if (!(headingsDoc.GetFirst(out hdoc))) {
                            return ABStatus.NotFound;
                        }
                    }
                    else {
                        if (!(headingsDoc.Get((_abEnum.LastAnswer).ToString(), out hdoc))) {
                            return ABStatus.CantFindPrevious;
                        }
                        if (!(headingsDoc.GetNext(ref hdoc))) {
                            return ABStatus.NotFound;
                        }
                    }
                    _answer = hdoc.ID;
                    _abEnum.LastAnswer = _answer;
                    return ABStatus.OK;
                }
            }
            else if ((ABID)abPair.Question.QuestionID == ABID.UnderwritingLineID) {
                // The headings collection already resolved here is passed down, so the line ID
                // from the next pair is looked up only within this outer heading.
                return GetNextValueFromUwHeading(abPair, headingsDoc);
            }
            return ABStatus.NotFound;
        }
        private ABStatus GetNextValueFromUwHeading([NotNull] ABPair filter, [NotNull] UnderwritingHeadingsDoc headings) {
            // This is the last level, so any further pair, or any question other than UwAttribute,
            // yields NotFound.
            if (filter.Next != null || QuestionID != ABID.UwAttribute) {
                return ABStatus.NotFound;
            }
            String lineID = filter.Answer.GetString();
            UnderwritingHeadingDoc lineDoc;
            if (!(headings.Get(lineID, out lineDoc))) {
                return ABStatus.NotFound;
            }
            UnderwritingQuestionDoc hdoc;
            UnderwritingQuestionsDoc questDoc = lineDoc.Questions;
            if (_abEnum.ItemNum == 0) {
                if (!(questDoc.GetFirst(out hdoc))) {
                    return ABStatus.NotFound;
                }
            }
            else {
                // Resuming looks up the previous question by LastAnswer, which holds an Attribute
                // rather than an ID. Enumeration can therefore continue only if questDoc.Get finds
                // entries by that attribute string; otherwise the call returns CantFindPrevious.
                if (!(questDoc.Get((_abEnum.LastAnswer).ToString(), out hdoc))) {
                    return ABStatus.CantFindPrevious;
                }
                if (!(questDoc.GetNext(ref hdoc))) {
                    return ABStatus.NotFound;
                }
            }
            _answer = hdoc.Attribute;
            _abEnum.LastAnswer = _answer;
            return ABStatus.OK;
        }
        private ABStatus GetValueFromGrouping([NotNull] ABPair filter, Int32? covID, Int32? sublimitID = default(Int32?)) {
            // A wildcard answer cannot name a single grouping, so it is rejected before any
            // lookup.
            if (filter.Answer.AllAnswers) {
                return ABStatus.WildcardNotSupported;
            }
            Int32 grpID = filter.Answer.GetInt();
            // The grouping ID is recorded before any check, so _currentGroupID stays set even when
            // this call later returns NotFound.
            _currentGroupID = grpID;
            ABPair subFilter = filter.Next;
            // When a sub-filter exists, the answer comes entirely from the sub-filter's question,
            // and QuestionID is not consulted at this level.
            if (subFilter != null) {
                switch ((ABID)subFilter.Question.QuestionID) {
                    case ABID.GroupLvlOfThisItem:
                        GroupInfo subGrpInfo;
                        // GroupLvlOfThisItem needs accumulated amounts for the grouping, so a
                        // grouping missing from GroupList, or present with a null entry, yields
                        // NotFound.
                        if (!_projAmounts.GroupList.TryGetValue(grpID, out subGrpInfo) || subGrpInfo == null) {
                            return ABStatus.NotFound;
                        }
                        return GetValueFromGroupInfo(subGrpInfo, subFilter, covID);
                    case ABID.FirstBlankLine:
                        // FirstBlankLine recurses with the sub-filter, so that pair's answer
                        // becomes the new grouping ID. The sublimit ID is not passed along.
                        return GetValueFromGrouping(subFilter, covID);
                    case ABID.SubroomLvlOfThisItem:
                        return GetValueFromSubroom(grpID, subFilter, covID);
                    case ABID.GroupingIDForCurrentGrp:
                        return GetValue(subFilter);
                    case ABID.ItemLvlOfThisItem:
                        return GetValueFromItem(subFilter, covID);
                    case ABID.COV:
                        return GetValueFromGroupingCoverage(subFilter, grpID);
                    case ABID.GroupingCoverageSublimit:
                        return GetValueFromGroupingCoverageSublimit(subFilter, grpID);
                    case ABID.ItemLvlOfCurrentRoom:
                        // ItemLvlOfCurrentRoom skips one pair and accepts only an item or coverage
                        // question after it. Anything else breaks out to the NotFound return
                        // below.
                        ABPair itemFilter = subFilter.Next;
                        if (itemFilter != null) {
                            switch ((ABID) itemFilter.Question.QuestionID) {
                                case ABID.ItemLvlOfThisItem:
                                    return GetValueFromItem(itemFilter, covID);
                                case ABID.COV:
                                    return GetValueFromGroupingCoverage(itemFilter, grpID);
                            }
                        }
                        break;
                    case ABID.LBRDescVariable:
                        ABPair varItem = subFilter.Next;
                        // The temporary pair carries the current question and an empty answer. The
                        // grouping's XpertVars fill it using the next pair as the variable
                        // selector, and only a successful fill is copied into _answer.
                        ABPair tmpPair = new ABPair(_question, new ABAnswer());
                        GroupingDoc grpDoc;
                        if (!LaborMinimumVirtualizor.Get(grpID, out grpDoc)) {
                            return ABStatus.NotFound;
                        }
                        ABSymbolTree3Doc xVars = grpDoc.XpertVars;
                        if (xVars.GetAnswer(varItem, tmpPair)) {
                            _answer = tmpPair.Answer.Answer;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
                return ABStatus.NotFound;
            }

            // The per-grouping replaced-item summary is fetched up front. It may be null, and only
            // the three ReplacedInfo cases use it, each checking for null first.
            GroupingReplacedItemSummary replacedItemSummary = _projAmounts.ReplacedItemGroupings.GetReplacedItemInfo(grpID);

            switch (QuestionID) {
                case ABID.BaseSFAtLastFS:
                case ABID.WorkSheetSumsAndFactors:
                case ABID.WorkSheetSFVariable:
                case ABID.WorkSheetSFMinimum:
                case ABID.States:
                case ABID.PLTotalExpansion:
                case ABID.PLTotalNonVisible:
                case ABID.WorkSheetSFTotal:
                case ABID.CoverageAmount: {
                    // These questions are read as grouping variables whose names come from the
                    // question ID. On success the value is left in _answer, and UKSquareYards is
                    // called with the question before OK is returned.
                    if (_estData.GetVariableValueForGrp(grpID, 0, GetVarNameFromQuest(QuestionID), out _answer, false)) {
                        UKSquareYards(QuestionID);
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                }

                case ABID.PLTotalAmt: {
                    // This answer is a Boolean that is true only for the labor-minimum grouping's
                    // ID.
                    _answer = grpID == LaborMinimumVirtualizor.LaborMinimumGroupId;
                    return ABStatus.OK;
                }

                case ABID.IsRootGrouping: {
                    _answer = grpID == _estData.RootGroup.ID;
                    return ABStatus.OK;
                }

                case ABID.GroupingCode:
                case ABID.GroupingDescription:
                case ABID.GroupingDescHierarchy:
                case ABID.NonRootSubGroups:
                case ABID.SubroomListRootNoKeyDemo:
                case ABID.ThisItemIsSubroom:
                case ABID.WasSubrooms:
                case ABID.SubroomListAccumulated:
                case ABID.SketchObjectName:
                case ABID.SubroomGraphic: {
                    GroupingDoc grpDoc;
                    // Every question in this group needs the grouping document, so a failed lookup
                    // returns NotFound. Once the document is found, every branch of the inner
                    // switch returns OK.
                    if (!LaborMinimumVirtualizor.Get(grpID, out grpDoc)) {
                        return ABStatus.NotFound;
                    }
                    switch (QuestionID) {
                        case ABID.GroupingDescHierarchy: {
                            // The third argument is true only when this grouping is the root, and
                            // path parts are joined with the hierarchy delimiter.
                            _answer = LaborMinimumVirtualizor.BuildGroupPath(grpID, true, grpID == this._estData.RootGrpID, GROUPING_HIERARCHY_DESC_DELIMITER);
                            break;
                        }

                        case ABID.SubroomGraphic: {
                            GroupingDoc firstChild;
                            // A grouping with children gets a null graphic. Only leaf groupings
                            // have a graphic built from their first dimension entry.
                            if (grpDoc.GetFirst(out firstChild)) {
                                _answer = null;
                                break;
                            }
                            _answer = GetGraphicForSubroom(grpID, grpDoc.Dim[0]);
                            break;
                        }

                        case ABID.SketchObjectName: {
                            String objName;
                            // The grouping ID is cast to an unsigned value for the sketch lookup.
                            // When no name is found the answer is false, so this answer can be
                            // either a string or a Boolean.
                            if (_estData.SketchDocument.GetSketchObjectName((UInt32)grpID, out objName)) {
                                _answer = objName;
                                break;
                            }
                            _answer = false;
                            break;
                        }

                        case ABID.GroupingDescription:
                        case ABID.GroupingCode: {
                            // The description is used only for GroupingDescription with a
                            // non-empty Desc. Otherwise both questions fall back to the code, and
                            // the root uses the project code, so a GroupingDescription on a root
                            // with an empty Desc returns ProjCode.
                            if (QuestionID == ABID.GroupingDescription && grpDoc.Desc.Length > 0) {
                                _answer = GetGroupingDesc(grpDoc);
                                break;
                            }
                            if (grpID == _estData.RootGroup.ID)
                                _answer = _estData.Info.ProjCode;
                            else
                                _answer = grpDoc.Code;
                            break;
                        }

                        case ABID.NonRootSubGroups: {
                            Int32 index = 0;
                            // Sketch groupings count the subrooms of the cached dimensions, and
                            // only when the cache call succeeds. Other groupings count their own
                            // Dim entries.
                            if (grpDoc.Source == GroupingSource.Sketch) {
                                if (CachbrimeRelGrpWithDims(grpID)) {
                                    index = _cachedSketchGrpWithDims.Dimensions.Subrooms.Count;
                                }
                            }
                            else {
                                index = grpDoc.Dim.Count;
                            }
                            // A zero count becomes 1 when the grouping has no child. For example,
                            // 0 dimensions and no children answers 1, while 0 dimensions with a
                            // child stays 0.
                            if ((index == 0)
                                && !LaborMinimumVirtualizor.GetFirstChild(grpDoc, out grpDoc)) {
                                index = 1;
                            }
                            _answer = index;
                            break;
                        }

                        case ABID.SubroomListRootNoKeyDemo: {
                            // True only for a non-root grouping that has no child.
                            _answer = !(LaborMinimumVirtualizor.GetFirstChild(grpDoc, out grpDoc))
                                && !(grpID == _estData.RootGroup.ID);
                            break;
                        }

                        case ABID.ThisItemIsSubroom: {
                            _answer = grpDoc.Source != GroupingSource.EnteredInIXRERIO;
                            break;
                        }
                        case ABID.WasSubrooms: {
                            _answer = grpDoc.Source == GroupingSource.Sketch;
                            break;
                        }
                        case ABID.SubroomListAccumulated: {
                            // The search runs with processFirstGrp false, so the current grouping
                            // is not tested itself, and its result is negated. A notFound result
                            // from the search forces the answer to false.
                            Boolean toIgnore = false;

                            _answer = !(NextPrintableGroupingIsPlainAreaSearchDown(grpDoc, ref toIgnore, false, covID)); //false: start with current subroom - not first item
                            if (toIgnore) {
                                _answer = false;
                            }
                            else if (WasAccumed(grpDoc.ID, covID)) {
                                GroupingDoc tmpGrp;
                                Boolean noChild = !(LaborMinimumVirtualizor.GetFirstChild(grpDoc, out tmpGrp));
                                if (noChild && WasAccumed(grpDoc.ID, covID)) {
                                    _answer = true;
                                }
                                else {
                                    GroupInfo tmpGInfo;
                                    if (_projAmounts.GroupList.TryGetValue(grpDoc.ID, out tmpGInfo)) {
                                        var dblVal = tmpGInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1);
                                        _answer = (dblVal > 0);
                                    }
                                }
                            }
                            break;
                        }
                    }
                    return ABStatus.OK;
                }

                case ABID.GroupsWithVirtualKeyDemosChecked: {
                    // A missing marks collection is treated the same as an unmarked grouping.
                    GroupMarks markedGrps = _projAmounts.Settings.GroupMarks;
                    Boolean isMarked = false;
                    if (markedGrps != null) {
                        isMarked = markedGrps.IsMarked(grpID);
                    }
                    _answer = isMarked;
                    return ABStatus.OK;
                }

                case ABID.GroupingIDForCurrentGrp: {
                    _answer = grpID;
                    return ABStatus.OK;
                }

                case ABID.ReplacedInfoLineItemCount:
                    if (replacedItemSummary == null) return ABStatus.NotFound;
                    _answer = replacedItemSummary.LineItemCount;
                    return ABStatus.OK;
                case ABID.ReplacedInfoTax:
                    if (replacedItemSummary == null) return ABStatus.NotFound;
                    _answer = replacedItemSummary.GetTaxes();
                    return ABStatus.OK;
                case ABID.ReplacedInfoRCV:
                    if (replacedItemSummary == null) return ABStatus.NotFound;
                    _answer = replacedItemSummary.GetRCV();
                    return ABStatus.OK;

                case ABID.EstimateWideReplaceInfoTax:
                case ABID.EstimateWideReplaceInfoRCV:
                    // Estimate-wide questions replace the per-grouping summary with one for the
                    // whole estimate and choose taxes or RCV by question.
                    replacedItemSummary = _projAmounts.ReplacedItemGroupings.GetEstimateReplacedItemSummary();
                    _answer = QuestionID == ABID.EstimateWideReplaceInfoTax
                        ? replacedItemSummary.GetTaxes()
                        : replacedItemSummary.GetRCV();
                    return ABStatus.OK;

                case ABID.GroupingHasCoverage: {
                    GroupInfo grp;
                    // A grouping without accumulated amounts still returns OK, with a false
                    // answer.
                    if (!(_projAmounts.GroupList.TryGetValue(grpID, out grp))) {
                        _answer = false;
                        return ABStatus.OK;
                    }

                    // When empty groups are suppressed, the answer is false only if both the room
                    // and the group item counts compare equal to zero. For example, a room count
                    // of 0 with a group count of 2 still answers true.
                    if (_accumSettings.SuppressEmptyGrps) {
                        if (Core.Sys.SysMath.CompareDoubles(grp.RoomTotals.ItemCount.GetAmountByID(covID ?? -1), 0.0) == 0) {
                            if (Core.Sys.SysMath.CompareDoubles(grp.GroupTotals.ItemCount.GetAmountByID(covID ?? -1), 0.0) == 0) {
                                _answer = false;
                                return ABStatus.OK;
                            }
                        }
                    }

                    _answer = true;
                    return ABStatus.OK;
                }

                case ABID.GroupingCoverageHasData: {
                    return GetGroupingCoverageHasData(grpID, covID, sublimitID);
                }

                default: {
                    // Any other question is first looked up in the grouping's own XpertVars. If
                    // UKNumSquares returns true there, _answer is not overwritten.
                    GroupingDoc tmpGrp;
                    if (!LaborMinimumVirtualizor.Get(grpID, out tmpGrp)) {
                        return ABStatus.NotFound;
                    }

                    var tmpAD = new ABPair(_question, new ABAnswer());
                    var grpVars = tmpGrp.XpertVars;
                    if (grpVars.GetAnswer(tmpAD)) {
                        if (!UKNumSquares(_question.Question)) {
                            _answer = tmpAD.Answer.Answer;
                        }
                        return ABStatus.OK;
                    }
                    // The fallback reads the estimate variable named by the question itself, with
                    // the final flag set to true, unlike the fixed-variable cases above.
                    if (_estData.GetVariableValueForGrp(grpID, 0, this._question.Question, out _answer, true)) {
                        UKNumSquares(_question.Question);
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                }
            }
        }

        /// <summary>
        /// Will check the current grouping and find the next printable subordinate grouping (current grouping could be printable) and report true if it is a plain area.  If
        /// no object can be found, search up will report up to the user.
        /// 
        /// A Plain area verses a listing of accumulating subrooms in the grouping's dimension collection.  To determine if this is a plain area the next object tested is the
        /// labor grouping's first child, and/or 2001 sketch grouping, of the current object.  If this object was printable, or has an accumulating subroom(s), then the current
        /// grouping is not considered a subroom listing or a plain area but part of the dimension collection.  When the current object is not printable and there are no 
        /// accumulating subrooms the current object may be printable, or the original object; we search down again with a new basis for the current object we are testing.
        /// </summary>
        /// <param name="grp">The labor grouping object to start the search from.</param>
        /// <param name="notFound">If set, a printable grouping was not found so nothing can be reported.</param>
        /// <param name="processFirstGrp">If set, the starting grouping itself is tested as well.</param>
        /// <returns>True - next object is a plain area or not and object is a subordinate (non-root) object.</returns>
        private Boolean NextPrintableGroupingIsPlainAreaSearchDown([NotNull] GroupingDoc grp, ref Boolean notFound, Boolean processFirstGrp, Int32? covID) {
            // Siblings are visited in order from grp. The first accumulated sibling that decides
            // the question returns at once; a leaf decides it only when its room count is above
            // zero (returning false), and a parent decides it through its own count or its first
            // child's count.
            GroupingDoc firstGrp = grp;
            do {
                if (WasAccumed(grp.ID, covID)) {
                    GroupingDoc child;
                    GroupInfo tmpGInfo;
                    Double tmpVal = 0.0;
                    if (!(LaborMinimumVirtualizor.GetFirstChild(grp, out child))) {
                        // Comparing IDs lets the starting grouping be skipped on the first pass
                        // only, and only when processFirstGrp is false.
                        if (processFirstGrp || grp.ID != firstGrp.ID) {
                            if (_projAmounts.GroupList.TryGetValue(grp.ID, out tmpGInfo)) {
                                tmpVal = tmpGInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1);
                            }
                            // tmpVal stays 0 for a grouping missing from GroupList, so such a leaf
                            // never decides the result.
                            if (tmpVal > 0) {
                                return false;
                            }
                        }
                    }
                    else {
                        if (processFirstGrp || grp.ID != firstGrp.ID) {
                            GroupInfo grpInfo;
                            if (_projAmounts.GroupList.TryGetValue(grp.ID, out grpInfo)) {
                                // A tested parent grouping found in GroupList returns true when
                                // its room item count is zero or below.
                                return SysMath.CompareDoubles(grpInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1), 0) <= 0;
                            }
                        }
                        // If the parent itself was skipped or not in GroupList, its first child is
                        // checked the same way, but only when that child was accumulated.
                        if (WasAccumed(child.ID, covID)) {
                            GroupInfo grpInfo;
                            if (_projAmounts.GroupList.TryGetValue(child.ID, out grpInfo)) {
                                return SysMath.CompareDoubles(grpInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1), 0) <= 0;
                            }
                        }
                    }
                }
            } while (LaborMinimumVirtualizor.GetNextSibling(grp, out grp));
            // No sibling decided the question, so the search climbs from the original start
            // grouping.
            return NextPrintableGroupingIsPlainAreaSearchUp(firstGrp, ref notFound, covID);
        }

        /// <summary>
        /// See NextPrintableGroupingIsPlainAreaSearchDown.
        /// </summary>
        private Boolean NextPrintableGroupingIsPlainAreaSearchUp([CanBeNull] GroupingDoc grp, ref Boolean notFound, Int32? covID) {
            // value holds the most recent parent. When a sibling lookup leaves grp null, the next
            // pass resumes from that parent, which is how the loop climbs one level at a time.
            GroupingDoc value = grp;
            do {
                if (grp == null) {
                    if (value == null) break;
                    grp = value;
                }

                // Reaching the root stops the climb, and the check after the loop then reports
                // notFound.
                if (grp.ID == _estData.RootGrpID)
                    break;

                // A grouping with no parent ends the search as notFound, with a false result.
                if (!(grp.GetGroupParent(out value))) {
                    notFound = true;
                    return false;
                }
            } while (!LaborMinimumVirtualizor.GetNextSibling(value, out grp));

            // Climbing stops at the first ancestor that has a next sibling. A null or root result
            // means nothing printable remains, so notFound is set.
            if (((grp == null) || (grp.ID == _estData.RootGrpID))) {
                notFound = true;
                return false;
            }
            // The search goes down again from that sibling, this time including it
            // (processFirstGrp true).
            return NextPrintableGroupingIsPlainAreaSearchDown(grp, ref notFound, true, covID);
        }

        private Boolean WasAccumed(Int32 grpID, Int32? covID) {
            GroupInfo grpInfo;
            // Only groupings present in ProjAmounts.GroupList count as accumulated.
            if (!(ProjAmounts.GroupList.TryGetValue(grpID, out grpInfo))) {
                return false;
            }
            // With suppression on, a grouping is treated as not accumulated only when both its
            // room and group item counts for the coverage compare equal to zero. For example, room
            // 0 and group 4 returns true.
            if (ProjAmounts.Settings.SuppressEmptyGrps) {
                if (SysMath.CompareDoubles(grpInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1), 0.0) == 0) {
                    if (SysMath.CompareDoubles(grpInfo.GroupTotals.ItemCount.GetAmountByID(covID ?? -1), 0.0) == 0) {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
