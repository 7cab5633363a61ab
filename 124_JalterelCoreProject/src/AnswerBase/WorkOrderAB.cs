/*
 * Answers report questions about a work order by walking a chain of question/answer filter pairs
 * and reading values from the work order document, its accumulated amounts and its print settings.
 * A single-value request enters through GetValue and a list step through GetNextValue. Each one
 * first descends through the work order branch, which splits into the general, category, grouping,
 * totals, category addon and print settings sections. When that branch reports NotHandled or
 * IncompleteFilter, the request is passed to a project answer base over the work order's estimate
 * data, whose amounts are accumulated once on first use. Enumeration state lives in the inherited
 * enumerator, and the grouping item enumeration also keeps a running line number that
 * LINE_ITEM_NUM answers read later.
 */
using System;
using System.Linq;
using System.Text;
using Jalterel.Core.Project.Accumulation.WorkOrder;
using Jalterel.Core.Project.WorkOrder;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using ItemInfo = Jalterel.Core.Project.Accumulation.WorkOrder.ItemInfo;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using CategoryInfo = Jalterel.Core.Project.Accumulation.CategoryInfo;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using System.IO;
using Jalterel.Core.Project.Accumulation;

namespace Jalterel.Core.Project.AnswerBase
{
  public class WorkOrderAB : AnswerBase
  {
    #region Private Data Members

    /// <summary>
    /// Source of the work order document, its estimate data and the connected estimate data used by
    /// several general answers.
    /// </summary>
    private WorkOrderCore _woCore;
    /// <summary>
    /// Answer base over the work order's own estimate data; it answers every request this class
    /// leaves unhandled or incomplete.
    /// </summary>
    private ProjAB _woProjAB;

    /// <summary>
    /// Estimate data the work order is compared with; it is only read when a category graph is
    /// drawn.
    /// </summary>
    EstDataBase _connectedEstData;
    /// <summary>
    /// Built and accumulated the first time a category graph needs an estimate total, then reused
    /// for later graphs.
    /// </summary>
    private ProjAB _estProjAB;

    /// <summary>
    /// Accumulated work order amounts: categories, groupings, line items, category addons and grand
    /// totals.
    /// </summary>
    private WorkOrderAccum _woAccum;

    /// <summary>
    /// Snapshot of the print options taken in the constructor; later changes to the document's
    /// print options are not seen here.
    /// </summary>
    private WorkOrderSettings _settings;

    /// <summary>
    /// Set once the fallback project amounts have been accumulated, so Accumulate runs at most once
    /// per instance.
    /// </summary>
    private bool _woProjAccumulated;

    ITranslator _translator;

    /// <summary>
    /// Visible line number of the last grouping item stepped over by GetNextValueFromGrouping;
    /// GetItemValue hands it out for LINE_ITEM_NUM, so it only holds a meaningful number after that
    /// enumeration has run.
    /// </summary>
    int _grpLineItemCounter;

    #endregion Private Data Members

    #region Ctor

    /// <summary>
    /// Uses the work order's own connected estimate data as the comparison estimate and then
    /// delegates to the full constructor.
    /// </summary>
    public WorkOrderAB(ICurrentCultureInfo currentCultureInfo, WorkOrderCore woCore, ITranslator translator, Jalterel.Core.Project.CustomForms.IFormsDataFactory formsDataFactory)
      : this( currentCultureInfo, woCore, translator, woCore.ConnectedED, formsDataFactory)
    {
      this._formsDataFactory = formsDataFactory;
    }
    
    public WorkOrderAB( ICurrentCultureInfo currentCultureInfo, WorkOrderCore woCore, ITranslator translator, EstDataBase connectedEstData, Jalterel.Core.Project.CustomForms.IFormsDataFactory formsDataFactory)
    {
      this._currentCultureInfo = currentCultureInfo;
      this._formsDataFactory = formsDataFactory;
      _woCore = woCore;
      _connectedEstData = connectedEstData;
      _translator = translator;
      // The accumulator is built before any question is answered, so the totals and groupings it
      // exposes are fixed at construction.
      _woAccum = new WorkOrderAccum(_woCore, false, connectedEstData);

      // The sketch document is loaded before the project answer base is created over the same
      // estimate data.
      _woCore.WorkOrderED.LoadSketchDocumentIfExists();

      _woProjAB = new ProjAB( currentCultureInfo, _woCore.WorkOrderED, ProjAmountsIgnore.IgnoreNone, this._formsDataFactory);
      // Groupings in the fallback project amounts follow the marked grouping stored in the work
      // order's estimate attributes.
      _woProjAB.ProjAmounts.Settings.GroupMarks = new GroupMarks( _woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes.MarkedGrouping );
      
      _settings = new WorkOrderSettings();

      // The four print flags are copied into _settings; the answer methods consult them to blank
      // out prices (0.0), category notes ("") and room notes (""), and to hide the client name.
      IWorkOrderPrintOptionsDoc printOptions = _woCore.WorkOrderDoc.WorkOrderInfo.PrintOptions;
      _settings.NoPrices = printOptions.NoPrices;
      _settings.PrintCatNotes = printOptions.PrintCatNotes;
      _settings.PrintRoomNotes = printOptions.PrintRoomNotes;
      _settings.ShowClient = printOptions.ShowClient;
    }

    #endregion Ctor

    #region Accessors

    public EstDataBase EstData { get { return _woCore.WorkOrderED; } }

    private Jalterel.Core.Project.AnswerBase.ContactAB.ContactAB _contactAB;
    /// <summary>
    /// Created on first access from the estimate data's general data provider and reused
    /// afterwards; contractor and property address answers go through it.
    /// </summary>
    Jalterel.Core.Project.AnswerBase.ContactAB.ContactAB Contact
    {
      get { return this._contactAB ?? (this._contactAB = new ContactAB.ContactAB( this.EstData.GetGeneralDataProvider().GetTranslator(), this.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), this.EstData.GetGeneralDataProvider().GetBuildTypeProduct() )); }
    }

    #endregion Accessors

    #region Private Methods

    /// <summary>
    /// Lazy guard so the potentially costly project accumulation happens only if a request actually
    /// falls through to _woProjAB.
    /// </summary>
    void AccumulateWOProjAmts()
    {
      if (!_woProjAccumulated)
      {
        _woProjAB.ProjAmounts.Accumulate();
        _woProjAccumulated = true;
      }
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Returns the accumulator's string form, which gives a text view of the accumulated work order
    /// amounts.
    /// </summary>
    public string GetAccumDump()
    {
      return _woAccum.ToString();
    }

    #endregion Public Methods

    #region AnswerBase Implementation

    readonly ICurrentCultureInfo _currentCultureInfo;
    Jalterel.Core.Project.CustomForms.IFormsDataFactory _formsDataFactory;

    /// <summary>
    /// Tries the work order branch first; NotHandled and IncompleteFilter both mean the chain was
    /// not fully resolved here, so the same filter, question and answer slot are handed to the
    /// project answer base. Any other status, including NotFound, is returned as is.
    /// </summary>
    protected override ABStatus GetValue(ABPair filter)
    {
      ABStatus status = GetValue2(filter);
      if (status == ABStatus.NotHandled || status == ABStatus.IncompleteFilter)
      {
        AccumulateWOProjAmts();
        return _woProjAB.GetValue(filter, this._question, out this._answer);
      }

      return status;
    }

    /// <summary>
    /// Expects a filter whose top-level pair passes TopLevelFilterCheck and whose answer ID is
    /// WORK_ORDER, followed by at least one more pair; a bare top-level pair yields
    /// IncompleteFilter, which lets the project answer base answer it.
    /// </summary>
    private ABStatus GetValue2(ABPair filter)
    {
      ABStatus status = TopLevelFilterCheck(filter);
      if (status != ABStatus.OK) return status;

      ABPair next = filter.Next;
      if (next == null) return ABStatus.IncompleteFilter;

      ABID wo = (ABID)filter.AnswerID;
      switch (wo)
      {
        case ABID.WORK_ORDER:
          return GetValueFromWorkOrder(next);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Receives the pair whose question must be GEN_ChildOf_WO; its answer ID picks the section.
    /// GENERAL and TOTALS receive this pair itself and inspect its Next, while CATEGORY, GROUPING
    /// and CATEGORY_ADDON receive the following pair.
    /// </summary>
    private ABStatus GetValueFromWorkOrder(ABPair filter)
    {
      // Everything good so far, don't allow wild card
      if (filter.Answer.AllAnswers)
        return ABStatus.WildcardNotSupported;

      // Check Question ID
      if (filter.Question.QuestionID != (int)ABID.GEN_ChildOf_WO)
        return ABStatus.NotHandled;

      // Get the next filter
      ABPair next1 = filter.Next;
      // With a further pair present, PRINT_SETTINGS is not reachable; without one, only
      // PRINT_SETTINGS and GENERAL can answer, and every other section returns NotHandled.
      if (next1 != null)
      {
        switch ((ABID)filter.AnswerID)
        {
          case ABID.GENERAL:
            return GetValueFromGeneral(filter);

          case ABID.CATEGORY:
            return GetValueFromCategory(next1);

          case ABID.GROUPING:
            return GetValueFromGrouping(next1);

          case ABID.TOTALS:
            return GetValueFromTotals(filter);

          case ABID.CATEGORY_ADDON:
            return GetValueFromCategoryAddons(next1);
        }
      }
      else
      {
        switch ((ABID)filter.AnswerID)
        {
          case ABID.PRINT_SETTINGS:
            return GetValueFromSettings();

          case ABID.GENERAL:
            return GetValueFromGeneral(filter);
        }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Answers from the flags copied in the constructor, not from the live print options.
    /// </summary>
    ABStatus GetValueFromSettings()
    {
      switch (QuestionID)
      {
        case ABID.PRINT_CAT_NOTES:
          _answer = _settings.PrintCatNotes;
          return ABStatus.OK;

        case ABID.PRINT_ROOM_NOTES:
          _answer = _settings.PrintRoomNotes;
          return ABStatus.OK;

        case ABID.NO_PRICES:
          _answer = _settings.NoPrices;
          return ABStatus.OK;

        case ABID.SHOW_CLIENT:
          _answer = _settings.ShowClient;
          return ABStatus.OK;
      }

      return ABStatus.NotHandled;
    }
    
    /// <summary>
    /// With no further pair, the requested question reads a plain setup value; with a further pair,
    /// that pair's question picks the contractor or the job address, and the remaining chain is
    /// resolved by the contact answer base.
    /// </summary>
    private ABStatus GetValueFromGeneral(ABPair filter)
    {
      ABPair next = filter.Next;

      if (next == null)
      {
        switch (QuestionID)
        {
          case ABID.ADDON1:
            // When the build offers margin and markup but the work order is not set to margin,
            // ADDON1 reports the Addon2 value; in every other case it reports Addon1.
            var isTradeBuild = this._woCore.ConnectedED.GetGeneralDataProvider().IsAvailable(AvailableEnum.MarginAndMarkup);
            if (isTradeBuild && !_woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.IsMargin)
            {
              _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2;
            }
            else
            {
              _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon1;
            }
            return ABStatus.OK;

          case ABID.ADDON2:
            _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2;
            return ABStatus.OK;

          case ABID.CUM_OP:
            _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.CumulativeOP;
            return ABStatus.OK;

          case ABID.MODEL:
            _answer = (int)_woCore.WorkOrderED.GetEffectiveLaborCostModel();
            return ABStatus.OK;

          case ABID.IS_MARGIN:
            _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.IsMargin;
            return ABStatus.OK;

          case ABID.NUM_CATEGORY_ADDONS:
            _answer = _woAccum.CatSpecificAddonCount;
            return ABStatus.OK;

          case ABID.CLIENT:
            // An empty string rather than the job name is returned when the client is not to be
            // shown.
            _answer = _settings.ShowClient ? _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.JobName : "";
            return ABStatus.OK;

          case ABID.EST_NAME:
            _answer = _woCore.WorkOrderDoc.Info.ProjCode;
            return ABStatus.OK;

          case ABID.JOB_NOTES:
            _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.JobInstructions;
            return ABStatus.OK;

          case ABID.NAME:
            _answer = _woCore.WorkOrderDoc.WorkOrderInfo.Name;
            return ABStatus.OK;

          case ABID.GEN_CONTRACTOR_O_AND_P:
            _answer = _woCore.ConnectedED.GetGeneralDataProvider().IsAvailable(AvailableEnum.GeneralContractorOandP);
            return ABStatus.OK;

          default:
            return ABStatus.NotHandled;
        } // End Switch
      }
      else
      {
        // Only the contractor and the property address are resolved through the contact answer
        // base; any other question on this pair falls through to NotHandled.
        switch ((ABID)next.Question.QuestionID)
        {
          case ABID.CONTRACTOR:
            return Contact.GetValueFromContractor(_woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Contractor, next, this._question, out this._answer);

          case ABID.PROPERTY_ADDRESS:
            return Contact.GetValueFromAddr(_woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.JobAddress, next, this._question, out this._answer);
        }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The pair's answer is the category code. With no further pair the requested question is
    /// answered for that category; otherwise the next pair must be ITEM (one line item) or GRAPH (a
    /// comparison chart).
    /// </summary>
    private ABStatus GetValueFromCategory(ABPair filter)
    {
      // Check Question ID
      if (filter.Question.QuestionID != (int)ABID.CATEGORY)
        return ABStatus.NotHandled;

      // Get the category code
      string cat = filter.Answer.GetString();

      // Get the next filter
      ABPair next1 = filter.Next;
      if (next1 == null)
      {
        switch (QuestionID)
        {
          case ABID.CODE:
            _answer = _translator.CatCodeToDisplay(cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            break;

          case ABID.DESC:
            // The description comes from the category list in the work order's estimate
            // attributes, matched by exact code, not from the accumulator; an unknown code gives
            // NotFound.
            IWorkOrderCatDoc catDoc = _woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes.Categories.Items.FirstOrDefault((x) => { return x.Code == cat; });
            if (catDoc == null)
              return ABStatus.NotFound;
            _answer = _translator.CatDescToDisplay(cat, catDoc.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
            break;
          
          case ABID.TOTAL:
          case ABID.NOTE:
          case ABID.PERCENT:

            // TOTAL, PERCENT and NOTE share one accumulator lookup; prices become 0.0 under
            // NoPrices and the note becomes "" when category notes are not printed.
            WorkOrderCategoryInfo info = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
            if (info == null)
              return ABStatus.NotFound;

            if (QuestionID == ABID.TOTAL)
            {
              _answer = (_settings.NoPrices) ? 0.0 : info.Total;
            }
            else if (QuestionID == ABID.PERCENT)
            {
              _answer = (_settings.NoPrices) ? 0.0 : info.Percent;
            }
            else
            {
              _answer = (_settings.PrintCatNotes) ? info.Note : "";
            }
            break;

          default:
            return ABStatus.NotHandled;
        }
        return ABStatus.OK;
      }

      // Only ITEM and GRAPH are recognised as sub-filters of a category.
      switch ((ABID)next1.Question.QuestionID)
      {
        case ABID.ITEM:
          return GetValueFromSumItem(cat, next1);

        case ABID.GRAPH:
          return GetValueFromCategoryGraph(cat, next1);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The ITEM pair must end the chain; its answer is the zero-based position passed to the
    /// category's GetItem, and a null item becomes NotFound inside GetItemValue.
    /// </summary>
    private ABStatus GetValueFromSumItem(string cat, ABPair filter)
    {
      // Check Question ID
      if (filter.Question.QuestionID != (int)ABID.ITEM)
        return ABStatus.NotHandled;

      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      // Get Category
      WorkOrderCategoryInfo info = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
      if (info == null)
        return ABStatus.NotFound;

      // Get the line item number
      int lineI = filter.Answer.GetInt();

      return GetItemValue( (ItemInfo)info.GetItem(lineI) );
    }

    /// <summary>
    /// Requires exactly GRAPH, then GEN_WIDTH, then GEN_HEIGHT with nothing after, and the
    /// requested question must be IMAGE. The chart shows two bars, the estimate's subtotal RCV sum
    /// for the category and the work order's category total.
    /// </summary>
    private ABStatus GetValueFromCategoryGraph(string cat, ABPair filter)
    {
      // Check Question ID
      if (filter.Question.QuestionID != (int)ABID.GRAPH)
        return ABStatus.NotHandled;

      // Get params
      ABPair next2 = filter.Next;
      // Width and height are read from consecutive pairs in a fixed order; a missing or reordered
      // pair makes the whole request NotHandled.
      if (next2 == null || next2.Question.QuestionID != (int)ABID.GEN_WIDTH)
        return ABStatus.NotHandled;
      int width = next2.Answer.GetInt();

      next2 = next2.Next;
      if (next2 == null || next2.Question.QuestionID != (int)ABID.GEN_HEIGHT)
        return ABStatus.NotHandled;
      int height = next2.Answer.GetInt();

      next2 = next2.Next;
      if (next2 != null || QuestionID != ABID.IMAGE)
        return ABStatus.NotHandled;

      WorkOrderCategoryInfo info = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
      if (info == null)
        return ABStatus.NotFound;

      // Stays 0 when there is no connected estimate or the estimate lacks this category, so the
      // estimate bar then draws at zero.
      double estTotal = 0;
      if (_connectedEstData != null)
      {
        // The estimate project amounts are built and accumulated only once, on the first graph
        // request.
        if (_estProjAB == null)
        {
          _estProjAB = new ProjAB(this._currentCultureInfo, _connectedEstData, ProjAmountsIgnore.IgnoreNone, this._formsDataFactory);
          _estProjAB.ProjAmounts.Accumulate();
        }

        if (_estProjAB.ProjAmounts.CategoryList.ContainsKey(cat))
        {
          CategoryInfo estInfo = _estProjAB.ProjAmounts.CategoryList[cat];

          if (estInfo != null)
          {
            ActBDCalcSumValues calcSumValues = new ActBDCalcSumValues
            {
              epType = ExtPriceType.Subtotal,
              vType = Accumulation.ValueType.RCV
            };
            
            // Only the subtotal extended price of RCV values is summed for the estimate side.
            estTotal = estInfo.CatTotals.CalculateSum(calcSumValues);
          }
        }
      }

      IBarGraph matChart = _connectedEstData.CreateBarGraph(2,
        new string[] { ResourceStrings.Data.RS.ESTIMATE, _woCore.WorkOrderDoc.WorkOrderInfo.Name },
        new double[] { estTotal, info.Total });

      // GetImage takes height before width; a 400-wide, 300-high request becomes GetImage(300,
      // 400, showPrices), with price display turned off under NoPrices. The stream is disposed
      // once its bytes are copied into the answer.
      using (MemoryStream ms = matChart.GetImage(height, width, !(_settings.NoPrices)))
      {
        _answer = ms.ToArray();
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// The pair's answer is the grouping ID. With no further pair the question is answered for the
    /// whole grouping; otherwise the next pair must be ITEM.
    /// </summary>
    private ABStatus GetValueFromGrouping(ABPair filter)
    {
      // First QuestionID must be "Grouping"
      if (filter.Question.QuestionID != (int)ABID.GROUPING)
        return ABStatus.NotHandled;

      // Get the grouping ID
      int grpID = filter.Answer.GetInt();
      ABPair next1 = filter.Next;
      if (next1 == null)
      {
        // The grouping is looked up before the question is checked, so an unknown grouping ID
        // gives NotFound even for questions this method does not answer.
        GroupingInfo groupingInfo = _woAccum.GetGroup(grpID);
        if (groupingInfo == null) return ABStatus.NotFound;

        switch (QuestionID)
        {
          case ABID.NOTE:
            _answer = _settings.PrintRoomNotes ? groupingInfo.Note : "";
            break;

          case ABID.ITEM_TOTAL:
            _answer = (_settings.NoPrices) ? 0.0 : groupingInfo.ItemTotal;
            break;

          case ABID.HOURS:
            _answer = groupingInfo.ItemHoursTotal;
            break;

          case ABID.ITEM_COUNT:
            _answer = groupingInfo.Count;
            break;

          case ABID.NEXT_HAS_ITEMS:
            // True only when a following grouping exists and holds at least one item; the last
            // grouping yields false.
            GroupingInfo nextGroupInfo = _woAccum.GetNextGroup(grpID);
            _answer = nextGroupInfo != null && nextGroupInfo.Count > 0;
            break;

          default:
            // IncompleteFilter is returned instead of NotHandled, so GetValue forwards unknown
            // grouping questions to the project answer base.
            return ABStatus.IncompleteFilter;
        } // End switch QuestionID
        return ABStatus.OK;
      }  // End empty filter

      switch ((ABID)next1.Question.QuestionID)
      {
        case ABID.ITEM:
          return GetValueFromLinItem(grpID, next1);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Same shape as GetValueFromSumItem but looks the item up inside a grouping; ITEM must be the
    /// last pair.
    /// </summary>
    private ABStatus GetValueFromLinItem(int grpID, ABPair filter)
    {
      // Check Question ID for the line item index
      if (filter.Question.QuestionID != (int)ABID.ITEM)
        return ABStatus.NotHandled;

      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      // Get Group
      GroupingInfo grp = _woAccum.GetGroup(grpID);
      if (grp == null)
        return ABStatus.NotFound;

      // Get the line item number
      int lineI = filter.Answer.GetInt();

      return GetItemValue( (ItemInfo)grp.GetItem(lineI) );
    }

    /// <summary>
    /// Most questions only fill the answer for TransferItemType.Item lines. For other line types
    /// they still return OK but leave _answer as it was. IS_LUMP_SUM and LIN_TYPE apply to every
    /// line type, while LIN_NOTE and LINE_ITEM_NUM return InvalidAnswer for the wrong type.
    /// </summary>
    private ABStatus GetItemValue( ItemInfo item )
    {
      if (item == null)
        return ABStatus.NotFound;

      switch (QuestionID)
      {
        case ABID.CAT:
          // Display codes and descriptions go through the translator, passing whether the embedded
          // price list is non-English based.
          if (item.ItemType == TransferItemType.Item)
            _answer = _translator.CatCodeToDisplay(item.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased); 
          break;

        case ABID.SEL:
          if (item.ItemType == TransferItemType.Item)
            _answer = _translator.SelCodeToDisplay(item.RealCat, item.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased); 
          break;

        case ABID.ACT:
          if (item.ItemType == TransferItemType.Item)
            _answer = _translator.ActCodeToDisplay(item.Act); 
          break;

        case ABID.DESC:
          if (item.ItemType == TransferItemType.Item)
            _answer = _translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased); 
          break;

        case ABID.DESC_WITH_ACT:
          // The activity description and the item description are joined with two spaces.
          if (item.ItemType == TransferItemType.Item)
            _answer = string.Format("{0}  {1}", _translator.ActDescToDisplay(item.Act, ActivityInfo.GetActivityDescription(item.Act)), _translator.ItemDescToDisplay(item.RealCat, item.Sel, item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased)); 
          break;

        case ABID.CALC:
          if (item.ItemType == TransferItemType.Item)
          {
            string calc = item.Calc;
            _answer = _translator.CalcToDisplay(calc);
          }
          break;

        case ABID.QTY:
          if (item.ItemType == TransferItemType.Item)
            _answer = item.Qty; 
          break;

        case ABID.HOURS:
          if (item.ItemType == TransferItemType.Item)
            _answer = item.Hours; 
          break;

        case ABID.UNIT:
          if (item.ItemType == TransferItemType.Item)
          {
            string unitCode = item.Unit;
            _answer = _translator.UnitCodeToDisplay(unitCode, EstData.Estimate.EmbeddedPL.NonEnglishBased);
          }
          break;

        case ABID.UNIT_PRICE:
          if (item.ItemType == TransferItemType.Item)
            _answer = (_settings.NoPrices) ? 0.0 : item.UnitPrice; 
          break;

        case ABID.EXT_PRICE:
          if (item.ItemType == TransferItemType.Item)
            _answer = (_settings.NoPrices) ? 0.0 : item.ExtPrice; 
          break;

        case ABID.IS_LUMP_SUM:
          _answer = item.IsLumpSum;
          break;

        case ABID.HAS_PRC_NOTE:
          if (item.ItemType == TransferItemType.Item)
            _answer = !string.IsNullOrEmpty(item.PriceNote); 
          break;

        case ABID.PRC_NOTE:
          if (item.ItemType == TransferItemType.Item)
            _answer = item.PriceNote; 
          break;

        case ABID.LIN_TYPE:
          _answer = (int)item.ItemType; 
          break;

        // Note lines are converted to RTF from their stored text.
        case ABID.LIN_NOTE:
          if (item.ItemType == TransferItemType.Note)
          {
            _answer = RtfConvert.MleAndHtmlToRtf(item.Note);
            break;
          }
          return ABStatus.InvalidAnswer;

        // Reports the counter left by the most recent grouping item enumeration step, not a value
        // stored on the item.
        case ABID.LINE_ITEM_NUM:
          if (item.ItemType == TransferItemType.Item)
          {
            _answer = _grpLineItemCounter;
            break;
          }
          return ABStatus.InvalidAnswer;

        default:
          return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// Receives the TOTALS pair itself; the next pair's question picks the original, current or
    /// change totals, and its absence is IncompleteFilter.
    /// </summary>
    private ABStatus GetValueFromTotals(ABPair filter)
    {
      ABPair next1 = filter.Next;
      if (next1 == null)
        return ABStatus.IncompleteFilter;

      switch ((ABID)next1.Question.QuestionID)
      {
        case ABID.ORIGINAL:
          return GetValueFromOriginalTotals(next1);

        case ABID.CURRENT:
          return GetValueFromCurrentTotals(next1);

        case ABID.CHANGE:
          return GetValueFromChangeTotals(next1);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The original view reuses the accumulator's total and addon totals and reports no sales tax
    /// and no minimums.
    /// </summary>
    private ABStatus GetValueFromOriginalTotals(ABPair filter)
    {
      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      switch (QuestionID)
      {
        case ABID.TOTAL:
          _answer = _woAccum.Total;
          break;

        case ABID.ADDON1_TOTAL:
          _answer = _woAccum.Addon1Total;
          break;

        case ABID.ADDON2_TOTAL:
          _answer = _woAccum.Addon2Total;
          break;

        case ABID.SALES_TAX:
          _answer = 0.0;
          break;

        case ABID.BSC:            // Minimums override
          _answer = 0.0;
          break;

        default:
          return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// Only the current view reports the setup's sales tax and labor minimums, alongside the
    /// accumulator's item, addon and grand totals.
    /// </summary>
    private ABStatus GetValueFromCurrentTotals(ABPair filter)
    {
      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      switch (QuestionID)
      {
        case ABID.ADDON_TOTAL:
          _answer = _woAccum.ItemTotalAddon;
          break;

        case ABID.NON_ADDON_TOTAL:
          _answer = _woAccum.ItemTotalNonAddon;
          break;

        case ABID.ITEM_TOTAL:
          _answer = _woAccum.ItemTotal;
          break;

        case ABID.ADDON1_TOTAL:
          _answer = _woAccum.Addon1Total;
          break;

        case ABID.ADDON2_TOTAL:
          _answer = _woAccum.Addon2Total;
          break;

        case ABID.TOTAL:
          _answer = _woAccum.Total;
          break;

        case ABID.SALES_TAX:
          _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Taxes;
          break;

        case ABID.BSC:            // Minimums override
          _answer = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.LaborMinimums;
          break;

        default:
          return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// Every supported change total is 0.0; unrecognised questions are NotHandled.
    /// </summary>
    private ABStatus GetValueFromChangeTotals(ABPair filter)
    {
      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      switch (QuestionID)
      {
        case ABID.TOTAL:
          _answer = 0.0;
          break;

        case ABID.ADDON1_TOTAL:
          _answer = 0.0;
          break;

        case ABID.ADDON2_TOTAL:
          _answer = 0.0;
          break;

        case ABID.SALES_TAX:
          _answer = 0.0;
          break;

        case ABID.BSC:            // Minimums override
          _answer = 0.0;
          break;

        default:
          return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// The pair's answer is a zero-based index into the accumulator's category-specific addons, not
    /// a category code.
    /// </summary>
    private ABStatus GetValueFromCategoryAddons(ABPair filter)
    {
      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      // Get the cat specific addon index to report on
      if (filter.Question.QuestionID != (int)ABID.CATEGORY_ADDON)
        return ABStatus.NotHandled;
      int listIndex = filter.Answer.GetInt();

      WorkOrderCategoryInfo info = _woAccum.GetCatAddon(listIndex);
      if (info == null)
        return ABStatus.NotFound;

      switch (QuestionID)
      {
        case ABID.CODE:
          _answer = _translator.CatCodeToDisplay(info.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
          break;

        case ABID.DESC:
          _answer = _translator.CatDescToDisplay(info.Cat, info.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased); // Get the display code (not translated), AND get the display desc
          break;

        case ABID.PERCENT:
          _answer = info.AddonRate;
          break;

        case ABID.BASE:
          _answer = info.AddonBase;
          break;

        case ABID.AMOUNT:
          _answer = info.AddonAmount;
          break;

        case ABID.MARGIN_CALC:
          // Builds the displayed margin calculation text from the addon's base and rate.
          _answer = ProjAB.GetMarginCalculationString(info.AddonBase, info.AddonRate);
          break;
      
        default:
          return ABStatus.NotHandled;
      }
      return ABStatus.OK;
    }

    /// <summary>
    /// Same fallback rule as GetValue. After a successful delegated step the enumerator's item
    /// number is decremented.
    /// </summary>
    protected override ABStatus GetNextValue(ABPair filter)
    {
      ABStatus status = GetNextValue2(filter);
      if (status == ABStatus.NotHandled || status == ABStatus.IncompleteFilter)
      {
        AccumulateWOProjAmts();
        status = _woProjAB.GetNextValue(filter, this._question, this._abEnum, out this._answer);
        if (status == ABStatus.OK)
          _abEnum.ItemNum--;      // Hack
      }

      return status;
    }

    /// <summary>
    /// Mirrors GetValue2 for enumeration: the top-level check must pass, the next pair must exist,
    /// and only WORK_ORDER is handled.
    /// </summary>
    private ABStatus GetNextValue2(ABPair filter)
    {
      ABStatus status = TopLevelFilterCheck(filter);
      if (status != ABStatus.OK) return status;

      ABPair next = filter.Next;
      if (next == null) return ABStatus.IncompleteFilter;

      ABID wo = (ABID)filter.AnswerID;
      switch (wo)
      {
        case ABID.WORK_ORDER:
          return GetNextValueFromWorkOrder(next);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Unlike the single-value path there is no wildcard check here. GENERAL receives the following
    /// pair, while the other sections receive this pair and inspect its Next themselves.
    /// </summary>
    private ABStatus GetNextValueFromWorkOrder(ABPair filter)
    {
      // Check Question ID
      if (filter.Question.QuestionID != (int)ABID.GEN_ChildOf_WO)
        return ABStatus.NotHandled;

      // Get the next filter
      ABPair next1 = filter.Next;

      // Totals and print settings are not handled during enumeration.
      switch ((ABID)filter.AnswerID)
      {
        case ABID.GENERAL:
          return GetNextValueFromGeneral(next1);

        case ABID.CATEGORY:
          return GetNextValueFromCategory(filter);

        case ABID.GROUPING:
          return GetNextValueFromGrouping(filter);

        case ABID.CATEGORY_ADDON:
          return GetNextValueFromCategoryAddons(filter);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Only contractor lists are enumerated, through the static contact helper; the filter passed
    /// in is the pair after the section pair.
    /// </summary>
    private ABStatus GetNextValueFromGeneral(ABPair filter)
    {
      switch ((ABID)filter.Question.QuestionID)
      {
        case ABID.CONTRACTOR:
          return ContactAB.ContactAB.GetNextValueFromContractor(_woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Contractor, filter, this._question, this._abEnum, out this._answer);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// With no further pair and question CATEGORY, this steps through category codes. With a
    /// CATEGORY pair ending the chain, it steps through that category's items.
    /// </summary>
    private ABStatus GetNextValueFromCategory(ABPair filter)
    {
      // Get the next filter
      ABPair next1 = filter.Next;
      if (next1 == null)
      {
        // Get the next category
        if (QuestionID == ABID.CATEGORY)
        {
          // Get the next Category
          string last = (string)_abEnum.LastAnswer;
          // The previous code is read from LastAnswer and the accumulator returns the category
          // after it; the new code is written back so the next call continues from there.
          WorkOrderCategoryInfo info = (WorkOrderCategoryInfo)_woAccum.GetNextCategory(last);
          if (info == null)
            return ABStatus.NotFound;

          _answer = info.Cat;
          _abEnum.LastAnswer = _answer;
          return ABStatus.OK;
        }

        return ABStatus.NotHandled;
      }

      switch ((ABID)next1.Question.QuestionID)
      {
        case ABID.CATEGORY:
          {
            // Check end of filter
            if (next1.Next != null)
              return ABStatus.NotHandled;

            // Get the category code
            string cat = next1.Answer.GetString();
            return GetNextValueFromCategory(cat);
          }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Item positions are the enumerator's ItemNum itself: for a category with 3 items, ItemNum 0,
    /// 1 and 2 are answered and 3 gives NotFound.
    /// </summary>
    private ABStatus GetNextValueFromCategory(string cat)
    {
      // Check questin ID
      switch (QuestionID)
      {
        case ABID.ITEM:
          {
            WorkOrderCategoryInfo info = (WorkOrderCategoryInfo)_woAccum.GetCategory(cat);
            if (info == null)
              return ABStatus.InvalidAnswer;      // Previous must have set this

            if (_abEnum.ItemNum < info.Count)
            {
              _answer = _abEnum.ItemNum;
              return ABStatus.OK;
            }
            else
              return ABStatus.NotFound;
          }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// With no further pair and question GROUPING, this steps through grouping IDs. With a GROUPING
    /// pair ending the chain, it steps through that grouping's items.
    /// </summary>
    private ABStatus GetNextValueFromGrouping(ABPair filter)
    {
      // Get the next filter
      ABPair next1 = filter.Next;
      if (next1 == null)
      {
        // Get the next grouping
        if (QuestionID == ABID.GROUPING)
        {
          // On the first step (ItemNum 0) LastAnswer is not read and -1 is passed as the previous
          // grouping ID.
          int last = (_abEnum.ItemNum != 0) ? (int)_abEnum.LastAnswer : -1;
          GroupingInfo grp = _woAccum.GetNextGroup(last);
          if (grp == null)
            return ABStatus.NotFound;

          _answer = grp.GrpID;

          _abEnum.LastAnswer = _answer;
          return ABStatus.OK;
        }

        return ABStatus.NotHandled;
      }

      switch ((ABID)next1.Question.QuestionID)
      {
        case ABID.GROUPING:
          {
            // Check end of filter
            if (next1.Next != null)
              return ABStatus.NotHandled;

            // Get the grouping ID
            int grpID = next1.Answer.GetInt();
            return GetNextValueFromGrouping(grpID);
          }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Answers each item position while ItemNum is below the group's count, and advances
    /// _grpLineItemCounter as a side effect for GetItemValue to read.
    /// </summary>
    private ABStatus GetNextValueFromGrouping(int grpID)
    {
      // Check Question ID
      switch (QuestionID)
      {
        case ABID.ITEM:
          {
            // Get group
            GroupingInfo grp = _woAccum.GetGroup(grpID);
            if (grp == null)
              return ABStatus.InvalidAnswer;      // Previous must have set this

            int linI = _abEnum.ItemNum;
            // The visible line number restarts whenever a grouping's enumeration starts at
            // position 0.
            if(linI == 0)
            {
              _grpLineItemCounter = 0;
            }

            if (linI < grp.Count)
            {
              _answer = linI;
              //Question ID would be LINE_ITEM_NUM
              ItemInfo item = (ItemInfo)grp.GetItem(linI);
              // Only normal items advance the visible line number, so notes and other item types
              // do not consume a number. For items Item, Note, Item the numbers read 1, 1, 2.
              if (item != null && item.ItemType == TransferItemType.Item)
                _grpLineItemCounter++;

              return ABStatus.OK;
            }
            else
            {
              return ABStatus.NotFound;
            }
          }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Answers the addon indexes 0 to CatSpecificAddonCount minus 1 in turn: with 2 addons, ItemNum
    /// 0 and 1 are OK and 2 is NotFound.
    /// </summary>
    private ABStatus GetNextValueFromCategoryAddons(ABPair filter)
    {
      // This must be my last filter
      if (filter.Next != null)
        return ABStatus.NotHandled;

      // Check Question ID
      if (QuestionID == ABID.CATEGORY_ADDON)
      {
        if (_abEnum.ItemNum >= _woAccum.CatSpecificAddonCount)
          return ABStatus.NotFound;

        _answer = _abEnum.ItemNum;
        return ABStatus.OK;
      }

      return ABStatus.NotHandled;
    }

    #endregion AnswerBase Implementation
  }
}
