/*
 * Defines the contract a project UI implements so estimate-data code can read its read-only state,
 * ask it to refresh, and pass on edits, undo, macros, price lists, photos, sketch input, menu
 * commands and saves. Most requests map to a dedicated EDComm method, and a few are asynchronous
 * and report back through an Action callback. The CommunicateMessage flags name the same kinds of
 * change as single bits, and Refresh takes them. The EstUICommunicate event, with its delegate
 * declared at the end, lets the UI raise messages of its own.
 */
using System;

using Core.Sys;
using Core.Data;
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateData
{
  //for project related UIs
  public interface CSEstUIExchange
  {
    bool IsReadOnly();

    /// <summary>
    /// Takes a CommunicateMessage value, which may be several flags joined with |, for example
    /// RefreshLineItems | RefreshTotals = 8 | 65536 = 65544.
    /// </summary>
    void Refresh(CommunicateMessage flags);

    /// <summary>
    /// Same as the single-argument overload, with an object array carrying extra values for the
    /// flagged request.
    /// </summary>
    void Refresh(CommunicateMessage flags, object[] parameters);

    void EDCommSetChanged();

    void EDCommResetChanged();

    void EDCommChangeMarkedGroupings(int[] grpIDs);

    void EDCommLineItemPreRemoval(int itemID);

    /// <summary>
    /// The item ID given is the one the new line item follows.
    /// </summary>
    void EDCommLineItemPostInsertion(int preceedingItemID);

    void EDCommRefreshDimensioning();

    void EDCommRefreshLineItems();

    void EDCommRefreshGrouping();

    void EDCommRefreshGroupingTotal();

    void EDCommRefreshTotals();

    void EDCommRefreshSummary();

    void EDCommRefreshMacros();

    void EDCommGroupingStructModified();

    /// <summary>
    /// Asynchronous: the chosen GroupingElement is handed to onComplete instead of being returned.
    /// </summary>
    void EDCommGroupingCodesSLAsync(object parent, Sketch.CoreInterface.GroupingElement element, bool showType, Action<Sketch.CoreInterface.GroupingElement> onComplete);

    void EDCommSketchDimensionsChanged(int grpID);

    void EDCommSketchVirtualKey(uint key, uint count, uint parms);

    void EDCommPhotosModified(int oldID, int newID);

    void EDCommNewPhotosAttached(bool aerialAdded);

    void EDCommRefreshAll();

    void EDCommRefreshAllFromUndo();

    void EDCommRefreshDates();

    bool EDCommIsUndoAvailable();

    void EDCommSetLinInsertionPos(int itemID, int grpID);

    void EDCommSetLinInsertionPosForGrp(int itemID, int grpID);

    void EDCommSetSumInsertionPos(int sumID);

    void EDCommLinListReordered();

    void EDCommLabEffChanged();

    void EDCommOPChanged();

    bool EDCommCheckUpdatedPriceList(IWindowHandle parentWin);

    void EDCommPrintFlooringCuts(IWindowHandle owner, string currentUICulture);

    void EDCommChangeCoverageInLIN();

    bool EDCommIsNameInGrpCodeList(string name);

    void EDCommMenuCommand(int id);

    /// <summary>
    /// Overload of EDCommMenuCommand with a flag that asks for the command to be run delayed rather
    /// than at once.
    /// </summary>
    void EDCommMenuCommand(int id, bool delayed);

    void NewPLFilterSelected(string newFilterString);

    bool EDCommDimensionRoom(int groupID);

    void EDCommPopUndo();

    void EDCommRemoveUndos();

    void EDCommSaveMacro(int grpID, IDRefList itemIDs, LabelFilters filterType);

    void EDCommRetrieveMacro(int grpID, int prevID);

    /// <summary>
    /// The NotNull attribute makes a non-null macro list a precondition; an empty list is still
    /// allowed by the signature.
    /// </summary>
    void EDCommRunMacros(int grpID, int prevID, [NotNull] List<string> macros);

    void EDCommChangeDeprecInLIN();

    void EDCommSaveRestorePoint(string action);

    /// <summary>
    /// Asynchronous: OnComplete is called once the save finishes.
    /// </summary>
    void EDCommSaveEstimateAsync(Action OnComplete);

    void EDCommSavePageData();

    bool EDCommUndo();

    /// <summary>
    /// Reports its result three ways: the bool return, the computed quantity in qty, and found for
    /// whether the named calculation was located.
    /// </summary>
    bool EDCommCalcFormula(IWindowHandle parentWin, string calcName, string cat, string sel,
                           Core.Sys.ABSymbolTree3Doc xpertVars,
                           out double qty, out bool found);

    void EDCommNewPricelistSelected(string plCode);

    void EDCommNewChkPntPriceListSelected(string plCode);

    void EDCommRefreshEstimateTotalBar();

    event EstUICommunicateEventHandler EstUICommunicate;

    void SearchResultsCleared();

    void PendingSearchesCleared();
    
    void CoverageListChanged();

    void ConnectToXactNet();

    void EDCommEstItemsFilterChanged(LabelFilters newFilter);

    void ShowSollaTro();

    void EDCommTagsUpdated(List<Tag> tags);
  }

    /// <summary>
    /// Each member is a distinct single bit, doubling from 1 up to 2^62, so flags combine with |
    /// and are tested with &amp;. The ulong base is needed because values from
    /// EstItemsFilterChanged = 2^31 upward do not fit in a signed int.
    /// </summary>
    [Flags]
    public enum CommunicateMessage : ulong
    {
        RefreshGrouping = 1,
        MenuCommand = 2,
        NewTradeListSelected = 4,
        RefreshLineItems = 8,
        RefreshAllFromUndo = 16,
        ChangeMarkedGroupings = 32,
        RefreshGroupingTotal = 64,
        PhotosModified = 128,
        SetChanged = 256,
        RefreshDimension = 512,
        LinSetInsertPos = 1024,
        SumSetInsertPos = 2048,
        RefreshControl = 4096,
        NewPricelistSelected = 8192,
        SetLinInsertionPosForGrp = 16384,
        LabEffChanged = 32768,
        RefreshTotals = 65536,
        RefreshSummary = 131072,
        DimensionRoom = 262144,
        SketchVirtualKey = 524288,
        NewChkPntPriceListSelected = 1048576,
        SaveMacroInLIN = 2097152,
        ChangeCoverageInLIN = 4194304,
        ChangeDeprecInLIN = 8388608,
        SearchResultsCleared = 16777216,
        RefreshMacros = 33554432,
        OPChanged = 67108864,
        PendingSearchesCleared = 134217728,
        CoverageListChanged = 268435456,
        SavePageData = 536870912,
        ConnectXactNet = 1073741824,
        EstItemsFilterChanged = 2147483648,
        RefreshDates = 4294967296,
        DeleteGroupingMember = 8589934592,
        RefreshXactContentsCache = 17179869184,
        LinListReordered = 34359738368,
        UpdateEstimateToolStrip = 68719476736,
        ShowSollaTro = 137438953472,
        HidePredictiveText = 274877906944,
        RefreshAll = 549755813888,
        GroupingStructureModified = 1099511627776,
        TagsModified = 2199023255552,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end as the next free bits, no number moved.
        CHAR_GROUP_CHANGED = 4398046511104,
        ED_VecChangesToXactNetD = 8796093022208,
        EST_GROUP_SELECTION_CHANGED = 17592186044416,
        EWDSearchPadPathReset = 35184372088832,
        EstDataModified = 70368744177664,
        GRPLISTSETUP = 140737488355328,
        GRPSETUP_CURR_PROJ_SHEET = 281474976710656,
        LIN_CAT_SEL_CHANGED = 562949953421312,
        LIN_CURRENT_GROUP_CAT_SELECTION_CHANGED = 1125899906842624,
        LIN_CURRENT_GROUP_CHANGED = 2251799813685248,
        LineItemsFlush = 4503599627370496,
        MAIN_INSURER = 9007199254740992,
        NOTE_CHANGED = 18014398509481984,
        PreferenceChange = 36028797018963968,
        PriceListOrNoteChangedOrChangedToLocked = 72057594037927936,
        ProjectExplorerChange = 144115188075855872,
        QuickEntryNeedsCreation = 288230376151711744,
        UpdateGroupingTooltips = 576460752303423488,
        UpdateUnit = 1152921504606846976,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        AddNewItem = 2305843009213693952,
        OPENCHECKEDROOMS = 4611686018427387904,
    }

  public delegate void EstUICommunicateEventHandler(object sender, EstUICommunicateEventArgs e);

  public delegate void FileStrippedHandler(object sender, FileStrippedEventArgs e);
}
