/*
 * Holds the editable state of a unit price dialog for one transfer item. It edits the
 * TransferItemDoc in place and picks one or two item activities from it: an "&" item is split into
 * its "+" and "-" activities. Their unit prices are shown through two CalcBoxModel instances. The
 * constructor and ResetTrItem record baseline trades, adjustments and prices. Price box changes
 * flow through validation, RecalcPrices and the ShowWarning and UpdateTransferItemChanged
 * callbacks. The Validate* and Reset* pairs compare against or restore those baselines,
 * ClearChanges undoes edits from a clone of the starting item, and Cleanup detaches the price box
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Core.MP.Model;
using Core.Rpt.Print;
using Core.Sys;
using Core.Data.Estimation;
using Core.Interface.IDatabase;
using Core.Interface.ITables;

using Sketch.Interface;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model;

using SLFlags = Core.MP.Model.SmartListModel.SLFlags;

namespace Ixrerio.MP.EWD.Model {
  /// <summary>
  /// Most setters raise PropertyChanged through OnChange; programmatic price box updates are
  /// shielded from validation by _disableValidation.
  /// </summary>
  public class UnitPriceControlModel : Core.Sys.IModel, INotifyPropertyChanged {
    #region Fields

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Invoked by ValidatePriceField with the message from CheckForUnitTooLarge; it may be left
    /// null.
    /// </summary>
    public Action<string> ShowWarning;
    /// <summary>
    /// Raised through SafeCallUpdateTransferItem after unit fields are refreshed, a trade is
    /// reassociated, a price box is validated or the item is reset.
    /// </summary>
    public Action UpdateTransferItemChanged;

    private bool _initiallyIsHomeowner;
    /// <summary>
    /// Baseline for CreditChanged in SaveData; ResetTrItem refreshes it.
    /// </summary>
    private bool _initiallyIsCreditItem;

    /// <summary>
    /// Clone taken before any edit, because TrItemSource itself is changed in place; ClearChanges
    /// reads the flags and per-activity prices back from it.
    /// </summary>
    private TransferItemDoc _originalItem;
    /// <summary>
    /// Display trade codes captured at construction or in ResetTrItem; ClearChanges converts them
    /// back to component codes to restore the trades.
    /// </summary>
    private string _originalActivityTrade;
    private string _originalSecondaryActTrade;

    /// <summary>
    /// True only while ActivityPriceValue or SecondaryActPriceValue pushes a value into a box, so a
    /// ValueChanged raised by that assignment returns early instead of recalculating totals.
    /// </summary>
    private bool _disableValidation = false;

    /// <summary>
    /// Set for the duration of ResetTrItem so SaveData leaves CreditChanged untouched.
    /// </summary>
    private bool _resetting = false;

    #region original field values

    /// <summary>
    /// Baselines for the Validate* checks, CheckPriceChanges and the Reset* methods; the price
    /// baselines are overwritten on every SetUnitFieldData call.
    /// </summary>
    protected double _origMktCond1;
    protected double _origMktCond2;
    protected double _origHomeAdj1;
    protected double _origHomeAdj2;
    protected double _origActivityPrice;
    protected double _origSecondaryActPrice;

    #endregion // original field values

    #region protected fields

    /// <summary>
    /// Primary activity: "+" when the item activity is "&amp;", otherwise the item's own activity.
    /// _trItemAct2 is the "-" activity for "&amp;" and null otherwise.
    /// </summary>
    protected TransferItemActivityDoc _trItemAct1;
    protected TransferItemActivityDoc _trItemAct2;
    /// <summary>
    /// Built lazily by GetPriceNoteData; it stays null until UsePrice is set false or a price note
    /// list model is requested.
    /// </summary>
    protected IProfileLists _priceNoteList;

    #endregion // protected fields

    #region private fields

    private bool _priceRadioChecked;
    private string _secondaryActTrade;
    private string _activityTrade;

    #endregion // private fields

    #endregion // Fields

    #region Constructors

    /// <summary>
    /// Order matters here: the calc boxes must exist before SetUnitFieldData writes into them, and
    /// SetTransferItems must pick the activities before their trades and adjustments are read.
    /// </summary>
    public UnitPriceControlModel(
      [NotNull] EDPL edpl,
      [NotNull] TransferItemDoc source,
      bool viewOnly,
      bool isQuickEntry,
      EditMode mode) {

      EstimateDataPL = edpl;
      EstData = edpl.ED;
      this.Xm8State = EstData.Xm8State;
      this.ViewOnly = viewOnly;
      IsQuickEntry = isQuickEntry;
      this.Mode = mode;

      this.CustomActivity = false;

      // for the credit item warning.
      _initiallyIsHomeowner = source.Homeowner;
      _initiallyIsCreditItem = source.CreditItem;
      // _initiallyIsHomeowner is captured alongside; only the credit flag is compared later, in
      // SaveData.
      this._originalItem = source.Clone();

      TrItemSource = source;

      // intitialize itemActivities
      _trItemAct1 = null;
      _trItemAct2 = null;

      // Taxes
      this.ContainsMultipleTaxJobTypes = EstData.Prm.SalesTaxes.ContainsMultTaxJobTypes;
      // Must precede SetUnitFieldData (called from both SetUnitFieldOnPriv and directly), which
      // writes into these boxes.
      this.InitializeSubModels();
      SetTransferItems();

      if (_trItemAct1 != null) {
        _originalActivityTrade = SetActTradeField(_trItemAct1);
      }
      if (_trItemAct2 != null) {
        _originalSecondaryActTrade = SetActTradeField(_trItemAct2);
      }

      Activity = TrItemSource.Act;

      if (_trItemAct1 != null) {
        _origMktCond1 = _trItemAct1.MarketConditions;
        _origHomeAdj1 = _trItemAct1.HomeownerAdjustment;
      }

      // Secondary baselines are only taken for an "&" item; otherwise they stay 0.
      if (Activity == "&" && _trItemAct2 != null) {
        _origMktCond2 = _trItemAct2.MarketConditions;
        _origHomeAdj2 = _trItemAct2.HomeownerAdjustment;
      }

      // A nonzero add-on anywhere in the estimate makes IsOverheadAndProfitItem true even without
      // the adjustment capability.
      HasOPValues = !EstData.IsAddonsAllZero();
      // Can go through the WorkPerformedBy setter and change the item's ownership, so it runs
      // before the final SetUnitFieldData.
      SetUnitFieldOnPriv();
      SetUnitFieldData();

      // The price option starts selected only when the item has no price note; otherwise the
      // setter loads the price note list.
      UsePrice = PriceNote.Length < 1;

      // event handlers
      this.ActivityPriceCalcBox.ValueChanged += this.ActivityPriceCalcBox_ValueChanged;
      // Handlers are attached last, after the initial values are in the boxes.
      this.SecondaryActPriceCalcBox.ValueChanged += this.SecondaryActPriceCalcBox_ValueChanged;

    }

    private void InitializeSubModels() {
      // Both boxes accept 0 to 9999999.99 and use the estimate's unit price decimal places;
      // negative prices are entered as their absolute value.
      this.ActivityPriceCalcBox = new CalcBoxModel() {
        NumDecimalPlaces = this.EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces,
        NumDigits = 27,
        MaxValue = 9999999.99,
        MinValue = 0
      };

      this.SecondaryActPriceCalcBox = new CalcBoxModel() {
        NumDecimalPlaces = this.EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces,
        NumDigits = 27,
        MaxValue = 9999999.99,
        MinValue = 0
      };
    }

    #endregion // Constructors

    #region Properties
    internal bool IsQuickEntry { get; private set; }

    /// <summary>
    /// Reads go straight to the box; writes are wrapped in _disableValidation so they do not
    /// trigger RecalcPrices.
    /// </summary>
    private double ActivityPriceValue {
      get { return ActivityPriceCalcBox.DoubleVal; }
      set {
        _disableValidation = true;
        ActivityPriceCalcBox.DoubleVal = value;
        _disableValidation = false;
      }
    }
    private double SecondaryActPriceValue {
      get { return SecondaryActPriceCalcBox.DoubleVal; }
      set {
        _disableValidation = true;
        SecondaryActPriceCalcBox.DoubleVal = value;
        _disableValidation = false;
      }
    }
    public bool DialogAccepted { get; internal set; }

    public bool CreditChanged { get; internal set; }

    public TransferItemDoc TrItemSource { get; private set; }

    internal Ixrerio.Interface.ITables.Translator Translator {
      get { return EstimateDataPL.Translator; }
    }

    /// <summary>
    /// When one of these is true, the matching Validate* method accepts the value without checking;
    /// ResetNegatives clears all four together.
    /// </summary>
    internal bool AllowNegMarketCondAdjActivity { get; set; }
    internal bool AllowNegHomeownerAdjActivity { get; set; }
    internal bool AllowNegMarketCondAdjSecondaryAct { get; set; }
    internal bool AllowNegHomeownerAdjSecondaryAct { get; set; }

    internal EstData EstData { get; private set; }

    protected internal bool ViewOnly { get; protected set; }

    internal IXm8State Xm8State { get; private set; }

    internal CalcBoxModel ActivityPriceCalcBox { get; private set; }
    internal CalcBoxModel SecondaryActPriceCalcBox { get; private set; }

    internal bool HasOPValues { get; private set; }

    internal EditMode Mode { get; set; }

    protected internal string Activity { get; protected set; }

    protected internal bool CustomActivity { get; protected set; }

    protected internal bool ContainsMultipleTaxJobTypes { get; protected set; }

    internal string[] DisplayTradeList { get; private set; }

    internal ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions { get; set; }
    internal int LaborMinimumSelectedIndex { get; set; }

    #endregion // Properties

    #region Methods

    /// <summary>
    /// Calls onComplete with null when the price note list has not been loaded yet, rather than
    /// loading it here.
    /// </summary>
    internal virtual void GetAvailablePriceNotesAsync(Action<ObservableCollection<string>> onComplete) {
      if (null == _priceNoteList) {
        onComplete(null);
        return;
      }

      this._priceNoteList.GetItemsAsync(ProfileListType.PriceNotes, onComplete);
    }

    internal WorkPerformType WorkPerformedBy {
      // Homeowner wins over subcontractor, and each flag counts only when Xm8State offers that
      // capability; anything else reads as Contractor.
      get {
        if (TrItemSource.Homeowner && this.Xm8State.IsAvailable(AvailableEnum.CanRepairByHomeowner)) {
          return WorkPerformType.Homeowner;
        }
        if (TrItemSource.SubContractor && this.Xm8State.IsAvailable(AvailableEnum.CanRepairBySubcontractor) ) {
          return WorkPerformType.SubContractor;
        }
        return WorkPerformType.Contractor;
      }
      // Does nothing unless at least one of the two capabilities is available. Choosing
      // subcontractor also clears homeowner. Choosing contractor clears whichever flag is set and
      // recomputes labor burden. Every accepted change refreshes the price boxes and trades.
      set {
        if (this.Xm8State.IsAvailable(AvailableEnum.CanRepairByHomeowner) || this.Xm8State.IsAvailable(AvailableEnum.CanRepairBySubcontractor)) {
          if (this.Xm8State.IsAvailable(AvailableEnum.CanRepairByHomeowner) && WorkPerformType.Homeowner == value) {
            TrItemSource.SetRepairedByHomeowner(Xm8State, EstData, true, true);
          }
          else if (this.Xm8State.IsAvailable(AvailableEnum.CanRepairBySubcontractor) && WorkPerformType.SubContractor == value) {
            TrItemSource.SetRepairedBySubcontractor(true, EstData.QuickLookup.UnitPriceDecPlaces);
            TrItemSource.SetRepairedByHomeowner(Xm8State, EstData, false, true);
          }
          else {
            // remove ownership constraints
            if (TrItemSource.SubContractor) {
              TrItemSource.SetRepairedBySubcontractor(false, EstData.QuickLookup.UnitPriceDecPlaces);
            }
            else {
              TrItemSource.SetRepairedByHomeowner(Xm8State, EstData, false, true);
            }

            // For an item still marked homeowner, RawOPable is reloaded from the price list entry
            // with the same category, selection and activity; a failed lookup leaves it as is.
            if (TrItemSource.Homeowner && EstimateDataPL.PriceListAvailable) {
              TransferItemDoc itemFromPL = TransferItemDoc.Create();
              if (ErrorStatus.Success == itemFromPL.GetFromPriceList(EstimateDataPL.PL, TrItemSource.Cat, TrItemSource.Sel, TrItemSource.Act, default(ItemFlags), LaborEfficienciesType.NonConstruction)) {
                TrItemSource.RawOPable = itemFromPL.RawOPable;
              }
            }

            // Assumes a primary activity exists, which SetTransferItems provides by creating
            // missing activities.
            _trItemAct1.RecomputeLabBurForProjItemAct(EstData);
            if (_trItemAct2 != null) {
              _trItemAct2.RecomputeLabBurForProjItemAct(EstData);
            }
          }
          
          SetUnitFieldData();
        }
      }
    }

    public EDPL EstimateDataPL { get; private set; }

    /// <summary>
    /// Reads false when credit items are not available, whatever the stored flag. The setter raises
    /// the change even when the capability blocks the write, so a bound control can fall back.
    /// </summary>
    internal bool IsCreditItem {
      get { return this.Xm8State.IsAvailable(AvailableEnum.CanDoCreditItems) && TrItemSource.CreditItem; }
      set {

        if (value != TrItemSource.CreditItem) {
          if (this.Xm8State.IsAvailable(AvailableEnum.CanDoCreditItems)) {
            TrItemSource.CreditItem = value;
          }
          OnChange("IsCreditItem");
        }
      }
    }

    /// <summary>
    /// Turning the price option off loads the price note list the first time.
    /// </summary>
    internal bool UsePrice {
      get { return _priceRadioChecked; }
      set {
        _priceRadioChecked = value;
        if (!_priceRadioChecked && _priceNoteList == null) {
          GetPriceNoteData();
        }
        OnChange("UsePrice");
      }
    }

    internal bool IsTaxed {
      get { return TrItemSource.Taxable; }
      set {
        if (value != this.IsTaxed) {
          TrItemSource.Taxable = value;
          this.OnChange("IsTaxed");
        }
      }
    }

    internal bool IsOverheadAndProfitItem {
      get { return HasOPValues || this.Xm8State.IsAvailable(AvailableEnum.CanEnterOverheadAndProfitAdjustment); }
    }

    /// <summary>
    /// Reads OPable but writes RawOPable. The write is ignored for homeowner items and when neither
    /// add-ons nor the O&amp;P adjustment capability apply.
    /// </summary>
    internal bool UseOverheadAndProfit {
      get { return TrItemSource.OPable; }
      set {
        if (IsOverheadAndProfitItem && !TrItemSource.Homeowner) {
          TrItemSource.RawOPable = value;
        }
      }
    }

    protected internal string SecondaryActTrade {
      get { return _secondaryActTrade; }
      protected set {
        _secondaryActTrade = value;
        OnChange("SecondaryActTrade");
      }
    }

    protected internal string ActivityTrade {
      get { return _activityTrade; }
      protected set {
        _activityTrade = value;
        OnChange("ActivityTrade");
      }
    }

    internal string PriceNote {
      get { return TrItemSource.PriceNote; }
      set {
        TrItemSource.PriceNote = value;
        OnChange("PriceNote");
      }
    }
    #endregion // Methods

    #region Methods

    #region General

    internal bool IsAvailable(AvailableEnum availEnum) {
      return this.Xm8State.IsAvailable(availEnum);
    }

    /// <summary>
    /// A trade smart list needs an activity, a labor code on it and a loaded price list.
    /// </summary>
    internal bool IsActivityTradeSmartListAvailable() {
      return IsSmartListAvail(_trItemAct1);
    }

    internal bool IsSecondaryActTradeSmartListAvailable() {
      return IsSmartListAvail(_trItemAct2);
    }

    /// <summary>
    /// Assumes _trItemAct1 is set.
    /// </summary>
    [NotNull]
    internal ItemActivityModel GetPrimaryItemActivityModel() {
      return GetItemActivityModel(_trItemAct1.Act);
    }

    /// <summary>
    /// A lone "-" activity is also offered as the secondary model; otherwise null is returned when
    /// there is no second activity.
    /// </summary>
    [CanBeNull]
    internal ItemActivityModel GetSecondaryItemActivityModel() {
      if (_trItemAct2 == null && _trItemAct1 != null && "-" == _trItemAct1.Act) {
        return GetItemActivityModel(_trItemAct1.Act);
      }
      return (_trItemAct2 == null) ? null : GetItemActivityModel(_trItemAct2.Act);
    }

    internal PriceNoteListModel GetPriceNoteListModel() {
      SLFlags flags = 0;

      // View-only dialogs get a read-only list that ignores the modify-allowed setting; the list
      // is loaded on demand first.
      if (ViewOnly) flags |= SLFlags.SL_READ_ONLY | SLFlags.IgnoreModifyAllowed;
      if (_priceNoteList == null) GetPriceNoteData();

      var model = new PriceNoteListModel(_priceNoteList) {
        Flags = flags
      };
      return model;
    }

    /// <summary>
    /// Copies the edited activity clone back into the item's activity with the same code; an
    /// unknown code does nothing. When editable, it rebinds the activities, takes their current
    /// adjustments as the new baselines and refreshes the price boxes.
    /// </summary>
    internal void UpdateItemActivity(ItemActivityModel iaModel) {
      var act = iaModel.TransferItemActivityDoc.Act;
      TransferItemActivityDoc transferItemActivityDoc;
      var itemActivities = TrItemSource.ItemActivities;
      bool success = itemActivities.Get(act, out transferItemActivityDoc);
      
      if(success) {
        transferItemActivityDoc.Assign(iaModel.TransferItemActivityDoc);

        if (!ViewOnly) {
          SetTransferItems();
          ResetItemAct();
          SetUnitFieldData();
        }
      }
    }

    internal virtual bool ApportionSoftCosts() {
      return TrItemSource.ApportionSoftCosts(EstData, true, false);
    }

    /// <summary>
    /// ActivityTrade changes only when the trade validates; on success the warning is empty.
    /// </summary>
    internal bool CheckActivityTrade(string tradeDispCode, out string warning) {
      bool isValid = ValidateTrade(_trItemAct1, tradeDispCode, out warning);
      if (isValid) {
        ActivityTrade = tradeDispCode;
      }
      return isValid;
    }

    /// <summary>
    /// With no secondary activity there is nothing to check, so any trade is accepted.
    /// </summary>
    internal bool CheckSecondaryActTrade(string tradeDispCode, out string warning) {
      if (_trItemAct2 == null) {
        warning = string.Empty;
        return true;
      }
      bool isValid = ValidateTrade(_trItemAct2, tradeDispCode, out warning);
      if (isValid) {
        SecondaryActTrade = tradeDispCode;
      }
      return isValid;
    }

    internal bool ValidatePrcNote() {
      // An empty note is invalid; a non-empty one must exist in the loaded price note list.
      return PriceNote.Length != 0 && _priceNoteList.ItemExists(PriceNote);
    }

    /// <summary>
    /// Marks an activity's unit price as modified when its market conditions, homeowner adjustment
    /// or box price differ from the baseline. For example, market conditions going from 1.00 to
    /// 1.10 set the flag. The flag is never cleared here.
    /// </summary>
    internal void CheckPriceChanges() {
      if(SysMath.CompareDoubles(_trItemAct1.MarketConditions, _origMktCond1) != 0 ||
        SysMath.CompareDoubles(_trItemAct1.HomeownerAdjustment, _origHomeAdj1) != 0 ||
        SysMath.CompareDoubles(ActivityPriceValue, _origActivityPrice) != 0) {
        _trItemAct1.UnitPriceModified = true;
      }

      if (_trItemAct2 != null) {
        if(SysMath.CompareDoubles(_trItemAct2.MarketConditions, _origMktCond2) != 0 ||
          SysMath.CompareDoubles(_trItemAct2.HomeownerAdjustment, _origHomeAdj2) != 0 ||
          SysMath.CompareDoubles(SecondaryActPriceValue, _origSecondaryActPrice) != 0) {
          _trItemAct2.UnitPriceModified = true;
          }
      }
    }

    /// <summary>
    /// Outside a reset, records whether the credit flag now differs from its baseline.
    /// </summary>
    internal void SaveData() {
      if (_resetting) return;
      CreditChanged = (TrItemSource.CreditItem != _initiallyIsCreditItem);
    }

    /// <summary>
    /// For each bound activity, adds the difference between the box price and the activity's
    /// current absolute unit price to the item, after apportioning soft costs. For example, a box
    /// value of 12.50 over a current price of 10.00 adds 2.50.
    /// </summary>
    internal void RecalcPrices() {
      bool isHomeowner = TrItemSource.Homeowner;
      int decPlaces = EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces;
      if (_trItemAct1 != null) {
          double price = ActivityPriceValue;
          double oldPrice = _trItemAct1.GetAbsUnitPrice(isHomeowner, decPlaces);

          TrItemSource.ApportionSoftCosts(EstData, true, false);
          TrItemSource.AddToTotal(price - oldPrice, _trItemAct1, decPlaces);
      }
      if (_trItemAct2 != null) {
          double price = SecondaryActPriceValue;
          double oldPrice = _trItemAct2.GetAbsUnitPrice(isHomeowner, decPlaces);

          TrItemSource.ApportionSoftCosts(EstData, true, false);
          TrItemSource.AddToTotal(price - oldPrice, _trItemAct2, decPlaces);
      }
    }

    /// <summary>
    /// Checks the extended price for the item's activity and quantity against ±999999999.99, then
    /// the estimate total plus that price against the same bound. For example, a total of
    /// 999999000.00 plus an extended price of 1000.00 gives 1000000000.00, which returns the
    /// estimate-total warning.
    /// </summary>
    internal bool CheckForUnitTooLarge(out string warningMessage) {
      double unitTotal = TrItemSource.GetExtendedPrice(TrItemSource.Act, TrItemSource.Qty,
        EstData.QuickLookup.UnitPriceDecPlaces);
      if (SysMath.CompareDoubles(unitTotal, 999999999.99) > 0 ||
        SysMath.CompareDoubles(unitTotal, -999999999.99) < 0) {
        warningMessage = RS.EWD2_LARGE_EXTENDED_ITEM_PRICE;
        return false;
      }

      double estimateTotal = EstData.QuickLookup.Total + unitTotal;
      if (SysMath.CompareDoubles(estimateTotal, 999999999.99) > 0 ||
        SysMath.CompareDoubles(estimateTotal, -999999999.99) < 0) {
        warningMessage = RS.EWD2_EST_TOTAL_EXCEEDS_MAX;
        return false;
      }
      warningMessage = string.Empty;
      return true;
    }
    #endregion // General

    #region Permissions

    /// <summary>
    /// Skips the check when negatives were already allowed or soft costs are apportioned. Otherwise
    /// a negative value passes only if it equals the baseline. For example, a baseline of 0 and a
    /// value of -5 fail, and the message carries the change, 5.
    /// </summary>
    internal bool ValidateActivityMarketConditions(out string allowQuestionMessage) {
      allowQuestionMessage = string.Empty;
      if (AllowNegMarketCondAdjActivity || EstData.Prm.ApportionSoftCosts) {
        return true;
      }

      double marketConditions = _trItemAct1.MarketConditions;

      bool valid = !SysMath.IsNegative(marketConditions) ||
        SysMath.CompareDoubles(_origMktCond1, marketConditions) == 0;

      if (!valid) {
        allowQuestionMessage = RS.EWD2_NEGATIVE_MARKET_COND_REPLACE(Math.Abs(marketConditions - _origMktCond1));
      }
      return valid;
    }

    internal bool ValidateActivityHomeownerAdjustments(out string allowQuestionMessage) {
      allowQuestionMessage = string.Empty;
      if (AllowNegHomeownerAdjActivity || EstData.Prm.ApportionSoftCosts) {
        return true;
      }

      double homeAdj = _trItemAct1.HomeownerAdjustment;

      bool valid = !SysMath.IsNegative(homeAdj) ||
        SysMath.CompareDoubles(_origHomeAdj1, homeAdj) == 0;

      if (!valid) {
        allowQuestionMessage = RS.EWD2_NEGATIVE_HOMEOWNER_ADJUST_REPLACE(Math.Abs(homeAdj - _origHomeAdj1));
      }
      return valid;
    }

    /// <summary>
    /// No secondary activity always passes; the secondary checks use the REMOVE messages where the
    /// primary ones use REPLACE.
    /// </summary>
    internal bool ValidateSecondaryActHomeownerAdjustments(out string allowQuestionMessage) {
      allowQuestionMessage = string.Empty;
      if (_trItemAct2 == null || AllowNegHomeownerAdjSecondaryAct || EstData.Prm.ApportionSoftCosts) {
        return true;
      }

      double homeAdj = _trItemAct2.HomeownerAdjustment;

      bool valid = !SysMath.IsNegative(homeAdj) ||
        SysMath.CompareDoubles(_origHomeAdj2, homeAdj) == 0;

      if (!valid) {
        allowQuestionMessage = RS.EWD2_NEGATIVE_HOMEOWNER_ADJUST_REMOVE(Math.Abs(homeAdj - _origHomeAdj2));
      }
      return valid;
    }

    internal bool ValidateSecondaryActMarketConditions(out string allowQuestionMessage) {
      allowQuestionMessage = string.Empty;
      if(_trItemAct2 == null || AllowNegMarketCondAdjSecondaryAct || EstData.Prm.ApportionSoftCosts) {
        return true;
      }

      double marketConditions = _trItemAct2.MarketConditions;

      bool valid = !SysMath.IsNegative(marketConditions) ||
        SysMath.CompareDoubles(_origMktCond2, marketConditions) == 0;

      if (!valid) {
        allowQuestionMessage = RS.EWD2_NEGATIVE_MARKET_COND_REMOVE(Math.Abs(marketConditions - _origMktCond2));
      }
      return valid;
    }

    /// <summary>
    /// Each Reset* restores one baseline, then ResetNegatives clears all four allow flags and
    /// refreshes both price boxes.
    /// </summary>
    internal void ResetActivityHomeownerAdjustments() {
      _trItemAct1.HomeownerAdjustment = _origHomeAdj1;
      ResetNegatives();
    }

    internal void ResetActivityMarketConditions() {
      _trItemAct1.MarketConditions = _origMktCond1;
      ResetNegatives();
    }

    internal void ResetSecondaryActHomeownerAdjustments() {
      _trItemAct2.HomeownerAdjustment = _origHomeAdj2;
      ResetNegatives();
    }

    internal void ResetSecondaryActMarketConditions() {
      _trItemAct2.MarketConditions = _origMktCond2;
      ResetNegatives();
    }
    #endregion // Permissions

    /// <summary>
    /// Credit items lose any salvage and depreciation; non-credit items are left unchanged.
    /// </summary>
    internal void ResetCreditParameters() {
      if (TrItemSource.CreditItem) {
        if (TrItemSource.SalvageType != SalvageType.None) {
          TrItemSource.SalvageType = SalvageType.None;
          TrItemSource.SalvageAmount = 0;
        }
        TrItemSource.DeprecType = DeprecType.None;
        TrItemSource.Deprec = 0;
      }
    }

    /// <summary>
    /// Returns null when no price list is loaded.
    /// </summary>
    internal ComponentSelectModel GetActivityTradeSmartListModel() {
      return GetTradeSmartListModel(ActivityTrade);
    }

    internal ComponentSelectModel GetSecondaryActTradeSmartListModel() {
      return GetTradeSmartListModel(SecondaryActTrade);
    }

    /// <summary>
    /// Rebinds the model to another item and retakes every baseline. The trade backing fields are
    /// set directly, because SetUnitFieldData then raises the property changes. The empty-name
    /// PropertyChanged tells listeners that all properties changed. The finally block clears
    /// _resetting even if a step throws.
    /// </summary>
    internal void ResetTrItem(TransferItemDoc trItem) {
      _resetting = true;
      try {
      _originalItem = trItem.Clone();
      _initiallyIsCreditItem = trItem.CreditItem;
      this.TrItemSource = trItem;
      SetTransferItems();

        if (_trItemAct1 != null) {
        _originalActivityTrade = SetActTradeField(_trItemAct1);
        _activityTrade = _originalActivityTrade;
        _origMktCond1 = _trItemAct1.MarketConditions;
        _origHomeAdj1 = _trItemAct1.HomeownerAdjustment;
      }
        if (_trItemAct2 != null) {
        _originalSecondaryActTrade = SetActTradeField(_trItemAct2);
        _secondaryActTrade = _originalSecondaryActTrade;
        _origMktCond2 = _trItemAct2.MarketConditions;
        _origHomeAdj2 = _trItemAct2.HomeownerAdjustment;
      }
        HasOPValues = !EstData.IsAddonsAllZero();
      SetUnitFieldOnPriv();
      SetUnitFieldData();

      UsePrice = PriceNote.Length < 1;

      OnChange(string.Empty);

      SafeCallUpdateTransferItem();
      } finally {
        _resetting = false;
      }
    }

    /// <summary>
    /// Copies the delegate to a local first, so an unsubscribe between the null check and the call
    /// cannot leave it null.
    /// </summary>
    private void SafeCallUpdateTransferItem() {
      var action = UpdateTransferItemChanged;
      if (action != null)
        action();
    }

    #region Helpers

    /// <summary>
    /// Converts the display trade to its labor component code, strips spaces and preselects it
    /// under "L". The last argument is true when the estimate uses the average labor cost model.
    /// </summary>
    private ComponentSelectModel GetTradeSmartListModel(string selected) {
      if (EstimateDataPL.PL == null) return null;

      string displayTrade = selected;
      string component = Translator.CmpCodeFromDisplay("L", displayTrade);
      component = component.Replace(" ", "");
      var components = new CmpKeys();
      components.Add("L", component);

      SLFlags flags = SLFlags.IgnoreModifyAllowed;
      
      if (ViewOnly) {
        flags |= SLFlags.SL_READ_ONLY;
      }

      return new ComponentSelectModel(EstimateDataPL.PL, components, flags, Xm8State,
                                      EstimateDataPL.ED.Prm.LaborCostModel == LCMChoice.Average);
    }

    private void ActivityPriceCalcBox_ValueChanged(object sender, EventArgs e) {
      ValidatePriceField(ActivityPriceCalcBox);
    }

    private void SecondaryActPriceCalcBox_ValueChanged(object sender, EventArgs e) {
      ValidatePriceField(SecondaryActPriceCalcBox);
    }

    /// <summary>
    /// Skipped for programmatic box updates. An invalid value is not recalculated, but listeners
    /// are still told the item changed.
    /// </summary>
    private void ValidatePriceField(CalcBoxModel cb) {
      if (_disableValidation) return;

      bool valid = AllowUnitPrice(cb);
      
      if (valid) {
        RecalcPrices();
        string warning;
        if (!CheckForUnitTooLarge(out warning)) {
          var action = ShowWarning;
          if (action != null)
            action(warning);
        }
      }
      SafeCallUpdateTransferItem();
    }

    /// <summary>
    /// Negative entries are rejected. The price is applied to a clone so the real activity stays
    /// untouched. The entry is also rejected if the resulting homeowner adjustment (homeowner
    /// items) or market conditions exceed 9999999.99 in magnitude.
    /// </summary>
    private bool AllowUnitPrice(CalcBoxModel cb) {
      double enteredValue = cb.DoubleVal;
      bool valid = !SysMath.IsNegative(enteredValue);

      TransferItemActivityDoc activityDoc;
      if (cb == ActivityPriceCalcBox) {
        activityDoc = _trItemAct1.Clone();
      } else {
        activityDoc = _trItemAct2.Clone();
      }

      activityDoc.SetUnitPrice(enteredValue, TrItemSource.Homeowner, EstData.QuickLookup.UnitPriceDecPlaces);

      double multiplier;
      if (TrItemSource.Homeowner) {
        multiplier = activityDoc.HomeownerAdjustment;
      } else {
        multiplier = activityDoc.MarketConditions;
      }

      if (SysMath.CompareDoubles(9999999.99, Math.Abs(multiplier)) < 0) {
        valid = false;
      }

      return valid;
    }

    /// <summary>
    /// Runs after the restored adjustment has been written, because the unit price shown depends on
    /// it; the price boxes are refilled without validation.
    /// </summary>
    private void ResetNegatives() {
      AllowNegHomeownerAdjSecondaryAct = AllowNegMarketCondAdjSecondaryAct = AllowNegHomeownerAdjActivity = AllowNegMarketCondAdjActivity = false;

      // MarketConditions may change, so do this after the new values have been set on the transferitem

      bool isHomeOwner = TrItemSource.Homeowner;
      bool isCredit = TrItemSource.CreditItem;

      double unitPrice = Math.Abs(_trItemAct1.GetUnitPrice(true, isHomeOwner, isCredit, EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces));

      ActivityPriceValue = unitPrice;

      if (_trItemAct2 != null) {
        unitPrice = Math.Abs(_trItemAct2.GetUnitPrice(true, isHomeOwner, isCredit, EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces));
        SecondaryActPriceValue = unitPrice;
        }
    }

    /// <summary>
    /// Accepts without change when the activity has no labor code or the code is unchanged.
    /// Otherwise an empty code is rejected, and so is a code the price list lacks. On success the
    /// labor is reassociated and the fields are refreshed.
    /// </summary>
    private bool ValidateTrade(TransferItemActivityDoc itemAct, string trade, out string warning) {
      warning = string.Empty;
      string displayTrade = trade;
      string component = Translator.CmpCodeFromDisplay("L", displayTrade);
      string originalCode;
      if (!itemAct.GetLabCodeForAct(out originalCode) || component == originalCode)
        return true;

      if (component.Length == 0) {
        warning = RS.EWD2_TRADE_CANNOT_BE_EMPTY;
        return false;
      }

      if (!SetTrade(itemAct, component)) {
        warning = RS.EWD2_TRADE_NOT_FOUND(displayTrade);
        return false;
      }
      SetUnitFieldData();
      return true;
    }

    /// <summary>
    /// Looks up the labor component in the price list, gives it the estimate's labor efficiency and
    /// reassociates it with the activity. It returns false without a price list or when the code is
    /// unknown.
    /// </summary>
    private bool SetTrade(TransferItemActivityDoc itemAct, string componentCode) {
      PriceList _pl = EstimateDataPL.PL;
      Ixrerio.Data.PLDoc.ComponentDoc label;
      if (_pl != null && _pl.GetComponent("L", componentCode, out label)) {
        var labelTransferDoc = TransferComponentDoc.CreateFromPL(label, _pl);
        if (labelTransferDoc != null) {
          ((TransferLaborComponentDoc)labelTransferDoc).LaborEfficiency = EstData.Prm.LaborEfficienciesTypeValue;
          itemAct.ReassociateTrade(EstData, labelTransferDoc);
          SafeCallUpdateTransferItem();
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Same split as SetTransferItems, but it also retakes the adjustment baselines from the
    /// rebound activities and leaves CustomActivity as it was.
    /// </summary>
    private void ResetItemAct() {
      var trItemActs = TrItemSource.ItemActivities;
      if (Activity == "&") {
        _trItemAct1 = GetItemActivity(trItemActs, "+");
        _trItemAct2 = GetItemActivity(trItemActs, "-");
        _origMktCond2 = _trItemAct2.MarketConditions;
        _origHomeAdj2 = _trItemAct2.HomeownerAdjustment;
      }
      else {
        _trItemAct1 = GetItemActivity(trItemActs, Activity);
        _trItemAct2 = null;
      }
      _origMktCond1 = _trItemAct1.MarketConditions;
      _origHomeAdj1 = _trItemAct1.HomeownerAdjustment;
    }

    [NotNull]
    private ItemActivityModel GetItemActivityModel(string act) {
      TransferItemActivityDoc activity;
      var itemActivities = TrItemSource.ItemActivities;
      bool exists = itemActivities.Get(act, out activity);

      PriceList pl = EstimateDataPL.PL;

      if (pl != null) {
        string definition = TrItemSource.GetFullDefinition(activity, Translator, true);
        if (exists && !TrItemSource.FromComponent && TrItemSource.DefinitionGraphic.Length == 0 && definition.Length == 0) {
          TrItemSource.GetFromPriceList(pl, TrItemSource.Cat, TrItemSource.Sel, act, ItemFlags.DoNotModify, LaborEfficienciesType.NonConstruction);
        }

      }

      TransferItemActivityDoc clone = TransferItemActivityDoc.Create();
      clone.Assign(activity);

      return new ItemActivityModel(Xm8State, ViewOnly || EstimateDataPL.ED.IsReadOnlyStatus(), TrItemSource, clone, pl, EstimateDataPL);
    }

    private bool IsSmartListAvail(TransferItemActivityDoc activityDoc) {
      if (activityDoc == null) return false;

      string unused;
      return activityDoc.GetLabCodeForAct(out unused) && null != EstimateDataPL.PL;
    }

    private void OnChange(string prop) {
      var action = PropertyChanged;
      if (action != null)
        action(this, new PropertyChangedEventArgs(prop));
    }

    #region Setters

    /// <summary>
    /// An "&amp;" item binds "+" and "-". Any code other than "-", "R" or "+" is flagged as custom.
    /// Missing activities are created by GetItemActivity.
    /// </summary>
    private void SetTransferItems() {
      Activity = TrItemSource.Act;
      var itemActs = TrItemSource.ItemActivities;

      CustomActivity = false;

      if (Activity == "&") {
        _trItemAct1 = GetItemActivity(itemActs, "+");
        _trItemAct2 = GetItemActivity(itemActs, "-");
      }
      else {
        if (Activity != "-" && Activity != "R" && Activity != "+") {
          CustomActivity = true;
        }
        _trItemAct1 = GetItemActivity(itemActs, Activity);
        _trItemAct2 = null;
      }
    }

    /// <summary>
    /// When the lookup fails, it reuses any document the lookup handed back or creates one, gives
    /// it the code and the default graphic name, and adds it to the container.
    /// </summary>
    private static TransferItemActivityDoc GetItemActivity(TransferItemActivitiesDoc itemActs, string act) {
      TransferItemActivityDoc activityDoc;
      if (!itemActs.Get(act, out activityDoc)) {
        if (activityDoc == null) {
          activityDoc = TransferItemActivityDoc.Create();
        }
        activityDoc.Act = act;
        activityDoc.DefinitionExcluded = GraphicsInfo.DefaultPLGraphicName;
        itemActs.AddFromOtherContainer(activityDoc);
      }

      return activityDoc;
    }

    /// <summary>
    /// Applies only when homeowner repair is unavailable. Subcontractor is kept only for a "MISC"
    /// selection with that capability; anything else is set to Contractor through the
    /// WorkPerformedBy setter.
    /// </summary>
    private void SetUnitFieldOnPriv() {
      if (!IsAvailable(AvailableEnum.CanRepairByHomeowner)) {
        bool canDoSubcontractor = IsAvailable(AvailableEnum.CanRepairBySubcontractor) && TrItemSource.Sel == "MISC";
        bool subContractor = canDoSubcontractor && TrItemSource.SubContractor;
        WorkPerformedBy = subContractor ? WorkPerformType.SubContractor : WorkPerformType.Contractor;
      }
    }

    /// <summary>
    /// Pushes absolute unit prices into the boxes and makes them the new price baselines. It also
    /// rebuilds the trade list and trade fields; the secondary trade is blank unless the item is
    /// "&amp;" with a second activity.
    /// </summary>
    private void SetUnitFieldData() {
      bool isHomeOwner = TrItemSource.Homeowner;
      bool isCredit = TrItemSource.CreditItem;

      double unitPrice = Math.Abs(_trItemAct1.GetUnitPrice(true, isHomeOwner, isCredit, EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces));
      ActivityPriceValue = unitPrice;
      _origActivityPrice = unitPrice;
      DisplayTradeList = GetDisplayTrades();
      ActivityTrade = SetActTradeField(_trItemAct1);
      SecondaryActTrade = string.Empty;

      if (Activity == "&" && _trItemAct2 != null) {
        unitPrice = Math.Abs(_trItemAct2.GetUnitPrice(true, isHomeOwner, isCredit, EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces));
        SecondaryActPriceValue = unitPrice;
        _origSecondaryActPrice = unitPrice;
        SecondaryActTrade = SetActTradeField(_trItemAct2);
        }

      SafeCallUpdateTransferItem();
    }

    /// <summary>
    /// Homeowner items and activities without a labor code show an empty trade.
    /// </summary>
    private string SetActTradeField(TransferItemActivityDoc itemAct) {
      bool isHomeowner = TrItemSource.Homeowner;
      string labCode;
      string displayTrade = string.Empty;
      if (!isHomeowner && itemAct.GetLabCodeForAct(out labCode)) {
        string dispCode = Translator.CmpCodeToDisplay("L", labCode);
        displayTrade = dispCode;
      }
      return displayTrade;
    }

    /// <summary>
    /// Lists the display code of every labor component in price list order; without a price list
    /// the array is empty.
    /// </summary>
    private string[] GetDisplayTrades() {
      var list = new List<string>();
      PriceList _pl = EstimateDataPL.PL;
      LaborComponentDoc component;
      if (_pl != null && _pl.PLDoc.Components.LaborComponents.GetFirst(out component)) {
        do {
          string dispCode = Translator.CmpCodeToDisplay("L", component.Code);
          list.Add(dispCode); 
        } while (_pl.PLDoc.Components.LaborComponents.GetNext(ref component));
      }
      return list.ToArray();
    }

    /// <summary>
    /// Takes a filtered copy of the price note profile list.
    /// </summary>
    private void GetPriceNoteData() {
      _priceNoteList = EstData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(ProfileListType.PriceNotes);
    }

    #endregion // Setters

    #endregion // Helpers

    #region IModel

    /// <summary>
    /// Restores the four item flags from the clone, then each activity's original trade. It then
    /// adds the original unit price minus the current one, so a current 12.00 over an original
    /// 10.00 adds -2.00.
    /// </summary>
    public void ClearChanges() {
      TrItemSource.Homeowner = _originalItem.Homeowner;
      TrItemSource.CreditItem = _originalItem.CreditItem;
      TrItemSource.Taxable = _originalItem.Taxable;
      TrItemSource.RawOPable = _originalItem.RawOPable;
      int decimalPlaces = EstimateDataPL.ED.QuickLookup.UnitPriceDecPlaces;

      if (_trItemAct1 != null) {
        SetTrade(_trItemAct1, Translator.CmpCodeFromDisplay("L", _originalActivityTrade));
        double originalAct1Price = _originalItem.GetUnitPrice(_trItemAct1.Act, decimalPlaces);
        double currentAct1Price = _trItemAct1.GetAbsUnitPrice(_originalItem.Homeowner, decimalPlaces);
        TrItemSource.ApportionSoftCosts(EstData, true, false);
        TrItemSource.AddToTotal(originalAct1Price - currentAct1Price, _trItemAct1, decimalPlaces);
      }
      if (_trItemAct2 != null) {
        SetTrade(_trItemAct2, Translator.CmpCodeFromDisplay("L", _originalSecondaryActTrade));
        double originalAct2Price = _originalItem.GetUnitPrice(_trItemAct2.Act, decimalPlaces);
        double currentAct2Price = _trItemAct2.GetAbsUnitPrice(_originalItem.Homeowner, decimalPlaces);
        TrItemSource.ApportionSoftCosts(EstData, true, false);
        TrItemSource.AddToTotal(originalAct2Price - currentAct2Price, _trItemAct2, decimalPlaces);
      }
    }

    /// <summary>
    /// Detaches the price box handlers so later box changes no longer reach this model.
    /// </summary>
    public void Cleanup() {
      this.ActivityPriceCalcBox.ValueChanged -= this.ActivityPriceCalcBox_ValueChanged;
      this.SecondaryActPriceCalcBox.ValueChanged -= this.SecondaryActPriceCalcBox_ValueChanged;
    }


    #endregion // IModel

    #endregion // Methods

  }
}
