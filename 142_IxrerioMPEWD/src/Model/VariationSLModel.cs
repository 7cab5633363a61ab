/*
 * Builds and drives a smart list of price variations for one cat/sel/act item. Initialize checks
 * the params, sets the window title, sets up columns and buttons, then calls GetData. GetData
 * gathers the price list entry, when one is found, plus matching sum items into _varDataArray, and
 * turns them into sorted rows with two heading rows. Selecting exactly one row enables Info. OK
 * turns the selected row back into the params' TrItem and raises CloseDialog, while Info opens an
 * item activity view for the selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Text.RegularExpressions;
using Interfaces = Core.Interface.ITables;
using InspRes = Ixrerio.Data.InspRes;
using Res = Ixrerio.Data.Res.RS;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.SmartListRows;


namespace Ixrerio.MP.EWD.Model
{
  /// <summary>
  /// Callers should check Proceed after construction: when it is false, no columns, buttons or rows
  /// were set up.
  /// </summary>
  public class VariationSLModel : SmartListModel
  {
    #region private data fields

    /// <summary>
    /// Shared with the caller in both directions: OK writes the chosen item into TrItem and sets
    /// FromPL.
    /// </summary>
    VariationSLParams _params;

    /// <summary>
    /// Appended to by AddVariation in discovery order: the price list entry first with sumID 0 when
    /// found, then sum items with their own IDs.
    /// </summary>
    List<VariationData> _varDataArray = new List<VariationData>();

    #endregion

    #region construction

    public VariationSLModel(VariationSLParams slParams, SLFlags flags)
    {
      _params = slParams;
      // Flags are OR-ed in, so flags already set on the base stay set.
      this.Flags |= flags;

      // Runs during construction, so rows are fetched before the constructor returns.
      Initialize();
    }

    #endregion

    #region internal properties

    internal VariationSLParams Params
    {
      get { return _params; }
    }

    #endregion

    #region public properties

    public Result DialogResult { get; set; }

    public string WindowText { get; set; }

    /// <summary>
    /// Raised by Close after DialogResult is set; nothing happens when no handler is attached.
    /// </summary>
    internal event VoidDelegate CloseDialog;

    public bool Proceed { get; set; }

    #endregion

    #region public actions 

    /// <summary>
    /// Assigned from outside this class; OnInfo passes it the presenter through
    /// SysAction.RunAction.
    /// </summary>
    public Action<ItemActivityPresenter> ShowItemActivityView;

    #endregion

    #region private fields

    /// <summary>
    /// Created in InitButtons; enabled or disabled by RowSelectionChanged.
    /// </summary>
    ButtonController _infoButton;

    #endregion

    #region private methods

    void Initialize()
    {
      // All three keys are needed to name the item and to search sums. A null or empty one leaves
      // Proceed false and skips all list setup.
      if (String.IsNullOrEmpty(_params.Cat)
          || String.IsNullOrEmpty(_params.Sel)
          || String.IsNullOrEmpty(_params.Act))
      {
        this.Proceed = false;
        return;
      }

      string cat = _params.EdPL.Translator.CatCodeToDisplay(_params.Cat);
      string sel = _params.EdPL.Translator.SelCodeToDisplay(_params.Cat, _params.Sel);
      // The title uses the display forms of cat and sel but the raw Act code.
      WindowText = Res.EWD2_VARIATION_LIST_(cat, sel, _params.Act);

      InitSmartList();

      // RefreshList receives the sorted rows that GetData builds.
      GetData(RefreshList);

      this.Proceed = true;
    }


    void InitSmartList()
    {
      InitColumns();
      InitButtons();
      RemoveCutCopyPasteDuplicate();

      this.ShowSearchPanel = false;
      this.ShowComboBox = false;
    }


    void InitButtons()
    {
      // OK button
      OkButton.IsEnabled = false;

      // Info button
      _infoButton = new ButtonController(true, Core.Data.Res.RS.INFO, OnInfo) { IsEnabled = false, };
      // Info starts disabled and is placed relative to OptionsButton.
      ButtonList.InsertButton(_infoButton, OptionsButton, true);

      // Remove the standard buttons that we don't need for this smart list
      RemoveButtons(new ButtonController[] { OpenButton, AddButton, ViewButton, DeleteButton, EditButton });
    }


    void InitColumns()
    {
      // Key columns with empty captions. GetData orders rows by the SumID string, and HeadID
      // separates heading rows (0) from data rows (1).
      SumIDCol = new SmartListColumn("SumID", string.Empty, typeof(int), false, false, false
            , false, false, true);
      this.ColumnsList.Add(SumIDCol);

      HeadIDCol = new SmartListColumn("HeadID", string.Empty, typeof(int), false, false
            , false, false, false, true);
      this.ColumnsList.Add(HeadIDCol);

      DescCol = new SmartListColumn("Desc", Res.EWD2_DESCRIPTION, typeof(string), true, false
            , false, true, true, true) { Width = 305 };
      this.ColumnsList.Add(DescCol);

      UnitsCol = new SmartListColumn("Units", Res.EWD2_UNITS, typeof(string), true, false
            , false, true, true, true) { Width = 55 };
      this.ColumnsList.Add(UnitsCol);

      UnitPriceCol = new SmartListColumn("UnitPrice", Res.EWD2_UNIT_PRICE, typeof(Double),
            false, false, false, true, true, true) { Width = 75 };
      this.ColumnsList.Add(UnitPriceCol);

      PriceAttrCol = new SmartListColumn("PriceAttr", Res.EWD2_PRICE_ATTRS, typeof(Double)
            , false, false, false, true, true, true) { Width = 240 };
      this.ColumnsList.Add(PriceAttrCol);

      // The Green column shows only when the green price list feature is available; otherwise
      // AlwaysHidden keeps it out of view.
      bool visible = false;
      if (_params.EdPL.ED.Xm8State.IsAvailable(AvailableEnum.GreenPriceList))
      {
        visible = true;
      }
      GreenCol = new SmartListColumn("Green", Res.EWD2_GREEN, typeof(Boolean)
            , false, false, false, false, visible, true) { AlwaysHidden = !visible, Width = 40 };
      this.ColumnsList.Add(GreenCol);
    }


    protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
    {
      // set up the prime search for the Variation items (specific component, specific PL item,
      //  source of the variation -- which is the item picked in the apbb list)
      // get the transfer item for the prime search
      bool primeFound = false;
      // If no price list entry is found, primeTrItem stays freshly created, yet
      // FillVarDataArrayFromSum still compares its FromComponent flag with each sum.
      TransferItemDoc primeTrItem = TransferItemDoc.Create();
      EstData ed = _params.EdPL.ED; 
      var plDoc = _params.EdPL.PL;
      if (ed.PriceListAvailable)
      {
        // Component items are looked up by division and component code; other items by cat/sel/act
        // as used in the estimate. Either way, a success is added with sumID 0, and primeFound
        // makes later sums match against it.
        if (_params.FromComponent)
        {
          // EWD point to PL item it came from
          Ixrerio.Data.PLDoc.ComponentDoc cmpDoc;
          if (plDoc.GetComponent(this._params.Div, this._params.CmpCode, out cmpDoc)
            && (primeTrItem.GetFromComponent(ed.Xm8State, ed, plDoc, _params.GrpID, cmpDoc
                                    , ItemFlags.ItemInfo | ItemFlags.VariationCheck, ed.IsTAM) == ErrorStatus.Success))
          {
            primeFound = true;
            AddVariation(primeTrItem, 0);
          }
        }
        else if (primeTrItem.GetFromPLAsUsedInEstimate(ed.Xm8State
                  , ed, plDoc, _params.GrpID, _params.Cat, _params.Sel, _params.Act
                  , ItemFlags.ItemInfo | ItemFlags.PLItemStats | ItemFlags.VariationCheck) == ErrorStatus.Success)
        {
          primeFound = true;
          AddVariation(primeTrItem, 0);
        }
      }

      // search for variations that match all criteria with the selected act
      FillVarDataArrayFromSum(_params.Cat, _params.Sel, _params.Act, _params.Act, _params.MilItemID, primeFound, primeTrItem);

      // if act is '+' or '-' then we search for the matching apbb items to be sure those get included from the task piecework already picked
      if (_params.Act == "+" || _params.Act == "-")
      {
        // Sums stored with act '&' are searched as well, but they are loaded and priced with the
        // selected '+' or '-' act.
        FillVarDataArrayFromSum(_params.Cat, _params.Sel, "&", _params.Act, _params.MilItemID, primeFound, primeTrItem);
      }


      // fill the VariationSL row list
      var rows = new List<VariationSLRow>();

      // Both flags are set on the first pass, so each heading row is added once whenever at least
      // one variation exists, and an empty list gets no headings.
      bool plItemDone = false;
      bool sumItemDone = false;
      foreach (VariationData varData in _varDataArray)
      {
        string sumId;
        // Sort keys group the rows: "0" is the PL heading, "1" plus six-wide 0 is the price list
        // item, "2" is the summary heading, and "3" plus the six-wide sum ID is a sum item. For
        // example, sum ID 42 gives "3    42".
        if (varData.sumID == 0)
        {
          sumId = string.Format("1{0,6:D}", 0);	// PriceList Item
        }
        else
        {
          sumId = string.Format("3{0,6:D}", varData.sumID);	// Sum Item
        }

        string desc = _params.EdPL.Translator.ItemDescToDisplay(varData.trItem.Cat, varData.trItem.Sel, varData.trItem.Desc);
        bool green = varData.trItem.Green;

        // Data rows carry head 1; the heading rows below override it with 0.
        int head = 1;
        string attributes = TransferItemDoc.GetPriceAttrString(varData.trItem, " / "
              , _params.EdPL.ED.Xm8State.IsAvailable(AvailableEnum.AssemblyCode));
        string sumId2 = sumId;
        double unitPrice = varData.unitPrc;
        string units = _params.EdPL.Translator.UnitCodeToDisplay(varData.trItem.Unit);
        VariationSLRow row = new VariationSLRow(sumId2, head, desc, units, unitPrice, attributes, green);
        rows.Add(row);

        if (!plItemDone)
        {
          desc = Res.EWD2_PL_ITEMS;
          head = 0;
          sumId2 = "0";
          green = false;
          attributes = string.Empty;
          units = string.Empty;
          unitPrice = 0.0;
          plItemDone = true;
          VariationSLRow plHeadRow = new VariationSLRow(sumId2, head, desc, units, unitPrice, attributes, green);
          rows.Add(plHeadRow);
        }

        if (!sumItemDone)
        {
          desc = Res.EWD2_SUMMARY_ITEMS;
          head = 0;
          sumId2 = "2";
          green = false;
          attributes = string.Empty;
          units = string.Empty;
          unitPrice = 0.0;
          sumItemDone = true;
          VariationSLRow plHeadRow = new VariationSLRow(sumId2, head, desc, units, unitPrice, attributes, green);
          rows.Add(plHeadRow);
        }
      }

      // Ordering by the SumID string puts each heading ahead of its group, because the leading
      // digits 0 to 3 decide the order.
      IEnumerable<SmartListRow> cslRows = from r in rows orderby r.SumID select (SmartListRow)r;
      OnGetDataComplete(cslRows);
    }

    public override void RowSelectionChanged()
    {
      int c = 0;
      // GetSelectedRows may be unset; then the count stays 0 and Info stays disabled.
      if (GetSelectedRows != null) c = GetSelectedRows().Count;
      _infoButton.IsEnabled = (c == 1);

      base.RowSelectionChanged();
    }


    void AddVariation([NotNull] TransferItemDoc trItem, int sumID)
    {
      VariationData variationData = new VariationData();
      variationData.trItem = trItem;
      // The unit price always uses the selected act and the estimate's unit-price decimal places,
      // for sum items as well as the price list item.
      variationData.unitPrc = trItem.GetUnitPrice(_params.Act, _params.EdPL.ED.QuickLookup.UnitPriceDecPlaces);
      variationData.sumID = sumID;
      _varDataArray.Add(variationData);
    }


    private void FillVarDataArrayFromSum(string searchCat, string searchSel, string searchAct, string act
                                       , decimal milItemID, bool plItemFound, [NotNull] TransferItemDoc plTrItem)
    {
      EstimateDoc ed = _params.EdPL.ED;
      SumItemDoc sumItem;
      // Walks every sum matching the search keys. Each candidate is loaded with act, which can
      // differ from searchAct. It is kept only if its FromComponent flag equals plTrItem's, if it
      // gives a non-zero Match when a price list item was found, and if its search result item is
      // milItemID.
      if (ed.GetFirstSum(searchCat, searchSel, searchAct, null, 0, out sumItem))
      {
        TransferItemDoc sumTrItem;
        do
        {
          sumTrItem = TransferItemDoc.Create();
          sumTrItem.GetFromSum(_params.EdPL.ED, sumItem, act
                          , ItemFlags.ItemInfo | ItemFlags.VariationCheck);

          if (sumTrItem.FromComponent == plTrItem.FromComponent)
          {
            sumTrItem.SketchAlgorithmType = 0;
            // With no price list item found, every sum passes this step and only the item ID check
            // remains.
            if (!plItemFound || sumTrItem.Match(plTrItem, ItemFlags.ItemInfo | ItemFlags.VariationCheck) != 0)
            {
              if (milItemID == sumItem.SearchResultItem.ItemID)
              {
                AddVariation(sumTrItem, sumItem.ID);
              }
            }
          }
        } while (ed.GetNextSum(searchCat, searchSel, searchAct, null, 0, sumItem, out sumItem));
      }
    }


    void GetTransferItemFromCurrentSelection(TransferItemDoc trItem)
    {
      // Only the first selected row is used; with none selected, trItem and FromPL are left
      // unchanged.
      List<SmartListRow> rows = GetSelectedRows();
      if (rows.Count > 0)
      {
        VariationSLRow row = rows[0] as VariationSLRow;

        // sumID is stored as a string with format "1NNNNNN"
        string sumID = row.SumID;
        int sumItemID;
        // The leading group digit is dropped and the remainder parsed. On success, "3    42" gives
        // 42 and takes the sum path, while "1     0" gives 0 and takes the price list path. A
        // failed parse returns without touching trItem.
        if (!SysConvert.StringToInt(sumID.Substring(1), out sumItemID))
        {
          return;
        }

        EstData ed = _params.EdPL.ED;
        if (sumItemID > 0)
        {
          // we have a sum item
          trItem.GetFromSum(ed, sumItemID, _params.Act, ItemFlags.ItemInfo | ItemFlags.EstLevelStats | ItemFlags.VariationCheck);

          // get item PL stats
          if (_params.EdPL.PL != null && !trItem.FromComponent)
            trItem.GetFromPriceList(_params.EdPL.PL, trItem.Cat, trItem.Sel, trItem.Act
                  , ItemFlags.PLItemStats, LaborEfficienciesType.None);
          // FromPL tells the caller which kind of row was chosen; it is set only after a row's ID
          // parses.
          _params.FromPL = false;
          return;
        }

        // we have a price list item
        trItem.GetFromPLAsUsedInEstimate(ed.Xm8State, ed, _params.EdPL.PL, _params.GrpID, _params.Cat, _params.Sel, _params.Act
                  , ItemFlags.ItemInfo | ItemFlags.PLItemStats | ItemFlags.VariationCheck);
        _params.FromPL = true;
      }
    }

    #endregion

    #region column properties

    internal SmartListColumn SumIDCol { get; set; }
    internal SmartListColumn HeadIDCol  { get; set; }
    internal SmartListColumn DescCol  { get; set; }
    internal SmartListColumn UnitsCol  { get; set; }
    internal SmartListColumn UnitPriceCol  { get; set; }
    internal SmartListColumn PriceAttrCol  { get; set; }
    internal SmartListColumn GreenCol  { get; set; }

    #endregion

    #region button handlers

    protected override void OnOk()
    {
      // The caller's TrItem is filled before closing, so the dialog owner can read it once
      // DialogResult is OK.
      GetTransferItemFromCurrentSelection(_params.TrItem);
      Close(Result.OK);
    }

    protected override void OnCancel()
    {
      Close(Result.Cancel);
    }

    private void Close(Result dialogResult)
    {
      DialogResult = dialogResult;
      // DialogResult is assigned first so CloseDialog handlers see the outcome.
      if (CloseDialog != null) CloseDialog();
    }

    private void OnInfo()
    {
      TransferItemDoc trItem = TransferItemDoc.Create();
      GetTransferItemFromCurrentSelection(trItem);
      string act = trItem.Act;
      // Items with act '&' look up their activity under '+'; if no activity exists for the act,
      // Info does nothing.
      if (act == "&") act = "+";
      TransferItemActivityDoc itemActivity;      
      if (!trItem.ItemActivities.Get(act, out itemActivity)) return;

      ItemActivityModel model = new ItemActivityModel(
                                    _params.EdPL.ED.Xm8State, true, trItem, itemActivity, _params.EdPL.PL,
                                    _params.EdPL);
      ItemActivityPresenter presenter = new ItemActivityPresenter(model);
      // The model only builds the presenter; showing it is left to whoever assigned
      // ShowItemActivityView.
      Core.Sys.SysAction.RunAction(ShowItemActivityView, presenter);
    }

    #endregion
  }
}
