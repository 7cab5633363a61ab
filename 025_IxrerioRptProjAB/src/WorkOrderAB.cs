/*
 * Answers report queries about one work order by walking a chain of ABPair filters, where each
 * pair carries a question and an answer and links to the next through Next. GetValue and
 * GetNextValue first try the work-order routes below, and anything they return as NotHandled goes
 * to a ProjAB built over the work order's own estimate data, whose amounts are accumulated once on
 * first fallback. Work-order figures come from a WorkOrderAccum built in the constructor, and
 * print options copied into WorkOrderSettings zero prices or blank notes in the answers. Category
 * graphs compare each work-order category total with the connected estimate, which is accumulated
 * only when a graph first needs it. Enumeration shares _abEnum (ItemNum, LastAnswer) with the
 * caller, and enumerating a grouping's items updates _grpLineItemCounter, which LINE_ITEM_NUM
 * queries read afterwards, so those queries depend on being asked after the enumeration step.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Core.Data;
using Core.Data.Estimation;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ContactAB;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.ProjAB
{
    /// <summary>
    /// Report answer source for a work order. It resolves the work-order branch of a filter chain
    /// itself and forwards every unhandled query to the ProjAB over the work order's estimate data.
    /// </summary>
    public class WorkOrderAB : AnswerBase
    {
        /// <summary>
        /// Font and size used to render the category comparison bar graphs.
        /// </summary>
        public const string GRAPH_FONT_NAME = "Times New Roman";
        public const float GRAPH_FONT_HEIGHT = 9.75f;
        public const int GRAPH_BORDER_OFFSET = 15;

        private readonly Busi.WorkOrder.WorkOrderData _woData;
        /// <summary>
        /// ProjAB over the work order's own estimate data; it is the fallback for queries not
        /// handled here, and its amounts are accumulated lazily through AccumulateWOProjAmts.
        /// </summary>
        private readonly Rpt.ProjAB.ProjAB _woProjAB;

        /// <summary>
        /// Estimate linked to the work order, or null; it is used only as the comparison bar in
        /// category graphs.
        /// </summary>
        private readonly Busi.EstimateData.EstData _connectedEstData;
        /// <summary>
        /// Built and accumulated on the first graph or test image that needs estimate totals, then
        /// reused for every later call.
        /// </summary>
        private Rpt.ProjAB.ProjAB _estProjAB;

        /// <summary>
        /// Work-order totals, categories, groups and items that feed most answers; built once in
        /// the constructor.
        /// </summary>
        private readonly Busi.WorkOrder.WorkOrderAccum _woAccum;
        private readonly WorkOrderSettings _settings;
        /// <summary>
        /// Set after the first accumulation of _woProjAB so later fallbacks skip the work.
        /// </summary>
        private bool _woProjAccumulated;
        private readonly Translator _translator;
        private int _grpLineItemCounter;
        private ContactAB.ContactAB _contactAB;

        /// <summary>
        /// Takes the connected estimate from the work order's ConnectedEDPL when it exists,
        /// otherwise passes null, so graphs then show a zero estimate bar.
        /// </summary>
        public WorkOrderAB([NotNull] Busi.WorkOrder.WorkOrderData woData) : this(woData, woData.ConnectedEDPL == null ? null : woData.ConnectedEDPL.ED) { }

        public WorkOrderAB([NotNull] Busi.WorkOrder.WorkOrderData woData, [CanBeNull] Busi.EstimateData.EstData connectedEstData)
        {
            _woData = woData;
            _connectedEstData = connectedEstData;
            _translator = _woData._xm8State.Translator;
            // The accumulator receives the connected estimate too, and false as its second
            // argument.
            _woAccum = new WorkOrderAccum(_woData, false, connectedEstData);
            // Loads the sketch document on the work order's estimate data before the ProjAB below
            // is built over that same data.
            _woData.WorkOrderEDPL.ED.LoadSketchDocumentIfExists();
            _woProjAB = new Rpt.ProjAB.ProjAB(_woData.WorkOrderEDPL.ED, ProjAmountsIgnore.IgnoreNone);
            // Replaces the fallback ProjAB's group marks with the work order's own marked
            // grouping, so grouped fallback amounts follow the work order's marks.
            _woProjAB.ProjAmounts.Settings.GroupMarks = new Busi.EstimateData.GroupMarks(_woData.WorkOrderInfo.EstAttributes.MarkedGrouping);
            _settings = new WorkOrderSettings();
            // Print options are copied once here; later changes to the document's print options do
            // not reach this instance.
            WorkOrderPrintOptionsDoc printOpt = _woData.WorkOrderDoc.WorkOrderInfo.PrintOptions;
            _settings.NoPrices = printOpt.NoPrices;
            _settings.PrintCatNotes = printOpt.PrintCatNotes;
            _settings.PrintRoomNotes = printOpt.PrintRoomNotes;
            _settings.ShowClient = printOpt.ShowClient;
        }

        public Busi.EstimateData.EstData EstData { get { return _woData.WorkOrderEDPL.ED; } }

        /// <summary>
        /// Created on first use and kept for every later contractor or address query.
        /// </summary>
        private ContactAB.ContactAB ContactAB { get { return _contactAB ?? (_contactAB = new ContactAB.ContactAB(_woData._xm8State)); } }

        /// <summary>
        /// Accumulates the fallback ProjAB's amounts at most once per instance; every fallback in
        /// GetValue and GetNextValue calls this first.
        /// </summary>
        private void AccumulateWOProjAmts()
        {
            if (!_woProjAccumulated)
            {
                _woProjAB.ProjAmounts.Accumulate();
                _woProjAccumulated = true;
            }
        }

        /// <summary>
        /// Returns the accumulator's text form, for inspecting the accumulated work-order amounts.
        /// </summary>
        public string GetAccumDump()
        {
            var dump = _woAccum.ToString();
            return dump;
        }

        /// <summary>
        /// Single-value query entry point. Only a NotHandled result is forwarded to the work
        /// order's ProjAB; any other status, including EndOfList or a filter-check failure, is
        /// returned as is.
        /// </summary>
        protected override ABStatus GetValue([NotNull] ABPair filter)
        {
            ABStatus status = GetValue2(filter);
            if (status == ABStatus.NotHandled || status == ABStatus.NotHandled)
            {
                AccumulateWOProjAmts();
                // The fallback reads the shared _question and writes the answer straight into
                // _answer.
                return _woProjAB.GetValue(filter, _question, out _answer);
            }
            return status;
        }

        /// <summary>
        /// Checks the top-level filter, then accepts only chains whose first pair's answer is
        /// WORK_ORDER and that have a following pair; everything else is NotHandled and so goes to
        /// the fallback.
        /// </summary>
        private ABStatus GetValue2([NotNull] ABPair filter)
        {
            ABStatus status = TopLevelFilterCheck(filter);
            if (status != ABStatus.OK) return status;
            ABPair subFilter = filter.Next;

            if (subFilter == null) return ABStatus.NotHandled;
            var ansID = (ABID)filter.AnswerID;
            if (ansID == ABID.WORK_ORDER) return GetValueFromWorkOrder(subFilter);
            return ABStatus.NotHandled;
        }

        //GvaluationOfWorkOrder Object
        private ABStatus GetValueFromWorkOrder(ABPair filter)
        {
            if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
            if (filter.Question.QuestionID != (int)ABID.GvaluationOfWorkOrder) return ABStatus.WildcardNotSupported;
            ABPair subFilter = filter.Next;
            if (subFilter != null)
            {
                switch ((ABID)filter.AnswerID)
                {
                    // GENERAL and TOTALS get this pair itself because those methods read Next on
                    // their own; the other branches get the following pair, whose question names
                    // the category, grouping or addon.
                    case ABID.GENERAL: return GetValueFromGeneral(filter);
                    case ABID.CATEGORY: return GetValueFromCategory(subFilter);
                    case ABID.GROUPING: return GetValueFromGrouping(subFilter);
                    case ABID.TOTALS: return GetValueFromTotals(filter);
                    case ABID.CATEGORY_ADDON: return GetValueFromCategoryAddons(subFilter);
                    default: return ABStatus.NotHandled;
                }
            }
            else
            {
                // When this pair ends the chain, only the settings object and the general fields
                // can answer.
                var ansID = (ABID)filter.AnswerID;
                if (ansID == ABID.SettingsObj) return GetValueFromSettings();
                else if (ansID == ABID.GENERAL) return GetValueFromGeneral(filter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers the four print flags copied from the print options in the constructor.
        /// </summary>
        private ABStatus GetValueFromSettings()
        {
            switch (QuestionID)
            {
                case ABID.PRINT_CAT_NOTES: _answer = _settings.PrintCatNotes; return ABStatus.OK;
                case ABID.PRINT_ROOM_NOTES: _answer = _settings.PrintRoomNotes; return ABStatus.OK;
                case ABID.NO_PRICES: _answer = _settings.NoPrices; return ABStatus.OK;
                case ABID.qShowClient: _answer = _settings.ShowClient; return ABStatus.OK;
                default: return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Without a deeper pair it answers scalar work-order fields selected by the requested
        /// question; with one it hands the contractor or job address to ContactAB.
        /// </summary>
        private ABStatus GetValueFromGeneral(ABPair filter)
        {
            var subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.CumulativeOP: _answer = _woData.WorkOrderInfo.SetupInfo.CumulativeOP; return ABStatus.OK;
                    // The labor cost model is an enum and is returned as its integer value.
                    case ABID.qEffectiveLaborRate: _answer = (int)_woData.WorkOrderEDPL.ED.GetEffectiveLaborCostModel(); return ABStatus.OK;
                    case ABID.IS_MARGIN: _answer = _woData.WorkOrderInfo.SetupInfo.IsMargin; return ABStatus.OK;
                    // The job name is blanked unless the ShowClient print option is set.
                    case ABID.JobName: _answer = _settings.ShowClient ? _woData.WorkOrderInfo.SetupInfo.JobName : ""; return ABStatus.OK;
                    case ABID.EST_NAME: _answer = _woData.WorkOrderDoc.Info.ProjCode; return ABStatus.OK;
                    case ABID.JobInfo: _answer = _woData.WorkOrderInfo.SetupInfo.JobInstructions; return ABStatus.OK;
                    case ABID.WoName: _answer = _woData.WorkOrderInfo.Name; return ABStatus.OK;
                    // Picks Addon2 only when feature xm8ms_240 is available and the work order is
                    // not a margin job; otherwise Addon1. For example, with the feature available
                    // and IsMargin true, Addon1 is returned.
                    case ABID.GvaluationTaxRateMargin:
                        if (_woData.IsAvailable(Core.Interface.ITables.AvailableEnum.xm8ms_240) && !_woData.WorkOrderInfo.SetupInfo.IsMargin)
                            _answer = _woData.WorkOrderInfo.SetupInfo.Addon2;
                        else
                            _answer = _woData.WorkOrderInfo.SetupInfo.Addon1;
                        return ABStatus.OK;
                    case ABID.GvaluationTaxRate: _answer = _woData.WorkOrderInfo.SetupInfo.Addon2; return ABStatus.OK;
                    // Number of category-specific addons, which is also the bound used when those
                    // addons are enumerated.
                    case ABID.NUM_CATEGORY_ADDONS: _answer = _woAccum.CatSpecificAddonCount; return ABStatus.OK;
                    // The availability check runs against the state of the work order's estimate
                    // data, not against _woData.
                    case ABID.cuIsWoTimeZoneEnabled: _answer = _woData.WorkOrderEDPL.ED.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.xm8ms_186); return ABStatus.OK;
                    default: return ABStatus.NotHandled;
                }
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                // ContactAB continues from the deeper pair and writes the result straight into
                // _answer.
                case ABID.JobContractor: return ContactAB.GetValueFromContractor(_woData.WorkOrderInfo.SetupInfo.Contractor, subFilter, _question, out _answer);
                case ABID.JobAddress: return ContactAB.GetValueFromAddr(_woData.WorkOrderInfo.SetupInfo.JobAddress, subFilter, _question, out _answer);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Category branch: the answer of the CATEGORY pair is the category code. With no deeper
        /// pair it answers code, description, total, percent or note; with one it goes to an item
        /// or a graph.
        /// </summary>
        private ABStatus GetValueFromCategory(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.CATEGORY) return ABStatus.NotHandled;
            var cat = filter.Answer.GetString();
            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                switch (QuestionID)
                {
                    // The display form of the code comes from the translator; no existence check
                    // is made here.
                    case ABID.CategoryCD: _answer = _translator.CatCodeToDisplay(cat); return ABStatus.OK;
                    case ABID.CategoryDesc:
                        {
                            WorkOrderCatDoc attrDoc;
                            // The description needs the category's attribute document; a code
                            // without one returns EndOfList.
                            if (!_woData.WorkOrderInfo.EstAttributes.Categories.Get(cat, out attrDoc))
                                return ABStatus.EndOfList;
                            _answer = _translator.CatDescToDisplay(cat, attrDoc.Desc);
                        }
                        return ABStatus.OK;
                    case ABID.CategoryTotal:
                    case ABID.CatPercntGross:
                    case ABID.NOTES:
                        {
                            // Totals, percent and note come from the accumulator's entry for the
                            // code; an unknown code returns EndOfList.
                            var cInfo = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
                            if (cInfo == null) return ABStatus.EndOfList;
                            // NoPrices turns both money answers into 0, and the PrintCatNotes
                            // option off turns the note into an empty string.
                            if (QuestionID == ABID.CategoryTotal) _answer = _settings.NoPrices ? 0 : cInfo.Total;
                            else if (QuestionID == ABID.CatPercntGross) _answer = _settings.NoPrices ? 0 : cInfo.Percent;
                            else _answer = _settings.PrintCatNotes ? cInfo.Note : "";
                        }
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.ITEM: return GetValueFromSumItem(cat, subFilter);
                case ABID.GRAPH: return GetValueFromCategoryGraph(cat, subFilter);
                default: return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Answers a question about one item of a category: the ITEM pair's answer is the item
        /// index inside the category, and it must be the chain's last pair.
        /// </summary>
        private ABStatus GetValueFromSumItem(string cat, ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.ITEM) return ABStatus.NotHandled;
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled; //success condition, this is the end
            var wcInfo = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
            if (wcInfo == null) return ABStatus.EndOfList;
            int num = filter.Answer.GetInt();
            // An index past the end gives a null item, which GetItemValue turns into EndOfList.
            return GetItemValue((ItemInfo)wcInfo.GetItem(num));
        }

        /// <summary>
        /// Renders a PNG bar graph comparing the estimate and work-order totals of one category.
        /// The chain must run GRAPH, PixelHeight, PixelWidth and stop there, and the requested
        /// question must be HorizBarGraph; any other shape is NotHandled.
        /// </summary>
        private ABStatus GetValueFromCategoryGraph(string cat, ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.GRAPH) return ABStatus.NotHandled;
            ABPair subFilter = filter.Next;
            // Height comes before width in the chain; for GRAPH then PixelHeight 120 then
            // PixelWidth 400 the image is 400 wide and 120 high.
            if (subFilter == null || subFilter.Question.QuestionID != (int)ABID.PixelHeight) return ABStatus.NotHandled;
            var height = subFilter.Answer.GetInt();
            subFilter = subFilter.Next;
            if (subFilter == null || subFilter.Question.QuestionID != (int)ABID.PixelWidth) return ABStatus.NotHandled;
            var width = subFilter.Answer.GetInt();
            subFilter = subFilter.Next;
            if (subFilter != null || QuestionID != ABID.HorizBarGraph) return ABStatus.NotHandled; //success condition, this is the end

            var cInfoWO = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
            // A category the work order lacks returns EndOfList and no image is built.
            if (cInfoWO == null) return ABStatus.EndOfList;

            // Stays 0 when there is no connected estimate or the estimate lacks the category, so
            // the estimate bar is then zero.
            double estTotal = 0;

            if (_connectedEstData != null)
            {
                if (_estProjAB == null) //accumulate EST only once when needed
                {
                    _estProjAB = new Rpt.ProjAB.ProjAB(_connectedEstData, ProjAmountsIgnore.IgnoreNone);
                    _estProjAB.ProjAmounts.Accumulate();
                }

                // The code is checked first so a category present only in the work order keeps the
                // zero estimate bar.
                if (_estProjAB.ProjAmounts.CategoryList.ContainsKey(cat))
                {
                    CategoryInfo cInfoEst = _estProjAB.ProjAmounts.CategoryList[cat];

                    if (cInfoEst != null)
                    {
                        // Sums the estimate category's totals with the AmountWithMarksAndProjSize
                        // price type and the Billed value type.
                        var sumParam = new ActBDCalcSumValues();
                        sumParam.epType = ExtPriceType.AmountWithMarksAndProjSize;
                        sumParam.vType = Busi.ProjAccum.ValueType.Billed;
                        estTotal = cInfoEst.CatTotals.CalculateSum(sumParam);
                    }
                }
            }

            // Two bars: the first is labelled with the RS.ESTIMATE resource and the second with
            // the work order's name, in the same order as their totals.
            var graph = new HorizBarGraph(2, new[] { RS.ESTIMATE, _woData.WorkOrderInfo.Name }, new[] { estTotal, cInfoWO.Total });

            // The font is disposed after rendering; the last argument is true unless NoPrices is
            // set, so that option controls whether the graph is told to show values.
            using (var font = new Font(GRAPH_FONT_NAME, GRAPH_FONT_HEIGHT))
            using (Image graphImg = graph.GetImage(font, width, height, !_settings.NoPrices))
            {
                // The answer is the PNG byte array; the image and stream are closed before
                // returning.
                var ms = new MemoryStream();
                graphImg.Save(ms, ImageFormat.Png);
                _answer = ms.ToArray();
                ms.Close();
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Builds the same comparison graph as GetValueFromCategoryGraph for the fixed category
        /// code "DRY" and returns the Image itself; the caller owns and must dispose it. It returns
        /// null when the work order has no such category.
        /// </summary>
        public Image GetTestImage(int width, int height)
        {
            var cInfoWO = (WorkOrderCategoryInfo)_woAccum.GetCategory("DRY");
            if (cInfoWO == null) return null;

            double estTotal = 0;

            if (_connectedEstData != null)
            {
                if (_estProjAB == null) //accumulate EST only once when needed
                {
                    _estProjAB = new Rpt.ProjAB.ProjAB(_connectedEstData, ProjAmountsIgnore.IgnoreNone);
                    _estProjAB.ProjAmounts.Accumulate();
                }

                // Unlike the report path, this reads the estimate category through the indexer
                // without a ContainsKey check.
                CategoryInfo cInfoEst = _estProjAB.ProjAmounts.CategoryList["DRY"];

                if (cInfoEst != null)
                {
                    var sumParam = new ActBDCalcSumValues();
                    sumParam.epType = ExtPriceType.AmountWithMarksAndProjSize;
                    sumParam.vType = Busi.ProjAccum.ValueType.Billed;
                    estTotal = cInfoEst.CatTotals.CalculateSum(sumParam);
                }
            }

            var graph = new HorizBarGraph(2, new[] { RS.ESTIMATE, _woData.WorkOrderInfo.Name }, new[] { estTotal, cInfoWO.Total });

            // Only the font is disposed here; the returned image outlives this using block.
            using (var font = new Font(GRAPH_FONT_NAME, GRAPH_FONT_HEIGHT))
                return graph.GetImage(font, width, height, !_settings.NoPrices);
        }

        /// <summary>
        /// Grouping branch: the GROUPING pair's answer is the group ID. With no deeper pair it
        /// answers group-level values; with an ITEM pair it answers for one line item of the group.
        /// </summary>
        private ABStatus GetValueFromGrouping(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.GROUPING) return ABStatus.NotHandled;
            int grpID = filter.Answer.GetInt();

            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                GroupingInfo wgInfo = _woAccum.GetGroup(grpID);
                // An unknown group ID returns EndOfList for every group-level question.
                if (wgInfo == null) return ABStatus.EndOfList;

                switch (QuestionID)
                {
                    case ABID.NOTES: _answer = _settings.PrintRoomNotes ? wgInfo.Note : ""; return ABStatus.OK;
                    // The total is zeroed under NoPrices, while hours and item count are always
                    // given.
                    case ABID.gTotal: _answer = _settings.NoPrices ? 0 : wgInfo.ItemTotal; return ABStatus.OK;
                    case ABID.HOURS: _answer = wgInfo.ItemHoursTotal; return ABStatus.OK;
                    case ABID.GetLineItemCount: _answer = wgInfo.Count; return ABStatus.OK;
                    // True only when a following group exists and has at least one item; for the
                    // last group GetNextGroup gives null and the answer is false.
                    case ABID.NEXT_HAS_ITEMS:
                        GroupingInfo nextGroupInfo = _woAccum.GetNextGroup(grpID);
                        _answer = nextGroupInfo != null && nextGroupInfo.Count > 0;
                        return ABStatus.OK;
                    default: return ABStatus.NotHandled;
                }
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.ITEM:
                    return GetValueFromLinItem(grpID, subFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Answers a question about one line of a grouping: the ITEM pair's answer is the line
        /// index in the group, and the pair must end the chain.
        /// </summary>
        private ABStatus GetValueFromLinItem(int grpID, ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.ITEM) return ABStatus.NotHandled;
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled; //success condition, this is the end
            GroupingInfo grpInfo = _woAccum.GetGroup(grpID);
            if (grpInfo == null) return ABStatus.EndOfList;
            int num = filter.Answer.GetInt();
            return GetItemValue((ItemInfo)grpInfo.GetItem(num));
        }

        /// <summary>
        /// Answers one field of an item row. A null item is EndOfList; for most questions a row
        /// that is not of type Item returns OK without assigning _answer, so callers get a value
        /// only for real items.
        /// </summary>
        private ABStatus GetItemValue(ItemInfo item)
        {
            if (item == null) return ABStatus.EndOfList;

            switch (QuestionID)
            {
                case ABID.CATEGORY:
                    if (item.ItemType == ItemType.Item)
                        _answer = _translator.CatCodeToDisplay(item.Cat);
                    return ABStatus.OK;

                case ABID.SELECTION:
                    if (item.ItemType == ItemType.Item)
                        _answer = _translator.SelCodeToDisplay(item.RealCat, item.Sel);
                    return ABStatus.OK;

                case ABID.ACTIVITY:
                    if (item.ItemType == ItemType.Item)
                        _answer = _translator.ActCodeToDisplay(item.Act);
                    return ABStatus.OK;

                case ABID.CategoryDesc:
                    if (item.ItemType == ItemType.Item)
                        _answer = _translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc);
                    return ABStatus.OK;

                case ABID.ActAndItemDescription:
                    if (item.ItemType == ItemType.Item)
                    {
                        // The activity's description is looked up from its code and combined with
                        // the item text using two spaces, for example "Remove" and "Drywall" give
                        // "Remove  Drywall".
                        string actDesc = _translator.ActDescToDisplay(item.Act, Core.Data.Act.GetActivityDescription(item.Act));
                        string itemDesc = _translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc);
                        _answer = string.Format("{0}  {1}", actDesc, itemDesc);
                    }
                    return ABStatus.OK;

                case ABID.CALC:
                    if (item.ItemType == ItemType.Item)
                    {
                        string calc = item.Calc;
                        _answer = _translator.CalcToDisplay(calc);
                    }
                    return ABStatus.OK;

                case ABID.QUANTITY:
                    if (item.ItemType == ItemType.Item)
                        _answer = item.Qty;
                    return ABStatus.OK;

                case ABID.HOURS:
                    if (item.ItemType == ItemType.Item)
                        _answer = item.Hours;
                    return ABStatus.OK;

                case ABID.UNIT:
                    if (item.ItemType == ItemType.Item)
                    {
                        string unit = item.Unit;
                        _answer = _translator.UnitCodeToDisplay(unit);
                    }
                    return ABStatus.OK;

                case ABID.UNIT_PRICE:
                    // Both unit and extended prices are zeroed under NoPrices; quantity and hours
                    // are not.
                    if (item.ItemType == ItemType.Item)
                        _answer = _settings.NoPrices ? 0 : item.UnitPrice;
                    return ABStatus.OK;

                case ABID.HAS_PRC_NOTE:
                    if (item.ItemType == ItemType.Item)
                        _answer = !string.IsNullOrEmpty(item.PriceNote);
                    return ABStatus.OK;

                case ABID.PRC_NOTE:
                    if (item.ItemType == ItemType.Item)
                        _answer = item.PriceNote;
                    return ABStatus.OK;

                case ABID.EXT_PRICE:
                    if (item.ItemType == ItemType.Item)
                        _answer = _settings.NoPrices ? 0 : item.ExtPrice;
                    return ABStatus.OK;

                // Lump-sum flag and row type are answered for any row type, so a report can tell
                // item rows from note rows.
                case ABID.qIsLumpSum:
                    _answer = item.IsLumpSum;
                    return ABStatus.OK;

                case ABID.ITEM_TYPE:
                    _answer = (int)item.ItemType;
                    return ABStatus.OK;

                // Only Note rows carry RTF text; any other row returns NotFound, and the note is
                // converted from its stored form to RTF.
                case ABID.ItemRTFNote:
                    if (item.ItemType != ItemType.Note) return ABStatus.NotFound;
                    _answer = Core.Sys.SysConvert.MleAndHtmlToRtf(item.Note);
                    return ABStatus.OK;

                // Not computed from the item: it is the counter of Item rows reached in the
                // current grouping enumeration. Enumerating rows Item, Note, Item gives 1, 1 and
                // 2, so an Item row is numbered 1 and 2 in turn.
                case ABID.LINE_ITEM_NUM:
                    if (item.ItemType != ItemType.Item) return ABStatus.NotFound;
                    _answer = _grpLineItemCounter;
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Totals are split by the next pair's question into ORIGINAL, CURRENT and CHANGE; each of
        /// those must be the last pair.
        /// </summary>
        private ABStatus GetValueFromTotals(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter == null) return ABStatus.NotHandled;
            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.ORIGINAL: return GetValueFromOriginalTotals(subFilter);
                case ABID.CURRENT: return GetValueFromCurrentTotals(subFilter);
                case ABID.CHANGE: return GetValueFromChangeTotals(subFilter);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Original totals: the category total and both addon totals come from the accumulator,
        /// while the not-taxed total and labor minimums are fixed at 0.
        /// </summary>
        private ABStatus GetValueFromOriginalTotals(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled;
            switch (QuestionID)
            {
                case ABID.TotalNotTaxed: _answer = 0D; return ABStatus.OK;
                case ABID.CategoryTotal: _answer = _woAccum.Total; return ABStatus.OK;
                case ABID.TotalTaxRate2: _answer = _woAccum.Addon1Total; return ABStatus.OK;
                case ABID.TotalTax2: _answer = _woAccum.Addon2Total; return ABStatus.OK;
                case ABID.LaborMins: _answer = 0D; return ABStatus.OK;
                default: return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Current totals read the accumulator and the setup info; this is the only set that
        /// answers the taxed split, the item grand total and labor minimums.
        /// </summary>
        private ABStatus GetValueFromCurrentTotals(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled;
            switch (QuestionID)
            {
                case ABID.TotalNotTaxed: _answer = _woData.WorkOrderInfo.SetupInfo.Taxes; return ABStatus.OK;
                case ABID.CategoryTotal: _answer = _woAccum.Total; return ABStatus.OK;
                case ABID.TotalTaxed: _answer = _woAccum.ItemTotalAddon; return ABStatus.OK;
                case ABID.TotalTaxRate: _answer = _woAccum.ItemTotalNonAddon; return ABStatus.OK;
                case ABID.gTotal: _answer = _woAccum.ItemTotal; return ABStatus.OK;
                case ABID.TotalTaxRate2: _answer = _woAccum.Addon1Total; return ABStatus.OK;
                case ABID.TotalTax2: _answer = _woAccum.Addon2Total; return ABStatus.OK;
                case ABID.LaborMins: _answer = _woData.WorkOrderInfo.SetupInfo.LaborMinimums; return ABStatus.OK;
                default: return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Every change total is a fixed 0.
        /// </summary>
        private ABStatus GetValueFromChangeTotals(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled;
            switch (QuestionID)
            {
                case ABID.TotalNotTaxed: _answer = 0D; return ABStatus.OK;
                case ABID.CategoryTotal: _answer = 0D; return ABStatus.OK;
                case ABID.TotalTaxRate2: _answer = 0D; return ABStatus.OK;
                case ABID.TotalTax2: _answer = 0D; return ABStatus.OK;
                case ABID.LaborMins: _answer = 0D; return ABStatus.OK;
                default: return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Answers one category-specific addon selected by the index in the CATEGORY_ADDON pair's
        /// answer; the pair must end the chain, and an index with no addon returns EndOfList.
        /// </summary>
        private ABStatus GetValueFromCategoryAddons(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if ((subFilter != null) || (filter.Question.QuestionID != (int)ABID.CATEGORY_ADDON)) return ABStatus.NotHandled;

            int id = filter.Answer.GetInt();

            WorkOrderCategoryInfo category = _woAccum.GetCatAddon(id);
            if (category == null) return ABStatus.EndOfList;

            switch (QuestionID)
            {
                case ABID.CategoryCD: _answer = _translator.CatCodeToDisplay(category.Cat); return ABStatus.OK;
                case ABID.CategoryDesc: _answer = _translator.CatDescToDisplay(category.Cat, category.Desc); return ABStatus.OK;
                case ABID.CatPercntGross: _answer = category.AddonRate; return ABStatus.OK;
                case ABID.CatTaxableTotal: _answer = category.AddonBase; return ABStatus.OK;
                case ABID.CatTaxTotal: _answer = category.AddonAmount; return ABStatus.OK;
                // The margin calculation text is built by ProjAB from this addon's base and rate.
                case ABID.MARGIN_CALC: _answer = ProjAB.GetMarginCalculationString(category.AddonBase, category.AddonRate); return ABStatus.OK;

                default: return ABStatus.NotHandled;
            }
        }

        // GetNextValue
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {
            ABStatus status = GetNextValue2(filter);
            if (status == ABStatus.NotHandled || status == ABStatus.NotHandled)
            {
                AccumulateWOProjAmts();
                status = _woProjAB.GetNextValue(filter, _question, _abEnum, out _answer);
                // After a successful fallback step the shared enumerator's item number is stepped
                // back by one.
                if (status == ABStatus.OK) _abEnum.ItemNum--;
            }
            return status;
        }

        /// <summary>
        /// Same top-level checks as GetValue2: the first pair must answer WORK_ORDER and must have
        /// a following pair.
        /// </summary>
        private ABStatus GetNextValue2([NotNull] ABPair filter)
        {
            ABStatus status = TopLevelFilterCheck(filter);
            if (status != ABStatus.OK) return status;
            ABPair subFilter = filter.Next;
            if (subFilter == null) return ABStatus.NotHandled;
            var ansID = (ABID)filter.AnswerID;
            if (ansID == ABID.WORK_ORDER) return GetNextValueFromWorkOrder(subFilter);
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumeration dispatch on the GvaluationOfWorkOrder pair's answer. GENERAL gets the
        /// following pair, while the other branches get this pair and read Next themselves.
        /// </summary>
        private ABStatus GetNextValueFromWorkOrder(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.GvaluationOfWorkOrder) return ABStatus.NotHandled;
            ABPair subFilter = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.GENERAL: return GetNextValueFromGeneral(subFilter);
                case ABID.CATEGORY: return GetNextValueFromCategory(filter);
                case ABID.GROUPING: return GetNextValueFromGrouping(filter);
                case ABID.CATEGORY_ADDON: return GetNextValueFromCategoryAddons(filter);
                default: return ABStatus.NotHandled;
            }
        }

        private ABStatus GetNextValueFromGeneral(ABPair filter)
        {
            switch ((ABID)filter.Question.QuestionID)
            {
                // Contractor enumeration is handed to a static ContactAB method with the shared
                // enumerator.
                case ABID.JobContractor: return Rpt.ContactAB.ContactAB.GetNextValueFromContractor(_woData.WorkOrderInfo.SetupInfo.Contractor, filter, _question, _abEnum, out _answer);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// With no deeper pair, a CATEGORY question lists category codes one at a time; with a
        /// deeper CATEGORY pair that ends the chain, it lists that category's item indices.
        /// </summary>
        private ABStatus GetNextValueFromCategory(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.CATEGORY)
                {
                    // The last returned code, kept in LastAnswer, is the cursor; the accumulator
                    // gives the category after it, and a null result ends the list.
                    var lastCat = (string)_abEnum.LastAnswer;
                    WorkOrderCategoryInfo woInfo = (WorkOrderCategoryInfo)_woAccum.GetNextCategory(lastCat);
                    if (woInfo == null) return ABStatus.EndOfList;
                    _answer = woInfo.Cat;
                    _abEnum.LastAnswer = _answer;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }
            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.CATEGORY:
                    if (subFilter.Next != null) return ABStatus.NotHandled;
                    var cat = subFilter.Answer.GetString();
                    return GetNextValueFromCategory(cat);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Lists item indices 0 to Count minus 1 of one category using the enumerator's ItemNum.
        /// With three items, ItemNum 0, 1 and 2 answer OK and 3 returns EndOfList; an unknown
        /// category returns NotFound.
        /// </summary>
        private ABStatus GetNextValueFromCategory(string cat)
        {
            switch (QuestionID)
            {
                case ABID.ITEM:
                    var wcInfo = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
                    if (wcInfo == null) return ABStatus.NotFound;
                    if (_abEnum.ItemNum < wcInfo.Count)
                    {
                        _answer = _abEnum.ItemNum;
                        return ABStatus.OK;
                    }
                    return ABStatus.EndOfList;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// With no deeper pair, a GROUPING question lists group IDs; with a deeper GROUPING pair
        /// that ends the chain, it lists that group's line indices.
        /// </summary>
        private ABStatus GetNextValueFromGrouping(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter == null)
            {
                if (QuestionID == ABID.GROUPING)
                {
                    // On the first step the cursor is -1; later steps continue after the group ID
                    // stored in LastAnswer by the previous step.
                    int grpID = -1;
                    if (_abEnum.ItemNum != 0)
                        grpID = (int)_abEnum.LastAnswer;
                    GroupingInfo grp = _woAccum.GetNextGroup(grpID);
                    if (grp == null) return ABStatus.EndOfList;
                    _answer = grp.GrpID;
                    _abEnum.LastAnswer = _answer;
                    return ABStatus.OK;
                }
                return ABStatus.NotHandled;
            }

            switch ((ABID)subFilter.Question.QuestionID)
            {
                case ABID.GROUPING:
                    if (subFilter.Next != null) return ABStatus.NotHandled;
                    var grpID = subFilter.Answer.GetInt();
                    return GetNextValueFromGrouping(grpID);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Lists line indices of one group and updates _grpLineItemCounter as it goes, so
        /// LINE_ITEM_NUM answered for the current line gives that line's position among Item rows;
        /// an unknown group returns NotFound.
        /// </summary>
        private ABStatus GetNextValueFromGrouping(int grpID)
        {
            switch (QuestionID)
            {
                case ABID.ITEM:
                    GroupingInfo grp = _woAccum.GetGroup(grpID);
                    if (grp == null) return ABStatus.NotFound;
                    int lineNum = _abEnum.ItemNum;
                    if (lineNum == 0) _grpLineItemCounter = 0; //we are starting counting in order to make it appear at the first lineitem counter, otherwise unable to print next to legend as first item
                    if (lineNum < grp.Count)
                    {
                        _answer = lineNum;
                        var currrentItem = grp.GetItem(lineNum) as ItemInfo;
                        // Only rows of type Item advance the counter; note rows and other row
                        // types keep the previous number.
                        if (currrentItem != null && currrentItem.ItemType == ItemType.Item)
                            _grpLineItemCounter++;
                        return ABStatus.OK;
                    }
                    return ABStatus.EndOfList;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Lists addon indices 0 to CatSpecificAddonCount minus 1, which GetValueFromCategoryAddons
        /// then resolves; a count of zero ends the list on the first step.
        /// </summary>
        private ABStatus GetNextValueFromCategoryAddons(ABPair filter)
        {
            ABPair subFilter = filter.Next;
            if (subFilter != null) return ABStatus.NotHandled;

            if (QuestionID == ABID.CATEGORY_ADDON)
            {
                if (_abEnum.ItemNum >= _woAccum.CatSpecificAddonCount) return ABStatus.EndOfList;
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }
    }
}
