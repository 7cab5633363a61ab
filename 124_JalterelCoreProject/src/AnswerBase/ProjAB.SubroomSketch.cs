/*
 * Answers report-token questions about the subrooms of an estimate's groupings, and about coverage
 * headings and the payment tracker. GetValueFromSubroom resolves a group and a subroom index from
 * the filter chain. Groups that come from the sketch are handed to GetValueFromSketchSubroom,
 * which reads dimensions cached by CachbrimeRelGrpWithDims. Other groups are read from the group's
 * Dim items. A further filter step branches into the missing-wall, Xpert-variable or image
 * readers. Each reader stores its result in the shared _answer field and reports the outcome
 * through an ABStatus, so callers read _answer only after an OK status.
 */
using System;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.ResourceStrings.Data;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;
using ReportRS = Jalterel.Core.ResourceStrings.Report.RS;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Builds an RTF heading for the cached coverage, or for its cached sublimit, and stores it
        /// in _answer. When the sublimit has an aggregate limit, the heading ends with an italic
        /// limit note.
        /// </summary>
        private ABStatus GetCoverageSublimitDescription(bool continued)
        {
            // The continued marker goes right after the underlined name, inside the same RTF
            // group, so it is not underlined.
            string continueString = continued ? ReportRS.RES_TOK_18617 : String.Empty;
            // A sublimit ID of zero means the heading is for the coverage itself. That name is
            // passed through the translator's display mapping and then upper-cased.
            if (_cachedSublimitID == 0)
            {
                string desc = _estData.GetCovNameFromID(_cachedCoverageID, false);
                _answer = String.Format(@"{{\rtf1{{\ul {0}}}{1}}}",
                    _estData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(desc).ToUpper(), continueString);
            }
            else
            {
                var desc = _estData.GetSubCovName(_cachedCoverageID, _cachedSublimitID);
                var additionalAmountLimit = _estData.IsSubCovAdditionalAmountLimit(_cachedCoverageID, _cachedSublimitID);
                var singleLimit = _estData.GetSubCovSingleLimit(_cachedCoverageID, _cachedSublimitID);
                var aggMax = _estData.GetSubCovAggregateLimit(_cachedCoverageID, _cachedSublimitID);
                // The limit note is added only for sublimits that are not additional-amount limits
                // and have an aggregate above zero. A zero or negative aggregate gives the plain
                // underlined heading.
                if (!additionalAmountLimit && aggMax > 0)
                {
                    // With a single limit above zero, both amounts are shown through
                    // RES_TOK_18608. Otherwise only the aggregate is shown, through RES_TOK_18609.
                    // The "C" format uses the current culture's currency format.
                    if (singleLimit > 0)
                        _answer = String.Format(@"{{\rtf1{{\ul {0}}}{1} - {{\i {2}}}}}", desc.ToUpper(), continueString, ReportRS.RES_TOK_18608(singleLimit.ToString("C"), aggMax.ToString("C")));
                    else
                        _answer = String.Format(@"{{\rtf1{{\ul {0}}}{1} - {{\i {2}}}}}", desc.ToUpper(), continueString, ReportRS.RES_TOK_18609(aggMax.ToString("C")));
                }
                else
                    _answer = String.Format(@"{{\rtf1{{\ul {0}}}{1}}}", desc.ToUpper(), continueString);
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// This gets the value for the given question about the given subroom.
        /// </summary>
        /// <param name="covID">If this is filled in, then the Accumulation variables for this coverage is used.  If it's null, then accumulation for the given group (subroom) is totaled and used.</param>
        private ABStatus GetValueFromSubroom(int grpID, ABPair filter, int? covID)
        {
            // Wildcards are rejected because the filter answer must name one subroom index.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            IGroupingDoc grp;
            // An unknown group ID ends here with NotFound, before any subroom index is read.
            if (!LaborMinimumVirtualizor.Get(grpID, out grp))
                return ABStatus.NotFound;
            // Groups that come from the sketch keep their subrooms in sketch dimensions rather
            // than in Dim, so they take a separate path.
            if (grp.Source == GroupingSource.Sketch)
                return GetValueFromSketchSubroom(grp, filter, covID);
            // The filter answer is a zero-based index into dim.Items. ElementAtOrDefault returns
            // null when the index is out of range.
            int subroomNum = Convert.ToInt32(filter.Answer.Answer);
            bool isGroup0 = false;
            var dim = grp.Dim;
            var subroom = dim.Items.ElementAtOrDefault(subroomNum);
            if (subroom == null)
            {
                // Index 0 with no item is treated as the implicit group 0, but only when the group
                // has no child grouping. With a child present the lookup fails. While isGroup0 is
                // true, subroom stays null, and the branches below must not dereference it.
                if (subroomNum == 0)
                {
                    IGroupingDoc firstChild;
                    if (LaborMinimumVirtualizor.GetFirstChild(grp, out firstChild))
                        return ABStatus.NotFound;
                    isGroup0 = true;
                }
                else
                    return ABStatus.NotFound;
            }
            // A further filter step moves into missing walls, Xpert variables or images. In the
            // group 0 case a null subroom reaches the missing-wall and Xpert readers, and both
            // return NotFound.
            ABPair filterNext = filter.Next;
            if (filterNext != null)
            {
                switch ((ABID)filterNext.Question.QuestionID)
                {
                    case ABID.MISS_WALL:
                        return GetValueFromMissingWall(subroom, dim, filterNext);
                    case ABID.XPERT_VARS:
                        return GetValueFromDimXpert(subroom, filterNext);
                    case ABID.IMAGE:
                        return GetValueFromSubRoomImage(grp, filterNext);
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // With no further filter, the current question is answered about the subroom itself.
            switch (QuestionID)
            {
                case ABID.SKETCH_LEVEL:
                    _answer = GetParentGroupDescOrFallback(grp, "");
                    return ABStatus.OK;
                case ABID.NUMBER:
                    _answer = subroomNum;
                    return ABStatus.OK;
                case ABID.DESC:
                    {
                        string str;
                        // Index 0 always uses the group's subroom-0 description, even when an item
                        // exists at index 0.
                        if (subroomNum == 0)
                            str = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                        else
                        {
                            str = subroom.Name;
                            str = Translator.SubroomDescToDisplay(str);
                        }
                        _answer = str;
                        return ABStatus.OK;
                    }
                case ABID.NUMBER_AND_DESC:
                    {
                        string str;
                        if (subroomNum == 0)
                            str = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                        else
                        {
                            str = subroom.Name;
                            str = Translator.SubroomDescToDisplay(str);
                        }
                        _answer = RS.SUBROOM_NUM_AND_DESC(subroomNum, str);
                        return ABStatus.OK;
                    }
                // A subroom 0 that has no item has no missing walls to count.
                case ABID.NUM_MW_REC:
                    _answer = isGroup0 ? 0 : subroom.MissingWalls.Items.Count;
                    return ABStatus.OK;
                case ABID.SHAPE:
                case ABID.SR_DIM_STR:
                    // Group 0 has no shape or dimensions, so both questions answer an empty
                    // string.
                    if (isGroup0)
                    {
                        _answer = "";
                        return ABStatus.OK;
                    }
                    string shapeDbValue, dimShapeDbValue;
                    if (QuestionID == ABID.SHAPE)
                    {
                        shapeDbValue = SubroomTypeEnumUtil.GetDbValue(subroom.Type);
                        _answer = Translator.DimShapeToDisplay(shapeDbValue);
                    }
                    else
                    {
                        // Box subrooms show only their printable dimensions. Other shapes also
                        // show the translated shape name through PRAB_DIM_FORMULA.
                        if (subroom.Type == SubroomTypeEnum.Box)
                            _answer = RS.PRAB_BOX_DIM(subroom.PrintableDimensions);
                        else
                        {
                            dimShapeDbValue = SubroomTypeEnumUtil.GetDbValue(subroom.Type);
                            _answer = RS.PRAB_DIM_FORMULA(Translator.DimShapeToDisplay(dimShapeDbValue), subroom.PrintableDimensions);
                        }
                    }
                    return ABStatus.OK;
                case ABID.GRAPHIC:
                    _answer = SketchUtils.GetGraphicForSubroom(_estData, grpID, subroom);
                    return ABStatus.OK;
                case ABID.C:
                case ABID.F:
                case ABID.HH:
                case ABID.LL:
                case ABID.LW:
                case ABID.PC:
                case ABID.PF:
                case ABID.SW:
                case ABID.SY:
                case ABID.W:
                case ABID.WC:
                case ABID.WW:
                case ABID.SH:
                    GroupInfo groupInfo;
                    // Group 0 has no per-subroom variables, so the room totals stored for the
                    // whole group in _projAmounts are used instead, filtered by covID when one is
                    // given.
                    if (isGroup0)
                    {
                        if (!_projAmounts.GroupList.TryGetValue(grpID, out groupInfo))
                            return ABStatus.NotFound;
                        return GetValueFromRoomTotals(groupInfo.RoomTotals, grpID, covID);
                    }
                    else
                    {
                        // The variable value is written straight into _answer. UKSquareYards is
                        // then called with the question ID before OK is returned.
                        if (_estData.GetVariableValueForSubroom(grpID, subroomNum, GetVarNameFromQuest(QuestionID), out _answer))
                        {
                            UKSquareYards(QuestionID);
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
                default:
                    if (isGroup0) // group 0 is created at runtime and doesn't have subroom data.
                    {
                        GroupInfo group0Info;
                        if (!_projAmounts.GroupList.TryGetValue(grpID, out group0Info))
                            return ABStatus.NotFound;
                        return GetValueFromRoomTotals(group0Info.RoomTotals, grpID, covID);
                    }
                    else
                    {
                        // Any other question is looked up in the subroom's Xpert variables through
                        // a fresh pair built on the current question.
                        ABPair subroomPair = new ABPair(_question, new ABAnswer());
                        if (subroom.XpertVars.GetAnswer(subroomPair))
                        {
                            // The Xpert answer is copied into _answer only when UKNumSquares
                            // returns false.
                            if (!UKNumSquares(_question.Question))
                                _answer = subroomPair.Answer.Answer;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
            }
        }

        /// <summary>
        /// Keeps one GroupingElement with its sketch dimensions in _cachedSketchGrpWithDims.
        /// Repeated questions about the same group then skip the extraction.
        /// </summary>
        private bool CachbrimeRelGrpWithDims(int grpID)
        {
            // The cache is rebuilt only when it is empty or holds a different group ID. A hit
            // returns true without reading anything.
            if (_cachedSketchGrpWithDims == null || _cachedSketchGrpWithDims.ID != grpID)
            {
                _cachedSketchGrpWithDims = new GroupingElement();
                _estData.ExtractElement(grpID, ref _cachedSketchGrpWithDims);
				// Without a sketch document, the element is extracted but has no dimensions
				// loaded, and the method still returns true.
				if(_estData.Estimate.SketchDocument != null)
					return _estData.Estimate.SketchDocument.GetDimensions(_cachedSketchGrpWithDims);
            }
            return true;
        }

        private ABStatus GetValueFromSketchSubroom(IGroupingDoc grp, ABPair filter, int? covID)
        {
			int grpID = grp.ID;
            // The group ID is recorded in the shared _currentGroupID field before any answer is
            // built.
            _currentGroupID = grpID;
			int subroomNum = Convert.ToInt32(filter.Answer.Answer);
            // Must run before Dimensions is read below, because that read relies on the cache
            // holding this group.
            CachbrimeRelGrpWithDims(grpID);

			var dimsEle = _cachedSketchGrpWithDims.Dimensions;
			GroupingElement subroom = null;
            // An index at or past the end of Subrooms, or a missing Subrooms list, leaves subroom
            // null and ends with NotFound.
            if(dimsEle.Subrooms != null && subroomNum < dimsEle.Subrooms.Count)
                subroom = dimsEle.Subrooms[subroomNum];
            if (subroom == null)
                return ABStatus.NotFound;
            // Sketch entries can be rooms or non-room elements. Several answers below fall back to
            // group totals or to empty values when the entry is not a room.
            bool isRoom = subroom.IsRoom;

            ABPair filterNext = filter.Next;
			if (filterNext != null)
			{
				switch ((ABID)filterNext.Question.QuestionID)
				{
					case ABID.MISS_WALL:
						return GetValueFromSketchMissingWall(subroom.Dimensions, filterNext);
					case ABID.IMAGE:
						return GetValueFromSubRoomImage(grp, filterNext);
					default:
						return ABStatus.NotHandled;
				}
            }
            switch (QuestionID)
            {
                case ABID.SKETCH_LEVEL:
                    _answer = GetParentGroupDescOrFallback(grp, "");
                    return ABStatus.OK;
                case ABID.NUMBER:
                    // Sketch subrooms answer with their own element ID rather than the filter
                    // index. Non-room entries answer 0.
                    _answer = isRoom ? subroom.ID : 0;
                    return ABStatus.OK;
                case ABID.DESC:
                    {
                        string str;
                        if (subroomNum == 0)
                            str = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                        else
                        {
                            // DESC reads the element's Code, while NUMBER_AND_DESC below reads its
                            // Description. Both go through the subroom display translation.
                            str = subroom.Code;
                            str = Translator.SubroomDescToDisplay(str);
                        }
                        _answer = str;
                        return ABStatus.OK;
                    }
                case ABID.NUMBER_AND_DESC:
                    {
                        string str;
                        if (subroomNum == 0)
                            str = LaborMinimumVirtualizor.GetSubroom0Desc(grpID);
                        else
                        {
                            str = subroom.Description;
                            str = Translator.SubroomDescToDisplay(str);
                        }
                        // The sketch variant of the resource takes the description first and the
                        // element ID second.
                        _answer = RS.SKETCH_SUBROOM_NUM_AND_DESC(str, subroom.ID);
                        return ABStatus.OK;
                    }
                case ABID.NUM_MW_REC:
                    // The count comes from the sketch dimensions rather than from a list of
                    // missing-wall items.
                    _answer = subroom.Dimensions.MissingWallCount;
                    return ABStatus.OK;
                case ABID.SHAPE:
                    _answer = "";
                    return ABStatus.OK;
                case ABID.SR_DIM_STR:
                    // Only rooms get a dimension string, and it is built from the printable
                    // ceiling height. Other entries give an empty string.
                    _answer = isRoom ? RS.PROJ_CEILING_HEIGHT(subroom.Dimensions.PrintableCeilingHeight) : "";
                    return ABStatus.OK;
                case ABID.GRAPHIC:
					// A subroom number of -1 is passed for non-room entries, so the graphic
					// request names no subroom.
					_answer = GetGraphicForSketchGroup(grpID, isRoom ? subroom.ID : -1); 
					return ABStatus.OK;
				case ABID.PHOTO_COUNT:
					var trans = _estData.GetGeneralDataProvider().GetTranslator();
					// Photos are keyed by the group's full translated path, and a group with no
					// entry counts as 0.
					var key = grp.FullTranslatedPath(_estData.Estimate, trans);
					_answer = _reportImages.EstimateImages.ContainsKey(key) ? _reportImages.EstimateImages[key].Count : 0;
					return ABStatus.OK;
				case ABID.C:
                case ABID.F:
                case ABID.HH:
                case ABID.LL:
                case ABID.LW:
                case ABID.PC:
                case ABID.PF:
                case ABID.SW:
                case ABID.SY:
                case ABID.W:
                case ABID.WC:
                case ABID.WW:
                case ABID.SH:
                    // Non-room entries have no dimension variables, so the group's room totals
                    // answer the measurement questions instead.
                    if (!isRoom)
                    {
                        GroupInfo groupInfo;
                        if (!_projAmounts.GroupList.TryGetValue(grpID, out groupInfo))
                            return ABStatus.NotFound;
                        return GetValueFromRoomTotals(groupInfo.RoomTotals, grpID, covID);
                    }
                    else
                    {
                        string variableName = GetVarNameFromQuest(QuestionID);
                        // A variable missing from the room's dimensions ends with NotFound. The
                        // raw value is cast to double and stored only when UKSquareYards returns
                        // false.
                        object variableValue = subroom.Dimensions.Variables[variableName];
                        if (variableValue != null)
                        {
                            if (!UKSquareYards(QuestionID))
                                _answer = (double) variableValue;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                    }
                default:
                    {
                        // Any other question can only be answered for non-room entries, through
                        // the group totals. Rooms give NotFound.
                        if (!isRoom)
                        {
                            GroupInfo groupInfo;
                            if (!_projAmounts.GroupList.TryGetValue(grpID, out groupInfo))
                                return ABStatus.NotFound;
                            return GetValueFromRoomTotals(groupInfo.RoomTotals, grpID, covID);
                        }
                        else
                            return ABStatus.NotFound;
                    }
            }
        }

		private ABStatus GetValueFromSubRoomImage(IGroupingDoc grp, ABPair filter)
		{
			// An image question must be the last step of the filter chain.
			if (filter.Next != null)
				return ABStatus.NotHandled;

			switch (QuestionID)
			{
				case ABID.IMAGE:
					return GetSubRoomImage(filter, grp);
				default:
					return ABStatus.NotHandled;
			}
		}

		private ABStatus GetSubRoomImage(ABPair filter, IGroupingDoc grp)
		{
			var trans = _estData.GetGeneralDataProvider().GetTranslator();
			var key = grp.FullTranslatedPath(_estData.Estimate, trans);

			// Images are stored per group under the group's full translated path. A missing image
			// map or a missing key ends with NotFound.
			if (_reportImages.EstimateImages == null || !_reportImages.EstimateImages.ContainsKey(key))
			{
				return ABStatus.NotFound;
			}

			return GetValueFromImages(filter, _reportImages.EstimateImages[key]);
		}
		
        private string GetParentGroupDescOrFallback(IGroupingDoc group, string fallback)
        {
            IGroupingDoc parentGroup;
            // Both callers in this file pass an empty string as the fallback, so a group with no
            // parent answers "".
            if (!EstData.Estimate.GetParentOfGroupingDoc(group, out parentGroup))
                return fallback;

            return GetGroupingDesc(parentGroup);
        }

        private ABStatus GetValueFromMissingWall(IDimSubroomDoc subroom, IDimDoc dimDoc, ABPair filter)
        {
            if (subroom == null)
                return ABStatus.NotFound;
            ABStatus abStatus;
            // When CheckFilter rejects the filter, the status it produced is returned unchanged.
            if (!CheckFilter(filter, true, false, out abStatus))
                return abStatus;
            int numAnswer = Convert.ToInt32(filter.Answer.Answer);
            // The filter answer is a zero-based index into the subroom's missing walls. An
            // out-of-range index gives null and then NotFound.
            var mw = subroom.MissingWalls.Items.ElementAtOrDefault(numAnswer);
            if (mw == null)
                return ABStatus.NotFound;
            switch (QuestionID)
            {
                case ABID.MW_COUNT:
                    _answer = mw.Qty;
                    return ABStatus.OK;
                case ABID.DIMENSIONS:
                    _answer = mw.GetDimensionString(IsMetric);
                    return ABStatus.OK;
                case ABID.COUNT_AND_DIMS:
                    var qty = mw.Qty;
                    var dimStr = mw.GetDimensionString(IsMetric);
                    // A quantity of 1 gives the dimension string alone. For example, a quantity of
                    // 2 gives "(2) " followed by the dimension string.
                    if (qty == 1)
                        _answer = dimStr;
                    else
                        _answer = "(" + qty + ") " + dimStr;
                    return ABStatus.OK;
                case ABID.LN_FT:
                    _answer = mw.GetLengthConvert(IsMetric);
                    return ABStatus.OK;
                case ABID.HT_FT:
                    _answer = mw.GetHeightConvert(IsMetric);
                    return ABStatus.OK;
                case ABID.AREA_FT:
					_answer = mw.GetAreaConvert(IsMetric);
                    return ABStatus.OK;
                case ABID.OPENS_INTO:
                    // Walls that open to the exterior answer "E". Others answer the OpensInto
                    // value converted to a string.
                    _answer = mw.GetOpensIntoExterior() ? "E" : Convert.ToString(mw.OpensInto);
                    return ABStatus.OK;
                case ABID.OPENS_INTO_TEXT:
                    string roomName;
                    if (mw.GetOpensIntoExterior())
                    {
                        roomName = RS.MW_EXTERIOR;
                    }
                    else
                    {
                        roomName = mw.GetOpensIntoRoomName(dimDoc);
                        roomName = Translator.SubroomDescToDisplay(roomName);
                    }
                    _answer = roomName;
                    return ABStatus.OK;
                case ABID.TYPE:
                    // The type code is 0 when the wall opens to both ceiling and floor, 1 for
                    // floor only, 2 for ceiling only and 3 for neither.
                    if(mw.OpensToCeil && mw.OpensToFloor)
                        _answer = 0;
                    else if (mw.OpensToFloor)
                        _answer = 1;
                    else if (mw.OpensToCeil)
                        _answer = 2;
                    else
                        _answer = 3;
                    return ABStatus.OK;
				case ABID.TYPE_TEXT:
					_answer = mw.GetOpensToText();
					return ABStatus.OK;
				case ABID.COMPLETE_TYPE_TEXT:
					_answer = RS.MISSING_WALL_TYPE(mw.GetOpensToText());
					return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        private ABStatus GetValueFromSketchMissingWall(DimensionsElement dimEle, ABPair filter)
        {
            ABStatus abStatus;
            if (!CheckFilter(filter, true, false, out abStatus))
                return abStatus;
            int index = Convert.ToInt32(filter.Answer.Answer);
            // GetMissingWall takes the filter's index. A null result ends with NotFound.
            var ele = dimEle.GetMissingWall(index);
            if (ele == null)
                return ABStatus.NotFound;
            switch (QuestionID)
            {
                case ABID.MW_COUNT:
                    // Each sketch missing-wall element stands for a single wall, so its count is
                    // always 1. For the same reason, the count-and-dimensions answer is the plain
                    // dimension string.
                    _answer = 1;
                    return ABStatus.OK;
                case ABID.DIMENSIONS:
                case ABID.COUNT_AND_DIMS:
                    // The sketch element's raw length and height are formatted by the shared
                    // extension, the same one used for Dim missing walls.
                    _answer = DimMissingWallDocExtensions.GetDimensionString(ele.Length, ele.Height, IsMetric);
                    return ABStatus.OK;
                case ABID.LN_FT:
                    _answer = DimUtil.FromSKU(ele.Length, IsMetric);
                    return ABStatus.OK;
                case ABID.HT_FT:
                    _answer = DimUtil.FromSKU(ele.Height, IsMetric);
                    return ABStatus.OK;
                case ABID.AREA_FT:
                    // Sketch missing walls always answer an area of 0.0.
                    _answer = 0.0;
                    return ABStatus.OK;
                case ABID.OPENS_INTO:
                    // The sketch element gives its OpensInto value directly, so the code and text
                    // questions differ only in how the exterior is labelled.
                    _answer = ele.OpensIntoExterior ? "E" : ele.OpensInto;
                    return ABStatus.OK;
                case ABID.OPENS_INTO_TEXT:
                    _answer = ele.OpensIntoExterior ? RS.MW_EXTERIOR : ele.OpensInto;
                    return ABStatus.OK;
                case ABID.TYPE:
                    if (ele.OpensToCeil && ele.OpensToFloor)
                        _answer = 0;
                    else if (ele.OpensToFloor)
                        _answer = 1;
                    else if (ele.OpensToCeil)
                        _answer = 2;
                    else
                        _answer = 3;
                    return ABStatus.OK;
                case ABID.TYPE_TEXT:
                case ABID.COMPLETE_TYPE_TEXT:
					_answer = ele.UIName;
                    return ABStatus.OK;
				
                default:
                    return ABStatus.NotHandled;
            }
        }

        private ABStatus GetValueFromDimXpert(IDimSubroomDoc subroom, ABPair filter)
        {
            if (subroom == null)
                return ABStatus.NotFound;
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            if (filter.Next != null)
                return ABStatus.NotHandled;
            var var = subroom.XpertVars;
            var pair = new ABPair(_question, new ABAnswer());
            if (!var.GetAnswer(pair))
                return ABStatus.NotFound;
            _answer = pair.Answer.Answer;
            return ABStatus.OK;
        }

        public SketchCallbackParams GetGraphicForSketchGroup(int grpID, int subroomNum)
        {
            if (_estData.Estimate.SketchDocument == null)
                return null;
            uint opts = 0;
            // The options are combined into a single bit mask. The clipped-graphic value is passed
            // as a separate argument to the callback parameters.
            SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_GRAPHIC_IMAGE);     //  graphic
            SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_HIDE_ADJ_MWS);      //  hide adj. MW
            SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_SELECT_SUBROOM);    //  select subroom
            SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_TRANSPARENT);       //  transparent
            SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_NO_OFF_SHEETS);     //  using an empty sketch view ensures that off sheet visibilty doesn't override group visibility
			SysMath.SetFlag(ref opts, (uint) CallbackOptions.CB_OPT_CREATE_EMPTY_VIEW);  //  creates an empty sketch view for this purpose
			// The width, height and remaining values use SketchUtils placeholders. Only the group,
			// the subroom number and the option mask vary between calls.
			return new SketchCallbackParams(SketchUtils.NO_WIDTH, SketchUtils.NO_HEIGHT, grpID, 
						(int) CallbackOptions.CB_OPT_GRAPHIC_IMAGE_CLIPPED, subroomNum, SketchUtils.NONE, 
						SketchUtils.NONE, opts, false, SketchUtils.NONE, SketchUtils.NONE);
        }

        private ABStatus GetValueFromPaymentTracker(ABPair filter, IPaymentTrackerDoc pt, WorksheetAmounts wsAmounts, bool isForPayment)
        {
            // Without a filter, only the tracker-wide questions below are answered. Everything
            // else is NotHandled.
            if (filter == null)
            {
                switch (QuestionID)
                {
                    case ABID.IS_PAYMENT_TRACKER_CURRENT:
                        _answer = PayTrackInfo.IsDataCurrent;
                        return ABStatus.OK;
                    case ABID.SUPPLEMENT: //number of supplements in the payment tracker
                        _answer = _estData.Estimate.PaymentTracker.SupplementNum;
                        return ABStatus.OK;
                    case ABID.CURRENT_COV: //The current coverage being viewed in the payment tracker window.
                        // The current coverage and current payment are shown one-based, so the
                        // stored index gets 1 added.
                        _answer = _estData.CurrentPaymentTrackerCov + 1;
                        return ABStatus.OK;
                    case ABID.CURRENT_PAYMENT: //The current payment being viewed in the payment tracker window.
                        _answer = _estData.CurrentPaymentTrackerPayment + 1;
                        return ABStatus.OK;
                    case ABID.NET_SUPPLEMENTAL_ACV_CHANGE:
                        // ACV payments are included and no notes are listed. The result is
                        // limited to the coverages in the token serializer's filter, and the ACV
                        // total of those differences is the net change.
                        _answer = PTInfo.GetListOfDifferences(PayTrackInfo.PaymentTracker, PayTrackInfo,
                            TokenSerializer.FilteredCoverageIDList, true, false, false, false).TotalACV;
                        return ABStatus.OK;
                    case ABID.NET_SUPPLEMENTAL_RCV_CHANGE:
                        // Uses the same list of differences and arguments as the ACV change, but
                        // returns the RCV total.
                        _answer = PTInfo.GetListOfDifferences(PayTrackInfo.PaymentTracker, PayTrackInfo,
                            TokenSerializer.FilteredCoverageIDList, true, false, false, false).TotalRCV;
                        return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.COV_INFO:
                    int covID;
                    // The coverage selector maps a wildcard to -1, "C" to the tracker's current
                    // coverage and "F" to -2. Any other answer is treated as an integer and mapped
                    // through GetOfficialCoverageID. The letters are compared ordinally, ignoring
                    // case, so "f" also gives -2.
                    if (filter.Answer.AllAnswers)
                        covID = -1;
                    else if ((filter.Answer.Answer is string) && String.Compare(filter.Answer.GetString(), "C", StringComparison.OrdinalIgnoreCase) == 0)
                        covID = _estData.CurrentPaymentTrackerCov;
                    else if ((filter.Answer.Answer is string) && String.Compare(filter.Answer.GetString(), "F", StringComparison.OrdinalIgnoreCase) == 0)
                        covID = -2;
                    else
                        covID = GetOfficialCoverageID(filter.Answer.GetInt());
                    // Coverage IDs below 1 are rejected unless they are the -1 or -2 markers set
                    // above.
                    if(covID < 1 && covID != -1 && covID != -2)
                        return ABStatus.InvalidAnswer;
                    // The chosen coverage ID, or marker, is passed on together with the tracker
                    // document, the worksheet amounts and the payment flag.
                    return GetValueFromPaymentTrackerCov(filter, covID, pt, wsAmounts, isForPayment);
                case ABID.PAYMENTS:
                    return GetValueFromPaymentTrackerPayments(filter);
                case ABID.HEADER:
                    return GetValueFromPaymentTrackerHeader(filter, TokenSerializer.FilteredCoverageIDList, FilteredCategoryList);
            }
            return ABStatus.NotHandled;
        }
    }
}
