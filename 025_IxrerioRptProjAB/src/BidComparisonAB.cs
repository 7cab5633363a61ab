namespace Ixrerio.Rpt.ProjAB
{
    using System;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Rpt.Data;
    using Core.Rpt.Print;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Busi.WorkOrder;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Rpt.ContactAB;
    using ValueType = Ixrerio.Busi.ProjAccum.ValueType;

    /// <summary>
    /// Answers report questions for a bid comparison between an estimate and its work orders.
    /// Created Date: 4/27/11
    /// </summary>
    public class BidComparisonAB : AnswerBase, IEstDataAB
    {
        private static System.Drawing.Font _graphFont = FontCache.GetFont("Times New Roman", 9.75f);
        private BidComparisonAccum _bidAccum;
        private ProjAB _estProjAB;
        private ContactAB _contactAB;

        /// <summary>Initializes a new instance of the <see cref="BidComparisonAB"/> class.</summary>
        /// <param name="estData">the est</param>
        /// <param name="woDatas">the work orders to be compared</param>
        public BidComparisonAB(EstData estData, WorkOrderData[] woDatas)
        {
            EstData = estData;
            _bidAccum = new BidComparisonAccum(estData, woDatas);
            // The comparison is accumulated once, when the object is built; every later answer
            // reads these cached totals, so a change to the estimate or its work orders after
            // construction is not seen.
            _bidAccum.AccumulateComparison();

            // _estProjAB will have the same behavior as a normal ProjAB except it will ingnore all contingency accumulating, since we
            // are not hiding any amounts in the Bid comparison
            _estProjAB = new ProjAB(EstData, ProjAmountsIgnore.Contingencies);
            _estProjAB.AccumulateProjAmounts();
        }

        /// <summary>Gets or sets the translator culture that should be used for this instance of AnswerBase</summary>
        [NotNull]
        public string TranslatorCulture
        {
            get
            {
                return EstData.Translator.Culture;
            }

            set
            {
                EstData.Translator.SetCulture(value);
            }
        }

        /// <summary>Gets the Estimate this AnswerBase is being run for</summary>
        public EstData EstData { get; private set; }

        /// <summary>Gets a ContactAB for this Estimate</summary>
        private ContactAB ContactAB
        {
            get
            {
                // Built lazily on first use, then reused for every contractor and address
                // question.
                return _contactAB ?? (_contactAB = new ContactAB(EstData.Xm8State));
            }
        }

        /// <summary>
        /// Gets the total comparison from an estData and set of work orders.
        /// </summary>
        /// <param name="estData">Estimate.</param>
        /// <param name="compDatas">workorders.</param>
        /// <returns>string dump.</returns>
        public static string GetComparisonDump(EstData estData, WorkOrderData[] compDatas)
        {
            // Builds its own accumulator, separate from any instance, so the dump can be produced
            // without creating a full answerer or accumulating project amounts.
            var bidAccum = new BidComparisonAccum(estData, compDatas);
            bidAccum.AccumulateComparison();
            return bidAccum.ToString();
        }

        /// <summary>Gets the value in the specified ABPair</summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status, is this value is not ABStatus.OK the string value should be ignored</returns>
        protected override ABStatus GetValue([NotNull] ABPair filter)
        {
            var result = GetValue2(filter);
            if (result == ABStatus.NotHandled || result == ABStatus.InvalidAnswer)
            {
                // Anything this class cannot route, because it is not a bid comparison question or
                // its answer is malformed, is passed to the estimate's project answerer, so
                // general project questions still resolve against the same estimate.
                return _estProjAB.GetValue(filter, _question, out _answer);
            }

            return result;
        }

        /// <summary>Gets the value in the specified ABPair</summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status, is this value is not ABStatus.OK the string value should be ignored</returns>
        private ABStatus GetValue2([NotNull] ABPair filter)
        {
            var result = TopLevelFilterCheck(filter);
            if (result != ABStatus.OK)
            {
                return result;
            }

            // A bid comparison filter must carry at least a second pair naming category or
            // general; without it the question has no target.
            var next = filter.Next;
            if (next == null)
            {
                return ABStatus.InvalidAnswer;
            }

            var topQ = (ABID)filter.AnswerID;
            switch (topQ)
            {
                case ABID.AID_BidComparison:
                    return GetValueFromBidComparison(next);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromBidComparison(ABPair filter)
        {
            // A request for all answers at once cannot be reduced to one value here, so the caller
            // is told there are multiple answers.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (filter.Question.QuestionID != (int)ABID.QID_BidCompItemCategoiesForCategory)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)filter.AnswerID)
            {
                case ABID.AID_BidCompCategory:
                    return GetValueFromCategory(filter.Next);
                case ABID.AID_BidCompGeneral:
                    return GetValueFromGeneral(filter.Next);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromGeneral(ABPair filter)
        {
            // With no further pair, the question is about the estimate itself rather than a work
            // order, a graph or an address.
            if (filter is null)
            {
                switch (QuestionID)
                {
                    case ABID.CLIENT:
                        _answer = EstData.Contacts.Client.Name;
                        return ABStatus.OK;

                    case ABID.EST_NAME:
                        _answer = EstData.Info.ProjCode;
                        return ABStatus.OK;

                    case ABID.MODEL:
                        _answer = (int)EstData.GetEffectiveLaborCostModel();
                        return ABStatus.OK;

                    case ABID.QID_CompareWOType:
                        _answer = EstData.Xm8State.IsAvailable(AvailableEnum.HasCompareWOType);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.QID_ClientAddress:
                    // Address lookup order is Property, then Home, then the primary address; the
                    // first one found is used.
                    var found = EstData.Contacts.Client.Addresses.Get("Property", out var addr);
                    if (!found)
                    {
                        found = EstData.Contacts.Client.Addresses.Get("Home", out addr);
                    }

                    if (!found)
                    {
                        found = EstData.Contacts.Client.Addresses.GetPrimary(out addr);
                    }

                    if (found)
                    {
                        return ContactAB.GetValueFromAddr(addr, filter, _question, out _answer);
                    }

                    // A client with none of these addresses gets an empty answer rather than an
                    // error, so reports print a blank.
                    _answer = string.Empty;
                    return ABStatus.OK;

                case ABID.WORK_ORDER:
                    return GetValueFromGeneralWorkOrder(filter);

                case ABID.GRAPH:
                    return GetValueFromTotalGraph(filter);

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Gets the Value from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromGeneralWorkOrder(ABPair filter)
        {
            // The answer holds the work order's index, from 0 up to WorkOrderCount - 1, as
            // produced by GetNextValueFromGeneral.
            var at = filter.Answer.GetInt();
            var data = _bidAccum.GetWorkOrderData(at);
            switch (filter.Next)
            {
                case null:
                    switch (QuestionID)
                    {
                        case ABID.QID_BidCompCategoryForAllWOsTotalQuery: // FALL THROUGH
                        case ABID.QID_CompareWOItemTotal:
                        case ABID.QID_CompareWOItemTotalWithAddon:
                        case ABID.QID_CompareWOItemTotalWithoutAddon:
                        case ABID.QID_CompareWOItemTotalOnlyAddon1:
                        case ABID.QID_CompareWOItemTotalOnlyAddon2:
                            var accum = _bidAccum.GetWorkOrderAccum(at);
                            // Every total question above reads from the same accumulator; the
                            // if-chain picks the field. The category-wide total query is not
                            // matched by any branch and falls to accum.Total.
                            if (QuestionID == ABID.QID_CompareWOItemTotalWithAddon)
                            {
                                _answer = accum.ItemTotalAddon;
                            }
                            else if (QuestionID == ABID.QID_CompareWOItemTotalWithoutAddon)
                            {
                                _answer = accum.ItemTotalNonAddon;
                            }
                            else if (QuestionID == ABID.QID_CompareWOItemTotalOnlyAddon1)
                            {
                                _answer = accum.Addon1Total;
                            }
                            else if (QuestionID == ABID.QID_CompareWOItemTotalOnlyAddon2)
                            {
                                _answer = accum.Addon2Total;
                            }
                            else if (QuestionID == ABID.QID_CompareWOItemTotal)
                            {
                                _answer = accum.ItemTotal;
                            }
                            else
                            {
                                _answer = accum.Total;
                            }

                            return ABStatus.OK;
                        case ABID.QID_Name:
                            _answer = data.WorkOrderInfo.Name;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupAddon3:
                            // When the availability flag is set and the setup is not a margin
                            // setup, Addon2 is reported in place of Addon1.
                            _answer = data.IsAvailable(AvailableEnum.CompareWOSetupAddon3) && !data.WorkOrderInfo.SetupInfo.IsMargin ?
                                data.WorkOrderInfo.SetupInfo.Addon2 : data.WorkOrderInfo.SetupInfo.Addon1;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupAddon4:
                            _answer = data.WorkOrderInfo.SetupInfo.Addon2;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupCumlOP:
                            _answer = data.WorkOrderInfo.SetupInfo.CumulativeOP;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupIsMargin:
                            _answer = data.WorkOrderInfo.SetupInfo.IsMargin;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupTaxes:
                            _answer = data.WorkOrderInfo.SetupInfo.Taxes;
                            return ABStatus.OK;

                        case ABID.QID_CompareWOSetupOTDTHM:
                            _answer = data.WorkOrderInfo.SetupInfo.LaborMinimums;
                            return ABStatus.OK;
                    }

                    return ABStatus.NotHandled;

                // A contractor question hands the rest of the chain to the contact answerer, which
                // resolves the contractor's fields.
                case { Question: { QuestionID: (int)ABID.QID_ContractorName } } next:
                    return ContactAB.GetValueFromContractor(
                        data.WorkOrderInfo.SetupInfo.Contractor,
                        next,
                        _question,
                        out _answer);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromCategory(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.QID_BidCompCategoryForCategoryAnswer)
            {
                return ABStatus.NotHandled;
            }

            string cat = filter.Answer.GetString();
            switch (filter.Next)
            {
                case null:
                    switch (QuestionID)
                    {
                        case ABID.QID_BidCompCategoryForCategoryQuery:
                            _answer = EstData.Translator.CatCodeToDisplay(cat);
                            return ABStatus.OK;

                        case ABID.QID_ItemCategoryDescForCategory:
                            // A category code unknown to the accumulator ends enumeration with
                            // MaximumValueExceeded rather than failing.
                            BidCompCategory bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
                            if (bcat is null)
                            {
                                return ABStatus.NotFound;
                            }

                            _answer = EstData.Translator.CatDescToDisplay(cat, bcat.Desc);
                            return ABStatus.OK;
                        case ABID.QID_BidCompCategoryForAllWOsTotalQuery:
                            BidCompCategory bcat2 = (BidCompCategory)_bidAccum.GetCategory(cat);
                            if (bcat2 is null)
                            {
                                return ABStatus.NotFound;
                            }

                            _answer = bcat2.EstimateTotal;
                            return ABStatus.OK;
                    }

                    return ABStatus.NotHandled;

                case { Question: { QuestionID: (int)ABID.WORK_ORDER } } next2:
                    return GetValueFromCategoryWorkOrder(cat, next2);

                case { Question: { QuestionID: (int)ABID.QID_BidCompItemForCategory } } next3:
                    return GetValueFromSumItem(cat, next3);

                case { Question: { QuestionID: (int)ABID.GRAPH } } next4:
                    return GetValueFromCategoryGraph(cat, next4);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified cat and ABPair
        /// </summary>
        /// <param name="cat">Category Code.</param>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromCategoryWorkOrder(string cat, ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.WORK_ORDER)
            {
                return ABStatus.NotHandled;
            }

            // This must be the last pair in the filter; any deeper chain is not a question this
            // method understands.
            switch (filter.Next)
            {
                case { }:
                    return ABStatus.NotHandled;
            }

            BidCompCategory bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
            if (bcat is null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID.QID_BidCompCategoryForAllWOsTotalQuery:
                    int at = filter.Answer.GetInt();
                    // GetCompTotal reports false when the work order index has no total for this
                    // category, which ends the enumeration.
                    if (bcat.GetCompTotal(at, out var total))
                    {
                        _answer = total;
                        return ABStatus.OK;
                    }

                    return ABStatus.NotFound;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified cat and ABPair
        /// </summary>
        /// <param name="cat">Category Code.</param>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromSumItem(string cat, ABPair filter)
        {
            // filter is on the Cat
            if (filter.Question.QuestionID != (int)ABID.QID_BidCompItemForCategory)
            {
                return ABStatus.NotHandled;
            }

            // filter is on the item
            int at = filter.Answer.GetInt();
            // The category is looked up before the item so a missing category ends enumeration the
            // same way as a missing item.
            BidCompCategory bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
            if (bcat is null)
            {
                return ABStatus.NotFound;
            }

            switch (filter.Next)
            {
                case null:
                    return GetItemValue((BidCompItem)bcat.GetItem(at));

                case { Question: { QuestionID: (int)ABID.WORK_ORDER } } next:
                    return GetValueFromItemWorkOrder((BidCompItem)bcat.GetItem(at), next);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified BidCompItem item and ABPair
        /// </summary>
        /// <param name="item">the item.</param>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromItemWorkOrder(BidCompItem item, ABPair filter)
        {
            // our filter is on WorkOrder
            if (filter.Question.QuestionID != (int)ABID.WORK_ORDER)
            {
                return ABStatus.NotHandled;
            }

            if (item is null)
            {
                return ABStatus.NotFound;
            }

            // our filter has a WorkOrderID
            switch (filter.Next)
            {
                case { }:
                    return ABStatus.NotHandled;
            }

            int compID = filter.Answer.GetInt();
            // A null result means this work order has no amounts for the item, which ends the
            // enumeration.
            ItemAmts amts = item.GetCompAmts(compID);
            if (amts is null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID.QTY:
                    _answer = amts.Qty;
                    return ABStatus.OK;

                case ABID.QID_ItemUnit:
                    string unit = amts.Unit;
                    _answer = EstData.Translator.UnitCodeToDisplay(unit);
                    return ABStatus.OK;

                case ABID.UNIT_PRICE:
                    _answer = amts.UnitPrice;
                    return ABStatus.OK;

                case ABID.EXT_PRICE:
                    _answer = amts.ExtPrice;
                    return ABStatus.OK;

                case ABID.QID_ExtPricePercentDeltaForItem:
                    // hold answer as a percent, this handles the divide by zero case
                    ItemAmts baseAmts = item.EstimateAmts;
                    // A missing estimate line counts as zero. The answer is the work order's
                    // extended price as a percent of the estimate's, e.g. 1500 against 1200 gives
                    // 125; a zero base gives 0 instead of dividing by zero.
                    double baseExtPrice = baseAmts?.ExtPrice ?? 0;
                    _answer = SysMath.CompareDoubles(baseExtPrice, 0) != 0 ? (
                        amts.ExtPrice / baseExtPrice) * 100 : 0;
                    return ABStatus.OK;

                case ABID.HAS_PRC_NOTE:
                    _answer = !string.IsNullOrEmpty(amts.PriceNote);
                    return ABStatus.OK;

                case ABID.QID_PriceNote:
                    _answer = amts.PriceNote;
                    return ABStatus.OK;

                case ABID.QID_QtyIsLumpSum:
                    _answer = amts.IsLumpSum;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Values from the specified BidCompItem item
        /// </summary>
        /// <param name="item">the item.</param>
        /// <returns>the answer status</returns>
        private ABStatus GetItemValue(BidCompItem item)
        {
            if (item is null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID.QID_ItemCat:
                    _answer = EstData.Translator.CatCodeToDisplay(item.Cat);
                    return ABStatus.OK;

                case ABID.QID_ItemSel:
                    _answer = EstData.Translator.SelCodeToDisplay(item.RealCat, item.Sel);
                    return ABStatus.OK;

                case ABID.QID_ItemAct:
                    _answer = EstData.Translator.ActCodeToDisplay(item.Act);
                    return ABStatus.OK;

                case ABID.QID_ItemDesc:
                    _answer = EstData.Translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc);
                    return ABStatus.OK;

                case ABID.QID_ItemActDesc:
                    // the activity desc can change based on translations so we do not store it in the BidCompItem, but rather look it up on demand
                    _answer = $"{EstData.Translator.ActDescToDisplay(item.Act, Act.GetActivityDescription(item.Act))}  {EstData.Translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc)}";
                    return ABStatus.OK;

                case ABID.QTY:
                    // An item can exist only in the work orders, with no estimate line; each
                    // question below then answers zero, blank or false.
                    if (item.EstimateAmts != null)
                    {
                        _answer = item.EstimateAmts.Qty;
                    }
                    else
                    {
                        _answer = 0.0;
                    }

                    return ABStatus.OK;

                case ABID.QID_ItemUnit:
                    if (item.EstimateAmts != null)
                    {
                        string unit = item.EstimateAmts.Unit;
                        _answer = EstData.Translator.UnitCodeToDisplay(unit);
                    }
                    else
                    {
                        _answer = string.Empty;
                    }

                    return ABStatus.OK;

                case ABID.UNIT_PRICE:
                    if (item.EstimateAmts != null)
                    {
                        _answer = item.EstimateAmts.UnitPrice;
                    }
                    else
                    {
                        _answer = 0.0;
                    }

                    return ABStatus.OK;

                case ABID.EXT_PRICE:
                    if (item.EstimateAmts != null)
                    {
                        _answer = item.EstimateAmts.ExtPrice;
                    }
                    else
                    {
                        _answer = 0.0;
                    }

                    return ABStatus.OK;

                case ABID.HAS_PRC_NOTE:
                    if (item.EstimateAmts != null)
                    {
                        _answer = !string.IsNullOrEmpty(item.EstimateAmts.PriceNote);
                    }
                    else
                    {
                        _answer = false;
                    }

                    return ABStatus.OK;

                case ABID.QID_PriceNote:
                    if (item.EstimateAmts != null)
                    {
                        _answer = item.EstimateAmts.PriceNote;
                    }
                    else
                    {
                        _answer = string.Empty;
                    }

                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the Value from the specified cat and ABPair
        /// </summary>
        /// <param name="cat">Category Code.</param>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromCategoryGraph(string cat, ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.GRAPH)
            {
                return ABStatus.NotHandled;
            }

            var f = filter.Next;
            // The graph chain must be exactly graph, width, height, in that order, with the graph
            // type as the question and nothing after height.
            if (f is null || f.Question.QuestionID != (int)ABID.QID_GraphWidth)
            {
                return ABStatus.NotHandled;
            }

            var width = f.Answer.GetInt();
            f = f.Next;

            if (f is null || f.Question.QuestionID != (int)ABID.QID_GraphHeight)
            {
                return ABStatus.NotHandled;
            }

            var height = f.Answer.GetInt();
            f = f.Next;

            if (f is { } || (ABID)QuestionID != ABID.QID_BidCompGraphType)
            {
                return ABStatus.NotHandled;
            }

            BidCompCategory bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
            if (bcat is null)
            {
                return ABStatus.NotFound;
            }

            double estTotal = 0.0;
            // A category the estimate has no amounts for draws an estimate bar of zero while the
            // work order bars are still drawn.
            if (_estProjAB.ProjAmounts.CategoryList.TryGetValue(cat, out var catInfo))
            {
                ActBDCalcSumValues calcVals = new ActBDCalcSumValues
                {
                    epType = ExtPriceType.BudgetPrice, vType = ValueType.CalcValues,
                };
                estTotal = catInfo.CatTotals.CalculateSum(calcVals);
            }

            var compCount = _bidAccum.WorkOrderCount;

            // the graph has to have WorkOrderCount + 1 trues, the first set will be the ESTIMATE the others will be our compares
            HorizBarGraph hbg = new HorizBarGraph(compCount + 1, null, null);
            hbg.SetBar(0, RS.ESTIMATE, estTotal);
            for (int i = 0; i < compCount; i++)
            {
                double cTotal;
                // The return value is ignored; a work order with no total for this category gets
                // the value GetCompTotal leaves in cTotal.
                bcat.GetCompTotal(i, out cTotal);
                hbg.SetBar(i + 1, _bidAccum.GetWorkOrderData(i).WorkOrderInfo.Name, cTotal);
            }

            using (var myImage = hbg.GetImage(_graphFont, height, width, true))
            {
                // The image is returned to the report as PNG bytes in the answer.
                var ms = new System.IO.MemoryStream();
                myImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                _answer = ms.ToArray();
                ms.Close();
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Gets the Value from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetValueFromTotalGraph(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.GRAPH)
            {
                return ABStatus.NotHandled;
            }

            var f = filter.Next;
            if (f is null || f.Question.QuestionID != (int)ABID.QID_GraphWidth)
            {
                return ABStatus.NotHandled;
            }

            int width = f.Answer.GetInt();
            f = f.Next;
            if (f is null || f.Question.QuestionID != (int)ABID.QID_GraphHeight)
            {
                return ABStatus.NotHandled;
            }

            int height = f.Answer.GetInt();
            f = f.Next;
            if (f != null || (ABID)QuestionID != ABID.QID_BidCompGraphType)
            {
                return ABStatus.NotHandled;
            }

            ActBDCalcSumValues calcValues = new ActBDCalcSumValues
            {
                vType = ValueType.CalcValues, epType = ExtPriceType.BudgetForBidCompGraph,
            };

            // The total graph uses the bid-comparison budget price type, while the category graph
            // uses the plain budget price. Values are rounded to cents before drawing, e.g.
            // 1234.567 becomes 1234.57.
            var estTotal = _estProjAB.ProjAmounts.Totals.CalculateSum(calcValues);
            var woCount = _bidAccum.WorkOrderCount;

            // the graph has to have WorkOrderCount + 1 trues, the first set will be the ESTIMATE the others will be our compares
            HorizBarGraph hbg = new HorizBarGraph(woCount + 1, null, null);
            hbg.SetBar(0, RS.ESTIMATE, SysMath.Round(estTotal, 2));
            for (int i = 0; i < woCount; i++)
            {
                hbg.SetBar(i + 1, _bidAccum.GetWorkOrderData(i).WorkOrderInfo.Name, SysMath.Round(_bidAccum.GetWorkOrderAccum(i).Total, 2));
            }

            using (var myImage = hbg.GetImage(_graphFont, height, width, true))
            {
                var ms = new System.IO.MemoryStream();
                myImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                _answer = ms.ToArray();
                ms.Close();
            }

            return ABStatus.OK;
        }

        /// <summary>Gets the Next value in the specified ABPair</summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status, is this value is not ABStatus.OK the string value should be ignored</returns>
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {
            var result = GetNextValue2(filter);
            if (result == ABStatus.NotHandled || result == ABStatus.InvalidAnswer)
            {
                // Same fallback as in GetValue: questions this class does not handle are
                // enumerated by the estimate's project answerer, using the shared enumerator and
                // answer.
                result = _estProjAB.GetNextValue(filter, _question, _abEnum, out _answer);
                if (result == ABStatus.OK)
                {
                    // The fallback project answerer advances the enumerator's item number when it
                    // answers; stepping it back by one keeps the shared position in step with this
                    // class's own enumeration, so no item is skipped on the next call.
                    _abEnum.ItemNum--;
                }
            }

            return result;
        }

        /// <summary>Gets the Next value in the specified ABPair</summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status, is this value is not ABStatus.OK the string value should be ignored</returns>
        private ABStatus GetNextValue2([NotNull] ABPair filter)
        {
            var result = TopLevelFilterCheck(filter);
            if (result != ABStatus.OK)
            {
                return result;
            }

            var topQ = (ABID)filter.AnswerID;
            switch (topQ)
            {
                case ABID.AID_BidComparison:
                    return GetNextValueFromBidComparison(filter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromBidComparison(ABPair filter)
        {
            // we must have a category or general on question
            if (filter.Question.QuestionID !=
                (int)ABID.QID_BidCompItemCategoiesForCategory)
            {
                return ABStatus.NotHandled;
            }

            var next = filter.Next;
            if (next is null)
            {
                return ABStatus.InvalidAnswer;
            }

            // the answer is the next thing
            var topQ = (ABID)next.AnswerID;
            switch (topQ)
            {
                case ABID.AID_BidCompCategory:
                    return GetNextValueFromCategory(next);
                case ABID.AID_BidCompGeneral:
                    return GetNextValueFromGeneral(next);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromGeneral(ABPair filter)
        {
            var next = filter.Next;
            if (next is null)
            {
                var ID = QuestionID;
                if (ID == ABID.WORK_ORDER)
                {
                    var itemNum = _abEnum.ItemNum;
                    // Work orders are enumerated by index: ItemNum 0 yields 0, and so on, until
                    // ItemNum reaches WorkOrderCount.
                    if (itemNum < _bidAccum.WorkOrderCount)
                    {
                        _answer = itemNum;
                        return ABStatus.OK;
                    }

                    return ABStatus.NotFound;
                }

                return ABStatus.NotHandled;
            }

            // our next bit is a workorder
            return next.Question.QuestionID == (int)ABID.WORK_ORDER ?
                GetNextValueFromWorkOrder(next) : ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromWorkOrder(ABPair filter)
        {
            var next = filter.Next;
            if (next is null)
            {
                return ABStatus.NotHandled;
            }

            WorkOrderData data;

            if (next.Question.QuestionID == (int)ABID.QID_ContractorName)
            {
                data = _bidAccum.GetWorkOrderData(filter.Answer.GetInt());
                return ContactAB.GetNextValueFromContractor(data.WorkOrderInfo.SetupInfo.Contractor, next, _question, _abEnum, out _answer);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified ABPair
        /// </summary>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromCategory(ABPair filter)
        {
            string cat;
            var next = filter.Next;
            if (next is null)
            {
                // our next bit is is an answer looking for the next category
                switch (QuestionID)
                {
                    case ABID.QID_BidCompCategoryForCategoryAnswer:
                        // The previous category code drives the walk; GetNextCategory returns the
                        // category after it, or null when the list is done.
                        cat = (string)_abEnum.LastAnswer;
                        BidCompCategory bcat = (BidCompCategory)_bidAccum.GetNextCategory(cat);
                        if (bcat is null)
                        {
                            return ABStatus.NotFound;
                        }

                        _answer = bcat.Cat;
                        // Stored so the next call continues from this category.
                        _abEnum.LastAnswer = _answer;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            // our next bit is a category
            return next.Question.QuestionID == (int)ABID.QID_BidCompCategoryForCategoryAnswer ? GetNextValueFromCategory(next.Answer.GetString(), next) : ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the specified cat and ABPair
        /// </summary>
        /// <param name="cat">Category Code.</param>
        /// <param name="filter">the ABPair holding the current values</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromCategory(string cat, ABPair filter)
        {
            var next = filter.Next;
            BidCompCategory bcat;
            int lastSeqID, nextSeqID;

            if (next is null)
            {
                switch (QuestionID)
                {
                    case ABID.QID_BidCompItemForCategory:
                        bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
                        if (bcat is null)
                        {
                            return ABStatus.Error;
                        }

                        int itemNum = _abEnum.ItemNum;
                        if (itemNum < bcat.Count)
                        {
                            _answer = itemNum;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;

                    case ABID.WORK_ORDER:
                        bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
                        if (bcat is null)
                        {
                            return ABStatus.Error;
                        }

                        // On the first call there is no previous answer, so -1 asks GetNextCompID
                        // for the first work order id; later calls continue from the last id
                        // handed out, and a negative result ends the list.
                        if (_abEnum.ItemNum == 0)
                        {
                            lastSeqID = -1;
                        }
                        else
                        {
                            lastSeqID = (int)_abEnum.LastAnswer;
                        }

                        nextSeqID = bcat.GetNextCompID(lastSeqID);
                        if (nextSeqID < 0)
                        {
                            return ABStatus.NotFound;
                        }

                        _answer = nextSeqID;
                        _abEnum.LastAnswer = _answer;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            // our next bit is another part of the filter
            if (next.Next != null)
            {
                return ABStatus.NotHandled;
            }

            return next.Question.QuestionID == (int)ABID.QID_BidCompItemForCategory ? GetNextValueFromCategoryItem(cat, next.Answer.GetInt()) : ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the NextValue from the cat, specific item
        /// </summary>
        /// <param name="cat">Category Code.</param>
        /// <param name="itemIdx">item index</param>
        /// <returns>the answer status</returns>
        private ABStatus GetNextValueFromCategoryItem(string cat, int itemIdx)
        {
            switch (QuestionID)
            {
                case ABID.WORK_ORDER:
                    BidCompCategory bcat = (BidCompCategory)_bidAccum.GetCategory(cat);
                    if (bcat is null)
                    {
                        return ABStatus.Error;
                    }

                    BidCompItem item = (BidCompItem)bcat.GetItem(itemIdx);
                    if (item is null)
                    {
                        return ABStatus.NotFound;
                    }

                    int lastSeqID;
                    // Same walk as for categories, but over the work orders that have amounts for
                    // this one item; -1 starts from the first.
                    if (_abEnum.ItemNum == 0)
                    {
                        lastSeqID = -1;
                    }
                    else
                    {
                        lastSeqID = (int)_abEnum.LastAnswer;
                    }

                    int nextSeqID = item.GetNextCompID(lastSeqID);
                    if (nextSeqID < 0)
                    {
                        return ABStatus.NotFound;
                    }

                    _answer = nextSeqID;
                    _abEnum.LastAnswer = _answer;
                    return ABStatus.OK;
            }

            // we have no way to finish this question, return BadQuestion
            return ABStatus.NotHandled;
        }
    }
}
