/*
 * Produces the next answer of an answer-base enumeration for filters built on phases, groupings,
 * items, images and item notes. Each handler walks a chain of ABPair filters linked by Next, and
 * either the next pair's question ID or the current QuestionID picks a narrower handler. The
 * result goes to _answer, and an ABStatus tells the caller whether it was found, missing or not
 * handled here. State carries from one step to the next through _abEnum: ItemNum 0 marks the first
 * step, and LastAnswer holds a cursor such as a position or a live enumerator. Cached transfer
 * items, a cached sum order list and a temporarily forced _settings.SplitR_R flag are shared with
 * the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Report;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Consider DMO

        /// <summary>
        /// Coverage ID the cached _sumIDsConsiderDMOList was built for; together with
        /// _sumIDsConsiderDMOCat it decides whether that list can be reused.
        /// </summary>
        private int? _sumIDsConsiderDMOCovID;

        /// <summary>
        /// Answers the ItemNum-th entry of the order list from GenerateSumActOrderList, e.g. a list
        /// of 3 entries answers for ItemNum 0, 1 and 2, and ItemNum 3 gives NotFound.
        /// </summary>
        private ABStatus GetNextSumIDConsiderDMO(string catCode, int? covID)
        {
            // The ordered list is rebuilt only when the category or the coverage changes or no
            // list exists yet.
            if (catCode != _sumIDsConsiderDMOCat || covID != _sumIDsConsiderDMOCovID || _sumIDsConsiderDMOList == null)
            {
                // The key fields are stored only after the list is built, so later calls with the
                // same category and coverage index into the same list.
                _sumIDsConsiderDMOList = GenerateSumActOrderList(catCode, covID);
                _sumIDsConsiderDMOCat = catCode;
                _sumIDsConsiderDMOCovID = covID;
            }
            // ItemNum is used directly as the index and nothing is removed from the list, so the
            // same list serves every step of the enumeration.
            int i = _abEnum.ItemNum;
            if (i >= _sumIDsConsiderDMOList.Count)
            {
                return ABStatus.NotFound;
            }
            _answer = _sumIDsConsiderDMOList[i];
            return ABStatus.OK;
        }
        #endregion

        #region ITEMs from PHASE

        /// <summary>
        /// The filter is the phase pair; its Next, when present, carries the phase ID that later
        /// handlers narrow down by.
        /// </summary>
        private ABStatus GetNextValueFromPhase(ABPair filter)
        {
            ABPair f2 = filter.Next;
            if (f2 == null)
            {
                // With no further pair, only a PHASE question is answered, by enumerating phases.
                if (QuestionID != ABID.PHASE)
                { return ABStatus.NotHandled; }
                int pos;
                // The first step starts at position 0; later steps resume from LastAnswer, which
                // holds the position just past the phase answered last.
                if (_abEnum.ItemNum == 0)
                { pos = 0; }
                else
                { pos = (int)_abEnum.LastAnswer; }

                // Phases with no entry in _projAmounts.PhaseList are skipped, and the loop ends
                // only on a found phase or a non-OK status. Example: positions 0, 1 and 2 give
                // phases A, B and C, with B missing from PhaseList; step 0 answers A and stores 1,
                // step 1 skips B at 1, answers C and stores 3.
                while (true)
                {
                    int phaseID;

                    var stat = GetNextValueFromPhase2(ref pos, out phaseID);
                    if (stat != ABStatus.OK)
                    { return stat; }

                    PhaseInfo pi;
                    if (_projAmounts.PhaseList.TryGetValue(phaseID, out pi))
                    {
                        // pos was already advanced by GetNextValueFromPhase2, so storing it makes
                        // the next step begin after this phase.
                        _abEnum.LastAnswer = pos;
                        _answer = phaseID;
                        return ABStatus.OK;
                    }
                }
            }

            // f2 holds the phase ID. With nothing after it, the current question picks the target;
            // otherwise the question of f3 does.
            ABPair f3 = f2.Next;
            if (f3 == null)
            {
                switch (QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromPhaseSummaryItem(f2, f2.Answer.GetInt(), null);
                    case ABID.COV:
                        return GetNextValueFromPhaseCoverage(f2, f2.Answer.GetInt());
                    default:
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                // SUMMARY_ITEM and COV get f2 and look at its Next themselves, while SPLIT_R_R
                // gets f3 so the split handler looks past the split pair.
                switch ((ABID)f3.Question.QuestionID)
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromPhaseSummaryItem(f2, f2.Answer.GetInt(), null);
                    case ABID.COV:
                        return GetNextValueFromPhaseCoverage(f2, f2.Answer.GetInt());
                    case ABID.SPLIT_R_R:
                        return GetNextValueFromPhaseSplitRRSumItem(f3, f2.Answer.GetInt(), null);
                    default:
                        return ABStatus.NotHandled;
                }
            }
        }

        /// <summary>
        /// A phase ID of 0 marks the end of the description-ordered phases; pos advances only on
        /// success, so it stays put once NotFound is returned.
        /// </summary>
        private static ABStatus GetNextValueFromPhase2(ref int pos, out int phaseID)
        {
            phaseID = GetNthPhaseCodeOrderedByDescription(pos);
            if (phaseID == 0)
            { return ABStatus.NotFound; }
            pos++;
            return ABStatus.OK;
        }

        /// <summary>
        /// The filter is the SPLIT_R_R pair. When nothing follows it, the current question decides
        /// and the filter itself is passed on, so the summary-item handler sees no further pair and
        /// enumerates.
        /// </summary>
        private ABStatus GetNextValueFromPhaseSplitRRSumItem(ABPair filter, int phaseID, int? covID)
        {
            ABPair f2 = filter.Next;
            ABID q;
            if (f2 == null)
            {
                q = QuestionID;
                f2 = filter;
            }
            else
            {
                q = (ABID)(f2.Question.QuestionID);
            }

            switch (q)
            {
                case ABID.SUMMARY_ITEM:
                    // SplitR_R is forced on only for the nested call and put back afterwards,
                    // because _settings is shared with every other handler.
                    bool oldSplitR_R = _settings.SplitR_R;
                    _settings.SplitR_R = true;
                    var result = GetNextValueFromPhaseSummaryItem(f2, phaseID, covID);
                    _settings.SplitR_R = oldSplitR_R;
                    return result;

                default:
                    return ABStatus.NotHandled;
            }

        }

        /// <summary>
        /// The filter's Next, when present, carries a summary item key; without it, summary item
        /// and activity pairs of the phase and optional coverage are enumerated.
        /// </summary>
        private ABStatus GetNextValueFromPhaseSummaryItem(ABPair filter, int phaseID, int? covID)
        {
            ABPair f2 = filter.Next;
            if (f2 == null)
            {
                if (QuestionID == ABID.SUMMARY_ITEM)
                {
                    IEnumerator<Tuple<ISumItemDoc, ISumActivityDoc>> activitiesWithItems;

                    // The first step creates a fresh enumerator; later steps take the same one
                    // back from LastAnswer, so each call advances it by one entry.
                    if (_abEnum.ItemNum == 0)
                    {
                        activitiesWithItems = LaborMinimumVirtualizor.GetSumItemsAndSumActsUsingPhase(phaseID, covID).GetEnumerator();
                    }
                    else
                    {
                        activitiesWithItems = (IEnumerator<Tuple<ISumItemDoc, ISumActivityDoc>>)_abEnum.LastAnswer;
                    }

                    if (!activitiesWithItems.MoveNext())
                    { return ABStatus.NotFound; }

                    var sumItem = activitiesWithItems.Current.Item1;
                    var sumActivityDoc = activitiesWithItems.Current.Item2;

                    // The answer joins the summary item ID and its activity, e.g. "12" and "R"
                    // give "12R"; the branch below splits such a string back apart.
                    string lino = sumItem.ID + sumActivityDoc.Act;
                    _answer = lino;
                    _abEnum.LastAnswer = activitiesWithItems; // we stay here.
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            int sumID;
            string sumAct;
            // Only string answers are accepted. The last character is the activity and the rest
            // must parse as an int, e.g. "305A" gives sumID 305 and sumAct "A".
            object answer = f2.Answer.Answer;
            if (answer is string)
            {
                string s = f2.Answer.GetString();
                sumAct = s.Substring(s.Length - 1, 1);
                sumID = Convert.ToInt32(s.Substring(0, s.Length - 1));
            }
            else
            { return ABStatus.InvalidAnswer; }

            // The transfer container is fetched again only when the sum ID or activity changes. A
            // new one is adjusted by the accumulation settings, and the cached unit extended price
            // is cleared so a value from the previous item is not reused.
            if (_cachedSumTrItem == null || _cachedSumID != sumID || _cachedSumAct != sumAct)
            {
                ITransferContainerWithItem ti;
                if (!LaborMinimumVirtualizor.GetTransferItemFromSum(sumID, sumAct, ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components, out ti))
                { return ABStatus.NotFound; }

                _cachedSumID = sumID;
                _cachedSumAct = sumAct;
                _cachedSumTrItemContainerWithItem = ti;
                _projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);
                _cachedSumUnitExtPrice = null;
            }

            // Only a final pair with an ITEM question is answered, by enumerating the items of the
            // cached sum.
            if (f2.Next == null && QuestionID == ABID.ITEM) { return GetNextItemIDFromSum(_cachedSumID); }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Coverage filtering inside a phase. With no further pair, a COV question enumerates
        /// coverage IDs.
        /// </summary>
        private ABStatus GetNextValueFromPhaseCoverage(ABPair filter, int phaseID)
        {
            ABPair f2 = filter.Next;
            if (f2 == null)
            {
                if (QuestionID != ABID.COV)
                { return ABStatus.NotHandled; }
                return GetNextCoverageID();
            }

            // A pair with question ID 202 supplies the coverage ID, which is passed to the
            // summary-item or split handlers together with the phase.
            if (f2.Question.QuestionID == 202)
            {
                // The target comes from the pair after it or, when none follows, from the current
                // question. SPLIT_R_R needs that following pair because it is handed on as the
                // split filter.
                switch ((ABID)(f2.Next == null ? (int)(QuestionID) : f2.Next.Question.QuestionID))
                {
                    case ABID.SUMMARY_ITEM:
                        return GetNextValueFromPhaseSummaryItem(f2, phaseID, f2.Answer.GetInt());
                    case ABID.SPLIT_R_R:
                        if (f2.Next == null)
                        { return ABStatus.NotHandled; }
                        return GetNextValueFromPhaseSplitRRSumItem(f2.Next, phaseID, f2.Answer.GetInt());
                }
            }

            return ABStatus.NotHandled;
        }
        #endregion

        #region ITEMs and Areas from Grouping

        /// <summary>
        /// Walks consecutive GROUPING pairs, each answer naming the next group, until another kind
        /// of pair dispatches. Example: GROUPING 5, GROUPING 9, ITEM ends with grpID 9 and count 2
        /// and calls an item handler with the ITEM pair. More than 7 GROUPING pairs gives
        /// NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromGrouping(ABPair filter, int? covID, int? sublimitID)
        {
            int grpID = 0;
            // _currentGroupID starts at 0 and follows each GROUPING answer, so it always holds the
            // last group chosen.
            _currentGroupID = grpID;
            int count = 0;
            ABPair f2 = filter.Next;
            while (f2 != null)
            {
                switch ((ABID)f2.Question.QuestionID)
                {
                    case ABID.GROUPING:
                        grpID = f2.Answer.GetInt();
                        _currentGroupID = grpID;
                        count++;
                        if (count > 7)
                        { return ABStatus.NotHandled; }
                        f2 = f2.Next;
                        break;
                    case ABID.GROUP_PART:
                        return GetNextValueFromGroupPart(f2, grpID);
                    case ABID.SUBROOM:
                        return GetNextValueFromSubroom(f2, grpID);
                    // The pairs after XPERT_VARS form the query into the group's expert variables,
                    // indexed by ItemNum; the match is written into a temporary pair built on the
                    // current question.
                    case ABID.XPERT_VARS:
                        {
                            ABPair vars = f2.Next;
                            ABPair ans = new ABPair(_question, new ABAnswer(0));
                            IGroupingDoc gdi;
                            if (!LaborMinimumVirtualizor.Get(grpID, out gdi))
                            { return ABStatus.NotFound; }
                            if (gdi.XpertVars.GetIndexedAnswer(vars, _abEnum.ItemNum, ans))
                            {
                                _answer = ans.Answer.Answer;
                                return ABStatus.OK;
                            }
                            return ABStatus.NotFound;
                        }
                    case ABID.AREA_TOTALS:
                        return GetNextValueFromGroupingAreaTotals(f2, grpID);
                    case ABID.COV:
                        return GetNextValueFromGroupingCoverage(f2, grpID, covID);
                    case ABID.COVS_SUBS:
                        return GetNextValueFromItemsByGroupingAndCoverageSublimit(grpID, f2);
                    case ABID.SPLIT_R_R:
                        return GetNextValueFromGroupingSplitRR(f2, grpID, covID);
                    // ITEM needs at least one chosen grouping; a coverage ID, when given, switches
                    // to the coverage-aware item enumeration.
                    case ABID.ITEM:
                        if (count == 0)
                        { return ABStatus.NotHandled; }
                        if (covID != null)
                        { return GetNextValueFromGroupingCoverageItem(f2, covID.Value, sublimitID, grpID); }
                        else
                        { return GetNextValueFromGroupingItem(f2, grpID); }
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // The chain ended on GROUPING pairs, so f2 is null here and every handler below gets a
            // null filter, which means enumerate.
            switch (QuestionID)
            {
                case ABID.GROUPING:
                    // With no grouping chosen, grpID is still 0 and the enumeration starts at the
                    // root group.
                    return GetNextValueFromGrouping(grpID);
                case ABID.AREA_TOTALS:
                    return GetNextValueFromGroupingAreaTotals(f2, grpID);
                case ABID.ITEM:
                    if (count == 0)
                    { return ABStatus.NotHandled; }
                    if (covID != null)
                    { return GetNextValueFromGroupingCoverageItem(f2, covID.Value, sublimitID, grpID); }
                    else
                    { return GetNextValueFromGroupingItem(f2, grpID); }
                case ABID.SUBROOM:
                    return GetNextValueFromSubroom(f2, grpID);
                case ABID.COV:
                    return GetNextValueFromGroupingCoverage(f2, grpID, covID);
                case ABID.COVS_SUBS:
                    return GetNextValueFromItemsByGroupingAndCoverageSublimit(grpID, f2);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Step 0 with parent 0 answers the estimate's root group. Otherwise ItemNum is used as the
        /// child index under the parent, e.g. ItemNum 2 asks for the parent's third child.
        /// </summary>
        private ABStatus GetNextValueFromGrouping(int parentGrpID)
        {
            // Special case: Root group
            if (_abEnum.ItemNum == 0 && parentGrpID == 0)
            {
                _answer = _estData.Estimate.RootGroup.ID;
                return ABStatus.OK;
            }

            IGroupingDoc parentGroup;
            if (!LaborMinimumVirtualizor.Get(parentGrpID, out parentGroup))
            { return ABStatus.NotFound; }


            IGroupingDoc childGrp;

            if (!LaborMinimumVirtualizor.GetGroupNthChild(parentGroup, _abEnum.ItemNum, out childGrp))
            { return ABStatus.NotFound; }

            _answer = childGrp.ID;
            return ABStatus.OK;
        }

        // Special GROUPING case 1.
        private ABStatus GetNextValueFromGroupingAreaTotals(ABPair filter, int grpID)
        {
            // Area totals need a group, chosen by the filter or named by this pair.
            if (grpID == 0 && filter == null)
            { return ABStatus.NotFound; }

            // With a filter, its answer replaces grpID and the rest of the chain is handled as a
            // coverage query on that group.
            IGroupingDoc gdi;
            if (filter != null)
            {
                grpID = filter.Answer.GetInt();
                _currentGroupID = grpID;

                if (!LaborMinimumVirtualizor.Get(grpID, out gdi))
                { return ABStatus.NotFound; }
                return GetNextValueFromGroupingCoverage(filter.Next, grpID, null);
            }
            else
            {
                if (!LaborMinimumVirtualizor.Get(grpID, out gdi))
                { return ABStatus.NotFound; }

                IGroupingDoc gdChild, gdSibling, gdParent;
                // Without a filter, only a group that has no children and no next sibling gets an
                // answer; either one gives NotFound.
                if (LaborMinimumVirtualizor.GetFirstChild(gdi, out gdChild))
                {
                    return ABStatus.NotFound;
                }
                else if (LaborMinimumVirtualizor.GetNextSibling(gdi, out gdSibling))
                {
                    return ABStatus.NotFound;
                }
                else
                {
                    // The root group answers itself on step 0, since it has no parent to report.
                    if (gdi.ID == _estData.Estimate.RootGroup.ID && _abEnum.ItemNum == 0)
                    {
                        _answer = gdi.ID;
                        return ABStatus.OK;
                    }

                    if (!LaborMinimumVirtualizor.GetGroupParent(gdi, out gdParent))
                    { return ABStatus.NotFound; }

                    // Step n climbs n more levels above the parent, and every level it passes must
                    // also be the last of its siblings. Example: leaf L under room R under level V
                    // under root T, where L, R and V have no next sibling; step 0 answers R, step
                    // 1 answers V, step 2 answers T, and step 3 gives NotFound once T has no
                    // parent.
                    if (_abEnum.ItemNum > 0)
                    {
                        for (int i = 1; ; i++)
                        {
                            gdi = gdParent;
                            if (!LaborMinimumVirtualizor.GetGroupParent(gdi, out gdParent))
                            { return ABStatus.NotFound; }
                            if (LaborMinimumVirtualizor.GetNextSibling(gdi, out gdSibling))
                            { return ABStatus.NotFound; }

                            if (i == _abEnum.ItemNum)
                            {
                                break;
                            }
                        }
                    }
                }
                _answer = gdParent.ID;
                return ABStatus.OK;
            }
        }

        // Special GROUPING case 2.
        private ABStatus GetNextValueFromGroupPart(ABPair filter, int grpID)
        {
            // Only a final GROUP_PART pair with a RESTORED_MATERIAL question is answered.
            if (filter.Next != null || QuestionID != ABID.RESTORED_MATERIAL)
            { return ABStatus.NotHandled; }

            GroupInfo gi;
            if (!_projAmounts.GroupList.TryGetValue(grpID, out gi))
            { return ABStatus.NotFound; }

            // With all answers selected, both the room and the group restored-material lists
            // count; otherwise the answer ID picks GROUP or ROOM totals alone.
            if (filter.Answer.AllAnswers)
            {
                return GetNextValueFromRestoredMaterial(gi.RoomTotals.RestoredMaterials, gi.GroupTotals.RestoredMaterials);
            }

            ABID q = (ABID)(filter.Answer.AnswerID);
            switch (q)
            {
                case ABID.GROUP:
                    return GetNextValueFromRestoredMaterial(gi.GroupTotals.RestoredMaterials, null);
                case ABID.ROOM:
                    return GetNextValueFromRestoredMaterial(gi.RoomTotals.RestoredMaterials, null);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// The answer is ItemNum itself as an index, and the enumeration runs up to the longer
        /// list. Example: counts 2 and 4 answer ItemNum 0 to 3, and 4 gives NotFound. A null second
        /// list counts as 0.
        /// </summary>
        private ABStatus GetNextValueFromRestoredMaterial(RestoredMaterialList list1, RestoredMaterialList list2)
        {
            int count1 = list1.Count;
            int count2 = list2 == null ? 0 : list2.Count;

            if (_abEnum.ItemNum >= count1 && _abEnum.ItemNum >= count2)
            { return ABStatus.NotFound; }
            _answer = _abEnum.ItemNum;
            return ABStatus.OK;
        }

        // Special GROUPING case 3.
        private ABStatus GetNextValueFromSubroom(ABPair filter, int grpID)
        {
            IGroupingDoc grp;
            if (!LaborMinimumVirtualizor.Get(grpID, out grp))
            { return ABStatus.NotFound; }

            // With no filter, subroom indexes of the group are enumerated.
            if (filter == null)
            {
                int count = 0;
                int j = _abEnum.ItemNum;

                // For sketch groups, entries that are null or not rooms are skipped, except index
                // 0, and ItemNum is moved to the index reached. Example: subrooms [room, non-room,
                // room] with ItemNum 1 skip to 2 and answer 2. Other groups count Dim.Items
                // without skipping.
                if (grp.Source == GroupingSource.Sketch)
                {
                    if (CachbrimeRelGrpWithDims(grpID))
                    {
                        if (_cachedSketchGrpWithDims.Dimensions.Subrooms != null)
                        {
                            var sketchSubs = _cachedSketchGrpWithDims.Dimensions.Subrooms;
                            count = sketchSubs.Count;

                            for (; j < count; j++)
                            {
                                var subroom = sketchSubs[j];
                                if (subroom != null && (subroom.IsRoom || j == 0))
                                { break; }
                            }
                            _abEnum.ItemNum = j;
                        }
                    }
                }
                else
                {
                    count = grp.Dim.Items.Count;
                }

                // Past the end with j still 0, meaning there were no subrooms, one simulated
                // subroom 0 is answered, but only for a group without children.
                if (j >= count)
                {
                    if (j == 0)
                    {
                        // Special case: empty subrooms. We need to simulate a subroom when there are no real subrooms.
                        IGroupingDoc gdFirstChild;
                        if (LaborMinimumVirtualizor.GetFirstChild(grp, out gdFirstChild))
                        { return ABStatus.NotFound; }
                    }
                    else
                    { return ABStatus.NotFound; }
                }

                // The answer is the subroom index that was reached; after skipping, ItemNum is
                // moved to it, so the next step starts past it.
                _answer = j;
                return ABStatus.OK;
            }
            // The filter's answer is the subroom index, and ItemNum enumerates that subroom's
            // missing walls, bounded by MissingWallCount for sketch groups or by the MissingWalls
            // item count otherwise.
            if (QuestionID == ABID.MISS_WALL)
            {
                int subroomIndex = Convert.ToInt32(filter.Answer.Answer);

                if (grp.Source == GroupingSource.Sketch)
                {
                    if (CachbrimeRelGrpWithDims(grpID) &&
                        subroomIndex >= 0 && _cachedSketchGrpWithDims.Dimensions.Subrooms.Count > 0)
                    {
                        var subroom = _cachedSketchGrpWithDims.Dimensions.Subrooms[subroomIndex];
                        if (_abEnum.ItemNum < subroom.Dimensions.MissingWallCount)
                        {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }

                    }
                }
                else if (subroomIndex >= 0 && grp.Dim.Items.Count > 0)
                {
                    if (_abEnum.ItemNum < grp.Dim.Items.ElementAtOrDefault(subroomIndex).MissingWalls.Items.Count)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }

                }

                return ABStatus.NotFound;
            }

            // The remaining questions look up report images under the group's full path.
            string grpFullPath = grp.FullPath(EstData);

            Dictionary<string, List<IProjImageDoc>> subImages = _reportImages.EstimateImages;

            // Special IMAGE case 1: Subroom Image
            if (QuestionID == ABID.IMAGE && subImages.ContainsKey(grpFullPath))
            {
                // ItemNum indexes the images stored under that path.
                if (_abEnum.ItemNum >= subImages[grpFullPath].Count)
                { return ABStatus.NotFound; }

                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }


            // PHOTO_COUNT answers a count, 0 when the path has no images; ItemNum is not
            // consulted, so every step answers OK.
            if (QuestionID == ABID.PHOTO_COUNT)
            {
                _answer = subImages.ContainsKey(grpFullPath) ? subImages[grpFullPath].Count : 0;
                return ABStatus.OK;
            }


            // Other questions, and IMAGE for a path with no images, end here.
            return ABStatus.NotFound;
        }

        // Special GROUPING case 4.
        private ABStatus GetNextValueFromGroupingCoverage(ABPair filter, int grpID, int? covID)
        {
            // With no filter, only a COV question is answered, by enumerating coverage IDs.
            if (filter == null)
            {
                if (QuestionID == ABID.COV)
                { return GetNextCoverageID(); }
                return ABStatus.NotHandled;
            }

            // A pair with question ID 202 names the coverage. Its answer goes through
            // GetOfficialCoverageID only when no coverage ID came in; an incoming covID takes
            // precedence and the answer is ignored.
            if (filter.Question.QuestionID == 202)
            {
                if (covID == null)
                {
                    return GetNextValueFromGroupingCoverageItem(filter.Next, GetOfficialCoverageID(filter.Answer.GetInt()), null, grpID);
                }
                return GetNextValueFromGroupingCoverageItem(filter.Next, covID.Value, null, grpID);
            }

            return ABStatus.NotHandled;
        }

        // Special GROUPING case 5.
        private ABStatus GetNextValueFromGroupingSplitRR(ABPair filter, int grpID, int? covID)
        {
            // The pair after SPLIT_R_R, or the current question when none follows, picks ITEM or
            // COV. SplitR_R is forced on for the nested call and restored after it.
            ABPair f2 = filter.Next;
            ABID q = (ABID)(f2 == null ? (int)(QuestionID) : f2.Question.QuestionID);

            switch (q)
            {
                case ABID.ITEM:
                    bool oldSplitR_R = _settings.SplitR_R;
                    _settings.SplitR_R = true;
                    ABStatus stat;
                    if (covID != null)
                    {
                        stat = GetNextValueFromGroupingCoverageItem(f2, covID.Value, null, grpID);
                    }
                    else
                    {
                        stat = GetNextValueFromGroupingItem(f2, grpID);
                    }
                    _settings.SplitR_R = oldSplitR_R;
                    return stat;

                case ABID.COV:
                    bool oldSplitR_R2 = _settings.SplitR_R;
                    _settings.SplitR_R = true;
                    var stat2 = GetNextValueFromGroupingCoverage(f2, grpID, covID);
                    _settings.SplitR_R = oldSplitR_R2;
                    return stat2;

                default:
                    return ABStatus.NotHandled;
            }
        }
        #endregion

        #region ITEMs from Grouping
        /// <summary>
        /// With a filter, only a COV question is handled. Without one, the group's items are
        /// enumerated, resuming from the line ID and activity that GetLastLinID reports; its result
        /// marks the first step.
        /// </summary>
        private ABStatus GetNextValueFromGroupingItem(ABPair filter, int grpID)
        {
            if (filter != null)
            {
                if (QuestionID == ABID.COV)
                { return GetNextValueFromCoverage(null); }
                return ABStatus.NotHandled;
            }

            int linID;
            string act;

            bool isFirst = GetLastLinID(out linID, out act);
            // _grpLineItemCounter restarts with each enumeration and counts the summary-reference
            // items answered so far.
            if (isFirst)
            { _grpLineItemCounter = 0; }

            IItemDoc itd;
            ABStatus stat;

            // Items that fail IsItemInFilter and dislinked item notes are skipped.
            // FoundWithProblems keeps the loop going; any other status ends it, including OK with
            // no item, which is returned as it is.
            for (; ; )
            {
                stat = GetNextItemIDFromGrouping(null, null, grpID, isFirst, ref linID, ref act, out itd);
                // Only the first pass starts from the group's first item; later passes continue
                // from linID and act, which the callee updates by reference.
                isFirst = false; // Only the first time.

                if (stat == ABStatus.OK && itd != null)
                {
                    IGroupingDoc grpi;
                    LaborMinimumVirtualizor.Get(grpID, out grpi);
                    if (!IsItemInFilter(itd, grpi, linID, act, true))
                    { continue; }

                    if(itd.ItemAutoCreated == ItemAutoCreatedType.DislinkedItemNote)
                    { continue; }

                    if (itd.Type == ItemDocType.SummaryRef)
                    { _grpLineItemCounter++; }
                    return ABStatus.OK;
                }
                if (stat != ABStatus.FoundWithProblems) { break; }
            }
            return stat;
        }

        /// <summary>
        /// Same walk as the plain group item enumeration, but it also requires an ITEM question,
        /// passes the coverage and sublimit on, and keeps no summary counter.
        /// </summary>
        private ABStatus GetNextValueFromGroupingCoverageItem(ABPair filter, int covID, int? sublimitID, int grpID)
        {
            if (filter != null)
            {
                if (QuestionID == ABID.COV)
                { return GetNextValueFromCoverage(null); }
                return ABStatus.NotHandled;
            }
            if (QuestionID != ABID.ITEM)
            { return ABStatus.NotHandled; }

            int linID;
            string act;

            bool isFirst = GetLastLinID(out linID, out act);

            IItemDoc itd;
            ABStatus stat;

            for (; ; )
            {
                stat = GetNextItemIDFromGrouping(covID, sublimitID, grpID, isFirst, ref linID, ref act, out itd);
                isFirst = false; // Only the first time.

                if (stat == ABStatus.OK && itd != null)
                {
                    IGroupingDoc grpi;
                    LaborMinimumVirtualizor.Get(grpID, out grpi);
                    if (!IsItemInFilter(itd, grpi, linID, act, true))
                    { continue; }

                    if(itd.ItemAutoCreated == ItemAutoCreatedType.DislinkedItemNote)
                    { continue; }

                    return ABStatus.OK;
                }
                if (stat != ABStatus.FoundWithProblems) { break; }
            }
            return stat;
        }

        /// <summary>
        /// On the first step, takes the group's first item, or the first coverage item when covID
        /// is given. Later steps locate the previous item by linID, and CantFindPrevious is
        /// returned when it is gone.
        /// </summary>
        private ABStatus GetNextItemIDFromGrouping(int? covID, int? sublimitID, int grpID, bool isFirst, ref int linID, ref string act, out IItemDoc item)
        {
            item = null;
            IGroupingDoc grpi;
            if (!LaborMinimumVirtualizor.Get(grpID, out grpi))
            { return ABStatus.NotFound; }

            IItemsDoc items = grpi.Items;
            string prevAct = null;
            if (isFirst)
            {
                item = items.Items.FirstOrDefault();

                // When covID is null, the list's first item must exist; otherwise
                // GetFirstCoverageItem replaces it and must succeed with a non-null item.
                if (!(covID == null ? item != null : LaborMinimumVirtualizor.GetFirstCoverageItem((int)covID, sublimitID, grpi, out item)) || item == null)
                { return ABStatus.NotFound; }
            }
            else
            {
                prevAct = act;
                IItemDoc prevItem;
                if (!LaborMinimumVirtualizor.Get(linID, out prevItem) || prevItem == null)
                {
                    return ABStatus.CantFindPrevious;
                }
                else if (prevAct == "-" && _settings.SplitR_R)
                {
                    item = prevItem;
                }
                else
                {
                    // The next item is found by list position; if prevItem is not in this group,
                    // IndexOf gives -1 and the first item is taken. With a coverage,
                    // GetNextCoverageItem overrides that choice.
                    int i = items.Items.IndexOf(prevItem);
                    item = items.Items.ElementAtOrDefault(++i);

                    if (!(covID == null ? item != null : LaborMinimumVirtualizor.GetNextCoverageItem((int)covID, sublimitID, grpi, prevItem, out item)) || item == null)
                    { return ABStatus.NotFound; }
                }
            }

            return GetNextItemID(ref linID, ref act, item, prevAct);
        }
        #endregion

        #region ITEM from ITEM
        /// <summary>
        /// With no further pair, an ITEM question enumerates items from sum 0. Otherwise the pair's
        /// answer is a line ID whose transfer item is cached; a new line also clears both cached
        /// activity breakdowns.
        /// </summary>
        private ABStatus GetNextValueFromItem(ABPair filter)
        {
            ABPair f2 = filter.Next;
            if (f2 == null)
            {
                if (QuestionID == ABID.ITEM)
                { return GetNextItemIDFromSum(0); }
                return ABStatus.NotHandled;
            }

            int linID = f2.Answer.GetInt();

            if (_cachedLinTrItemContainerWithItem == null || _cachedLinID != linID)
            {
                ITransferContainerWithItem ti;
                if (!LaborMinimumVirtualizor.GetTransferItem(linID, null, out ti))
                { return ABStatus.CantFindPrevious; }

                _cachedLinID = linID;
                _cachedLinTrItemContainerWithItem = ti;
                _projAmounts.AdjustBasedOnAccumSettings(_cachedLinTrItem);
                _cachedLinActBD = null;
                _cachedUpgradeLinActBD = null;
            }

            // Question ID 233 reads expert variables, and only activity items carry them.
            if (f2.Question.QuestionID == 233 && _cachedLinTrItem.Type == TransferItemType.Item)
            {
                IABSymbolTree3Doc vars;
                // The first step copies the item's expert variables into a new symbol tree kept in
                // LastAnswer; later steps query that same copy with the next ItemNum.
                if (_abEnum.ItemNum == 0)
                {
                    vars = _estData.CreateNewABSymbolTree3Doc();
                    _cachedLinTrItem.LinXpertVars.CopyTo(vars);
                    _abEnum.LastAnswer = vars;
                }
                else
                {
                    vars = (IABSymbolTree3Doc)_abEnum.LastAnswer;
                }

                // Temporary pair on the current question that receives the indexed answer.
                ABPair ans = new ABPair(_question, new ABAnswer(0));

                if (vars.GetIndexedAnswer(f2.Next, _abEnum.ItemNum, ans))
                {
                    _answer = ans.Answer.Answer;
                    return ABStatus.OK;
                }
                return ABStatus.NotFound;
            }
            return ABStatus.NotHandled;
        }
        #endregion

        #region ITEM Images
        /// <summary>
        /// With a final ITEM question, pairs of items and images from the estimate are enumerated,
        /// and each step answers the item ID of the next pair.
        /// </summary>
        private ABStatus GetNextValueFromItemImage(ABPair filter)
        {
            // Special ITEM Image case 1: Item Image, all items, no properties.
            if (filter.Next == null && QuestionID == ABID.ITEM)
            {
                IEnumerator<Tuple<IItemDoc, IItemImageDoc>> images;

                if (_abEnum.ItemNum == 0)
                {
                    // The enumerator is created on step 0 and stored back in LastAnswer after
                    // every move, so later steps continue from it.
                    images = _estData.Estimate.GetImageItems().GetEnumerator();
                }
                else
                {
                    images = (IEnumerator<Tuple<IItemDoc, IItemImageDoc>>)_abEnum.LastAnswer;
                }
                if (!images.MoveNext())
                { return ABStatus.NotFound; }

                Tuple<IItemDoc, IItemImageDoc> itemAndImage = images.Current;
                _abEnum.LastAnswer = images; // we stay here
                _answer = itemAndImage.Item1.ID;
                return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }
        #endregion

        #region IMAGEs
        /// <summary>
        /// With no further pair, an IMAGE question answers ItemNum as an index into the cached
        /// report images, and a ROOF question answers the ItemNum-th aerial roof image ID.
        /// </summary>
        private ABStatus GetNextValueFromImage(ABPair filter)
        {
            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    // Special IMAGE case 2: All estimate images, no properties.
                    case ABID.IMAGE:
                        if (_abEnum.ItemNum >= _reportImages.CachedImages.Count)
                        { return ABStatus.NotFound; }
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;

                    // Special IMAGE case 3: ROOF aerial image
                    case ABID.ROOF:
                        if (_abEnum.ItemNum >= AerialRoofImageIDs.Count)
                        { return ABStatus.NotFound; }

                        _answer = AerialRoofImageIDs[_abEnum.ItemNum];
                        return ABStatus.OK;
                }
            }
            return ABStatus.NotHandled;
        }
        #endregion

        #region ITEM NOTEs Items
        /// <summary>
        /// With a final ITEM question, items with notes from the estimate data are enumerated, one
        /// per step, and each step answers the item's ID.
        /// </summary>
        private ABStatus GetNextValueFromItemNote(ABPair filter)
        {
            // Special ITEM NOTES case 1: Item Notes, all items, no properties.
            if (filter.Next == null && QuestionID == ABID.ITEM)
            {
                IEnumerator<IItemDoc> itemNotes;

                if (_abEnum.ItemNum == 0)
                {
                    // The enumerator is stored in LastAnswer as soon as it is created, and each
                    // later step advances that same object by one item.
                    itemNotes = _estData.GetItemNoteItems(true, true).GetEnumerator();
                    _abEnum.LastAnswer = itemNotes;
                }
                else
                {
                    itemNotes = (IEnumerator<IItemDoc>)_abEnum.LastAnswer;
                }
                if (!itemNotes.MoveNext())
                { return ABStatus.NotFound; }

                var iti = itemNotes.Current;
                _answer = iti.ID;
                return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }
        #endregion

    }
}
