/*
 * Produces the next answer for a filtered enumeration by walking a chain of question/answer filter
 * links through `Next` and dispatching on each link's question ID and on the current `QuestionID`.
 * The areas covered are summary items and their line items, audit entries, session stats,
 * price-list components and BSC entries, and sketch data (documents, views, takeoffs, property and
 * exterior summaries, structures, levels, roofs). All methods share `_abEnum`: `ItemNum` is the
 * position to test, and `LastAnswer` carries the previous answer or an iteration cursor between
 * calls. On success a method sets `_answer` and returns OK. NotFound ends the enumeration, and
 * NotHandled means the filter shape or question is not served here. Some paths also keep caches
 * (`_cachedSumID`, `_cachedSumTrItemContainerWithItem`, `_cachedSktLevelRoofInfo`) that later
 * calls rely on.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.Extensions.ProjDoc;
using COLCORE = Jalterel.Core.Collections;
using CORE = Jalterel.Core.Project;
using CORE_RS = Jalterel.Core.ResourceStrings.Data.RS;
using CORE_BUSI = Jalterel.Core.Project.Busi;
using COREDOC = Jalterel.Core.Project.ProjDoc;
using SKETCH_CALC = Sketch.CoreEnumerations;
using SKTCORE = Sketch.CoreInterface;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : CORE.AnswerBase.AnswerBase, CORE.AnswerBase.IEstDataAB
    {
        /// <summary>
        /// Handles filters rooted at a summary item. A chain ending at this link enumerates summary
        /// IDs, and a `ROOM` link is stepped over unless it is last, when the split-room variant is
        /// used. Otherwise the next link's answer names a sum, which is loaded once and cached, and
        /// an `ITEM` question then enumerates that sum's items.
        /// </summary>
        private ABStatus GetNextValueFromSummaryItem(CORE.ABSymbolTree3Doc.ABPair filter, string catCode, int? covID)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.SUMMARY_ITEM)
                    return GetNextSumID(catCode, covID);
                return ABStatus.NotHandled;
            }

            // A trailing `ROOM` link with a `SUMMARY_ITEM` question goes to `GetNextSumIDSplitRR`;
            // a `ROOM` link followed by more links is skipped so the sum link after it is read.
            if ((ABID)subFilter.Question.QuestionID == ABID.ROOM)
            {
                if (subFilter.Next == null)
                {
                    if (QuestionID != ABID.SUMMARY_ITEM)
                        return ABStatus.NotHandled;
                    return GetNextSumIDSplitRR(catCode, covID);
                }
                else
                    subFilter = subFilter.Next;
            }

            int sumID;
            // A string answer carries a one-character act suffix after the number, so "57+" is
            // parsed as sum 57. An int answer is the sum ID itself.
            if (subFilter.Answer.Answer is string)
            {
                var sumID_Act = subFilter.Answer.GetString();
                // The answer "C" (any case) is not a numbered sum and is left to other handlers
                // instead of reaching the numeric parse.
                if (String.Compare(sumID_Act, "C", StringComparison.OrdinalIgnoreCase) == 0)
                    return ABStatus.NotHandled;

                //act is always added as a suffix
                sumID = Convert.ToInt32(sumID_Act.Substring(0, sumID_Act.Length - 1));
            }
            else
                sumID = subFilter.Answer.GetInt();

            //Cached
            if (_cachedSumID != sumID)
            {
                // The transfer item is loaded only when the sum differs from the cached one, so
                // repeated calls for the same sum reuse it.
                Busi.Transfer.ITransferContainerWithItem trItemContainer2;
                bool foundSum = LaborMinimumVirtualizor.GetTransferItemFromSum(sumID, null, ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components, out trItemContainer2);
                // On a failed load the cache keeps the previous sum, so the next call tries the
                // lookup again.
                if (!foundSum)
                    return ABStatus.NotFound;
                // The cache ID is set only after a successful load, keeping `_cachedSumID` and the
                // container in step.
                _cachedSumID = sumID;
                _cachedSumTrItemContainerWithItem = trItemContainer2;
                // Amount adjustment runs only when a new sum is loaded, not on every call for the
                // same sum.
                _projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);
            }

            // Only a chain that ends right after the sum link is served, and only for the `ITEM`
            // question; longer chains return NotHandled.
            if (subFilter.Next == null)
            {
                if (QuestionID == ABID.ITEM)
                    return GetNextItemIDFromSum(_cachedSumID);
                return ABStatus.NotHandled;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Loops over the sum's items until one passes the item filter. Each pass starts from the
        /// previous line ID and act, recovered from `LastAnswer` on the first pass and carried by
        /// ref afterwards. FoundWithProblems items are stepped over rather than ending the
        /// enumeration.
        /// </summary>
        private ABStatus GetNextItemIDFromSum(int sumID)
        {
            int linID;
            string act;
            var isFirst = GetLastLinID(out linID, out act);

            COREDOC.IItemDoc item;
            ABStatus retStatus;
            while (true)
            {
                retStatus = GetNextItemIDFromSum2(sumID, isFirst, ref linID, ref act, out item);
                isFirst = false;
                // FoundWithProblems still leaves `linID` set to the troublesome item's ID, so the
                // next pass continues after it instead of returning it again.
                if (retStatus != ABStatus.OK || item == null)
                {
                    if (retStatus == ABStatus.FoundWithProblems)
                        continue;

                    return retStatus;
                }

                COREDOC.IItemDoc temp;
                COREDOC.IGroupingDoc tempGrp;
                ((IProjectDoc)_estData.Estimate).Get(item.ID, out temp, out tempGrp);
                var filterIt = IsItemInFilter(item, tempGrp, linID, act, true);
                if (!filterIt)
                    continue;

                // Auto-created dislinked-item notes are never returned as answers.
                if (item.ItemAutoCreated == ItemAutoCreatedType.DislinkedItemNote)
                    continue;
                return ABStatus.OK;
            }
        }

        /// <summary>
        /// Decodes the previous answer into a line ID and act. On the first call (`ItemNum` 0) it
        /// returns true with `linID` -1 and `act` null. A string such as "105-" gives `linID` 105
        /// and act "-"; an int gives the ID with a null act.
        /// </summary>
        private bool GetLastLinID(out int linID, out string act)
        {
            linID = -1;
            act = null;
            if (_abEnum.ItemNum == 0)
                return true;

            if (_abEnum.LastAnswer is string)
            {
                var lastLin = (string)_abEnum.LastAnswer;
                act = lastLin.Substring(lastLin.Length - 1, 1); //act is a suffix...
                linID = Convert.ToInt32(lastLin.Substring(0, lastLin.Length - 1)); //...so this isn't improperly converting
            }
            else
                linID = (int)_abEnum.LastAnswer;
            return false;
        }

        /// <summary>
        /// Picks the candidate item. On the first call it takes the first item of the sum.
        /// Otherwise it finds the previous item and either returns it again, for the second half of
        /// a split pair, or takes the item after it in the sum's list.
        /// </summary>
        private ABStatus GetNextItemIDFromSum2(int sumID, bool isFirst, ref int linID, ref string act, out COREDOC.IItemDoc item)
        {
            item = null;
            string prevAct = null;
            if (isFirst)
            {
                item = LaborMinimumVirtualizor.GetItemsForSum(sumID).FirstOrDefault();
                if (item == null)
                    return ABStatus.NotFound;
            }
            else
            {
                COREDOC.IItemDoc prevLin;
                prevAct = act;
                // If the previous line ID no longer resolves, the enumeration stops with
                // CantFindPrevious instead of restarting.
                if (!LaborMinimumVirtualizor.Get(linID, out prevLin) || prevLin == null)
                    return ABStatus.CantFindPrevious;

                // With split rooms on, an item last reported with act "-" is reported once more so
                // it can be given "+".
                if (prevAct == "-" && _settings.SplitR_R) //answer remains the same
                    item = prevLin;
                else
                {
                    // If `prevLin` is not in the sum's list, `SkipWhile` consumes everything and
                    // the result is null, giving NotFound.
                    item = LaborMinimumVirtualizor.GetItemsForSum(sumID)
                    .SkipWhile(i => i.ID != prevLin.ID) //find prevLin ID in GetLinItemsForSum and grab the next ID, no way to skip by 1 from prevLin
                    .Skip(1)
                    .FirstOrDefault();
                    if (item == null)
                        return ABStatus.NotFound;
                }
            }

            return GetNextItemID(ref linID, ref act, item, prevAct);
        }

        /// <summary>
        /// Sets `linID` to the item and works out its act and line-number suffix. Only a
        /// summary-ref item whose referenced sum item has act "&amp;" is split, and only when
        /// `SplitR_R` is on. Trace: first visit (prevAct null) gives "-" with suffix A; the repeat
        /// visit (prevAct "-") gives "+" with suffix B; the next call, with prevAct "+", advances
        /// to another item.
        /// </summary>
        private ABStatus GetNextItemID(ref int linID, ref string act, COREDOC.IItemDoc item, string prevAct)
        {
            // The suffix and act are cleared first so a non-split item never keeps the previous
            // item's values.
            _lineNumberSuffix = "";
            act = null;
            linID = item.ID;
            if (_settings.SplitR_R && item.Type == ItemDocType.SummaryRef)
            {
                COREDOC.IItemSummaryRefDoc isr;
                var gotIt = item.GetSummaryRef(out isr);
                // A summary ref that cannot be read or resolved yields FoundWithProblems, which
                // the caller loop skips.
                if (!gotIt)
                    return ABStatus.FoundWithProblems;

                COREDOC.ISumItemDoc si;
                if (!LaborMinimumVirtualizor.Get(isr.SumRef, out si) || si == null)
                    return ABStatus.FoundWithProblems;

                if (si.Act == "&")
                {
                    if (prevAct == null || prevAct == "+")
                    {
                        act = "-";
                        _lineNumberSuffix = CORE_RS.LIN_NUM_SUFFIX_A;
                    }
                    else
                    {
                        act = "+";
                        _lineNumberSuffix = CORE_RS.LIN_NUM_SUFFIX_B;
                    }
                }
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Audit entries are enumerated by index: the answer is `ItemNum` while it is below the
        /// entry count.
        /// </summary>
        private ABStatus GetNextValueFromAudit()
        {
            if (_abEnum.ItemNum < _estData.Estimate.AuditEntries.Items.Count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Serves statistics questions with no sub-filter. Sessions are enumerated by index,
        /// skipping any session without both a start and an end time. Ownership pairs are found by
        /// their position through `GetNthOwner`.
        /// </summary>
        private ABStatus GetNextValueFromStats(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter != null) //Sub filter (BY?) is not supported
                return ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.SESSION:
                    var sessStats = _estData.Estimate.SessionStats;
                    if (_abEnum.ItemNum < sessStats.Items.Count)
                    {
                        var sess = sessStats.Items[_abEnum.ItemNum];
                        if (!sess.StartTime.HasValue || !sess.EndTime.HasValue)
                        {
                            // The shared counter is advanced before recursing, so a skipped
                            // session is not tested again and the returned answer is the index of
                            // the first complete session.
                            _abEnum.ItemNum++;
                            return GetNextValueFromStats(filter); //Recursively call self until valid
                        }
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                case ABID.OWNERSHIP:
                    COREDOC.ISessionDoc nthUserSession;
                    COREDOC.ISessionDoc nthProgramSession;
                    // The two session outputs are not used here; only whether the nth owner pair
                    // exists decides the result.
                    var foundOwnershipPair = _estData.Estimate.SessionStats.GetNthOwner(_abEnum.ItemNum, out nthUserSession,
                        out nthProgramSession);
                    if (foundOwnershipPair)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }

                    return ABStatus.NotFound;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Routes component filters. With no sub-filter and a `BSC` question, the BSC list is
        /// enumerated by passing a null filter. A `DIV` or `BSC` link is handed on with that link.
        /// </summary>
        private ABStatus GetNextValueFromComponent(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.BSC)
                    return GetNextValueFromBSC(subFilter);
                return ABStatus.NotHandled;
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.DIV:
                    return GetNextValueFromComponentDiv(subFilter);
                case ABID.BSC:
                    return GetNextValueFromBSC(subFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Enumerates components of one division, chosen by the link's answer: "L", "H", "M" or
        /// "E"; any other letter is NotHandled. The index into that list is kept in `LastAnswer`
        /// while `_answer` receives the component ID. Components without an entry in
        /// `_projAmounts.ComponentList` are skipped.
        /// </summary>
        private ABStatus GetNextValueFromComponentDiv(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.COMPONENT)
                {
                    var div = filter.Answer.GetString();
                    var comps = _estData.Estimate.EmbeddedPL.Components;
                    // `LastAnswer` holds the list index of the last returned component. Example:
                    // after index 2, index 3 is tried; if it has no accumulation info, index 4 is
                    // tried, and on success `LastAnswer` becomes 4.
                    var cmpIdx = _abEnum.ItemNum == 0 ? -1 : (int)_abEnum.LastAnswer;

                    COREDOC.IComponentDoc cmp; Accumulation.ComponentInfo cmpInfo;
                    do
                    {
                        ++cmpIdx;

                        if (div == "L") cmp = comps.ContractorLabComponents.Items.ElementAtOrDefault(cmpIdx);
                        else if (div == "H") cmp = comps.HomeownerLabComponents.Items.ElementAtOrDefault(cmpIdx);
                        else if (div == "M") cmp = comps.MatComponents.Items.ElementAtOrDefault(cmpIdx);
                        else if (div == "E") cmp = comps.EquComponents.Items.ElementAtOrDefault(cmpIdx);
                        else
                            return ABStatus.NotHandled;

                        // `ElementAtOrDefault` gives null past the end of the list, which ends the
                        // enumeration.
                        if (cmp == null)
                            return ABStatus.NotFound;

                        _projAmounts.ComponentList.TryGetValue(cmp.ID, out cmpInfo);
                    }
                    while (cmpInfo == null);

                    _answer = cmp.ID;
                    _abEnum.LastAnswer = cmpIdx;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            // After the division, only a final `LABOR_BURDEN` link is served. The tax question
            // uses that link's int answer, and coverage is asked with a null filter.
            if ((ABID)subFilter.Question.QuestionID != ABID.LABOR_BURDEN || subFilter.Next != null)
                return ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.LAB_BRD_TAX:
                    return GetNextValueFromLabBrdTax(subFilter.Answer.GetInt());
                case ABID.COV:
                    return GetNextValueFromCoverage(null);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Enumerates contractor labor components as BSC entries when the filter is null, or serves
        /// questions under a final `BSC` link. Some components are emitted twice: once by ID, then
        /// once as a string "ID-" fake-credit entry, when their info is upgraded-only and they
        /// appear in `FakeCreditBscList`.
        /// </summary>
        private ABStatus GetNextValueFromBSC(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            COREDOC.IContractorLabComponentDoc cmp;
            Accumulation.ComponentInfo cmpInfo;

            if (filter == null)
            {
                var cmps = _estData.Estimate.EmbeddedPL.Components.ContractorLabComponents;

                //init
                if (_abEnum.ItemNum == 0)
                    cmp = cmps.Items.FirstOrDefault();
                else
                {
                    bool isFakeCreditBsc; // by design
                    // `LastAnswer` is an int for a plain entry or an "ID-" string for a
                    // fake-credit entry; the flag tells which.
                    var cmpId = GetCmpIdFromBscIteration(_abEnum.LastAnswer, out isFakeCreditBsc);
                    // If the previous component is gone from the list, the enumeration ends.
                    if (!cmps.Get(cmpId, out cmp))
                        return ABStatus.NotFound;

                    // Example: component 7 qualifies, so the answers run 7, then "7-", then the
                    // next component. After "7-" the flag is true, so this branch is skipped and
                    // the list advances past 7.
                    if ((!isFakeCreditBsc) && _projAmounts.ComponentList.TryGetValue(cmpId, out cmpInfo) && cmpInfo.BscIsUpgradedOnly && _projAmounts.FakeCreditBscList.ContainsKey(cmpId))
                    {
                        var cmpIdStr = cmpId + "-";
                        _answer = cmpIdStr;
                        _abEnum.LastAnswer = cmpIdStr;
                        return ABStatus.OK;
                    }
                    else
                        cmps.GetNext(ref cmp);
                }
                // An empty component list leaves `cmp` null on the first call.
                if (cmp == null)
                    return ABStatus.NotFound;

                //check if info exists for cmp and exists for cmp in list before returning
                _projAmounts.ComponentList.TryGetValue(cmp.ID, out cmpInfo);
                // Components without accumulation info are stepped over until one has it or the
                // list runs out.
                while (cmpInfo == null)
                {
                    if (!cmps.GetNext(ref cmp) || cmp == null) //no more cmps left in the list
                        return ABStatus.NotFound;

                    _projAmounts.ComponentList.TryGetValue(cmp.ID, out cmpInfo);
                }

                //only return a cmp which exists in ComponentList
                _answer = cmpInfo.CmpID;
                // Storing the int ID keeps the next call on the plain-entry path of
                // `GetCmpIdFromBscIteration`.
                _abEnum.LastAnswer = cmpInfo.CmpID;
                return ABStatus.OK;
            }

            // Only a chain that ends at the `BSC` link is served here.
            if ((ABID)filter.Question.QuestionID != ABID.BSC || filter.Next != null)
                return ABStatus.NotHandled;

            switch (QuestionID)
            {
                case ABID.LAB_BRD_TAX:
                    bool temp;
                    // The BSC answer may be either form, so it is decoded to the bare component ID
                    // before the tax lookup.
                    var cmpId = GetCmpIdFromBscIteration(filter.Answer.Answer, out temp);
                    return GetNextValueFromLabBrdTax(cmpId);
                case ABID.COV:
                    return GetNextValueFromCoverage(null);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Turns a BSC answer back into a component ID. A string drops its last character ("7-"
        /// gives 7) and sets the flag. An int is returned as is. Any other value, including null,
        /// gives 0 with the flag false.
        /// </summary>
        private static int GetCmpIdFromBscIteration(object answer, out bool isFakeCreditBsc)
        {
            if (answer is string)
            {
                var str = (string) answer;
                isFakeCreditBsc = true;
                return Convert.ToInt32(str.Substring(0, str.Length - 1));
            }

            isFakeCreditBsc = false;
            if (answer is int)
                return (int) answer;

            return 0;
        }

        /// <summary>
        /// Routes sketch questions. With no sub-filter it enumerates documents, property-summary
        /// rows of section 0, exterior images or exterior openings by `ItemNum`. With a sub-filter
        /// the link's question picks a takeoff type or a more specific handler.
        /// </summary>
        private ABStatus GetNextValueFromSketch(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.DOCUMENTS)
                {
                    // With no sketch document the limit is -1, so any non-negative `ItemNum` gives
                    // NotFound.
                    if (_abEnum.ItemNum < (_estData.Estimate.SketchDocument?.DocCount ?? -1))
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                }
                if (QuestionID == ABID.PI_SUMMARY)
                {
                    string attrName, attrValue;
                    bool correctBySketch;
                    // A row counts as present when its attribute can be read at that position; the
                    // attribute values themselves are discarded.
                    var got = _estData.Estimate.SketchDocument.GetPropertyAttribute(0, _abEnum.ItemNum, out attrName,
                        out attrValue, out correctBySketch);
                    if (got)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                }
                else if (QuestionID == ABID.EXTERIOR)
                {
                    if (_abEnum.ItemNum < _estData.Estimate.SketchDocument.GetExteriorAddlImgsCount())
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                }
                else if (QuestionID == ABID.EXTERIOR_OPENING)
                {
                    // Openings are addressed by unsigned number, and that number is also the
                    // answer.
                    var opening = (uint)_abEnum.ItemNum;
                    if (_estData.Estimate.SketchDocument.HasExteriorWallDisplay(opening))
                    {
                        _answer = opening;
                        return ABStatus.OK;
                    }
                }
                // A miss in the property-summary, exterior or opening branches reaches this line,
                // so it reports NotHandled rather than NotFound.
                return ABStatus.NotHandled;
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.TAKEOFF_FLOORING:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.Flooring);
                case ABID.TAKEOFF_FRAMING_FLOOR:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.FramingFloor);
                case ABID.TAKEOFF_FRAMING_ROOF:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.FramingRoof);
                case ABID.TAKEOFF_FRAMING_WALL:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.FramingWall);
                case ABID.TAKEOFF_MASONRY:
                    // The masonry question maps to the foundation takeoff type.
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.Foundation);
                case ABID.TAKEOFF_DECK:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.Deck);
                case ABID.TAKEOFF_STAIRCASE:
                    return GetNextValueFromTakeoff(subFilter, SKETCH_CALC.TakeOff.Staircase);
                case ABID.DOCUMENTS:
                    return GetNextValueFromSketchDocs(subFilter);
                case ABID.PROPERTY_SUMMARY:
                    return GetNextValueFromPISummary(subFilter);
                // Exterior openings share the exterior block handler used under documents.
                case ABID.EXTERIOR_OPENING:
                    return GetNextValueFromSketchExteriorBlock(subFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Enumerates exterior images by index, only for an `EXTERIOR` question with no sub-filter;
        /// here a miss gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromSketchExterior(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter == null && QuestionID == ABID.EXTERIOR)
            {
                if (_abEnum.ItemNum < _estData.Estimate.SketchDocument.GetExteriorAddlImgsCount())
                {
                    _answer = _abEnum.ItemNum;
                    return ABStatus.OK;
                }
                return ABStatus.NotFound;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Serves questions under a property-summary link whose int answer is the section. Wildcard
        /// and non-int answers are rejected. With no further link, `qID` is always `QuestionID`,
        /// and only `ROW` is passed on, with this same link.
        /// </summary>
        private ABStatus GetNextValueFromPISummary(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            //this is an R4.5 direction, we do not want a safeArray to be returned.  We need to move to an enumerable
            //or the server will spend most of its time doing garbage collection
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            var section = filter.Answer.GetInt();
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                var qID = subFilter == null ? QuestionID : (ABID)subFilter.Question.QuestionID;
                switch (qID)
                {
                    case ABID.ROW:
                        return GetNextValueFromPISummaryRow(filter, section);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Receives the property-summary link itself, so its answer checks repeat the caller's.
        /// Rows are enumerated by testing whether column 0 of row `ItemNum` in the given section
        /// can be read.
        /// </summary>
        private ABStatus GetNextValueFromPISummaryRow(CORE.ABSymbolTree3Doc.ABPair filter, int section)
        {
            //this is an R4.5 direction, we do not want a safeArray to be returned.  We need to move to an enumerable
            //or the server will spend most of its time doing garbage collection
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.ROW:
                        var rowNum = _abEnum.ItemNum;
                        string attrName;
                        bool correctBySketch;
                        var got = _estData.Estimate.SketchDocument.GetPISummaryInfo(section, rowNum, 0, out attrName, out correctBySketch);
                        if (got)
                        {
                            _answer = rowNum;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Serves questions under a sketch document link whose int answer is the document index.
        /// With no further link it enumerates views, flooring materials or structures. Otherwise it
        /// routes to material, structure or block handlers.
        /// </summary>
        private ABStatus GetNextValueFromSketchDocs(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            //this is an R4.5 direction, we do not want a safeArray to be returned.  We need to move to an enumerable
            //or the server will spend most of its time doing garbage collection
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            var docIdx = filter.Answer.GetInt();
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                var qID = subFilter == null ? QuestionID : (ABID)subFilter.Question.QuestionID;
                switch (qID)
                {
                    case ABID.SKETCH_VIEW:
                    {
                        System.Collections.Generic.IEnumerator<ISketchOptSetting> iterator;
                        // View enumeration keeps a live enumerator in `LastAnswer` instead of an
                        // index, so each call continues from where the last one stopped. The
                        // answer is the view name, not a position.
                        if (_abEnum.ItemNum == 0)
                            iterator = _estData.Estimate.Setting.SktOpts.Items.GetEnumerator();
                        else
                            iterator = (System.Collections.Generic.IEnumerator<ISketchOptSetting>)_abEnum.LastAnswer;
                        if (!iterator.MoveNext()) //false == EOF
                            return ABStatus.NotFound;

                        var view = iterator.Current;
                        _answer = view.Name;
                        _abEnum.LastAnswer = iterator;
                        return ABStatus.OK;
                    }
                    case ABID.FLOORING_MATERIAL:
                        // The takeoff is brought up to date before the material count is read.
                        UpdateTakeoffIfNeeded();
                        // With a count of 0 the limit is -1, so no material is returned.
                        if (_abEnum.ItemNum > _estData.Estimate.SketchDocument.GetFlooringMaterialCount(docIdx) - 1)
                            return ABStatus.NotFound;
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    case ABID.SKETCH_STRUCTURE:
                        //only support filtering of one structure at a time
                        var structID = _estData.GetSketchNthStructureID(docIdx, _abEnum.ItemNum);
                        if (structID != 0)
                        {
                            _answer = structID;
                            return ABStatus.OK;
                        }
                        break;
                }
                return ABStatus.NotHandled;
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.FLOORING_MATERIAL:
                    return GetNextValueFromFlooringMaterial(subFilter, docIdx);
                case ABID.SKETCH_STRUCTURE:
                    // The structure ID is taken from the structure link, and the handler first
                    // checks that it exists in this document.
                    var structID = GetSketchStructID(subFilter, docIdx);
                    return GetNextValueFromSketchStructure(subFilter, docIdx, structID);
                case ABID.BLOCK:
                    return GetNextValueFromSketchExteriorBlock(subFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Serves questions under a block-level link whose int answer is used as the page or
        /// document index. A `BLOCK` question enumerates blocks by whether cell 0,0 of block
        /// `ItemNum` can be read. With a further link, `ROW` goes to the row handler.
        /// </summary>
        private ABStatus GetNextValueFromSketchExteriorBlock(CORE.ABSymbolTree3Doc.ABPair filter)
        {
            //this is an R4.5 direction, we do not want a safeArray to be returned.  We need to move to an enumerable
            //or the server will spend most of its time doing garbage collection
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            var docIdx = filter.Answer.GetInt();
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.BLOCK:
                        var blkNum = _abEnum.ItemNum;
                        string attrName;
                        bool correctBySketch;
                        var got = _estData.Estimate.SketchDocument.GetPIExtWallInfo(docIdx, blkNum, 0, 0, out attrName, out correctBySketch);
                        if (got)
                        {
                            _answer = blkNum;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
                return ABStatus.NotHandled;
            }

            // If the next link is the last one, the current question decides; otherwise the link
            // after it does. Example: document 2 then block 5 with a `ROW` question calls the row
            // handler with the block link, page 2, and block 5 taken from that link.
            var qID = subFilter.Next == null ? QuestionID : (ABID)subFilter.Next.Question.QuestionID;
            switch (qID)
            {
                case ABID.ROW:
                    return GetNextValueFromSketchExteriorBlockRow(subFilter, docIdx);

                default:
                    break;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates rows of one exterior block: row `ItemNum` is present when column 0 of that
        /// row can be read for the given page and block.
        /// </summary>
        private ABStatus GetNextValueFromSketchExteriorBlockRow(CORE.ABSymbolTree3Doc.ABPair filter, int pageNum)
        {
            //this is an R4.5 direction, we do not want a safeArray to be returned.  We need to move to an enumerable
            //or the server will spend most of its time doing garbage collection
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            var blkNum = filter.Answer.GetInt();
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.ROW:
                        var rowNum = _abEnum.ItemNum;
                        string attrName;
                        bool correctBySketch;
                        var got = _estData.Estimate.SketchDocument.GetPIExtWallInfo(pageNum, blkNum, rowNum, 0, out attrName, out correctBySketch);
                        if (got)
                        {
                            _answer = rowNum;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Serves questions under a flooring-material link whose int answer is the material number.
        /// It enumerates either the material's cuts or its pages, and no deeper link is accepted.
        /// </summary>
        private ABStatus GetNextValueFromFlooringMaterial(CORE.ABSymbolTree3Doc.ABPair filter, int docIdx)
        {
            var subFilter = filter.Next;
            if (subFilter != null) //Sub filter is not supported
                return ABStatus.NotHandled;

            int matNum;
            switch (QuestionID)
            {
                case ABID.MATERIAL_CUTS:
                    matNum = filter.Answer.GetInt();
                    // ItemNum stays below the cut count, so with 2 cuts, indices 0 and 1 succeed.
                    if (_abEnum.ItemNum >= _estData.Estimate.SketchDocument.GetFlooringMaterialCutCount(docIdx, matNum))
                        return ABStatus.NotFound;
                    _answer = _abEnum.ItemNum;
                    return ABStatus.OK;
                case ABID.FLOORING_MATERIAL_PAGES:
                    matNum = filter.Answer.GetInt();
                    // The page count depends on the feet-per-page value for the document, so it is
                    // read first. With 3 pages, `ItemNum` 0 to 2 succeed and 3 gives NotFound.
                    var feetPerPage = _estData.Estimate.SketchDocument.GetNumFeetPerPage(docIdx, true);
                    if (_abEnum.ItemNum > _estData.Estimate.SketchDocument.GetFlooringPagesForMaterial(docIdx, matNum, feetPerPage) - 1)
                        return ABStatus.NotFound;
                    _answer = _abEnum.ItemNum;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// A takeoff link must be followed by a `DIV` link. A wildcard division becomes "*", and
        /// anything else uses the link's string answer.
        /// </summary>
        private ABStatus GetNextValueFromTakeoff(CORE.ABSymbolTree3Doc.ABPair filter, SKETCH_CALC.TakeOff type)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
                return ABStatus.NotHandled;

            if ((ABID)subFilter.Question.QuestionID != ABID.DIV)
                return ABStatus.NotHandled;

            var div = subFilter.Answer.AllAnswers ? "*" : subFilter.Answer.GetString();
            return GetNextValueFromTakeoffDiv(subFilter, type, div);
        }

        private ABStatus GetNextValueFromTakeoffDiv(CORE.ABSymbolTree3Doc.ABPair filter, SKETCH_CALC.TakeOff type, string div)
        {
            var subFilter = filter.Next;
            if (subFilter != null) //Sub filter is not supported
                return ABStatus.NotHandled;

            // A false result ends the enumeration with NotFound before `_takeoff` is read.
            if (!CheckTakeoffCompGeneration(type, div))
                return ABStatus.NotFound;

            // The answer is the component index within `_takeoff.Components`.
            if (_abEnum.ItemNum < _takeoff.Components.Count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Serves questions under a structure, after confirming the structure exists in the
        /// document. With no further link it enumerates level IDs, where 0 means no such level and
        /// gives NotHandled. A `SKETCH_LEVEL` link passes its long answer on as the level ID.
        /// </summary>
        private ABStatus GetNextValueFromSketchStructure(CORE.ABSymbolTree3Doc.ABPair filter, int docIdx, long structID)
        {
            if (!_estData.SketchHasStructID(docIdx, structID))
                return ABStatus.NotFound;

            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.SKETCH_LEVEL:
                        var levelID = _estData.GetSketchNthLevelID(docIdx, structID, _abEnum.ItemNum);
                        if (levelID != 0)
                        {
                            _answer = levelID;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotHandled;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.SKETCH_LEVEL:
                    var levelID = subFilter.Answer.GetLong();
                    return GetNextValueFromSketchLevel(subFilter, docIdx, structID, levelID);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Serves questions under a level, after confirming it exists. The level's roof info is
        /// updated before anything else. With no further link it enumerates walls, roof faces, roof
        /// groups or roof report images, and misses give NotFound. A `ROOF_FACE` link goes on to
        /// the roof handler with the face ID.
        /// </summary>
        private ABStatus GetNextValueFromSketchLevel(CORE.ABSymbolTree3Doc.ABPair filter, int docIdx, long structID, long levelID)
        {
            if (!_estData.SketchHasLevelID(docIdx, structID, levelID))
                return ABStatus.NotFound;

            // The `ROOF` case reads `_cachedSktLevelRoofInfo` without an update call of its own,
            // relying on this call at method entry.
            UpdateLevelRoofInfoIfNeeded(_estData.GetSketchLevel(docIdx, structID, levelID), docIdx, structID);
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.SKETCH_WALL:
                        if (_abEnum.ItemNum < _estData.GetSketchLevel(docIdx, structID, levelID).GetWallCount())
                        {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        break;
                    case ABID.ROOF_FACE:
                        var level = _estData.GetSketchLevel(docIdx, structID, levelID);
                        UpdateLevelRoofInfoIfNeeded(level, docIdx, structID);
                        // The answer for a roof face is its face ID, taken from the entry at
                        // position `ItemNum` in the faces collection.
                        var roofFaces = ((SKTCORE.IAnnotationGroup)_cachedSktLevelRoofInfo).Faces;
                        if (_abEnum.ItemNum >= 0 && _abEnum.ItemNum < roofFaces.Count)
                        {
                            var face = roofFaces.ElementAt(_abEnum.ItemNum);
                            var faceVal = face.Value;
                            _answer = faceVal.FaceID;
                            return ABStatus.OK;
                        }
                        break;
                    case ABID.ROOF:
                        // Roof groups are answered by group ID, taken from the entry at position
                        // `ItemNum`.
                        if (_abEnum.ItemNum >= 0 && _abEnum.ItemNum < _cachedSktLevelRoofInfo.RoofGroups.Count)
                        {
                            var roof = _cachedSktLevelRoofInfo.RoofGroups.ElementAt(_abEnum.ItemNum);
                            var roofVal = roof.Value;
                            _answer = roofVal.GroupID;
                            return ABStatus.OK;
                        }
                        break;
                    case ABID.ROOF_RPT:
                    {
                        // The level ID is passed as the sketch ID, with an empty rectangle, to
                        // count report images for this level.
                        var size = _estData.Estimate.SketchDocument.GetRoofReportImagesCount(docIdx, new SKTCORE.SketchRect(), 1,
                            (SKETCH_CALC.SktID) levelID, null);
                        if (_abEnum.ItemNum < size)
                        {
                            _answer = _abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        break;
                    }
                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.NotFound;
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.ROOF_FACE:
                    var faceID = subFilter.Answer.GetLong();
                    return GetNextValueFromSketchLevelRoof(subFilter, docIdx, structID, levelID, faceID);
                default:
                    break;
            }

            return ABStatus.NotHandled;
        }
    }
}
