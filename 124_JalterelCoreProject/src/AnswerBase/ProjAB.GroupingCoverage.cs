/*
 * Answers estimate questions scoped to a grouping, to one coverage in a grouping, or to one
 * coverage sublimit in a grouping, and writes each result into the shared _answer field. The
 * ABStatus return value only reports whether the question was handled. A chain of ABPair filters
 * drives the dispatch: the current pair picks combined, group-only or room-only totals, and its
 * Next pair, when present, hands off to activity-breakdown, restored-material or item lookups.
 * Limit checks compare RCV against policy limits using coverage and sublimit IDs that
 * GetValueFromGroupingCoverageSublimit caches in fields and later restores. Item helpers set
 * _question for the lookup, run GetValueFromItem over a path of pairs built for the item, and then
 * put the caller's _question and _answer back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Private Methods

        /// <summary>
        /// Resolves the current QuestionID against one group's totals. When the filter answer is
        /// AllAnswers, the room totals and the group totals are merged. Otherwise filter.AnswerID
        /// must be GROUP or ROOM, and only that side is read. A non-null filter.Next switches from
        /// reading a total directly to handing the work to the breakdown or restored-material
        /// helpers.
        /// </summary>
        private ABStatus GetValueFromGroupInfo(GroupInfo grpInfo, ABPair filter, int? covID)
        {
            ABPair nextPair = filter.Next;

            // In the AllAnswers path every value merges both sides. For example, a W of 12 in the
            // room totals and 8 in the group totals yields 20.
            if (filter.Answer.AllAnswers)
            {
                if (nextPair == null)
                {
                    switch (QuestionID)
                    {
                        case ABID.LINE_ITEM_COUNT:
                        case ABID.ITEM_COUNT:
                        case ABID.NOTE_COUNT:
                            // The three count questions go through GroupCount. It fills _answer
                            // through the out parameter and receives covID, so the counts can be
                            // narrowed to one coverage.
                            return GroupCount(grpInfo, QuestionID, covID, out _answer);
                        case (ABID.FACTORED):
                            // The boolean flags are OR-ed, so the answer is true if either the
                            // room side or the group side contains factored items.
                            _answer = (grpInfo.RoomTotals.ContainsFactoredCovItems || grpInfo.GroupTotals.ContainsFactoredCovItems);
                            return ABStatus.OK;
                        case (ABID.UNFACTORED):
                            _answer = (grpInfo.RoomTotals.ContainsUnfactoredCovItems || grpInfo.GroupTotals.ContainsUnfactoredCovItems);
                            return ABStatus.OK;
                        case (ABID.UNATTACHED_NO_COV_NOTE_CNT):
                            _answer = (grpInfo.RoomTotals.UnattachedNoteWithNoCoverageCount + grpInfo.GroupTotals.UnattachedNoteWithNoCoverageCount);
                            return ABStatus.OK;
                        case (ABID.MATERIAL_COUNT):
                            _answer = (grpInfo.RoomTotals.RestoredMaterials.Count + grpInfo.GroupTotals.RestoredMaterials.Count);
                            return ABStatus.OK;
                        case (ABID.RESTORED):
                        case (ABID.EXTRACTED):
                        case (ABID.PERCENT):
                            // Both restored-material lists are merged into one list. The totals
                            // and the percentage are then taken over all materials together, which
                            // can differ from adding two separately computed percentages.
                            RestoredMaterialList combinedList = new RestoredMaterialList();
                            combinedList.Add(grpInfo.RoomTotals.RestoredMaterials);
                            combinedList.Add(grpInfo.GroupTotals.RestoredMaterials);

                            // The flag passed to GetMaterialTotal selects the total: true for
                            // EXTRACTED, false for RESTORED. PERCENT is the remaining case.
                            if(QuestionID == ABID.EXTRACTED)
                            {
                                _answer = combinedList.GetMaterialTotal(true);
                            }
                            else if(QuestionID == ABID.RESTORED)
                            {
                                _answer = combinedList.GetMaterialTotal(false);
                            }
                            else
                            {
                                _answer = combinedList.GetRestoredPercent();
                            }
                            return ABStatus.OK;
                        case (ABID.REPORTED_COST):
                            _answer = (grpInfo.RoomTotals.ReportedCostPerUnit + grpInfo.GroupTotals.ReportedCostPerUnit);
                            return ABStatus.OK;
                        case (ABID.REPORTED_COST_DIFF):
                            _answer = (grpInfo.RoomTotals.ReportedCostExtendedAmountDiff + grpInfo.GroupTotals.ReportedCostExtendedAmountDiff);
                            return ABStatus.OK;
                        case (ABID.C):
                            _answer = (grpInfo.RoomTotals.DimVars.C + grpInfo.GroupTotals.DimVars.C);
                            return ABStatus.OK;
                        case (ABID.W):
                            _answer = (grpInfo.RoomTotals.DimVars.W + grpInfo.GroupTotals.DimVars.W);
                            return ABStatus.OK;
                        case (ABID.WC):
                            _answer = (grpInfo.RoomTotals.DimVars.WC + grpInfo.GroupTotals.DimVars.WC);
                            return ABStatus.OK;
                        case (ABID.F):
                            _answer = (grpInfo.RoomTotals.DimVars.F + grpInfo.GroupTotals.DimVars.F);
                            return ABStatus.OK;
                        case (ABID.PC):
                            _answer = (grpInfo.RoomTotals.DimVars.PC + grpInfo.GroupTotals.DimVars.PC);
                            return ABStatus.OK;
                        case (ABID.PF):
                            _answer = (grpInfo.RoomTotals.DimVars.PF + grpInfo.GroupTotals.DimVars.PF);
                            return ABStatus.OK;
                        case (ABID.SY):
                            // When IsUK is true, SY is reported as 0 whatever the stored values
                            // are. The group-only and room-only branches apply the same rule.
                            _answer = (IsUK ? 0 : grpInfo.RoomTotals.DimVars.SY + grpInfo.GroupTotals.DimVars.SY);
                            return ABStatus.OK;
                        case (ABID.LW):
                            _answer = (grpInfo.RoomTotals.DimVars.LW + grpInfo.GroupTotals.DimVars.LW);
                            return ABStatus.OK;
                        case (ABID.SW):
                            _answer = (grpInfo.RoomTotals.DimVars.SW + grpInfo.GroupTotals.DimVars.SW);
                            return ABStatus.OK;
                        // ALL_ZERO is true only when all nine dimension variables are zero on both
                        // the room side and the group side, and ten named sketch variables for the
                        // group are zero as well. The && chain short-circuits, so the
                        // sketch-variable lookups run only when every dimension variable before
                        // them is zero.
                        case (ABID.ALL_ZERO):
                            {
                                int grpID = grpInfo.ID;

                                DimVars roomDimVars = grpInfo.RoomTotals.DimVars;
                                DimVars groupDimVars = grpInfo.GroupTotals.DimVars;
                                _answer =   SysMath.IsZero(roomDimVars.W) &&
                                            SysMath.IsZero(groupDimVars.W) &&
                                            SysMath.IsZero(roomDimVars.F) &&
                                            SysMath.IsZero(groupDimVars.F) &&
                                            SysMath.IsZero(roomDimVars.LW) &&
                                            SysMath.IsZero(groupDimVars.LW) &&
                                            SysMath.IsZero(roomDimVars.C) &&
                                            SysMath.IsZero(groupDimVars.C) &&
                                            SysMath.IsZero(roomDimVars.SY) &&
                                            SysMath.IsZero(groupDimVars.SY) &&
                                            SysMath.IsZero(roomDimVars.SW) &&
                                            SysMath.IsZero(groupDimVars.SW) &&
                                            SysMath.IsZero(roomDimVars.WC) &&
                                            SysMath.IsZero(groupDimVars.WC) &&
                                            SysMath.IsZero(roomDimVars.PF) &&
                                            SysMath.IsZero(groupDimVars.PF) &&
                                            SysMath.IsZero(roomDimVars.PC) &&
                                            SysMath.IsZero(groupDimVars.PC) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "F", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "EW", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "TSF", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "EPW", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "IW", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "SF", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "R", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "SQ", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "HIP", true, true)) &&
                                            SysMath.IsZero(_estData.GetSketchVariableForGroup(grpID, "P", true, true));
                            }
                            return ABStatus.OK;
                        // Any other question is taken as a sketch variable name and looked up for
                        // the group. The combined case passes the flags true,true, the group-only
                        // branch true,false and the room-only branch false,true. When UKNumSquares
                        // returns true, no lookup is made and OK is still returned.
                        default:
                            if (!UKNumSquares(_question.Question))
                            {
                                _answer = _estData.GetSketchVariableForGroup(grpInfo.ID, _question.Question, true, true);
                            }
                            return ABStatus.OK;
                    }
                }
                else
                {
                    // With a follow-on pair, only activity breakdowns and restored materials are
                    // combined across room and group. Any other next question returns NotHandled.
                    switch ((ABID)nextPair.Question.QuestionID)
                    {
                        case (ABID.ACT_ACCUM): // add activity breakdowns
                            {
                                // The coverage is set on nextPair before either breakdown lookup,
                                // so both calls below run against the same setting.
                                if (covID.HasValue)
                                {
                                    SetCoverageType(covID.Value, nextPair);
                                }

                                // GetValueFromActivityBreakdown reports through _answer. The first
                                // result is therefore copied into value1 before the second call
                                // overwrites it.
                                ABStatus status = GetValueFromActivityBreakdown(grpInfo.RoomTotals.RoomTotals, nextPair);
                                if (status != ABStatus.OK)
                                {
                                    return status;
                                }
                                object value1 = _answer;

                                status = GetValueFromActivityBreakdown(grpInfo.GroupTotals.RoomTotals, nextPair);
                                if (status != ABStatus.OK)
                                {
                                    return status;
                                }

                                object value2 = _answer;
                                // The two results must have the same runtime type to be added, and
                                // an int mixed with a double returns NotHandled. For example, room
                                // 3 and group 4 as ints give 7, and 2.5 and 1.25 as doubles give
                                // 3.75.
                                if (value1.GetType() != value2.GetType())
                                {
                                    return ABStatus.NotHandled;
                                }

                                if (value1 is int)
                                {
                                    _answer = ((int)value1) + ((int)value2);
                                }
                                else
                                {
                                    _answer = ((double)value1) + ((double)value2);
                                }
                                return ABStatus.OK;
                            }
                        case (ABID.RESTORED_MATERIAL):
                            // GetValueFromCombinedRestoredMaterial receives the whole GroupInfo,
                            // so it can read the room side and the group side itself.
                            return GetValueFromCombinedRestoredMaterial(nextPair, grpInfo);
                        default:
                            return ABStatus.NotHandled;
                    }
                }
            }
            else
            {
                // A zero AnswerID is rejected before the switch with InvalidAnswerType. A nonzero
                // ID that is neither GROUP nor ROOM gets InvalidAnswer instead.
                if (filter.AnswerID == 0)
                {
                    return ABStatus.InvalidAnswerType;
                }

                switch ((ABID)filter.AnswerID)
                {
                    // GROUP reads only grpInfo.GroupTotals. Its questions match
                    // GetValueFromRoomTotals case for case, except that the sketch-variable
                    // fallback passes true,false.
                    case (ABID.GROUP):
                        RoomInfo grpRoomInfo = grpInfo.GroupTotals;
                        if (nextPair == null)
                        {
                            switch (QuestionID)
                            {
                                case (ABID.ITEM_COUNT):
                                    // Counts are taken per coverage with GetAmountByID, and a null
                                    // covID is passed on as -1.
                                    _answer = grpRoomInfo.ItemCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case (ABID.FACTORED):
                                    _answer = grpRoomInfo.ContainsFactoredCovItems;
                                    return ABStatus.OK;
                                case (ABID.UNFACTORED):
                                    _answer = grpRoomInfo.ContainsUnfactoredCovItems;
                                    return ABStatus.OK;
                                case (ABID.LINE_ITEM_COUNT):
                                    _answer = grpRoomInfo.LineItemCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case (ABID.NOTE_COUNT):
                                    _answer = grpRoomInfo.NoteCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case (ABID.UNATTACHED_NO_COV_NOTE_CNT):
                                    _answer = grpRoomInfo.UnattachedNoteWithNoCoverageCount;
                                    return ABStatus.OK;
                                case (ABID.MATERIAL_COUNT):
                                    _answer = grpRoomInfo.RestoredMaterials.Count;
                                    return ABStatus.OK;
                                case (ABID.EXTRACTED):
                                    _answer = grpRoomInfo.RestoredMaterials.GetMaterialTotal(true);
                                    return ABStatus.OK;
                                case (ABID.RESTORED):
                                    _answer = grpRoomInfo.RestoredMaterials.GetMaterialTotal(false);
                                    return ABStatus.OK;
                                case (ABID.PERCENT):
                                    _answer = grpRoomInfo.RestoredMaterials.GetRestoredPercent();
                                    return ABStatus.OK;
                                case (ABID.REPORTED_COST):
                                    _answer = grpRoomInfo.ReportedCostPerUnit;
                                    return ABStatus.OK;
                                case (ABID.REPORTED_COST_DIFF):
                                    _answer = grpRoomInfo.ReportedCostExtendedAmountDiff;
                                    return ABStatus.OK;
                                case (ABID.C):
                                    _answer = grpRoomInfo.DimVars.C;
                                    return ABStatus.OK;
                                case (ABID.W):
                                    _answer = grpRoomInfo.DimVars.W;
                                    return ABStatus.OK;
                                case (ABID.WC):
                                    _answer = grpRoomInfo.DimVars.WC;
                                    return ABStatus.OK;
                                case (ABID.F):
                                    _answer = grpRoomInfo.DimVars.F;
                                    return ABStatus.OK;
                                case (ABID.PC):
                                    _answer = grpRoomInfo.DimVars.PC;
                                    return ABStatus.OK;
                                case (ABID.PF):
                                    _answer = grpRoomInfo.DimVars.PF;
                                    return ABStatus.OK;
                                case (ABID.SY):
                                    _answer = (IsUK ? 0 : grpRoomInfo.DimVars.SY);
                                    return ABStatus.OK;
                                case (ABID.LW):
                                    _answer = grpRoomInfo.DimVars.LW;
                                    return ABStatus.OK;
                                case (ABID.SW):
                                    _answer = grpRoomInfo.DimVars.SW;
                                    return ABStatus.OK;
                                default:
                                    if (!UKNumSquares(_question.Question))
                                    {
                                        _answer = _estData.GetSketchVariableForGroup(grpInfo.ID, _question.Question, true, false);
                                    }
                                    return ABStatus.OK;
                            }
                        }
                        else
                        {
                            switch ((ABID)nextPair.Question.QuestionID)
                            {
                                case (ABID.ACT_ACCUM):
                                    {
                                        if (covID.HasValue)
                                        {
                                            SetCoverageType(covID.Value, nextPair);
                                        }
                                        // The group-only breakdown reads the activity totals held
                                        // in the RoomTotals property of the group-side RoomInfo.
                                        return GetValueFromActivityBreakdown(grpRoomInfo.RoomTotals, nextPair);
                                    }
                                case (ABID.RESTORED_MATERIAL):
                                    // Unlike the combined case, only the group-side material list
                                    // is passed on.
                                    return GetValueFromRestoredMaterial(nextPair, grpRoomInfo.RestoredMaterials);
                                default:
                                    return ABStatus.NotHandled;
                            }
                        }

                    // ROOM reads only grpInfo.RoomTotals. With no next pair,
                    // GetValueFromRoomTotals handles the whole question switch.
                    case (ABID.ROOM):
                        RoomInfo roomInfo = grpInfo.RoomTotals;
                        if (nextPair == null)
                        {
                            return GetValueFromRoomTotals(roomInfo, grpInfo.ID, covID);
                        }
                        else
                        {
                            switch ((ABID)nextPair.Question.QuestionID)
                            {
                                case (ABID.ACT_ACCUM):
                                    {
                                        if (covID.HasValue)
                                        {
                                            SetCoverageType(covID.Value, nextPair);
                                        }
                                        return GetValueFromActivityBreakdown(roomInfo.RoomTotals, nextPair);
                                    }
                                case (ABID.RESTORED_MATERIAL):
                                    // Only the room-side material list is passed here, the mirror
                                    // of the GROUP branch.
                                    return GetValueFromRestoredMaterial(nextPair, roomInfo.RestoredMaterials);
                                default:
                                    return ABStatus.NotHandled;
                            }
                        }

                    default:
                        // This is reached for any nonzero AnswerID other than GROUP or ROOM.
                        return ABStatus.InvalidAnswer;
                }
            }
        }

        /// <summary>
        /// Answers the current QuestionID from a single RoomInfo; grpID is used only by the
        /// sketch-variable fallback. Each listed case reads one property or list total and returns
        /// OK. Merging with the group side happens only in the AllAnswers branch of
        /// GetValueFromGroupInfo.
        /// </summary>
        private ABStatus GetValueFromRoomTotals(RoomInfo roomTotals, int grpID, int? covId)
        {
            switch (QuestionID)
            {
                case (ABID.ITEM_COUNT):
                    // A null covId is passed on as -1, the same convention as the group-only
                    // branch.
                    _answer = roomTotals.ItemCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case (ABID.FACTORED):
                    _answer = roomTotals.ContainsFactoredCovItems;
                    return ABStatus.OK;
                case (ABID.UNFACTORED):
                    _answer = roomTotals.ContainsUnfactoredCovItems;
                    return ABStatus.OK;
                case (ABID.LINE_ITEM_COUNT):
                    _answer = roomTotals.LineItemCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case (ABID.NOTE_COUNT):
                    _answer = roomTotals.NoteCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case (ABID.UNATTACHED_NO_COV_NOTE_CNT):
                    _answer = roomTotals.UnattachedNoteWithNoCoverageCount;
                    return ABStatus.OK;
                case (ABID.MATERIAL_COUNT):
                    _answer = roomTotals.RestoredMaterials.Count;
                    return ABStatus.OK;
                case (ABID.EXTRACTED):
                    _answer = roomTotals.RestoredMaterials.GetMaterialTotal(true);
                    return ABStatus.OK;
                case (ABID.RESTORED):
                    _answer = roomTotals.RestoredMaterials.GetMaterialTotal(false);
                    return ABStatus.OK;
                case (ABID.PERCENT):
                    _answer = roomTotals.RestoredMaterials.GetRestoredPercent();
                    return ABStatus.OK;
                case (ABID.REPORTED_COST):
                    _answer = roomTotals.ReportedCostPerUnit;
                    return ABStatus.OK;
                case (ABID.REPORTED_COST_DIFF):
                    _answer = roomTotals.ReportedCostExtendedAmountDiff;
                    return ABStatus.OK;
                case (ABID.C):
                    _answer = roomTotals.DimVars.C;
                    return ABStatus.OK;
                case (ABID.W):
                    _answer = roomTotals.DimVars.W;
                    return ABStatus.OK;
                case (ABID.WC):
                    _answer = roomTotals.DimVars.WC;
                    return ABStatus.OK;
                case (ABID.F):
                    _answer = roomTotals.DimVars.F;
                    return ABStatus.OK;
                case (ABID.PC):
                    _answer = roomTotals.DimVars.PC;
                    return ABStatus.OK;
                case (ABID.PF):
                    _answer = roomTotals.DimVars.PF;
                    return ABStatus.OK;
                case (ABID.SY):
                    // SY reads 0 when IsUK is true, the same rule as in the other branches.
                    _answer = (IsUK ? 0 : roomTotals.DimVars.SY);
                    return ABStatus.OK;
                case (ABID.LW):
                    _answer = roomTotals.DimVars.LW;
                    return ABStatus.OK;
                case (ABID.SW):
                    _answer = roomTotals.DimVars.SW;
                    return ABStatus.OK;
                default:
                    if (!UKNumSquares(_question.Question))
                    {
                        // The room-only sketch lookup passes the flags false,true, the reverse of
                        // the group-only call.
                        _answer = _estData.GetSketchVariableForGroup(grpID, _question.Question, false, true);
                    }
                    return ABStatus.OK;
            }
        }

        /// <summary>
        /// Answers questions about one coverage within one grouping. With no next pair, DESC and
        /// HAS_DATA delegate and return the helper's status, while the activity and factoring
        /// questions read the grouping's totals and return OK directly. A next pair whose question
        /// ID is 123 goes to the item lookup for that coverage. Any other question or next pair
        /// keeps the initial NotHandled.
        /// </summary>
        private ABStatus GetValueFromGroupingCoverage(ABPair filter, int groupingID, int coverageID)
        {
            ABStatus status = ABStatus.NotHandled;

            ABPair nextPair = filter.Next;
            if (nextPair == null)
            {
                switch (QuestionID)
                {
                    case (ABID.DESC):
                        status = GetGroupingCoverageDescription(coverageID);
                        break;
                    case (ABID.HAS_DATA):
                        status = GetGroupingCoverageHasData(groupingID, coverageID, null);
                        break;
                    case (ABID.HAS_REPLACE_ITEMS):
                        // tmpGroupInfo is declared in this section but also used in the
                        // HAS_REMOVE_ITEMS and HAS_ITEMS_NOT_REMOVE_OR_REPLACE sections. This
                        // works because all sections of a switch share one scope, and each use
                        // assigns the variable through out.
                        GroupInfo tmpGroupInfo;
                        if (_projAmounts.GroupList.TryGetValue(groupingID, out tmpGroupInfo))
                        {
                            // Only the room-side totals are consulted for the coverage activity
                            // questions. CoveredActivities maps a coverage ID to a list of
                            // activity strings.
                            Dictionary<int, List<string>> coveredActivities = tmpGroupInfo.RoomTotals.CoveredActivities;
                            if (coveredActivities.ContainsKey(coverageID))
                            {
                                // List.Contains compares whole elements, so this is true only when
                                // some entry equals "+" or "&" exactly, not when "+" appears
                                // inside a longer string. HAS_REMOVE_ITEMS applies the same test
                                // with "-" and "&", so an "&" entry counts for both questions.
                                _answer = coveredActivities[coverageID].Contains("+") || coveredActivities[coverageID].Contains("&");
                            }
                            else
                            {
                                _answer = false;
                            }
                        }
                        return ABStatus.OK;
                    case (ABID.HAS_FACTORED_ITEMS):
                        {
                            GroupInfo grpInfo;
                            if (_projAmounts.GroupList.TryGetValue(groupingID, out grpInfo))
                            {
                                // This is true when the coverage ID is in the grouping's set of
                                // coverages that have factored items; HAS_UNFACTORED_ITEMS does
                                // the same against the unfactored set.
                                _answer = grpInfo.RoomTotals.CoverageIDsWithFactoredItems.Contains(coverageID);
                            }
                            return ABStatus.OK;
                        }
                    case (ABID.HAS_UNFACTORED_ITEMS):
                        {
                            GroupInfo grpInfo;
                            if (_projAmounts.GroupList.TryGetValue(groupingID, out grpInfo))
                            {
                                _answer = grpInfo.RoomTotals.CoverageIDsWithUnfactoredItems.Contains(coverageID);
                            }
                            return ABStatus.OK;
                        }
                    case (ABID.HAS_REMOVE_ITEMS):
                        if (_projAmounts.GroupList.TryGetValue(groupingID, out tmpGroupInfo))
                        {
                            Dictionary<int, List<string>> coveredActivities = tmpGroupInfo.RoomTotals.CoveredActivities;
                            if (coveredActivities.ContainsKey(coverageID))
                            {
                                _answer = coveredActivities[coverageID].Contains("-") || coveredActivities[coverageID].Contains("&");
                            }
                            else
                            {
                                _answer = false;
                            }
                        }
                        return ABStatus.OK;
                    case (ABID.HAS_ITEMS_NOT_REMOVE_OR_REPLACE):
                        if (_projAmounts.GroupList.TryGetValue(groupingID, out tmpGroupInfo))
                        {
                            Dictionary<int, List<string>> coveredActivities = tmpGroupInfo.RoomTotals.CoveredActivities;
                            if (coveredActivities.ContainsKey(coverageID))
                            {
                                // The entries are joined into one string, and the regex looks for
                                // any character other than +, - and &. For example, entries "+"
                                // and "&" give "+&" and false, while entries "+" and "AB" give
                                // "+AB" and true. An empty list gives an empty string and false.
                                string activityStr = String.Join(String.Empty, coveredActivities[coverageID]);
                                _answer = Regex.IsMatch(activityStr, @"[^+\-&]");
                            }
                            else
                            {
                                _answer = false;
                            }
                        }
                        return ABStatus.OK;
                    case (ABID.FACTOR):
                        // FACTOR ignores the grouping and only checks whether the coverage ID is a
                        // key in FactoredCoverages.
                        _answer = FactoredCoverages.ContainsKey(coverageID);
                        return ABStatus.OK;
                }
            }
            else if (nextPair.Question.QuestionID == 123)
            {
                status = GetValueFromItem(nextPair, coverageID);
            }

            return status;
        }

        /// <summary>
        /// Fills _answer with the coverage display name from _estData and always reports OK.
        /// </summary>
        private ABStatus GetGroupingCoverageDescription(int coverageID)
        {
            _answer = _estData.GetCovDisplayName(coverageID);
            return ABStatus.OK;
        }

        // Given a groupid, coverage id, and sublimit id, need to check if there is any item activity in that combo
        // Sublimit id may be null because not all coverages have sublimits
        private ABStatus GetGroupingCoverageHasData(int groupingID, int? coverageID, int? sublimitID)
        {
            // itID and qty act as the iteration cursor. They go to GetNextItemIDFromGrouping by
            // ref, and getFirst is true only on the first call, so each pass moves to the next
            // item for this grouping, coverage and sublimit.
            int itID = -1;
            string qty = null;
            IItemDoc it = null;
            bool getFirst = true;
            LaborMinimumVirtualizor lmv;
            while (true)
            {
                // LaborMinimumVirtualizor is read again on every pass, and the grouping document
                // is fetched from it by groupingID before the item is checked against the filter.
                lmv = LaborMinimumVirtualizor;
                ABStatus status = GetNextItemIDFromGrouping(coverageID, sublimitID, groupingID, getFirst, ref itID, ref qty, out it);
                getFirst = false;

                if (status == ABStatus.OK && it != null)
                {
                    IGroupingDoc grp;
                    lmv.Get(groupingID, out grp);
                    // The first item that passes IsItemInFilter and is not an auto-created
                    // dislinked item note answers true. An item that fails the filter, or is such
                    // a note, moves the loop on to the next item.
                    if (IsItemInFilter(it, grp, itID, qty, false))
                    {
                        if (it.ItemAutoCreated == ItemAutoCreatedType.DislinkedItemNote)
                        {
                            continue;
                        }
                        _answer = true;
                        break;
                    }
                }
                else if (status == ABStatus.FoundWithProblems)
                {
                    // An item found with problems is skipped and does not end the search.
                    continue;
                }
                else
                {
                    // Any other status, or OK with a null item, ends the search with false. The
                    // loop has no other exit, so it depends on the iterator reaching such a
                    // status. The method itself always returns OK and carries the answer only in
                    // _answer.
                    _answer = false;
                    break;
                }
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers questions scoped to one coverage-sublimit entry of a grouping. filter.Answer
        /// holds an index into the grouping's coverage-sublimit list. That index is converted into
        /// a coverage ID and a sublimit ID, which are stored in _cachedCoverageID and
        /// _cachedSublimitID for the helpers called below.
        /// </summary>
        private ABStatus GetValueFromGroupingCoverageSublimit(ABPair filter, int groupingID)
        {
            ABStatus status = ABStatus.NotHandled;

            ABPair nextPair = filter.Next;
            // The previous cached IDs are kept in locals and written back at the end. A caller
            // that had set its own cached IDs finds them unchanged after this lookup.
            int cachedCoverageID = _cachedCoverageID;
            int cachedSublimitID = _cachedSublimitID;
            _cachedCoverageID = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID].ConvertCoverageSublimitIndexToCoverageID(filter.Answer.GetInt());
            _cachedSublimitID = _projAmounts.GroupingCoverageSublimitItemGroups[groupingID].ConvertCoverageSublimitIndexToSublimitID(filter.Answer.GetInt());
            // Only DESC and OTHER_DESC1 are handled without a next pair, and they differ only in
            // the flag passed to GetCoverageSublimitDescription.
            if (nextPair == null)
            {
                switch (QuestionID)
                {
                    case (ABID.DESC):
                        status = GetCoverageSublimitDescription(false);
                        break;
                    case (ABID.OTHER_DESC1):
                        status = GetCoverageSublimitDescription(true);
                        break;
                }
            }
            else if (nextPair.Question.QuestionID == 123)
            {
                // Item questions under a sublimit read the cached IDs set above, so this call must
                // stay between the caching and the restore.
                status = GetValueFromGroupingCoverageSublimitItem(nextPair);
            }
            _cachedCoverageID = cachedCoverageID;
            _cachedSublimitID = cachedSublimitID;
            return status;
        }

        /// <summary>
        /// Relies on _cachedCoverageID having been set by GetValueFromGroupingCoverageSublimit.
        /// EXCEEDING_LIMITS_RAW is answered from the policy limits, and every other question
        /// becomes an item lookup under the cached coverage.
        /// </summary>
        private ABStatus GetValueFromGroupingCoverageSublimitItem(ABPair next)
        {
            ABStatus status;

            switch (QuestionID)
            {
                case ABID.EXCEEDING_LIMITS_RAW:
                    status = GetCoverageOrSublimitAggregateLimitExceeded();
                    break;
                default:
                    status = GetValueFromItem(next, _cachedCoverageID);
                    break;
            }

            return status;
        }

        /// <summary>
        /// Sets _answer to whether the cached coverage, or its cached sublimit, has an RCV above
        /// its aggregate limit. _answer is set to false first, so a NotHandled result still leaves
        /// false rather than an earlier value.
        /// </summary>
        private ABStatus GetCoverageOrSublimitAggregateLimitExceeded()
        {
            LimitInfo tmpLimitInfo;
            ABStatus answerStatus = ABStatus.NotHandled;
            _answer = false;
            if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(_cachedCoverageID, out tmpLimitInfo))
            {
                answerStatus = ABStatus.OK;
                bool exceeded = false;
                // A cached sublimit ID of 0 selects the coverage-level check, and a limit of 0 or
                // less never counts as exceeded. For example, a limit of 10000 with a total RCV of
                // 12500 gives true. An RCV of exactly 10000 gives false, because the difference
                // must be strictly positive.
                if (_cachedSublimitID == 0)
                {
                    double totalRCV = tmpLimitInfo.GetRCAmount(false);
                    exceeded = ((tmpLimitInfo.LimitAmount > 0) && ((totalRCV - tmpLimitInfo.LimitAmount) > 0));
                }
                else
                {
                    SingleAndAggLimitInfo sublimitInfo;
                    // A sublimit that is not found, or is found as null, sets the status back to
                    // NotHandled while _answer stays false.
                    if (tmpLimitInfo.GetSublimitInfoByID(_cachedSublimitID, out sublimitInfo) && sublimitInfo != null)
                    {
                        exceeded = ((sublimitInfo.AggregateLimit > 0) && ((sublimitInfo.RCV - sublimitInfo.AggregateLimit) > 0));
                    }
                    else
                    {
                        answerStatus = ABStatus.NotHandled;
                    }
                }
                _answer = exceeded;
            }
            return answerStatus;
        }

        /// <summary>
        /// Sets _answer to the RCV by which the current item exceeds the single-item limit, or to 0
        /// when it does not. The limit comes from the cached coverage and sublimit IDs, while the
        /// item's RCV and quantity come from _currentItemID and _currentCoverageID.
        /// </summary>
        private ABStatus GetItemExceedsSingleItemLimitAmount()
        {
            LimitInfo tmpLimitInfo;
            ABStatus answerStatus = ABStatus.NotHandled;
            _answer = 0d;

            if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(_cachedCoverageID, out tmpLimitInfo))
            {
                double rcv;
                // The quantity is read even when the RCV lookup fails, but the overage is computed
                // only when the RCV status is OK.
                answerStatus = GetItemRCV(out rcv);

                int qty;
                GetItemQty(out qty);

                if (answerStatus == ABStatus.OK)
                {
                    // The status is reset to NotHandled so that only a limit that is actually
                    // found produces OK. Sublimit 0 uses the coverage's SingleItemLimit, and any
                    // other ID uses the sublimit's SingleLimit.
                    answerStatus = ABStatus.NotHandled;
                    if (_cachedSublimitID == 0)
                    {
                        _answer = ComputeTotalSingleItemOverageForItem(tmpLimitInfo.SingleItemLimit, rcv, qty);
                        answerStatus = ABStatus.OK;
                    }
                    else
                    {
                        SingleAndAggLimitInfo sublimitInfo;
                        if (tmpLimitInfo.GetSublimitInfoByID(_cachedSublimitID, out sublimitInfo))
                        {
                            if (sublimitInfo != null)
                            {
                                _answer = ComputeTotalSingleItemOverageForItem(sublimitInfo.SingleLimit, rcv, qty);
                                answerStatus = ABStatus.OK;
                            }
                        }
                    }
                }
            }
            return answerStatus;
        }

        /// <summary>
        /// Takes the per-unit amount above the single-item limit, multiplies it back by the
        /// quantity and rounds to two decimals. For example, a limit of 500 with an RCV of 1800 and
        /// a quantity of 3 gives 600 per unit, 100 over, so 300. The caller takes the quantity from
        /// GetItemQty, which never yields 0.
        /// </summary>
        private static double ComputeTotalSingleItemOverageForItem(double singleItemLimit, double itemRCV, int quantity)
        {
            double exceedingRCV = 0d;
            double rcvPerUnit = itemRCV / quantity;
            // SI limit exists and item exceeds the limit, calc exceeding rcv
            if ((singleItemLimit > 0) && (rcvPerUnit > singleItemLimit))
            {
                exceedingRCV = SysMath.Round((rcvPerUnit - singleItemLimit) * quantity, 2);
            }
            return exceedingRCV;
        }

        /// <summary>
        /// Reads the current item's RCV by setting _question to question 204 and running
        /// GetValueFromItem over the item total path. _answer is read as a double before the
        /// caller's _question and _answer are restored, so the lookup leaves the shared state as it
        /// found it.
        /// </summary>
        private ABStatus GetItemRCV(out double itemRCV)
        {
            itemRCV = 0d;
            ABStatus status = ABStatus.NotHandled;
            // With no current item (_currentItemID below 0), the method reports NotHandled and an
            // RCV of 0.
            if (_currentItemID > -1)
            {
                ABPair pair = GetItemTotalDataPath(_currentItemID);
                if (pair != null)
                {
                    ABQuestion question = _question;
                    object answer = _answer;
                    _question = new ABQuestion(204);
                    status = GetValueFromItem(pair, _currentCoverageID);
                    if (status == ABStatus.OK)
                    {
                        itemRCV = (double)_answer;
                    }
                    _question = question;
                    _answer = answer;
                }
            }
            return status;
        }

        private void GetItemQty(out int quantity)
        {
            // Starting at 1 means a missing item, a missing path or a failed lookup still yields a
            // nonzero divisor for the overage calculation.
            quantity = 1;
            if (_currentItemID > -1)
            {
                ABPair pair = GetItemQtyDataPath(_currentItemID);
                if (pair != null)
                {
                    ABQuestion question = _question;
                    object answer = _answer;
                    // Follows the same save-and-restore pattern as GetItemRCV, but with question
                    // 165 over the one-pair quantity path. _question is restored straight after
                    // the call, and _answer after the result is read.
                    _question = new ABQuestion(165);
                    ABStatus status = GetValueFromItem(pair, _currentCoverageID);
                    _question = question;
                    if (status == ABStatus.OK)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with halves going to
                        // even. For example, 2.5 becomes 2 and 3.5 becomes 4. A quantity that
                        // rounds to zero keeps the default of 1.
                        int roundedQty = Convert.ToInt32((double)_answer);
                        if (roundedQty != 0)
                        {
                            quantity = roundedQty;
                        }
                    }
                    // _answer is restored whether or not the lookup succeeded.
                    _answer = answer;
                }
            }
        }

        /// <summary>
        /// Reads the current item's total with question 194 over the same path that GetItemRCV
        /// uses, with the same save-and-restore of _question and _answer. On failure the total is
        /// 0. The status then comes from GetValueFromItem, or stays NotHandled when there is no
        /// current item or path.
        /// </summary>
        private ABStatus GetItemTotal(out double itemTotal)
        {
            itemTotal = 0d;
            ABStatus status = ABStatus.NotHandled;
            if (_currentItemID > -1)
            {
                ABPair pair = GetItemTotalDataPath(_currentItemID);
                if (pair != null)
                {
                    ABQuestion question = _question;
                    object answer = _answer;
                    _question = new ABQuestion(194);
                    status = GetValueFromItem(pair, _currentCoverageID);
                    _question = question;
                    if (status == ABStatus.OK)
                    {
                        itemTotal = (double)_answer;
                    }
                    _answer = answer;
                }
            }
            return status;
        }

        /// <summary>
        /// Builds a path made only of the item pair, so the question is put to that pair with
        /// nothing after it.
        /// </summary>
        private static ABPair GetItemQtyDataPath(int itemID)
        {
            // Each call builds a new pair set, so the returned head is never shared between
            // lookups.
            ABPairSet tmpSet = new ABPairSet();
            ABPair tmpPair = new ABPair(123, itemID);
            tmpSet.AddPairToHead(tmpPair);
            return tmpSet.Head;
        }

        /// <summary>
        /// Builds the item pair followed by six more pairs appended in a fixed order. The head is
        /// handed to GetValueFromItem, so adding, removing or reordering pairs changes the path
        /// that lookup follows.
        /// </summary>
        private static ABPair GetItemTotalDataPath(int itemID)
        {
            ABPairSet tmpSet = new ABPairSet();
            ABPair tmpPair = new ABPair(123, itemID);
            tmpSet.AddPairToHead(tmpPair);

            // These middle pairs carry a question with an empty ABAnswer, while the last pair is
            // built from two numbers, in the same way as the item pair.
            tmpPair = new ABPair(new ABQuestion(3), new ABAnswer());
            tmpSet.AddPairToTail(tmpPair);

            tmpPair = new ABPair(new ABQuestion(179), new ABAnswer());
            tmpSet.AddPairToTail(tmpPair);

            tmpPair = new ABPair(new ABQuestion(604), new ABAnswer());
            tmpSet.AddPairToTail(tmpPair);

            tmpPair = new ABPair(new ABQuestion(388), new ABAnswer());
            tmpSet.AddPairToTail(tmpPair);

            tmpPair = new ABPair(new ABQuestion(202), new ABAnswer());
            tmpSet.AddPairToTail(tmpPair);

            tmpPair = new ABPair(211, 167);
            tmpSet.AddPairToTail(tmpPair);
            
            return tmpSet.Head;
        }
        #endregion
    }
}
