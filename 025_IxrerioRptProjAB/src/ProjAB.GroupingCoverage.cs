/*
 * Answers report questions about one grouping by reading its precomputed room and group totals,
 * sketch variables from the estimate data, and coverage and sublimit limit data. Each method
 * writes its result into the shared _answer field and returns an ABStatus. A chain of ABPair
 * filters drives the path: the first pair chooses which totals or which coverage to read, and its
 * Next pair, if present, hands the work to activity-breakdown, restored-material or item lookups.
 * Without a Next pair, QuestionID picks the value directly. Sublimit questions set
 * _cachedCoverageID and _cachedSublimitID before calling the limit checks that read them, then put
 * the old values back.
 */
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.ProjAB {
    public partial class ProjAB : AnswerBase, IEstDataAB {
        /// <summary>
        /// Answers a question for one grouping. When the filter's answer is AllAnswers, each value
        /// combines grpInfo.RoomTotals with grpInfo.GroupTotals. Answer ID 183 reads only
        /// RoomTotals and 105 reads only GroupTotals. With no Next pair, QuestionID picks the
        /// value. Otherwise the Next question routes to activity breakdown or restored material.
        /// Answer ID 0 gives InvalidAnswer, any other unlisted ID gives NotFound, and an unhandled
        /// Next question gives Error.
        /// </summary>
        private ABStatus GetValueFromGroupInfo(
            [NotNull] GroupInfo grpInfo,
            [NotNull] ABPair filter,
            int? covID)
        {
            ABPair next = filter.Next;
            if (filter.Answer.AllAnswers) {
                if (next == null) {
                    switch (QuestionID) {
                        case ABID.ITEM_COUNT:
                            // Counts are added in a checked context, so an int overflow throws
                            // OverflowException rather than wrapping. A null covID is passed to
                            // GetAmountByID as -1. Example: room 4 plus group 3 gives 7.
                            _answer = checked(grpInfo.RoomTotals.ItemCount.GetAmountByID(covID ?? -1) +
                            grpInfo.GroupTotals.ItemCount.GetAmountByID(covID ?? -1));
                            return ABStatus.OK;
                        case ABID.LINE_ITEM_COUNT:
                            _answer = checked(grpInfo.RoomTotals.LineItemCount.GetAmountByID(covID ?? -1) +
                            grpInfo.GroupTotals.LineItemCount.GetAmountByID(covID ?? -1));
                            return ABStatus.OK;
                        case ABID.NOTE_COUNT:
                            _answer = checked(grpInfo.RoomTotals.NoteCount.GetAmountByID(covID ?? -1) +
                            grpInfo.GroupTotals.NoteCount.GetAmountByID(covID ?? -1));
                            return ABStatus.OK;
                        case ABID.MATERIAL_COUNT:
                            // This is the number of entries in each restored-material list added
                            // together, not a sum of material amounts.
                            _answer = checked(grpInfo.RoomTotals.RestoredMaterials.Count +
                                      grpInfo.GroupTotals.RestoredMaterials.Count);
                            return ABStatus.OK;
                        case ABID.EXTRACTED:
                        case ABID.RESTORED:
                        case ABID.PERCENT: {
                            // Both lists are added to a fresh RestoredMaterialList before any
                            // total is taken. The percentage is then computed once over the
                            // combined materials instead of adding two percentages; 50% plus 50%
                            // would otherwise read as 100%.
                            RestoredMaterialList lst = new RestoredMaterialList();
                            lst.Add(grpInfo.RoomTotals.RestoredMaterials);
                            lst.Add(grpInfo.GroupTotals.RestoredMaterials);
                            var rlst = lst;
                            if (QuestionID == ABID.EXTRACTED) {
                                _answer = rlst.GetMaterialTotal(true);
                            } else if (QuestionID == ABID.RESTORED) {
                                _answer = rlst.GetMaterialTotal(false);
                            } else {
                                _answer = rlst.GetRestoredPercent();
                            }
                            return ABStatus.OK;
                        }
                        case ABID.REPORTED_COST:
                            // Reported cost and its difference are plain double sums with no
                            // overflow check.
                            _answer = grpInfo.RoomTotals.ReportedCostPerUnit +
                            grpInfo.GroupTotals.ReportedCostPerUnit;
                            return ABStatus.OK;
                        case ABID.REPORTED_COST_DIFF:
                            _answer = grpInfo.RoomTotals.ReportedCostExtendedAmountDiff +
                            grpInfo.GroupTotals.ReportedCostExtendedAmountDiff;
                            return ABStatus.OK;
                        case ABID.C:
                            _answer = grpInfo.RoomTotals.DimVars.C +
                            grpInfo.GroupTotals.DimVars.C;
                            return ABStatus.OK;
                        case ABID.W:
                            _answer = grpInfo.RoomTotals.DimVars.W +
                            grpInfo.GroupTotals.DimVars.W;
                            return ABStatus.OK;
                        case ABID.WC:
                            _answer = grpInfo.RoomTotals.DimVars.WC +
                            grpInfo.GroupTotals.DimVars.WC;
                            return ABStatus.OK;
                        case ABID.F:
                            _answer = grpInfo.RoomTotals.DimVars.F +
                            grpInfo.GroupTotals.DimVars.F;
                            return ABStatus.OK;
                        case ABID.PC:
                            _answer = grpInfo.RoomTotals.DimVars.PC +
                            grpInfo.GroupTotals.DimVars.PC;
                            return ABStatus.OK;
                        case ABID.PF:
                            _answer = grpInfo.RoomTotals.DimVars.PF +
                            grpInfo.GroupTotals.DimVars.PF;
                            return ABStatus.OK;
                        case ABID.SY:
                            // When _isUK is set, SY is reported as 0 whatever the totals hold. The
                            // group-only and room-only paths apply the same rule.
                            _answer = this._isUK
                                          ? 0D
                                          : grpInfo.RoomTotals.DimVars.SY +
                                            grpInfo.GroupTotals.DimVars.SY;
                            return ABStatus.OK;
                        case ABID.LW:
                            _answer = grpInfo.RoomTotals.DimVars.LW +
                            grpInfo.GroupTotals.DimVars.LW;
                            return ABStatus.OK;
                        case ABID.SW:
                            _answer = grpInfo.RoomTotals.DimVars.SW +
                            grpInfo.GroupTotals.DimVars.SW;
                            return ABStatus.OK;
                        case ABID.FACTORED:
                            // The flags are combined with OR, so the answer is true if either the
                            // room or the group totals report such items.
                            _answer = grpInfo.RoomTotals.ContainsFactoredCovItems ||
                            grpInfo.GroupTotals.ContainsFactoredCovItems;
                            return ABStatus.OK;
                        case ABID.UNFACTORED: {
                            _answer = grpInfo.RoomTotals.ContainsUnfactoredCovItems ||
                            grpInfo.GroupTotals.ContainsUnfactoredCovItems;
                            return ABStatus.OK;
                        }
                        case ABID.UNATTACHED_NO_COV_NOTE_CNT: {
                            _answer = checked(grpInfo.RoomTotals.UnattachedNoteWithNoCoverageCount + 
                                        grpInfo.GroupTotals.UnattachedNoteWithNoCoverageCount);
                            return ABStatus.OK;
                        }
                        case ABID.ALL_ZERO: {
                            // True only when all nine DimVars fields are zero in both totals and
                            // all ten listed sketch variables for this group test zero with
                            // SysMath.IsZero. The && chain short-circuits, so the first non-zero
                            // value skips the remaining sketch-variable lookups.
                            int grpID = grpInfo.ID;
                            DimVars roomDv = grpInfo.RoomTotals.DimVars;
                            DimVars groupDv = grpInfo.GroupTotals.DimVars;
                            bool empty = SysMath.IsZero(roomDv.W) && SysMath.IsZero(groupDv.W) &&
                                         SysMath.IsZero(roomDv.F) && SysMath.IsZero(groupDv.F) &&
                                         SysMath.IsZero(roomDv.LW) && SysMath.IsZero(groupDv.LW) &&
                                         SysMath.IsZero(roomDv.C) && SysMath.IsZero(groupDv.C) &&
                                         SysMath.IsZero(roomDv.SY) && SysMath.IsZero(groupDv.SY) &&
                                         SysMath.IsZero(roomDv.SW) && SysMath.IsZero(groupDv.SW) &&
                                         SysMath.IsZero(roomDv.WC) && SysMath.IsZero(groupDv.WC) &&
                                         SysMath.IsZero(roomDv.PF) && SysMath.IsZero(groupDv.PF) &&
                                         SysMath.IsZero(roomDv.PC) && SysMath.IsZero(groupDv.PC) &&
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
                            _answer = empty;
                            return ABStatus.OK;
                        }
                        default:
                            // Any other question is treated as a sketch variable name and read for
                            // the whole group, with both flags true. When UKNumSquares matches the
                            // question, _answer is not assigned here and OK is still returned.
                            if (!UKNumSquares(_question.Question)) {
                                _answer = _estData.GetSketchVariableForGroup(grpInfo.ID, _question.Question, true, true);
                            }
                            return ABStatus.OK;
                    }
                }
                // With a Next pair, the combined case handles only activity breakdown and restored
                // material; any other Next question is an Error.
                switch ((ABID) next.Question.QuestionID) {
                    // Grouping-0003: Activity Breakdown
                    case ABID.ACT_ACCUM: {
                        // The coverage type is applied to the Next pair only when a coverage ID
                        // was given, and before either breakdown call reads that pair.
                        if (covID.HasValue) {
                            SetCoverageType(covID.Value, next);
                        }
                        // GetValueFromActivityBreakdown leaves its result in _answer. Each result
                        // is copied into a local before the next call overwrites it.
                        ABStatus err = GetValueFromActivityBreakdown(grpInfo.RoomTotals.RoomTotals, next);
                        if (err != ABStatus.OK)
                            return err;
                        object val1 = _answer;
                        
                        err = GetValueFromActivityBreakdown(grpInfo.GroupTotals.RoomTotals, next);
                        if (err != ABStatus.OK)
                            return err;
                        object val2 = _answer;
                        
                        // The two partial results must have the same runtime type to be added. A
                        // mismatch, such as int against double, returns Error.
                        if (val1.GetType() != val2.GetType()) {
                            return ABStatus.Error;
                        }
                        // Int results are added with overflow checking, and any other results are
                        // unboxed as double. Example: 2 and 5 give 7; 1.5 and 2.25 give 3.75.
                        if (val1 is int) {
                            _answer = checked((int)val1 + (int)val2);
                        } else {
                            _answer = (double)val1 + (double)val2;
                        }
                        return ABStatus.OK;
                    }
                    // Grouping-0643: Restored Material
                    case ABID.RESTORED_MATERIAL: {
                        // Restored material goes to a combined helper that receives the whole
                        // GroupInfo rather than one list.
                        return GetValueFromCombinedRestoredMaterial(next, grpInfo);
                    }
                    default:
                        return ABStatus.Error;
                }

            } else {
                // Outside AllAnswers, the filter's AnswerID selects one side of the totals; 0 is
                // rejected before the switch.
                if (filter.AnswerID == 0) {
                    return ABStatus.InvalidAnswer;
                }
                switch (filter.AnswerID) {
                    case 183: {
                        RoomInfo roomInfo = grpInfo.RoomTotals;
                        // With no Next pair, the room-only lookup is delegated to
                        // GetValueFromRoomTotals, whose sketch-variable fallback uses the flags
                        // false and true.
                        if (next == null) {
                            return GetValueFromRoomTotals(roomInfo, grpInfo.ID, covID);
                        }
                        // Same routing as the combined case but against one RoomInfo, so no
                        // merging or type check is needed. Restored material is read from this
                        // side's list alone.
                        switch ((ABID) next.Question.QuestionID) {
                            case ABID.ACT_ACCUM:
                                if (covID.HasValue) {
                                    SetCoverageType(covID.Value, next);
                                }
                                return GetValueFromActivityBreakdown(roomInfo.RoomTotals, next);
                            case ABID.RESTORED_MATERIAL:
                                return GetValueFromRestoredMaterial(next, roomInfo.RestoredMaterials);
                            default:
                                return ABStatus.Error;
                        }
                    }
                    // The question switch below mirrors GetValueFromRoomTotals case for case, but
                    // reads GroupTotals and uses different sketch-variable flags.
                    case 105: {
                        RoomInfo groupInfo = grpInfo.GroupTotals;
                        if (next == null) {
                            switch (QuestionID) {
                                case ABID.ITEM_COUNT:
                                    // A single side's count needs no checked addition.
                                    _answer = groupInfo.ItemCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case ABID.LINE_ITEM_COUNT:
                                    _answer = groupInfo.LineItemCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case ABID.NOTE_COUNT:
                                    _answer = groupInfo.NoteCount.GetAmountByID(covID ?? -1);
                                    return ABStatus.OK;
                                case ABID.MATERIAL_COUNT:
                                    _answer = groupInfo.RestoredMaterials.Count;
                                    return ABStatus.OK;
                                case ABID.EXTRACTED:
                                    _answer = groupInfo.RestoredMaterials.GetMaterialTotal(true);
                                    return ABStatus.OK;
                                case ABID.RESTORED:
                                    _answer = groupInfo.RestoredMaterials.GetMaterialTotal(false);
                                    return ABStatus.OK;
                                case ABID.PERCENT:
                                    _answer = groupInfo.RestoredMaterials.GetRestoredPercent();
                                    return ABStatus.OK;
                                case ABID.REPORTED_COST:
                                    _answer = groupInfo.ReportedCostPerUnit;
                                    return ABStatus.OK;
                                case ABID.REPORTED_COST_DIFF:
                                    _answer = groupInfo.ReportedCostExtendedAmountDiff;
                                    return ABStatus.OK;
                                case ABID.C:
                                    _answer = groupInfo.DimVars.C;
                                    return ABStatus.OK;
                                case ABID.W:
                                    _answer = groupInfo.DimVars.W;
                                    return ABStatus.OK;
                                case ABID.WC:
                                    _answer = groupInfo.DimVars.WC;
                                    return ABStatus.OK;
                                case ABID.F:
                                    _answer = groupInfo.DimVars.F;
                                    return ABStatus.OK;
                                case ABID.PC:
                                    _answer = groupInfo.DimVars.PC;
                                    return ABStatus.OK;
                                case ABID.PF:
                                    _answer = groupInfo.DimVars.PF;
                                    return ABStatus.OK;
                                case ABID.SY:
                                    _answer = this._isUK ? 0D : groupInfo.DimVars.SY;
                                    return ABStatus.OK;
                                case ABID.LW:
                                    _answer = groupInfo.DimVars.LW;
                                    return ABStatus.OK;
                                case ABID.SW:
                                    _answer = groupInfo.DimVars.SW;
                                    return ABStatus.OK;
                                case ABID.FACTORED:
                                    _answer = groupInfo.ContainsFactoredCovItems;
                                    return ABStatus.OK;
                                case ABID.UNFACTORED:
                                    _answer = groupInfo.ContainsUnfactoredCovItems;
                                    return ABStatus.OK;
                                case ABID.UNATTACHED_NO_COV_NOTE_CNT:
                                    _answer = groupInfo.UnattachedNoteWithNoCoverageCount;
                                    return ABStatus.OK;
                                default:
                                    if (!UKNumSquares(_question.Question)) {
                                        // The group-only sketch lookup passes true then false.
                                        // When UKNumSquares matches, _answer is left as it was.
                                        _answer = _estData.GetSketchVariableForGroup(grpInfo.ID, _question.Question, true, false);
                                    }
                                    return ABStatus.OK;
                            }
                        }
                        switch ((ABID) next.Question.QuestionID) {
                            case ABID.ACT_ACCUM:
                                if (covID.HasValue) {
                                    SetCoverageType(covID.Value, next);
                                }
                                return GetValueFromActivityBreakdown(groupInfo.RoomTotals, next);
                            case ABID.RESTORED_MATERIAL:
                                return GetValueFromRestoredMaterial(next, groupInfo.RestoredMaterials);
                            default:
                                return ABStatus.Error;
                        }
                    }
                }
            }
            // Reached only when AnswerID is neither 0, 183 nor 105.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers a question from one RoomInfo. GetValueFromGroupInfo calls it for answer 183 with
        /// grpInfo.RoomTotals. grpID is used only for the sketch-variable fallback, and every
        /// QuestionID returns OK.
        /// </summary>
        private ABStatus GetValueFromRoomTotals(
            [NotNull] RoomInfo roomTotals,
            int grpID,
            int? covId)
        {
            switch (QuestionID) {
                case ABID.ITEM_COUNT:
                    _answer = roomTotals.ItemCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case ABID.LINE_ITEM_COUNT:
                    _answer = roomTotals.LineItemCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case ABID.NOTE_COUNT:
                    _answer = roomTotals.NoteCount.GetAmountByID(covId ?? -1);
                    return ABStatus.OK;
                case ABID.MATERIAL_COUNT:
                    _answer = roomTotals.RestoredMaterials.Count;
                    return ABStatus.OK;
                case ABID.EXTRACTED:
                    _answer = roomTotals.RestoredMaterials.GetMaterialTotal(true);
                    return ABStatus.OK;
                case ABID.RESTORED:
                    _answer = roomTotals.RestoredMaterials.GetMaterialTotal(false);
                    return ABStatus.OK;
                case ABID.PERCENT:
                    _answer = roomTotals.RestoredMaterials.GetRestoredPercent();
                    return ABStatus.OK;
                case ABID.REPORTED_COST:
                    _answer = roomTotals.ReportedCostPerUnit;
                    return ABStatus.OK;
                case ABID.REPORTED_COST_DIFF:
                    _answer = roomTotals.ReportedCostExtendedAmountDiff;
                    return ABStatus.OK;
                case ABID.C:
                    _answer = roomTotals.DimVars.C;
                    return ABStatus.OK;
                case ABID.W:
                    _answer = roomTotals.DimVars.W;
                    return ABStatus.OK;
                case ABID.WC:
                    _answer = roomTotals.DimVars.WC;
                    return ABStatus.OK;
                case ABID.F:
                    _answer = roomTotals.DimVars.F;
                    return ABStatus.OK;
                case ABID.PC:
                    _answer = roomTotals.DimVars.PC;
                    return ABStatus.OK;
                case ABID.PF:
                    _answer = roomTotals.DimVars.PF;
                    return ABStatus.OK;
                case ABID.SY:
                    // Same UK rule as the grouping paths: SY reads as 0 when _isUK is set.
                    _answer = this._isUK ? 0D : roomTotals.DimVars.SY;
                    return ABStatus.OK;
                case ABID.LW:
                    _answer = roomTotals.DimVars.LW;
                    return ABStatus.OK;
                case ABID.SW:
                    _answer = roomTotals.DimVars.SW;
                    return ABStatus.OK;
                case ABID.FACTORED:
                    _answer = roomTotals.ContainsFactoredCovItems;
                    return ABStatus.OK;
                case ABID.UNFACTORED:
                    _answer = roomTotals.ContainsUnfactoredCovItems;
                    return ABStatus.OK;
                case ABID.UNATTACHED_NO_COV_NOTE_CNT:
                    _answer = roomTotals.UnattachedNoteWithNoCoverageCount;
                    return ABStatus.OK;
                default:
                    if (!UKNumSquares(_question.Question)) {
                        // The room-only sketch lookup passes false then true. When UKNumSquares
                        // matches, _answer is left as it was.
                        _answer = _estData.GetSketchVariableForGroup(grpID, _question.Question, false, true);
                    }
                    return ABStatus.OK;
            }
        }

        /// <summary>
        /// Answers a question about one coverage within a grouping. Without a Next pair, only DESC,
        /// hasData and FactoredInEstimate are handled. With an activity-breakdown Next pair, the
        /// item lookup receives the coverage ID. Every other combination leaves retVal as Error.
        /// </summary>
        private ABStatus GetValueFromGroupingCoverage(
            [NotNull] ABPair filter,
            int groupingID)
        {
            ABStatus retVal = ABStatus.Error;
            // GetOfficialCoverageID maps the filter's raw integer answer to the coverage ID used
            // by every lookup below.
            int covId = GetOfficialCoverageID(filter.Answer.GetInt());
            ABPair next = filter.Next;
            if (next == null) {
                switch (QuestionID) {
                    case ABID.DESC:
                        retVal = GetGroupingCoverageDescription(covId);
                        break;
                    case ABID.ProjCommon_grouping_coverage_hasData:
                        retVal = GetGroupingCoverageHasData(groupingID, covId);
                        break;
                    case ABID.ProjAB_Grouping_CoverageID_FactoredInEstimate:
                        // True when FactoredCoverages has a key for this coverage ID.
                        _answer = FactoredCoverages.ContainsKey(covId);
                        retVal = ABStatus.OK;
                        break;
                }
            } else if (next.Question.QuestionID == (int)ABID.ProjCommon_activityBreakdown) {
                retVal = GetValueFromItem(next, covId);
            }
            return retVal;
        }

        /// <summary>
        /// Stores the coverage display name from the estimate data and always returns OK.
        /// </summary>
        private ABStatus GetGroupingCoverageDescription(int coverageID) {
            _answer = _estData.GetCovDisplayName(coverageID);
            return ABStatus.OK;
        }

        /// <summary>
        /// Sets _answer to true when the grouping has at least one item for the coverage, and the
        /// optional sublimit, that passes IsItemInFilter and is not an auto-created lump sum. The
        /// method always returns OK, so the result lives only in _answer.
        /// </summary>
        private ABStatus GetGroupingCoverageHasData(
            int groupingID,
            int? coverageID,
            int? sublimitID = null)
        {
            // pos starts at -1 and occurTime at null. Both are passed by ref so each call can
            // resume from the state the previous call left.
            int pos = -1;
            string occurTime = null;
            bool first = true;
            while(true) {
                ItemDoc item;
                ABStatus status = GetNextItemIDFromGrouping(
                    coverageID,
                    sublimitID,
                    groupingID,
                    first,
                    ref pos,
                    ref occurTime,
                    out item);
                // first is true only for the opening call.
                first = false;
                if(status == ABStatus.OK && item != null) {
                    // Items rejected by the filter are skipped and the scan moves on to the next
                    // item.
                    if(IsItemInFilter(item, pos, occurTime, false) == false) {
                        continue;
                    }
                    // Auto-created lump-sum items never count as data.
                    if(item.ItemAutoCreated == ItemAutoCreatedType.LumpSum) {
                        continue;
                    }
                    _answer = true;
                    break;
                } else if(status != ABStatus.EndOfList) {
                    _answer = false;
                    break;
                }
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers a question about one coverage-sublimit entry of a grouping. The filter's integer
        /// is an index into that grouping's coverage-sublimit entries. It is converted to both a
        /// coverage ID and a sublimit ID, which are written into the shared cached fields for the
        /// call, because the callees read those fields instead of taking parameters.
        /// </summary>
        private ABStatus GetValueFromGroupingCoverageSublimit(
            [NotNull] ABPair filter,
            int groupingID)
        {
            ABStatus retVal = ABStatus.Error;

            ABPair next = filter.Next; 
            // The previous cached values are saved so they can be put back before returning,
            // leaving the caller's context unchanged.
            int oldCoverageID = this._cachedCoverageID;
            int oldSublimitID = this._cachedSublimitID;

            // The same index goes through both conversions on the same grouping entry, so the
            // coverage ID and the sublimit ID describe the same row.
            this._cachedCoverageID = this._projAmounts.GroupingCoverageSublimitItemGroups[groupingID].ConvertCoverageSublimitIndexToCoverageID(filter.Answer.GetInt());
            this._cachedSublimitID = this._projAmounts.GroupingCoverageSublimitItemGroups[groupingID].ConvertCoverageSublimitIndexToSublimitID(filter.Answer.GetInt());
            // DESC and OTHER_DESC1 differ only in the flag passed to
            // GetCoverageSublimitDescription. Other questions without a Next pair stay Error.
            if (next == null) {
                switch (this.QuestionID) {
                    case ABID.DESC:
                        retVal = GetCoverageSublimitDescription(false);
                        break;
                    case ABID.OTHER_DESC1: {
                        retVal = GetCoverageSublimitDescription(true);
                        break;
                    }
                }
            } else if (next.Question.QuestionID == (int)ABID.ProjCommon_activityBreakdown) {
                retVal = GetValueFromGroupingCoverageSublimitItem(next);
            }
            // The restore runs after every branch, including those that return Error.
            this._cachedCoverageID = oldCoverageID;
            this._cachedSublimitID = oldSublimitID;
            return retVal;
        }

        private ABStatus GetValueFromGroupingCoverageSublimitItem(
            [NotNull] ABPair next)
        {
            ABStatus retVal;
            // EXCEEDING_LIMITS_RAW checks aggregate limits using both cached IDs. Every other
            // question is answered per item with the cached coverage ID alone.
            switch (QuestionID) {
                case ABID.EXCEEDING_LIMITS_RAW:
                    retVal = GetCoverageOrSublimitAggregateLimitExceeded();
                    break;
                default:
                    retVal = GetValueFromItem(next, this._cachedCoverageID);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Sets _answer to whether the coverage total, or the cached sublimit's total, exceeds its
        /// aggregate limit. _answer starts false, so every Error path also leaves false.
        /// </summary>
        private ABStatus GetCoverageOrSublimitAggregateLimitExceeded() {
            ABStatus retVal = ABStatus.Error;
            _answer = false;
            LimitInfo limitInfo;
            // With no limit info for the cached coverage, the result is Error.
            if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(_cachedCoverageID, out limitInfo)) {
                retVal = ABStatus.OK;
                bool b = false;
                // A sublimit ID of 0 selects the coverage's own limit. Any other ID is looked up
                // as a sublimit of that coverage.
                if (_cachedSublimitID == 0) {
                    double agg = limitInfo.GetRCAmount(false);
                    // A limit of 0 or less never counts as exceeded; otherwise the RC amount must
                    // be strictly above it. Example: with limit 1000, an amount of 1200 gives true
                    // and 1000 gives false.
                    b = (limitInfo.LimitAmount > 0D && ((agg - limitInfo.LimitAmount) > 0D));
                } else {
                    SingleAndAggLimitInfo sllInfo;
                    if (limitInfo.GetSublimitInfoByID(_cachedSublimitID, out sllInfo) && (sllInfo != null)) {
                        // Same rule at sublimit level, comparing RCV against AggregateLimit.
                        b = (sllInfo.AggregateLimit > 0D) && ((sllInfo.RCV - sllInfo.AggregateLimit) > 0D);
                    } else {
                        // Missing or null sublimit info gives Error, while b, still false, is
                        // stored in _answer below.
                        retVal = ABStatus.Error;
                    }
                }
                _answer = b;
            }
            return retVal;
        }

        /// <summary>
        /// Computes how far the current item goes over the single-item limit of the cached
        /// coverage, or over the cached sublimit's single limit, from the item's RCV and quantity.
        /// _answer starts at 0.0 and stays there on every Error path.
        /// </summary>
        private ABStatus GetItemExceedsSingleItemLimitAmount() {
            ABStatus stat = ABStatus.Error;
            _answer = 0D;
            LimitInfo limitInfo;
            if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(_cachedCoverageID, out limitInfo)) {
                double rcv;
                stat = GetItemRCV(out rcv);
                int qty;
                // The status of GetItemQty is not checked; only the RCV status gates the
                // calculation.
                GetItemQty(out qty);

                if (stat == ABStatus.OK) {
                    // The status is reset to Error so that a failed sublimit lookup reports Error
                    // rather than the earlier OK.
                    stat = ABStatus.Error;
                    if (_cachedSublimitID == 0) {
                        _answer = ComputeTotalSingleItemOverageForItem(limitInfo.SingleItemLimit, rcv, qty);
                        stat = ABStatus.OK;
                    } else {
                        SingleAndAggLimitInfo sllInfo;
                        if (limitInfo.GetSublimitInfoByID(_cachedSublimitID, out sllInfo) && (sllInfo != null)) {
                            _answer = ComputeTotalSingleItemOverageForItem(sllInfo.SingleLimit, rcv, qty);
                            stat = ABStatus.OK;
                        }
                    }
                }
            }
            return stat;
        }
    }
}
