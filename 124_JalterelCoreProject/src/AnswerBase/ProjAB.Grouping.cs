/*
 * Answers answer-base questions about one grouping: the first answer in the pair chain is the
 * grouping ID, and later pairs or the current QuestionID pick what to report. When a further pair
 * follows, GetValueFromGrouping hands the chain to a deeper handler chosen by that pair's
 * question. Otherwise it answers directly from the accumulated group amounts, the grouping
 * document, grouping variables or replaced-item summaries. Results are written to the shared
 * _answer field, and the returned ABStatus reports success. For NEED_SPACE, two mutually recursive
 * helpers walk siblings, children and parents, using WasAccumed and room item counts to decide
 * whether a grouping needs its own total line.
 */
using System.Linq;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Reads the grouping ID from the filter's answer, stores it in _currentGroupID, then
        /// either dispatches on the next pair's question or answers QuestionID for that grouping.
        /// On success the value is left in _answer. A case that finds no group info, document or
        /// variable returns NotFound, and an unrecognised chained question returns NotHandled.
        /// sublimitID is used only by HAS_DATA.
        /// </summary>
        ABStatus GetValueFromGrouping(ABPair filter, int? covID, int? sublimitID = null)
        {
            // Normally there are only three types of pairs here:
            // 1) ABAnswer.AllAnswers -- a wildcard: GetValueFromGrouping(*) or [*..]
            // 2) ABAnswer.IntAnswer -- a list of groupings to concatenate
            // 3) ABQuestion of type GROUP_PART -- a group to summarize

            var ab1 = filter.Answer;

            // A wildcard names no single grouping, so there is no ID to read and the chain is
            // rejected before _currentGroupID is touched.
            if (ab1.AllAnswers)
            {
                // Not handled: only specific groups are dealt with.
                return ABStatus.WildcardNotSupported;
            }

            var grpId = ab1.GetInt();

            // Set before any dispatch, so deeper handlers called below can see which grouping this
            // chain is on.
            _currentGroupID = grpId;

            var nextAnswerPair = filter.Next;
            if (nextAnswerPair != null)
            {
                // The next pair's question decides the route. The grouping ID read above travels
                // on only as an argument or through _currentGroupID.
                var quest = (ABID)nextAnswerPair.Question.QuestionID;

                switch (quest)
                {
                    case ABID.GROUP_PART: // summarize group @ this level
                    {
                        GroupInfo targetGrpInfo;
                        // A grouping with no accumulated GroupInfo, or a null entry, cannot be
                        // summarized and yields NotFound.
                        if (_projAmounts.GroupList.TryGetValue(grpId, out targetGrpInfo) && targetGrpInfo != null)
                        {
                            return GetValueFromGroupInfo(targetGrpInfo, nextAnswerPair, covID);
                        }
                        return ABStatus.NotFound;
                    }
                    case ABID.AREA_TOTALS:
                    {
                        // Recurses with the next pair as the new filter, so that pair's answer
                        // becomes the grouping ID. No sublimitID is passed, so it falls back to
                        // null.
                        return GetValueFromGrouping(nextAnswerPair, covID);
                    }
                    case ABID.SUBROOM:
                    {
                        return GetValueFromSubroom(grpId, nextAnswerPair, covID);
                    }
                    case ABID.GROUPING: // Go deeper...
                    {
                        // The whole remaining chain goes back through the general GetValue entry
                        // point. This grouping's ID is kept only in _currentGroupID.
                        return GetValue(nextAnswerPair);
                    }
                    case ABID.COV: // from Group level to Coverage level...
                    {
                        // The coverage ID comes from the COV pair's own AnswerID, not from the
                        // covID argument.
                        return GetValueFromGroupingCoverage(nextAnswerPair, grpId, nextAnswerPair.AnswerID);
                    }
                    case ABID.COVS_SUBS:
                    {
                        return GetValueFromGroupingCoverageSublimit(nextAnswerPair, grpId);
                    }
                    case ABID.ITEM: // from Group level to Item level...
                    {
                        return GetValueFromItem(nextAnswerPair, covID);
                    }
                    case ABID.SPLIT_R_R: // check if Replacement or Repair...
                    {
                        // SPLIT_R_R is skipped over, and the pair after it chooses item or
                        // coverage. The COV branch takes the coverage from that pair's own AnswerID.
                        var itemOrCovPair = nextAnswerPair.Next;
                        if (itemOrCovPair != null)
                        {
                            var grandAnswerQ = (ABID)itemOrCovPair.Question.QuestionID;

                            switch (grandAnswerQ)
                            {
                                case ABID.ITEM:
                                {
                                    return GetValueFromItem(itemOrCovPair, covID);
                                }
                                case ABID.COV:
                                {
                                    // The coverage comes from the pair's own AnswerID, as in the
                                    // direct COV case above.
                                    return GetValueFromGroupingCoverage(itemOrCovPair, grpId, itemOrCovPair.AnswerID);
                                }
                            }
                        }
                        // Also reached when nothing follows SPLIT_R_R, or when the pair after it
                        // is neither ITEM nor COV.
                        return ABStatus.NotHandled;
                    }
                    case ABID.XPERT_VARS:
                    {
                        // The pair after XPERT_VARS names the variable to look up in the
                        // grouping's xpert vars.
                        var dotQPair = nextAnswerPair.Next;
                        // A blank answer for the current question is filled by GetAnswer, and on
                        // success its value is copied into _answer.
                        var currentPair = new ABPair(_question, new ABAnswer());
                        IGroupingDoc doc;
                        // A grouping ID that LaborMinimumVirtualizor cannot resolve gives NotFound
                        // before any variable lookup.
                        if (LaborMinimumVirtualizor.Get(grpId, out doc))
                        {
                            // first get the group link...
                            if (doc.XpertVars.GetAnswer(dotQPair, currentPair))
                            {
                                _answer = currentPair.Answer.Answer;
                                return ABStatus.OK;
                            }
                            else
                            {
                                return ABStatus.NotFound;
                            }
                        }
                        else
                        {
                            return ABStatus.NotFound;
                        }
                    }
                    default:
                    {
                        return ABStatus.NotHandled;
                    }
                }
            }
            else // The simple questions...
            {
                // The replaced-item info is fetched for every simple question, but only the
                // REPLACED_ITEM cases below read it.
                var replacedItemGroups = _projAmounts.ReplacedItemGroupings;
                var replacedItemSummary = replacedItemGroups.GetReplacedItemInfo(grpId);

                // With no further pair, the question being asked of the answer base itself picks
                // what to report about this grouping.
                switch (QuestionID)
                {
                    case ABID.WAS_ACCUMED:
                    {
                        GroupInfo grpInfo;
                        // A grouping absent from the accumulated GroupList counts as not
                        // accumulated.
                        if (!_projAmounts.GroupList.TryGetValue(grpId, out grpInfo))
                        {
                            _answer = false;
                        }
                        else
                        {
                            // With suppression on, a grouping counts as not accumulated only when
                            // both its room and its group item counts for the coverage are zero. A
                            // null coverage is looked up as ID -1. For example, room 0 and group 3
                            // still gives true.
                            if (AccumSettings.SuppressEmptyGrps)
                            {
                                if (SysMath.CompareDoubles((double)((BreakdownByID<int>)grpInfo.RoomTotals.ItemCount).GetAmountByID(covID ?? -1), 0) == 0)
                                {
                                    if (SysMath.CompareDoubles((double)((BreakdownByID<int>)grpInfo.GroupTotals.ItemCount).GetAmountByID(covID ?? -1), 0) == 0)
                                    {
                                        _answer = false;
                                        return ABStatus.OK;
                                    }
                                }
                            }
                            _answer = true;
                        }
                        return ABStatus.OK;
                    }
                    case ABID.HAS_DATA:
                    {
                        // Only this case passes sublimitID on.
                        return GetGroupingCoverageHasData(grpId, covID, sublimitID);
                    }
                    case ABID.IS_MARKED:
                    {
                        var grpMarks = _projAmounts.Settings.GroupMarks;
                        var isMarked = false;
                        // With no mark set the answer is false rather than a failure.
                        if (grpMarks != null)
                        {
                            isMarked = grpMarks.IsMarked(grpId);
                        }
                        _answer = isMarked;
                        return ABStatus.OK;
                    }
                    case ABID.IS_LAB_MIN:
                    {
                        // True only for the labor-minimum grouping's ID. No document lookup is
                        // needed.
                        _answer = (grpId == LaborMinimumVirtualizor.LaborMinimumGroupId);
                        return ABStatus.OK;
                    }
                    case ABID.GROUPING:
                    {
                        _answer = grpId;
                        return ABStatus.OK;
                    }
                    case ABID.CODE:
                    case ABID.DESC:
                    case ABID.NEED_SPACE:
                    case ABID.NUM_SR:
                    case ABID.GRP_IS_LEAF:
                    case ABID.SK_CREATED:
                    case ABID.SK_DIM:
                    case ABID.SK_OBJ_NAME:
                    case ABID.GRAPHIC:
                    case ABID.GROUPING_HIERARCHY_DESC:
                    {
                        IGroupingDoc targetGrp;
                        // All the questions in this block need the grouping document, so a failed
                        // lookup returns NotFound for each of them.
                        if (!LaborMinimumVirtualizor.Get(grpId, out targetGrp))
                        {
                            return ABStatus.NotFound;
                        }

                        switch (QuestionID)
                        {
                            case ABID.DESC:
                            {
                                // An empty description falls through to the CODE case, so the
                                // answer is still a usable label.
                                if (targetGrp.Desc.Length > 0)
                                {
                                    _answer = GetGroupingDesc(targetGrp);
                                    break;
                                }
                                goto case ABID.CODE;
                            }
                            case ABID.CODE:
                            {
                                // The root grouping reports the estimate's project code instead of
                                // its own Code.
                                _answer = grpId == _estData.Estimate.RootGroup.ID ? _estData.Estimate.Info.ProjCode : targetGrp.Code;
                                break;
                            }
                            case ABID.GROUPING_HIERARCHY_DESC:
                            {
                                _answer = LaborMinimumVirtualizor.BuildGroupPath(grpId, true, grpId == _estData.Estimate.RootGroup.ID, GROUPING_HIERARCHY_DESC_DELIMITER);
                                break;
                            }
                            case ABID.NUM_SR:
                            {
                                var numSketchRooms = 0;
                                // Sketch groupings count subrooms from the cached sketch
                                // dimensions, which are read only when CachbrimeRelGrpWithDims
                                // succeeds. Other sources count their own dimension items.
                                if (targetGrp.Source == GroupingSource.Sketch)
                                {
                                    if (CachbrimeRelGrpWithDims(grpId))
                                    {
                                        numSketchRooms = _cachedSketchGrpWithDims.Dimensions.Subrooms.Count;
                                    }
                                }
                                else
                                {
                                    numSketchRooms = targetGrp.Dim.Items.Count;
                                }

                                IGroupingDoc firstChild;
                                // A grouping with no rooms and no children still counts as one
                                // room. For example, 0 dimension items and no child gives 1, while
                                // 0 items with a child stays 0.
                                if (numSketchRooms == 0 && !LaborMinimumVirtualizor.GetFirstChild(targetGrp, out firstChild))
                                {
                                    numSketchRooms = 1;
                                }
                                _answer = numSketchRooms;
                                break;
                            }
                            case ABID.GRP_IS_LEAF:
                            {
                                // replicating legacy code: a leaf is a grp without children that isn't ROOT
                                IGroupingDoc child;
                                // The root grouping is never a leaf, even when it has no children.
                                _answer = !LaborMinimumVirtualizor.GetFirstChild(targetGrp, out child) && (grpId != _estData.Estimate.RootGroup.ID);
                                break;
                            }
                            case ABID.GRAPHIC:
                            {
                                // Returns directly rather than breaking, but the result is still
                                // OK.
                                if (targetGrp.GroupingItems.FirstOrDefault() != null)
                                {
                                    // A grouping with child groupings gets no graphic.
                                    _answer = null;
                                    return ABStatus.OK;
                                }

                                // Only the first dimension item is used. With no items,
                                // ElementAtOrDefault gives null, and that null is passed on.
                                var subroom = targetGrp.Dim.Items.ElementAtOrDefault(0);
                                _answer = SketchUtils.GetGraphicForSubroom(_estData, grpId, subroom);
                                return ABStatus.OK;
                            }
                            case ABID.SK_CREATED:
                            {
                                // Any source other than List counts as sketch-created, while
                                // SK_DIM below is true only for Sketch.
                                _answer = (targetGrp.Source != GroupingSource.List);
                                break;
                            }
                            case ABID.SK_DIM:
                            {
                                _answer = (targetGrp.Source == GroupingSource.Sketch);
                                break;
                            }
                            case ABID.SK_OBJ_NAME:
                            {
                                string name;
                                // The grouping ID is cast to uint to look up the sketch object,
                                // and a missing sketch document or name gives false instead of a
                                // string.
                                if ((_estData.Estimate.SketchDocument != null) && (_estData.Estimate.SketchDocument.GetSketchObjectName((uint)grpId, out name)))
                                {
                                    _answer = name;
                                }
                                else
                                {
                                    _answer = false;
                                }
                                break;
                            }

                            // the main goal: does this grps need a grp total?
                            case ABID.NEED_SPACE:
                            {
                                bool notFound = false;
                                // The search returns true when the next printable grouping holds
                                // no room items. processFirstGrp is false so this grouping itself
                                // is skipped, and the result is negated so true means a total line
                                // is wanted.
                                _answer = !NextPrintableGroupingIsPlainAreaSearchDown(targetGrp, ref notFound, false, covID);
                                // notFound is set when the upward search reaches the root or a
                                // grouping with no parent, and then no space is needed.
                                if (notFound)
                                {
                                    _answer = false;
                                }
                                else
                                {
                                    // this grp needs a line if it's accumed...
                                    if (WasAccumed(targetGrp.ID, covID))
                                    {
                                        IGroupingDoc firstChild;
                                        // An accumulated leaf always needs a line, whatever the
                                        // search returned. The inner WasAccumed check repeats the
                                        // outer one.
                                        if (!LaborMinimumVirtualizor.GetFirstChild(targetGrp, out firstChild))
                                        {
                                            if (WasAccumed(targetGrp.ID, covID))
                                            {
                                                _answer = true;
                                            }
                                        }
                                        else
                                        {
                                            GroupInfo currGrpInfo;
                                            if (_projAmounts.GroupList.TryGetValue(targetGrp.ID, out currGrpInfo))
                                            {
                                                // An accumulated parent needs a line only when its
                                                // own room items for the coverage are above zero. If
                                                // it has no GroupInfo, the search result above is
                                                // kept.
                                                _answer = ((BreakdownByID<int>)currGrpInfo.RoomTotals.ItemCount).GetAmountByID(covID ?? -1) > 0;
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                        return ABStatus.OK;
                    }
                    case ABID.GRP_IS_ROOT:
                    {
                        _answer = (grpId == _estData.Estimate.RootGroup.ID);
                        return ABStatus.OK;
                    }
                    case ABID.C:
                    case ABID.F:
                    case ABID.LW:
                    case ABID.PC:
                    case ABID.PF:
                    case ABID.SW:
                    case ABID.SY:
                    case ABID.W:
                    case ABID.WC:
                    {
                        // The question ID is mapped to a variable name and read for this grouping
                        // straight into _answer. UKSquareYards is called only after a successful
                        // read.
                        if (_estData.GetVariableValueForGrp(grpId, 0, GetVarNameFromQuest(QuestionID), out _answer, false, _estData.GetGeneralDataProvider()))
                        {
                            UKSquareYards(QuestionID);
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
                    case ABID.REPLACED_ITEM_COUNT:
                    case ABID.REPLACED_ITEM_TOTAL_TAX:
                    case ABID.REPLACED_ITEM_TOTAL_RCV:
                    {
                        // Without replaced-item info for this grouping, none of the three answers
                        // exist.
                        if (replacedItemSummary == null)
                        {
                            return ABStatus.NotFound;
                        }

                        switch (QuestionID)
                        {
                            case ABID.REPLACED_ITEM_COUNT:
                            {
                                _answer = replacedItemSummary.LineItemCount;
                                break;
                            }
                            case ABID.REPLACED_ITEM_TOTAL_TAX:
                            {
                                _answer = replacedItemSummary.GetTaxes();
                                break;
                            }
                            case ABID.REPLACED_ITEM_TOTAL_RCV:
                            {
                                _answer = replacedItemSummary.GetRCV();
                                break;
                            }
                        }
                        return ABStatus.OK;
                    }
                    case ABID.REPLACED_ITEM_TOTAL_TAX_WITH_SUBGROUPS:
                    case ABID.REPLACED_ITEM_TOTAL_RCV_WITH_SUBGROUPS:
                    {
                        // These two answers come from the estimate-wide replaced-item summary
                        // instead of this grouping's info, so grpId does not affect them.
                        replacedItemSummary = replacedItemGroups.GetEstimateReplacedItemSummary();
                        _answer = (QuestionID == ABID.REPLACED_ITEM_TOTAL_TAX_WITH_SUBGROUPS) ? replacedItemSummary.GetTaxes() : replacedItemSummary.GetRCV();
                        return ABStatus.OK;
                    }
                    default:
                    {
                        IGroupingDoc targetGrp;
                        if (!LaborMinimumVirtualizor.Get(grpId, out targetGrp))
                        {
                            return ABStatus.NotFound;
                        }

                        // Try to get it from the xpert vars...
                        var currPair = new ABPair(_question, new ABAnswer());
                        // Xpert vars on the grouping document are tried before the general
                        // variable lookup.
                        if (targetGrp.XpertVars.GetAnswer(currPair))
                        {
                            // When UKNumSquares returns true, the xpert-var value is not copied
                            // into _answer, but the result is still OK.
                            if (!UKNumSquares(_question.Question))
                            {
                                _answer = currPair.Answer.Answer;
                            }
                            return ABStatus.OK;
                        }

                        // If not try to retrieve via global var structure...
                        if (_estData.GetVariableValueForGrp(grpId, 0, _question.Question, out _answer, true, _estData.GetGeneralDataProvider()))
                        {
                            UKNumSquares(_question.Question);
                            return ABStatus.OK;
                        }
                        break;
                    }
                }
            }
            // Reached when the default case finds neither an xpert var nor a grouping variable.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Walks grp and then its following siblings, and returns as soon as an accumulated
        /// grouping settles the answer. true means no room items were found at that level (a plain
        /// area), and false means items were found and a space is needed. When processFirstGrp is
        /// false, the starting grouping's own counts are skipped, but its first child is still
        /// checked. If no sibling decides, the search climbs via SearchUp from the original
        /// grouping.
        /// </summary>
        bool NextPrintableGroupingIsPlainAreaSearchDown(IGroupingDoc grp, ref bool notFound, bool processFirstGrp, int? covID)
        {
            // just search down until find no grp needs space or a grp needs space
            // then search down to find none
            // if nothing found search up through the parent
            // get a sibling of the parent and search down

            var originalGrp = grp;
            // grp is reassigned by GetNextSibling in the loop condition, so originalGrp keeps the
            // starting point for the upward search.
            do
            {
                // Groupings that were not accumulated are passed over, and the walk moves to the
                // next sibling.
                if (WasAccumed(grp.ID, covID))
                {
                    IGroupingDoc child;
                    if (!LaborMinimumVirtualizor.GetFirstChild(grp, out child))
                    {
                        // A leaf is judged only when it is not the skipped starting grouping. A
                        // leaf with zero items does not decide, so the walk goes on to its next
                        // sibling.
                        if (processFirstGrp || (grp.ID != originalGrp.ID))
                        {
                            double numItems = 0;
                            GroupInfo curGrpInfo;
                            if (_projAmounts.GroupList.TryGetValue(grp.ID, out curGrpInfo))
                            {
                                numItems = ((BreakdownByID<int>)curGrpInfo.RoomTotals.ItemCount).GetAmountByID(covID ?? -1);
                            }

                            if (numItems > 0)
                            {
                                // this grp has items, so it needs a space...
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A parent grouping decides from its own room items. For example, a count
                        // of 0 gives true (plain) and 2 gives false.
                        if (processFirstGrp || (grp.ID != originalGrp.ID))
                        {
                            GroupInfo parentGrp;
                            if (_projAmounts.GroupList.TryGetValue(grp.ID, out parentGrp))
                            {
                                return SysMath.CompareDoubles((double)((BreakdownByID<int>)parentGrp.RoomTotals.ItemCount).GetAmountByID(covID ?? -1), 0) <= 0;
                            }
                        }

                        // if the next grp is accumed and doesn't need space that's enough...
                        GroupInfo nextGrp;
                        // When the parent is skipped, only its first child is checked, and it
                        // decides only if that child was accumulated and has GroupInfo. Deeper
                        // descendants are not examined.
                        if (WasAccumed(child.ID, covID))
                        {
                            if (_projAmounts.GroupList.TryGetValue(child.ID, out nextGrp))
                            {
                                return SysMath.CompareDoubles((double)((BreakdownByID<int>)nextGrp.RoomTotals.ItemCount).GetAmountByID(covID ?? -1), 0) <= 0;
                            }
                        }
                    }
                }
            } while (LaborMinimumVirtualizor.GetNextSibling(grp, out grp));

            // No sibling settled it, so the search moves to the next grouping after an ancestor.
            return NextPrintableGroupingIsPlainAreaSearchUp(originalGrp, ref notFound, covID);
        }

        /// <summary>
        /// Finds the nearest ancestor that has a next sibling, then searches down from that sibling
        /// with processFirstGrp true so the sibling itself is judged. Reaching the root, or a
        /// grouping with no parent, sets notFound and returns false.
        /// </summary>
        bool NextPrintableGroupingIsPlainAreaSearchUp(IGroupingDoc grp, ref bool notFound, int? covID)
        {
            IGroupingDoc originalGrp = grp;
            // originalGrp is reused as the current ancestor. Each pass stores the parent there and
            // tries that parent's next sibling.
            while (true)
            {
                // A null grp after a failed sibling lookup is reset to the ancestor just reached,
                // so the next pass climbs one level higher. For example, with G the last child of
                // P, the first pass gets P and tries P's sibling Q.
                if (grp == null)
                {
                    if (originalGrp == null)
                    {
                        break;
                    }
                    else
                    {
                        grp = originalGrp;
                    }
                }

                // The climb stops at the root. The check after the loop then reports notFound,
                // because the root has no siblings to search.
                if (grp.ID == _estData.Estimate.RootGroup.ID)
                {
                    break;
                }

                // A grouping with no parent ends the search with notFound set.
                if (!_estData.Estimate.GetParentOfGroupingDoc(grp, out originalGrp))
                {
                    notFound = true;
                    return false;
                }

                // A next sibling of the ancestor is the grouping to search down from.
                if (LaborMinimumVirtualizor.GetNextSibling(originalGrp, out grp))
                {
                    break;
                }
            }

            // found a nextGrp
            if ((grp == null) || (grp.ID == _estData.Estimate.RootGroup.ID))
            {
                // This also covers the loop ending because both grp and originalGrp were null.
                notFound = true;
                return false;
            }

            // now search down
            return NextPrintableGroupingIsPlainAreaSearchDown(grp, ref notFound, true, covID);
        }

        /// <summary>
        /// Same rule as the WAS_ACCUMED answer, but it reads the suppression setting from
        /// ProjAmounts.Settings. A missing GroupInfo gives false, and with suppression on, zero
        /// room and zero group item counts for the coverage also give false.
        /// </summary>
        bool WasAccumed(int grpID, int? covID)
        {
            GroupInfo grpInfo;
            if (!ProjAmounts.GroupList.TryGetValue(grpID, out grpInfo))
            {
                return false;
            }

            if (ProjAmounts.Settings.SuppressEmptyGrps)
            {
                if (SysMath.CompareDoubles((double)((BreakdownByID<int>)grpInfo.RoomTotals.ItemCount).GetAmountByID(covID ?? -1), 0) == 0)
                {
                    if (SysMath.CompareDoubles((double)((BreakdownByID<int>)grpInfo.GroupTotals.ItemCount).GetAmountByID(covID ?? -1), 0) == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the room-level and group-level totals of the requested count for one coverage, with
        /// a null coverage looked up as ID -1. For example, 3 room items and 2 group items give an
        /// ITEM_COUNT of 5.
        /// </summary>
        ABStatus GroupCount(GroupInfo grpInfo, ABID question, int? covID, out object answer)
        {
            switch (question)
            {
                case ABID.ITEM_COUNT:
                {
                    answer = ((BreakdownByID<int>)grpInfo.RoomTotals.ItemCount).GetAmountByID(covID ?? -1) + ((BreakdownByID<int>)grpInfo.GroupTotals.ItemCount).GetAmountByID(covID ?? -1);
                    return ABStatus.OK;
                }
                case ABID.LINE_ITEM_COUNT:
                {
                    answer = ((BreakdownByID<int>)grpInfo.RoomTotals.LineItemCount).GetAmountByID(covID ?? -1) + ((BreakdownByID<int>)grpInfo.GroupTotals.LineItemCount).GetAmountByID(covID ?? -1);
                    return ABStatus.OK;
                }
                case ABID.NOTE_COUNT:
                {
                    answer = ((BreakdownByID<int>)grpInfo.RoomTotals.NoteCount).GetAmountByID(covID ?? -1) + ((BreakdownByID<int>)grpInfo.GroupTotals.NoteCount).GetAmountByID(covID ?? -1);
                    return ABStatus.OK;
                }
            }
            // Any other question leaves answer null and returns NotHandled, so the caller can try
            // another source.
            answer = null;
            return ABStatus.NotHandled;
        }
    }
}
