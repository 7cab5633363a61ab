/*
 * Answers report questions about subrooms, their missing walls and DimXpert variables, and builds
 * sketch graphic strings and RTF coverage headings. Two data sources are handled: database
 * (DimXpert) groupings, read through DimSubroomDoc and DimMissingWallDoc, and sketched groupings,
 * read through GroupingElement and MissingWallElement. GetValueFromSubroom resolves the group and
 * subroom number from a filter pair and sends sketch groups to GetValueFromSketchSubroom. A second
 * filter pair routes to the missing-wall or Xpert helpers. Each helper writes its result into the
 * shared _answer field and returns an ABStatus. The item helpers temporarily swap _question and
 * _answer so GetValueFromItem can be reused for item RCV, total and quantity.
 */
using System;

using Core.Data;
using Core.Data.Estimation;
using Core.Sys;

using Sketch.Interface;

using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : Core.Rpt.Data.AnswerBase, IEstDataAB
    {
        #region Static Methods

        /// <summary>
        /// Computes how much an item's replacement cost goes over a per-unit limit. The RCV is
        /// split evenly across the quantity, each unit's excess over the limit is multiplied back
        /// by the quantity, and the result is rounded to two decimals. Example: limit 500, RCV
        /// 1800, quantity 3 gives 600 per unit, so the overage is (600 - 500) * 3 = 300. A limit of
        /// zero or less is treated as no limit and yields 0.
        /// </summary>
        private static Double ComputeTotalSingleItemOverageForItem(Double singleItemLimit, Double itemRCV, Int32 quantity)
        {
            Double overage = 0;
            // Per-unit RCV; the caller supplies the quantity, which GetItemQty defaults to 1.
            Double singleItemRCV = itemRCV / quantity;

            if (singleItemLimit > 0 && singleItemRCV > singleItemLimit)
            {
                // Only the part of each unit above the limit counts; units at or under the limit
                // give no overage.
                overage = (singleItemRCV - singleItemLimit) * quantity;
                overage = Core.Sys.SysMath.Round(overage, 2);
            }

            return overage;
        }

        #endregion

        #region Private Support Methods

        /// <summary>
        /// Reads the current item's replacement cost value through GetValueFromItem. Returns
        /// NotHandled with itemRCV 0 when there is no current item or no data path; otherwise it
        /// returns whatever status GetValueFromItem gives.
        /// </summary>
        private ABStatus GetItemRCV(out Double itemRCV)
        {
            itemRCV = 0;
            ABStatus stat = ABStatus.NotHandled;

            if (_currentItemID > -1)
            {
                // The RCV is read through the same drill-down path that GetItemTotal uses; only
                // the question asked at the end of the path differs.
                ABPair dataPath = GetItemTotalDataPath(_currentItemID);
                if (dataPath != null)
                {
                    // GetValueFromItem answers the question held in _question and writes into
                    // _answer, so both fields are saved here and restored afterwards. Without
                    // this, the outer report question would be overwritten.
                    var question = _question;
                    var answer = _answer;
                    _question = new ABQuestion((Int32) ABID.LaborWorksheet_Replacement_Cost_Value);
                    stat = GetValueFromItem(dataPath, _currentCoverageID);
                    if (stat == ABStatus.OK)
                    {
                        // Read before restoring _answer, because _answer still holds the item
                        // value at this point.
                        itemRCV = (Double) _answer;
                    }
                    _question = question;
                    _answer = answer;
                }
            }
            return stat;
        }

        /// <summary>
        /// Reads the current item's quantity, defaulting to 1 when there is no current item, no
        /// path or no value. The result is later used as a divisor, so the default avoids dividing
        /// by zero on the usual paths.
        /// </summary>
        private void GetItemQty(out Int32 quantity)
        {
            quantity = 1;

            if (_currentItemID <= -1)
            {
                return;
            }
            ABPair dataPath = GetItemQtyDataPath(_currentItemID);
            if (dataPath != null)
            {
                var question = _question;
                var answer = _answer;
                _question = new ABQuestion((Int32) ABID.LaborWorksheet_Quantity);
                ABStatus stat = GetValueFromItem(dataPath, _currentCoverageID);
                // _question is restored before _answer is read. This is fine because only _answer
                // carries the item value.
                _question = question;
                if (stat == ABStatus.OK)
                {
                    // Convert.ToInt32 rounds the double to the nearest integer, with halves going
                    // to the even neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
                    quantity = Convert.ToInt32((Double) _answer);
                }
                _answer = answer;
            }
        }
        /// <summary>
        /// Same save, ask and restore sequence as GetItemRCV, but it asks for the item's total.
        /// itemTotal stays 0 unless the status is OK.
        /// </summary>
        private ABStatus GetItemTotal(out Double itemTotal)
        {
            itemTotal = 0;
            ABStatus stat = ABStatus.NotHandled;

            if (_currentItemID > -1)
            {
                ABPair dataPath = GetItemTotalDataPath(_currentItemID);
                if (dataPath != null)
                {
                    var question = _question;
                    var answer = _answer;
                    _question = new ABQuestion((Int32)ABID.LaborWorksheet_Total);
                    stat = GetValueFromItem(dataPath, _currentCoverageID);
                    _question = question;
                    if (stat == ABStatus.OK)
                    {
                        itemTotal = (Double)_answer;
                    }
                    _answer = answer;
                }
            }
            return stat;
        }


        /// <summary>
        /// Builds a one-pair filter chain that selects the labor worksheet row by its item key. The
        /// head pair is returned and used as the entry point of the chain.
        /// </summary>
        private static ABPair GetItemQtyDataPath(Int32 itemID)
        {
            var pairSet = new ABPairSet();

            var p1 = new ABPair((Int32)ABID.LaborWorksheet_Item_Key, itemID);
            pairSet.AddPairToHead(p1);

            return pairSet.Head;
        }
        /// <summary>
        /// Builds a filter chain that starts at the item key and then steps through description,
        /// operation, category, selector and selector unit. These steps use empty answers. The
        /// chain ends on the Materials entry of the selector unit list. The key is added at the
        /// head and each later pair at the tail, so the chain is read in the order the pairs are
        /// added.
        /// </summary>
        private static ABPair GetItemTotalDataPath(Int32 itemID)
        {
            var pairSet = new ABPairSet();

            var p1 = new ABPair((Int32)ABID.LaborWorksheet_Item_Key, itemID);
            pairSet.AddPairToHead(p1);
            var p2 = new ABPair(new ABQuestion((Int32)ABID.LaborWorksheet_Description), new ABAnswer());
            pairSet.AddPairToTail(p2);
            var p3 = new ABPair(new ABQuestion((Int32)ABID.LaborWorksheet_Operation), new ABAnswer());
            pairSet.AddPairToTail(p3);
            var p4 = new ABPair(new ABQuestion((Int32)ABID.LaborWorksheet_Category), new ABAnswer());
            pairSet.AddPairToTail(p4);
            var p5 = new ABPair(new ABQuestion((Int32)ABID.LaborWorksheet_Selector), new ABAnswer());
            pairSet.AddPairToTail(p5);
            var p6 = new ABPair(new ABQuestion((Int32)ABID.LaborWorksheet_Selector_Unit), new ABAnswer());
            pairSet.AddPairToTail(p6);
            var p7 = new ABPair((Int32)ABID.Selector_Unit_List, (Int32)SelectorUnitType.Materials);
            pairSet.AddPairToTail(p7);

            return pairSet.Head;
        }

        /// <summary>
        /// Provide the coverage description and sublimit description and sets _answer
        /// </summary>
        private ABStatus GetCoverageSublimitDescription(Boolean continued)
        {
            // The continued tag is appended right after the underlined title, so a heading carried
            // onto another page can be marked.
            string continuedTag = continued ? Core.Rpt.Res.RS.RES_TOK_18617 : string.Empty;
            // A cached sublimit ID of 0 means the heading is for the coverage itself rather than
            // one of its sublimits.
            if (_cachedSublimitID == 0)
            {
                var coverageDesc = _estData.GetCovNameFromID(_cachedCoverageID);
                _answer = string.Format("{{\\rtf1{{\\ul {0}}}{1}}}",
                                        _estData.Translator.CoverageDescToDisplay(coverageDesc).ToUpper(),
                                        continuedTag);
            }
            else
            {
                var sublimitDesc = _estData.GetSubCovName(_cachedCoverageID, _cachedSublimitID);
                var singleLimit = _estData.GetSubCovSingleLimit(_cachedCoverageID, _cachedSublimitID);
                var aggregate = _estData.GetSubCovAggregateLimit(_cachedCoverageID, _cachedSublimitID);
                // The italic limit text is added only when an aggregate limit exists. A
                // single-item limit is shown only together with the aggregate, and both are
                // formatted as currency for the current culture.
                if (aggregate > 0)
                {
                    if (singleLimit > 0)
                    {
                        _answer = string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}",
                                                sublimitDesc.ToUpper(), 
                                                continuedTag,
                                                Core.Rpt.Res.RS.RES_TOK_18608(singleLimit.ToString("C"),
                                                                              aggregate.ToString("C")));
                    }
                    else
                    {
                        _answer = string.Format("{{\\rtf1{{\\ul {0}}}{1} - {{\\i {2}}}}}", 
                                                sublimitDesc.ToUpper(), 
                                                continuedTag,
                                                Core.Rpt.Res.RS.RES_TOK_18609(aggregate.ToString("C")));
                    }
                }
                else
                {
                    // No aggregate limit: only the underlined sublimit name and the optional
                    // continued tag, even when a single-item limit is set.
                    _answer = String.Format("{{\\rtf1{{\\ul {0}}}{1}}}", sublimitDesc.ToUpper(), continuedTag);
                }
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers a subroom-level question for the group grpID. The filter's answer holds the
        /// subroom number, and an optional next pair narrows the question to a missing wall or to
        /// DimXpert variables. Sketched groups are handed to GetValueFromSketchSubroom. For
        /// database groups, a missing subroom 0 can be served as a virtual subroom whose amounts
        /// come from the group's room totals.
        /// </summary>
        private ABStatus GetValueFromSubroom(int grpID, [NotNull] ABPair filter, Int32? covID)
        {
            // A wildcard subroom number cannot select a single subroom, so it is rejected before
            // any lookup.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            GroupingDoc grp;
            // are we working with the subrooms for grp, or its virtualized labor min ruleset
            if (!LaborMinimumVirtualizor.Get(grpID, out grp))
            {
                // didn't get a valid group id
                return ABStatus.NotFound;
            }
            // Sketched groupings keep their subrooms in the sketch document, not in a dim record,
            // so they take a separate path.
            if (grp.Source == GroupingSource.Sketch)
            {
                return GetValueFromSketchSubroom(grp, filter, covID);
            }

            // The subroom number is used directly as the index into the group's dim record.
            int subNum = Convert.ToInt32(filter.Answer.Answer);
            bool isVirtualSubroom0 = false;

            var dimDoc = grp.Dim;
            DimSubroomDoc subroom = dimDoc[subNum];
            GroupingDoc item;
            if (null == subroom)
            {
                // no subroom
                if (subNum == 0)
                {
                    // this is ok for some questions and means there are no labor items that use sub0
                    // however, only do this if there actually are sub0 labor items.
                    if (LaborMinimumVirtualizor.GetFirstChild(grp, out item))
                    {
                        // there are no child labor items for subroom 0, so we won't display anything
                        return ABStatus.NotFound;
                    }

                    isVirtualSubroom0 = true;
                    // otherwise, we want to retrieve subroom0, so continue
                }
                else
                {
                    // this subroom doesn't exist
                    return ABStatus.NotFound;
                }
            }

            // For a virtual subroom 0, subroom is null at this point. The missing-wall and Xpert
            // helpers both return NotFound for a null subroom, so nested questions on it end
            // there.
            ABPair nextPair = filter.Next;

            // handle any missing wall requests
            if (nextPair != null)
            {
                switch ((ABID)nextPair.Question.QuestionID)
                {
                    case ABID.MISS_WALL:
                        return GetValueFromMissingWall(subroom, nextPair);
                    case ABID.XPERT_VARS:
                        return GetValueFromDimXpert(subroom, nextPair);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // From here on, the question being answered is the report question itself and not the
            // filter's.
            switch ((ABID) base.QuestionID)
            {
                case ABID.DESC:
                    string name;
                    if (subNum == 0)
                    {
                        // Subroom 0 takes its name from LaborMinimumVirtualizor whether it is
                        // virtual or real, so the null subroom is never read here.
                        name = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                    }
                    else
                    {
                        name = subroom.Name;
                        name = Translator.SubroomDescToDisplay(name);
                    }
                    _answer = name;
                    return ABStatus.OK;
                case ABID.NUMBER:
                    _answer = (object) subNum;
                    return ABStatus.OK;
                case ABID.GRAPHIC:
                    // A null subroom is allowed here; GetGraphicForSubroom returns null for it
                    // unless the group is sketched.
                    _answer = GetGraphicForSubroom(grpID, subroom);
                    return ABStatus.OK;
                case ABID.NUMBER_AND_DESC:
                    if (subNum == 0)
                    {
                        name = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                    }
                    else
                    {
                        name = subroom.Name;
                        name = Translator.SubroomDescToDisplay(name);
                    }
                    // Same naming rules as DESC, combined with the subroom number by the resource
                    // formatter.
                    _answer = RS.SUBROOM_NUM_AND_DESC(subNum, name);
                    return ABStatus.OK;
                case ABID.NUM_MW_REC:
                    // Virtual subroom 0 has no dim record, so it has no missing walls to count.
                    _answer = isVirtualSubroom0 ? 0 : subroom.MissingWalls.Count;
                    return ABStatus.OK;
                case ABID.SubroomLevel_Type:
                case ABID.Subroom_Dimensions_String:
                    if (isVirtualSubroom0)
                    {
                        _answer = string.Empty;
                        return ABStatus.OK;
                    }
                    // A new DimSubroomDoc is created only to reach its SubroomTypeList. That list
                    // maps the subroom's type enum to the database code that the translator
                    // expects.
                    var s = new DimSubroomDoc();
                    if ((Int32) base.QuestionID == (Int32) ABID.SubroomLevel_Type)
                    {
                        var subroomCode = s.SubroomTypeList.GetDbValue(subroom.Type);
                        _answer = Translator.DimShapeToDisplay(subroomCode);
                    }
                    else
                    {
                        // Box subrooms print their dimensions alone; every other shape prints the
                        // translated shape name together with its dimensions.
                        if (subroom.Type == SubroomTypeEnum.Box)
                        {
                            _answer = RS.PRAB_BOX_DIM(subroom.PrintableDimensions);
                        }
                        else
                        {
                            var shapeCode = s.SubroomTypeList.GetDbValue(subroom.Type);
                            _answer = RS.PRAB_DIM_FORMULA(Translator.DimShapeToDisplay(shapeCode),
                                                          subroom.PrintableDimensions);
                        }
                    }
                    return ABStatus.OK;
                case ABID.SubroomLevel_DimSqYd:
                case ABID.SubroomLevel_DimSF:
                case ABID.SubroomLevel_DimSq:
                case ABID.SubroomLevel_DimSqWtd:
                case ABID.SubroomLevel_DimSqSl:
                case ABID.SubroomLevel_DimSqPm:
                case ABID.SubroomLevel_DimSqPmSlWtd:
                case ABID.SubroomLevel_DimSqSlWtd:
                case ABID.SubroomLevel_DimLF:
                case ABID.SubroomLevel_DimLnFt:
                case ABID.SubroomLevel_DimFlrPerim:
                case ABID.SubroomLevel_DimFlr:
                case ABID.SubroomLevel_DimWalPerim:
                    if (isVirtualSubroom0)
                    {
                        // A virtual subroom 0 has no variables of its own, so area and length
                        // questions are answered from the group's room totals. The group must have
                        // an entry in the project amounts for this to work.
                        var stat = _projAmounts.GroupList.TryGetValue(grpID, out var virtualTotalsDoc);
                        if (!stat)
                        {
                            return ABStatus.NotFound;
                        }
                        return GetValueFromRoomTotals(virtualTotalsDoc.RoomTotals, grpID, covID);
                    }
                    // GetVariableValueForSubroom writes straight into _answer. UKSquareYards is
                    // then called with the question, and its return value is not used on this
                    // path.
                    if (_estData.GetVariableValueForSubroom(grpID, subNum, GetVarNameFromQuest(base.QuestionID),
                                                            out _answer))
                    {
                        UKSquareYards(base.QuestionID);
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
                default:
                    if (isVirtualSubroom0)
                    {
                        var stat = _projAmounts.GroupList.TryGetValue(grpID, out var virtualTotalsDoc);
                        if (!stat)
                        {
                            return ABStatus.NotFound;
                        }
                        return GetValueFromRoomTotals(virtualTotalsDoc.RoomTotals, grpID, covID);
                    }
                    // Any other question is looked up by its own ID in the subroom's DimXpert
                    // variable tree. The tree fills in the symbol pair's answer.
                    var symbol = new ABPair(_question, new ABAnswer());
                    var symbolTree = subroom.XpertVars;
                    if (symbolTree.GetAnswer(symbol))
                    {
                        // The symbol's value is copied into _answer only when UKNumSquares returns
                        // false for the question.
                        if (!UKNumSquares(_question.Question))
                        {
                            _answer = symbol.Answer.Answer;
                        }
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;
            }
        }

        //
        // These methods deal with sketched items inside a grouping that has dims somewhere.
        // builder only supply very basic subroom rcv items, so they will all fall here.
        //

        private Boolean CachbrimeRelGrpWithDims(int grpID)
        {
            // Rebuilds the cached sketch grouping only when the group ID changes. The cached
            // element is then reused across the many questions asked about one group. On a rebuild
            // it returns the result of GetDimensions; when the cache is reused it returns true.
            if (null == _cachedSketchGrpWithDims || _cachedSketchGrpWithDims.ID != grpID)
            {
                _cachedSketchGrpWithDims = new GroupingElement();
                _estData.SketchHost.ExtractElement(grpID, ref _cachedSketchGrpWithDims);
                return _estData.SketchDocument.GetDimensions(_cachedSketchGrpWithDims);
            }
            return true;
        }

        /// <summary>
        /// Answers subroom-level questions for a sketched grouping. The subroom is picked by its
        /// position in the group's dimension subroom list. Subrooms that are not rooms have no
        /// dimensions of their own, so their amounts come from the group's room totals. Nested
        /// questions are supported only for missing walls.
        /// </summary>
        private ABStatus GetValueFromSketchSubroom([NotNull] GroupingDoc grp, [NotNull] ABPair filter, Int32? covID)
        {
            int grpID = grp.ID;
            // Records the group being reported on in _currentGroupID.
            _currentGroupID = grpID;

            int subNum = Convert.ToInt32(filter.Answer.Answer);

            // Must run before Dimensions is read, because it loads _cachedSketchGrpWithDims for
            // this group. Its return value is not checked here.
            CachbrimeRelGrpWithDims(grpID);
            DimensionsElement baseGrpDims = _cachedSketchGrpWithDims.Dimensions;

            GroupingElement subroom = null;
            // The subroom number is a position in the Subrooms list. A null list or a number past
            // its end leaves subroom null, which is answered as NotFound.
            if (null != baseGrpDims.Subrooms && subNum < baseGrpDims.Subrooms.Count)
            {
                subroom = baseGrpDims.Subrooms[subNum];
            }

            // sketch sub data is static, so this grouping cannot possibly have room totals, and thus nothing is virtual
            if (null == subroom)
            {
                // this subroom doesn't exist
                return ABStatus.NotFound;
            }

            // do we have real dims
            bool useDims = subroom.IsRoom;

            ABPair nextPair = filter.Next;

            // handle any missing wall requests
            if (nextPair != null)
            {
                switch ((ABID)nextPair.Question.QuestionID)
                {
                    case ABID.MISS_WALL:
                        return GetValueFromSketchMissingWall(subroom.Dimensions, nextPair);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            //FUNCTION_BLOCK:GetValueFromSketchSubroom
            switch ((ABID)base.QuestionID)
            {
                case ABID.DESC:
                    string name;
                    if (subNum == 0)
                    {
                        name = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                    }
                    else
                    {
                        name = subroom.Code;
                        name = Translator.SubroomDescToDisplay(name);
                    }
                    _answer = name;
                    return ABStatus.OK;

                case ABID.NUMBER:
                    // Non-room subrooms report number 0 instead of their element ID.
                    _answer = (object)(useDims ? subroom.ID : 0);
                    return ABStatus.OK;

                case ABID.GRAPHIC:
                    // Passing -1 instead of a subroom ID asks for the whole group's graphic when
                    // the subroom has no dimensions of its own.
                    _answer = GetGraphicForSketchGroup(grpID, useDims ? subroom.ID : -1);
                    return ABStatus.OK;

                case ABID.NUMBER_AND_DESC:
                    if (subNum == 0)
                    {
                        name = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                    }
                    else
                    {
                        name = subroom.Description;
                        name = Translator.SubroomDescToDisplay(name);
                    }
                    // Unlike DESC, this uses the subroom's Description rather than its Code, and
                    // the formatter takes the name first and the ID second.
                    _answer = RS.SKETCH_SUBROOM_NUM_AND_DESC(name, subroom.ID);
                    return ABStatus.OK;

                case ABID.NUM_MW_REC:
                    _answer = subroom.Dimensions.MissingWallCount;
                    return ABStatus.OK;

                case ABID.SubroomLevel_Type:
                    // Sketched subrooms have no type code here, so the type question is answered
                    // with an empty string.
                    _answer = string.Empty;
                    return ABStatus.OK;

                case ABID.Subroom_Dimensions_String:
                    // For sketched rooms, the dimension string is the printable ceiling height;
                    // non-room subrooms get an empty string.
                    _answer = useDims ? RS.PROJ_CEILING_HEIGHT(subroom.Dimensions.PrintableCeilingHeight) : string.Empty;
                    return ABStatus.OK;

                case ABID.SubroomLevel_DimSqYd:
                case ABID.SubroomLevel_DimSF:
                case ABID.SubroomLevel_DimSq:
                case ABID.SubroomLevel_DimSqWtd:
                case ABID.SubroomLevel_DimSqSl:
                case ABID.SubroomLevel_DimSqPm:
                case ABID.SubroomLevel_DimSqPmSlWtd:
                case ABID.SubroomLevel_DimSqSlWtd:
                case ABID.SubroomLevel_DimLF:
                case ABID.SubroomLevel_DimLnFt:
                case ABID.SubroomLevel_DimFlrPerim:
                case ABID.SubroomLevel_DimFlr:
                case ABID.SubroomLevel_DimWalPerim:
                    if (!useDims)
                    {
                        var stat = _projAmounts.GroupList.TryGetValue(grpID, out var virtualTotalsDoc);
                        if (!stat)
                        {
                            return ABStatus.NotFound;
                        }
                        return GetValueFromRoomTotals(virtualTotalsDoc.RoomTotals, grpID, covID);
                    }
                    string varName = GetVarNameFromQuest(base.QuestionID);
                    // Variables are looked up by the name derived from the question. A missing
                    // name gives NotFound.
                    var value = subroom.Dimensions.Variables[varName];
                    if (null != value)
                    {
                        // The stored value is cast to Double into _answer only when UKSquareYards
                        // returns false; otherwise it returns OK without this assignment.
                        if (!UKSquareYards(base.QuestionID))
                        {
                            _answer = (Double) value;
                        }
                        return ABStatus.OK;
                    }
                    return ABStatus.NotFound;

                default:

                    if (!useDims)
                    {
                        var stat = _projAmounts.GroupList.TryGetValue(grpID, out var virtualTotalsDoc);
                        if (!stat)
                        {
                            return ABStatus.NotFound;
                        }
                        return GetValueFromRoomTotals(virtualTotalsDoc.RoomTotals, grpID, covID);
                    }
                    // Questions not listed above on a real sketched room fall out of the switch
                    // and end as NotFound.
                    break;
            }
            //END_FUNCTION_BLOCK:GetValueFromSketchSubroom

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Retireve missing wall data from DimXpert
        /// </summary>
        private ABStatus GetValueFromMissingWall(DimSubroomDoc subroom, [NotNull] ABPair filter)
        {
            // Null when the caller is answering for a virtual subroom 0, which has no missing
            // walls.
            if (subroom == null)
            {
                return ABStatus.NotFound;
            }

            ABStatus stat;
            // The filter must pass CheckFilter; when it does not, the status that CheckFilter
            // produced is returned unchanged.
            if (!CheckFilter(filter, true, false, out stat))
            {
                return stat;
            }

            int mwNum = Convert.ToInt32(filter.Answer.Answer);
            // get the num-th mw
            var mw = subroom.MissingWalls;
            // The filter answer is used as the missing wall number within the subroom. A number
            // with no wall returns NotFound.
            DimMissingWallDoc mwDoc = mw[mwNum];
            if (mwDoc == null)
            {
                // this subroom doesn't exist
                return ABStatus.NotFound;
            }

            //FUNCTION_BLOCK:GetValueFromMissingWall
            switch ((ABID)base.QuestionID)
            {
                case ABID.MissingWallArea:
                    // The area, height and length getters convert to metric when _isMetric is set.
                    _answer = mwDoc.GetAreaConvert(_isMetric);
                    break;
                case ABID.HT_FT:
                    _answer = mwDoc.GetHeightConvert(_isMetric);
                    break;
                case ABID.LN_FT:
                    _answer = mwDoc.GetLengthConvert(_isMetric);
                    break;
                case ABID.OPENS_INTO:
                    // An exterior opening is coded "E"; otherwise the number of the room it opens
                    // into is given as a string.
                    _answer = mwDoc.OpensIntoExterior ? "E" : Convert.ToString(mwDoc.OpensInto);
                    break;
                case ABID.MW_COUNT:
                    _answer = mwDoc.Qty;
                    break;
                case ABID.OPENS_INTO_TEXT:
                {
                    string roomName;
                    if (mwDoc.OpensIntoExterior)
                    {
                        roomName = RS.MW_EXTERIOR;
                    }
                    else
                    {
                        roomName = mwDoc.OpensIntoRoomName;
                        roomName = Translator.SubroomDescToDisplay(roomName);
                    }
                    
                    _answer = roomName;
                    break;
                }
                case ABID.MissingWallGoesTo_Location:
                    _answer = mwDoc.OpensToText;
                    break;
                case ABID.MissingWallGoesTo_Description:
                    _answer = RS.MISSING_WALL_TYPE(mwDoc.OpensToText);
                    break;
                case ABID.MissingWallQuantity_Description:
                {
                    // Shows the dimension string alone for a single opening. Otherwise it is
                    // prefixed by the count, for example "(3) " followed by the dimensions.
                    Int32 qty = mwDoc.Qty;
                    String dimStr = mwDoc.GetDimensionString( _isMetric );
                    if ( qty == 1 )
                        _answer = dimStr;
                    else
                        _answer = "(" + qty + ") " + dimStr; 
                    break;
                }
                case ABID.MissingWallOpeningDimensions:
                    _answer = mwDoc.GetDimensionString( _isMetric );
                    break;
                case ABID.TYPE:
                    // Encodes how far the opening reaches: 0 from floor to ceiling, 1 floor only,
                    // 2 ceiling only, 3 neither.
                    if ( mwDoc.OpensToCeil && mwDoc.OpensToFloor )
                        _answer = 0;
                    else if ( mwDoc.OpensToFloor )
                        _answer = 1;
                    else if ( mwDoc.OpensToCeil )
                        _answer = 2;
                    else
                        _answer = 3;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            //END_FUNCTION_BLOCK:GetValueFromMissingWall

            return ABStatus.OK;
        }
        /// <summary>
        /// Sketch counterpart of GetValueFromMissingWall. It reads a MissingWallElement from the
        /// sketched subroom's dimensions and converts its stored length and height with
        /// DimUtil.FromSKU.
        /// </summary>
        private ABStatus GetValueFromSketchMissingWall([NotNull] DimensionsElement dimEle, [NotNull] ABPair filter)
        {
            ABStatus stat;
            if (!CheckFilter(filter, true, false, out stat))
            {
                return stat;
            }

            int mwNum = Convert.ToInt32(filter.Answer.Answer);
            // get the num-th mw
            MissingWallElement mw = dimEle.GetMissingWall(mwNum);
            if (mw == null)
            {
                // this subroom doesn't exist
                return ABStatus.NotFound;
            }

            //FUNCTION_BLOCK:GetValueFromSketchMissingWall
            switch ((ABID)base.QuestionID)
            {
                case ABID.MissingWallQuantity_Description:
                case ABID.MissingWallOpeningDimensions:
                    // Both questions get the plain length-by-height string. Sketched openings have
                    // no quantity, so no count prefix is added.
                    _answer = DimMissingWallDoc.GetDimensionString(mw.Length, mw.Height, _isMetric);
                    break;
                case ABID.MissingWallArea:
                    // Area is not available for sketched openings and is always reported as 0.
                    _answer = 0D;
                    break;
                case ABID.LN_FT:
                    _answer = DimUtil.FromSKU(mw.Length, _isMetric);
                    break;
                case ABID.HT_FT:
                    _answer = DimUtil.FromSKU(mw.Height, _isMetric);
                    break;
                case ABID.OPENS_INTO:
                    // Unlike the database version, OpensInto is returned as it is, without
                    // converting it to a string.
                    _answer = mw.OpensIntoExterior ? "E" : mw.OpensInto;
                    break;
                case ABID.OPENS_INTO_TEXT:
                    // The exterior label comes from the resources; otherwise the same OpensInto
                    // value as the question above is returned.
                    _answer = mw.OpensIntoExterior ? RS.MW_EXTERIOR : mw.OpensInto;
                    break;
                case ABID.MW_COUNT:
                    // Each sketched missing wall element stands for a single opening.
                    _answer = 1;
                    break;
                case ABID.MissingWallGoesTo_Description:
                case ABID.MissingWallGoesTo_Location:
                    // The location and the description of where an opening goes both use the same
                    // generated opening text.
                    _answer = GeneratbrimeRelOpeningString(mw);
                    break;
                case ABID.TYPE:
                    // Same 0 to 3 reach code as GetValueFromMissingWall.
                    if (mw.OpensToCeil && mw.OpensToFloor)
                        _answer = 0;
                    else if (mw.OpensToFloor)
                        _answer = 1;
                    else if (mw.OpensToCeil)
                        _answer = 2;
                    else
                        _answer = 3;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            //END_FUNCTION_BLOCK:GetValueFromSketchMissingWall

            return ABStatus.OK;
        }

        /// <summary>
        /// Builds a label for a sketched opening: the type name from the sketch resources,
        /// followed, after the grouping delimiter, by how far it reaches. Example: a window
        /// reaching only the floor gives the window name, the delimiter and the floor text. An
        /// unknown type starts from an empty name, so any suffix begins with the delimiter.
        /// </summary>
        private static String GeneratbrimeRelOpeningString([NotNull] MissingWallElement mw)
        {
            var wt = (WOPTypeID) mw.Type;
            string openingString;

            switch (wt)
            {
                case WOPTypeID.SKT_WOP_STANDARD:
                    openingString = SktRC.GetString("SKT_WOP_STANDARD");
                    break;
                case WOPTypeID.SKT_WOP_DOOR:
                    openingString = SktRC.GetString("SKETCH_DOOR");
                    break;
                case WOPTypeID.SKT_WOP_WINDOW:
                    openingString = SktRC.GetString("SKETCH_WINDOW");
                    break;
                default:
                    openingString = "";
                    break;
            }

            // Door labels never get a reach suffix.
            if (wt != WOPTypeID.SKT_WOP_DOOR)
            {
                // A window gets a suffix only when it touches the floor, the ceiling or both. A
                // window touching neither keeps its plain name.
                if (wt == WOPTypeID.SKT_WOP_WINDOW)
                {
                    if (mw.OpensToCeil && mw.OpensToFloor)
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_FLR_CEIL;
                    }
                    else if (mw.OpensToFloor)
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_FLR;
                    }
                    else if (mw.OpensToCeil)
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_CEIL;
                    }
                }
                else if (!mw.OpensToCeil || !mw.OpensToFloor)
                {
                    if (mw.OpensToFloor)
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_FLR;
                    }
                    else if (mw.OpensToCeil)
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_CEIL;
                    }
                    else
                    {
                        openingString = openingString + GROUPING_HIERARCHY_DESC_DELIMITER + RS.GOES_NEITHER;
                    }
                }
            }
            return openingString;
        }

        /// <summary>
        /// Answers a question from a database subroom's DimXpert variable tree. The question ID is
        /// used as the symbol to look up.
        /// </summary>
        private ABStatus GetValueFromDimXpert(DimSubroomDoc subroom, [NotNull] ABPair filter)
        {
            if (subroom == null)
            {
                return ABStatus.NotFound;
            }

            // A wildcard here cannot name one subroom's variables, so it is rejected.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            // do not support second level filtering
            var next = filter.Next;
            if (next != null)
            {
                return ABStatus.NotHandled;
            }

            var symbolTree = subroom.XpertVars;

            // The lookup fills the pair's answer in place; only a successful lookup is copied to
            // _answer.
            var answerPair = new ABPair(_question, new ABAnswer());
            if (symbolTree.GetAnswer(answerPair))
            {
                _answer = answerPair.Answer.Answer;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }



        #endregion

        #region Graphic Support Methods

        /// <summary>
        /// Returns the graphic string for a database subroom. When there is no subroom and the
        /// group is sketched, it falls back to the whole sketch group. It returns null when there
        /// is no subroom in any other case.
        /// </summary>
        [CanBeNull]
        public String GetGraphicForSubroom(int grpID, [CanBeNull] DimSubroomDoc subroom)
        {
            // Is this a sketched group.
            // Note: DimXpert groups are stored in the data base, and will end up here

            if (null == subroom)
            {
                GroupingDoc grp;
                // _estData.Get resolves the group; only groups whose source is Sketch get the
                // sketch graphic.
                if (_estData.Get(grpID, out grp) && grp.Source == GroupingSource.Sketch)
                {
                    return GetGraphicForSketchGroup(grpID, -1);
                }
            }

            if (null == subroom)
            {
                return null;
            }
            // Dump db rooms all over report
            return Core.Rpt.Data.SketchCallbackParams.ConvertToString(-1, -1, (int)subroom.Type,
                                                                      (Int32)ABID.Generic_DataBase_Room, -1, -1, -1, 0, false);
        }

        /// <summary>
        /// Builds the graphic string for a sketched group. subroomNum is passed through, and
        /// callers use -1 for the group as a whole. It returns null when the estimate has no sketch
        /// document.
        /// </summary>
        [CanBeNull]
        public String GetGraphicForSketchGroup(int grpID, int subroomNum)
        {
            if (null == _estData.SketchDocument)
            {
                return null;
            }

            // Turns on six display options, combined as bits in one flag word.
            UInt32 flags = 0;
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.Label_Primacy);
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.DimShow);
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.LegendShow);
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.GridShow);
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.GridLabelShow);
            Core.Sys.SysMath.SetFlag(ref flags, (UInt32) SketchGraphicEnum.FrambrimeReledGroups);

            // Passes the group ID, the generic sketch-group ID and the subroom number, together
            // with the flags, to the callback parameters.
            return Core.Rpt.Data.SketchCallbackParams.ConvertToString(-1, -1, grpID, (Int32)ABID.Generic_Sketch_Group,
                                                                      subroomNum, -1, -1, flags, false);
        }
        #endregion
    }
}
