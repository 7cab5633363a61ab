/*
 * Saves an estimate's user-interface layout as one XML element tagged UI_LAYOUT. It covers window
 * positions, filter and search flags, sketch pane states, docking layouts and grid views. Simple
 * settings are XML attributes, read and written through the base class's typed Read/Write helpers
 * and keyed by static tags, so their values live in the XML rather than in fields. Larger state
 * lives in child documents that getters find or create on first use and cache in private fields.
 * Setters copy into those cached children with Assign. DestroySubElements drops the caches, and
 * quick-entry grid views are stored as smart lists under fixed integer IDs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Core.Data;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// The schema Choice lists the child document types this element can hold, and these match the
  /// lazily created children cached below.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true), SchemaElement(Choice = "Ixrerio.Data.ProjDoc.QuickEntryTabStateDoc|Ixrerio.Data.ProjDoc.SummaryMatrixStateDoc|Ixrerio.Data.ProjDoc.SummaryListStateDoc|Ixrerio.Data.ProjDoc.CatSelReviewStateDoc|Ixrerio.Data.ProjDoc.JewelryImportItemStateDoc|Ixrerio.Data.ProjDoc.PTStateDoc")]
  public class EstimateUIDoc : XactDoc
  {
    public const int NUM_EST_CHILD_WINDOWS = 12;
    /// <summary>
    /// Element tag used by the parameterless and parent constructors and returned by EleTag, so
    /// every instance is written under the same element name.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UI_LAYOUT");

    /// <summary>
    /// Each tag below names one XML attribute. Renaming a tag's string changes the persisted
    /// attribute name, so values saved under the old name would no longer be read back.
    /// </summary>
    private static readonly XMLTag ATTR_WRITER_WIN = XMLTagStrings.GetTag("writerWinInfo");
    private static readonly XMLTag ATTR_FILTER_SUM = XMLTagStrings.GetTag("filterSumOnGrouping");
    private static readonly XMLTag ATTR_FILTER_SHOW_EXCLUDED = XMLTagStrings.GetTag("showExcludedItems");
    private static readonly XMLTag ATTR_FILTER_SHOW_STRUCTURAL = XMLTagStrings.GetTag("showStructuralItems");
    private static readonly XMLTag ATTR_FILTER_SHOW_APS = XMLTagStrings.GetTag("showAPSItems");
    private static readonly XMLTag ATTR_STATUS_BAR = XMLTagStrings.GetTag("statusBar");
    private static readonly XMLTag ATTR_TOTAL_BAR = XMLTagStrings.GetTag("totalBar");
    private static readonly XMLTag ATTR_CUR_GROUPING = XMLTagStrings.GetTag("currentGrouping");
    private static readonly XMLTag ATTR_MARKED_GROUPING = XMLTagStrings.GetTag("markedGroupingMembers");
    private static readonly XMLTag ATTR_L_ACTIVE_WIN_ID = XMLTagStrings.GetTag("lActWinID");
    private static readonly XMLTag ATTR_L_ACTIVE_CLAIM_WIN_ID = XMLTagStrings.GetTag("lActClaimWinID");
    private static readonly XMLTag ATTR_L_ACTIVE_LINE_ITEM_WIN_ID = XMLTagStrings.GetTag("lActLineItemWinID");
    private static readonly XMLTag ATTR_L_ACTIVE_CONTENTS_WIN_ID = XMLTagStrings.GetTag("lActContentsWinID");
    private static readonly XMLTag ATTR_POWER_GRID_STATE = XMLTagStrings.GetTag("PowerGridState");
    private static readonly XMLTag ATTR_EST_ITEMS_STATE = XMLTagStrings.GetTag("estItemsState");
    private static readonly XMLTag ATTR_SHOW_CUST_ITEMS_PROMPT = XMLTagStrings.GetTag("showCustomItemsPrompt");

    private static readonly XMLTag ATTR_SKETCH_DOCK_INFO = XMLTagStrings.GetTag("sketchDockInfo");
    private static readonly XMLTag ATTR_SKETCH_AERIAL_DOCK_INFO = XMLTagStrings.GetTag("sketchAerialDockInfo");
    private static readonly XMLTag ATTR_SKETCH_TOOLBAR_NO_TEXT = XMLTagStrings.GetTag("sketchToolbarNoText");
    private static readonly XMLTag ATTR_SKETCH_RECENT_TEMPLATES = XMLTagStrings.GetTag("sketchRecentTemplates");
    private static readonly XMLTag ATTR_SKETCH_PROP_GRID_CAT_STATE = XMLTagStrings.GetTag("sketchPropGridCatState");
    private static readonly XMLTag ATTR_SKETCH_SEARCH_INVISIBLE = XMLTagStrings.GetTag("sketchSearchInvisible");
    private static readonly XMLTag ATTR_SKETCH_SEARCH_UNPINNED = XMLTagStrings.GetTag("sketchSearchUnpinned");
    private static readonly XMLTag ATTR_SKETCH_SEARCH_DESELECTED = XMLTagStrings.GetTag("sketchSearchDeselected");
    private static readonly XMLTag ATTR_SKETCH_PHOTO_INVISIBLE = XMLTagStrings.GetTag("sketchPhotoInvisible");
    private static readonly XMLTag ATTR_SKETCH_PHOTO_UNPINNED = XMLTagStrings.GetTag("sketchPhotoUnpinned");
    private static readonly XMLTag ATTR_SKETCH_PHOTO_SELECTED = XMLTagStrings.GetTag("sketchPhotoSelected");
    private static readonly XMLTag ATTR_SKETCH_SYMBOL_INVISIBLE = XMLTagStrings.GetTag("sketchSymbolInvisible");
    private static readonly XMLTag ATTR_SKETCH_SYMBOL_UNPINNED = XMLTagStrings.GetTag("sketchSymbolUnpinned");
    private static readonly XMLTag ATTR_SKETCH_SYMBOL_SELECTED = XMLTagStrings.GetTag("sketchSymbolSelected");
    private static readonly XMLTag ATTR_SKETCH_ITEMS_INVISIBLE = XMLTagStrings.GetTag("sketchItemsInvisible");
    private static readonly XMLTag ATTR_SKETCH_ITEMS_UNPINNED = XMLTagStrings.GetTag("sketchItemsUnpinned");

    private static readonly XMLTag ATTR_RECENT_MACROS = XMLTagStrings.GetTag("recentMacros");

    private static readonly XMLTag ATTR_REF_SEARCH_AUTO_ADD = XMLTagStrings.GetTag("refSearchAutoAdd");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_PL = XMLTagStrings.GetTag("searchPL");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_NEXTAG = XMLTagStrings.GetTag("searchNexTag");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_AMAZON = XMLTagStrings.GetTag("searchAmazon");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_EBAY = XMLTagStrings.GetTag("searchEbay");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_GOOGLE = XMLTagStrings.GetTag("searchGoogle");
    private static readonly XMLTag ATTR_SEARCH_INCLUDE_XACTCONTENTS_ITEMS = XMLTagStrings.GetTag("searchOnlineMIL");
    private static readonly XMLTag ATTR_SEARCH_TAM_ITEM = XMLTagStrings.GetTag("searchTAMItem");
    private static readonly XMLTag ATTR_SEARCH_TAM_MAT = XMLTagStrings.GetTag("searchTAMMat");
    private static readonly XMLTag ATTR_SEARCH_TAM_LAB = XMLTagStrings.GetTag("searchTAMLab");
    private static readonly XMLTag ATTR_SEARCH_TAM_EQU = XMLTagStrings.GetTag("searchTAMEqu");
    private static readonly XMLTag ATTR_SKETCH_SPEECH = XMLTagStrings.GetTag("sketchSpeech");
    private static readonly XMLTag ATTR_SPELL_CHECK_SRCH = XMLTagStrings.GetTag("spellCheckSearch");
    /// <summary>
    /// The "v1" suffix is part of the persisted attribute name and is read as it stands by
    /// GetSelectedSearchTypes.
    /// </summary>
    private static readonly XMLTag ATTR_SELECTED_SEARCHES = XMLTagStrings.GetTag("selectedSearchesv1");

    private static readonly XMLTag ATTR_LIN_LABEL_FILTER = XMLTagStrings.GetTag("linLableFilter");
    private static readonly XMLTag ATTR_DIGITAL_IMAGES_WIN = XMLTagStrings.GetTag("digImagesWinInfo");
    private static readonly XMLTag ATTR_DIGITAL_IMAGES_SHOW_ANNOTATIONS = XMLTagStrings.GetTag("digImagesShowAnn");
    private static readonly XMLTag ATTR_DIGITAL_IMAGES_EXPORT_W_ANNOTATIONS = XMLTagStrings.GetTag("digImagesExportWithAnn");
    private static readonly XMLTag ATTR_FILTER_DIST_CLAIM = XMLTagStrings.GetTag("filterDistClaim");
    private static readonly XMLTag ATTR_FILTER_AMT_DIST_CLAIM = XMLTagStrings.GetTag("filterAmtDistClaim");

    private static readonly XMLTag ATTR_GLBL_CHNGS_LST_USD = XMLTagStrings.GetTag("globalChangesLastUsed");
    private static readonly XMLTag ATTR_QR_REVIEW_WIN = XMLTagStrings.GetTag("qrReviewWinInfo");
    private static readonly XMLTag ATTR_ESTIMATE_ITEMS_DOCKING_STATE = XMLTagStrings.GetTag("EstimateItemsDockingState");
    private static readonly XMLTag ATTR_PRICING_VIEW_DOCKING_STATE = XMLTagStrings.GetTag("PricingViewDockingState");
    private static readonly XMLTag ATTR_INTERVIEW_VIEW_DOCKING_STATE = XMLTagStrings.GetTag("InterviewViewDockingState");
    private static readonly XMLTag ATTR_SKETCH_DOCKING_STATE = XMLTagStrings.GetTag("SketchDockingState");
    private static readonly XMLTag ATTR_COMPONENTS_DOCKING_STATE = XMLTagStrings.GetTag("ComponentsDockingState");

    private static readonly XMLTag ATTR_SELECTED_TAB = XMLTagStrings.GetTag("SelectedTab");

    private static readonly XMLTag ATTR_CURRENT_VALUATION_FILTER = XMLTagStrings.GetTag("currentValFilter");

    /// <summary>
    /// Cached wrappers for child documents. Each is null until its property is first used.
    /// DestroySubElements resets all of them to null.
    /// </summary>
    private QuickEntryTabStateDoc _quickEntryState;
    private SummaryMatrixStateDoc _sumMatrixState;
    /// <summary>
    /// Three fields hold documents of the same type. They are told apart only by their InSketch
    /// value, which GetSummaryListStateDoc matches against.
    /// </summary>
    private SummaryListStateDoc _sketchSumListState;
    private SummaryListStateDoc _sketchRelItemSumListState;
    private SummaryListStateDoc _sumListState;
    private CatSelReviewStateDoc _catSelReviewState;
    private ViewDoc _inventoryGridState;
    private JewelryImportItemStateDoc _jewelryImportItemState;
    private PTStateDoc _ptState;

    public EstimateUIDoc() : base(TAG_NAME) { }

    /// <summary>
    /// Builds from a peer through the base class, without passing this class's tag.
    /// </summary>
    public EstimateUIDoc(EstimateUIDoc peer) : base(peer) { }

    /// <summary>
    /// Builds the element as a child of the given parent document, under the UI_LAYOUT tag.
    /// </summary>
    public EstimateUIDoc(XactDoc parent) : base(parent, TAG_NAME) { }

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    /// <summary>
    /// Copies only through the base class. No field of this class is touched here.
    /// </summary>
    public void Assign(EstimateUIDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Writes a starting layout: a 1024 by 768 writer window at the origin in normal state, with
    /// both structure filters, the total bar and the status bar on. Only these five properties are
    /// set, and every other attribute keeps whatever value it already had.
    /// </summary>
    public void SetDefaults()
    {
      WindowInfo writerWin = new WindowInfo();
      writerWin.SetWindowInfo(0, 0, 1024, 768, WindowInfo.WindowInfoState.Normal);
      WriterWinInfo = writerWin;
      // These two flags are still written even though their getters ignore the stored value, so
      // the attributes keep appearing in the saved XML.
      ShowDwelling = true;
      ShowOtherStructures = true;
      IsTotalBarOn = true;
      IsStatusBarOn = true;
    }

    /// <summary>
    /// Claim distribution filter, stored as a pair: a yes/no flag here and an amount in the next
    /// property.
    /// </summary>
    public bool DistributeClaimFilterItems
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_FILTER_DIST_CLAIM); }
      set { Write(ATTR_FILTER_DIST_CLAIM, value); }
    }

    public double DistributeClaimFilterAmount
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_FILTER_AMT_DIST_CLAIM); }
      set { Write(ATTR_FILTER_AMT_DIST_CLAIM, value); }
    }

    /// <summary>
    /// Integer view of CurrentGroupingString, which holds GroupingDoc.IDPrefix followed by a
    /// number. It is left out of the schema because it is derived from that attribute.
    /// </summary>
    public int CurrentGrouping
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        String mine = CurrentGroupingString;
        // An empty stored string means no grouping and yields 0. Otherwise the prefix's length is
        // skipped and the remainder is parsed, so setting 7 and reading back gives 7. A stored
        // string whose remainder is not a number makes Convert.ToInt32 throw.
        if (mine.Length > 0)
        {
          return Convert.ToInt32(mine.Substring(GroupingDoc.IDPrefix.Length));
        }
        else
        {
          return 0;
        }
      }
      set
      {
        // Writes the prefix plus the number's decimal text, the exact form the getter strips and
        // parses.
        CurrentGroupingString = GroupingDoc.IDPrefix + value;
      }
    }

    /// <summary>
    /// Remembered IDs of the last active windows, one attribute per window kind. They are stored as
    /// plain integers.
    /// </summary>
    public int LastActiveWin
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadInt(ATTR_L_ACTIVE_WIN_ID); }
      set { Write(ATTR_L_ACTIVE_WIN_ID, value); }
    }

    public int LastActiveClaimWin
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadInt(ATTR_L_ACTIVE_CLAIM_WIN_ID); }
      set { Write(ATTR_L_ACTIVE_CLAIM_WIN_ID, value); }
    }

    public int LastActiveLineItemWin
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadInt(ATTR_L_ACTIVE_LINE_ITEM_WIN_ID); }
      set { Write(ATTR_L_ACTIVE_LINE_ITEM_WIN_ID, value); }
    }

    public int LastActiveContentsWin
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadInt(ATTR_L_ACTIVE_CONTENTS_WIN_ID); }
      set { Write(ATTR_L_ACTIVE_CONTENTS_WIN_ID, value); }
    }
    
    /// <summary>
    /// The window position and state is saved as a single string attribute; ReadWindowInfo and the
    /// WindowInfo overload of Write handle the conversion.
    /// </summary>
    public WindowInfo WriterWinInfo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadWindowInfo(ATTR_WRITER_WIN); }
      set { Write(ATTR_WRITER_WIN, value); }
    }

    public bool FilterSumOnGrouping
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_FILTER_SUM); }
      set { Write(ATTR_FILTER_SUM, value); }
    }

    /// <summary>
    /// Whether excluded items are shown. Like the other plain flags, it relies on whatever ReadBool
    /// returns when the attribute is absent.
    /// </summary>
    public bool ShowExcluded
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_FILTER_SHOW_EXCLUDED); }
      set { Write(ATTR_FILTER_SHOW_EXCLUDED, value); }
    }

    // This is obsolete - just always returning true will allow us to keep persisting the bool
    // to the estimate XML but not require us to pass the setting up to a Valuation or Refinition
    // module, which don't have a concept of dwelling vs other structures.
    public bool ShowDwelling
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get { return true; }
      set { Write(ATTR_FILTER_SHOW_STRUCTURAL, value); }
    }

    /// <summary>
    /// Works the same way as ShowDwelling: the setter persists the value, but the getter always
    /// returns true, so a false that was written is never seen by callers.
    /// </summary>
    public bool ShowOtherStructures
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get { return true; }
      set { Write(ATTR_FILTER_SHOW_APS, value); }
    }

    public Boolean IsStatusBarOn
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_STATUS_BAR); }
      set { Write(ATTR_STATUS_BAR, value); }
    }

    public Boolean IsTotalBarOn
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_TOTAL_BAR); }
      set { Write(ATTR_TOTAL_BAR, value); }
    }

    /// <summary>
    /// Raw form of the current grouping that CurrentGrouping parses. Writing a string here without
    /// the prefix-plus-number form makes that integer getter fail or mislead.
    /// </summary>
    public string CurrentGroupingString
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_CUR_GROUPING); }
      set { Write(ATTR_CUR_GROUPING, value); }
    }

    /// <summary>
    /// Marked grouping members, kept as one opaque string. This class never parses it.
    /// </summary>
    public String MarkedGroupingMembers
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_MARKED_GROUPING); }
      set { Write(ATTR_MARKED_GROUPING, value); }
    }

    /// <summary>
    /// Grid and estimate-items state are stored as an integer and a string. This class only passes
    /// them through.
    /// </summary>
    public int PowerGridState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadInt(ATTR_POWER_GRID_STATE); }
      set { Write(ATTR_POWER_GRID_STATE, value); }
    }

    public String EstItemsState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_EST_ITEMS_STATE); }
      set { Write(ATTR_EST_ITEMS_STATE, value); }
    }

    public bool ShowCustomItemsPrompt
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SHOW_CUST_ITEMS_PROMPT); }
      set { Write(ATTR_SHOW_CUST_ITEMS_PROMPT, value); }
    }

    /// <summary>
    /// Sketch docking layouts kept as opaque strings, separate from the byte-array docking states
    /// stored further down.
    /// </summary>
    public string SketchDockInfo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_SKETCH_DOCK_INFO); }
      set { Write(ATTR_SKETCH_DOCK_INFO, value); }
    }

    public string SketchAerialDockInfo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_SKETCH_AERIAL_DOCK_INFO); }
      set { Write(ATTR_SKETCH_AERIAL_DOCK_INFO, value); }
    }

    /// <summary>
    /// Search options: one boolean attribute per search source or item category. Each can be
    /// toggled on its own.
    /// </summary>
    public bool RefSearchAutoAdd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_REF_SEARCH_AUTO_ADD); }
      set { Write(ATTR_REF_SEARCH_AUTO_ADD, value); }
    }

    public bool SearchesIncludePriceList
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_PL); }
      set { Write(ATTR_SEARCH_INCLUDE_PL, value); }
    }

    public bool SearchesIncludeTAMItems
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_TAM_ITEM); }
      set { Write(ATTR_SEARCH_TAM_ITEM, value); }
    }

    public bool SearchesIncludeTAMMat
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_TAM_MAT); }
      set { Write(ATTR_SEARCH_TAM_MAT, value); }
    }

    public bool SearchesIncludeTAMLab
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_TAM_LAB); }
      set { Write(ATTR_SEARCH_TAM_LAB, value); }
    }

    public bool SearchesIncludeTAMEqu
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_TAM_EQU); }
      set { Write(ATTR_SEARCH_TAM_EQU, value); }
    }
    public bool SearchesIncludeNexTag
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_NEXTAG); }
      set { Write(ATTR_SEARCH_INCLUDE_NEXTAG, value); }
    }

    public bool SearchesIncludeAmazon
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_AMAZON); }
      set { Write(ATTR_SEARCH_INCLUDE_AMAZON, value); }
    }

    public bool SearchesIncludeEbay
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_EBAY); }
      set { Write(ATTR_SEARCH_INCLUDE_EBAY, value); }
    }

    public bool SearchesIncludeGoogle
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_GOOGLE); }
      set { Write(ATTR_SEARCH_INCLUDE_GOOGLE, value); }
    }

    public bool SearchesIncludeXactContentsItems
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:9-6-12 mvance 109266 d98707")]
      get { return ReadBool(ATTR_SEARCH_INCLUDE_XACTCONTENTS_ITEMS); }
      set { Write(ATTR_SEARCH_INCLUDE_XACTCONTENTS_ITEMS, value); }
    }

    public bool SpellCheckSearches
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        // Unlike the other flags, a missing attribute reads as true. Spell checking therefore
        // starts on until a value has been written once.
        if (!AttributeExists(ATTR_SPELL_CHECK_SRCH))
        {
          return true;
        }

        return ReadBool(ATTR_SPELL_CHECK_SRCH);
      }
      set
      {
        // Written with WriteEmptyIsSig rather than Write. The same writer is used for the other
        // settings whose getters tell a missing attribute apart from a stored one: selected
        // searches, GlobalChangesLastUsed and SelectedTabIndx.
        WriteEmptyIsSig(ATTR_SPELL_CHECK_SRCH, value);
      }
    }

    /// <summary>
    /// Returns three distinct results: null when the attribute has never been written, an empty
    /// array when it exists but is empty, and otherwise the integers parsed by
    /// SysConvert.StringToIntArray.
    /// </summary>
    public int[] GetSelectedSearchTypes()
    {
      if (!AttributeExists(ATTR_SELECTED_SEARCHES))
      {
        return null;
      }

      String attrString = ReadString(ATTR_SELECTED_SEARCHES);
      if (attrString.Length == 0)
      {
        return new int[0];
      }

      return SysConvert.StringToIntArray(attrString);
    }

    public void SetSelectedSearchTypes(int[] types)
    {
      // Serialises with SysConvert.IntArrayToString, the counterpart of the parser used by the
      // getter.
      WriteEmptyIsSig(ATTR_SELECTED_SEARCHES, SysConvert.IntArrayToString(types));
    }

    public bool SketchSpeech
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_SKETCH_SPEECH); }
      set { Write(ATTR_SKETCH_SPEECH, value); }
    }

    /// <summary>
    /// Despite its tag name, this is stored and returned as an integer state, not a boolean.
    /// </summary>
    public int SketchToolbarState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, Documentation="ADDED:5-3-12 lho 102864 pt8893")]
      get { return ReadInt(ATTR_SKETCH_TOOLBAR_NO_TEXT); }
      set { Write(ATTR_SKETCH_TOOLBAR_NO_TEXT, value); }
    }

    /// <summary>
    /// Each sketch side pane (search, photo, symbol, items) has its own boolean attributes.
    /// Depending on the pane these cover visibility, pinning and selection.
    /// </summary>
    public bool SketchSearchPaneInvisible
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_SEARCH_INVISIBLE); }
      set { Write(ATTR_SKETCH_SEARCH_INVISIBLE, value); }
    }

    public bool SketchSearchPaneUnpinned
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_SEARCH_UNPINNED); }
      set { Write(ATTR_SKETCH_SEARCH_UNPINNED, value); }
    }

    public bool SketchSearchPaneDeselected
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_SEARCH_DESELECTED); }
      set { Write(ATTR_SKETCH_SEARCH_DESELECTED, value); }
    }

    public bool SketchPhotoPaneInvisible
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_PHOTO_INVISIBLE); }
      set { Write(ATTR_SKETCH_PHOTO_INVISIBLE, value); }
    }

    public bool SketchPhotoPaneUnpinned
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_PHOTO_UNPINNED); }
      set { Write(ATTR_SKETCH_PHOTO_UNPINNED, value); }
    }

    public bool SketchPhotoPaneSelected
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-9-12 tkeller 111513 d100472")]
      get { return ReadBool(ATTR_SKETCH_PHOTO_SELECTED); }
      set { Write(ATTR_SKETCH_PHOTO_SELECTED, value); }
    }

    public bool SketchSymbolPaneInvisible
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:7-16-13")]
      get { return ReadBool(ATTR_SKETCH_SYMBOL_INVISIBLE); }
      set { Write(ATTR_SKETCH_SYMBOL_INVISIBLE, value); }
    }
    
    public bool SketchSymbolPaneUnpinned
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:7-16-13")]
      get { return ReadBool(ATTR_SKETCH_SYMBOL_UNPINNED); }
      set { Write(ATTR_SKETCH_SYMBOL_UNPINNED, value); }
    }

    public bool SketchSymbolPaneSelected
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:7-16-13")]
      get { return ReadBool(ATTR_SKETCH_SYMBOL_SELECTED); }
      set { Write(ATTR_SKETCH_SYMBOL_SELECTED, value); }
    }

    public bool SketchItemsPaneInvisible
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_ITEMS_INVISIBLE); }
      set { Write(ATTR_SKETCH_ITEMS_INVISIBLE, value); }
    }

    public bool SketchItemsPaneUnpinned
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation="ADDED:10-23-12 tkeller 112577 d102743, 100472")]
      get { return ReadBool(ATTR_SKETCH_ITEMS_UNPINNED); }
      set { Write(ATTR_SKETCH_ITEMS_UNPINNED, value); }
    }

    public string[] GetSketchRecentTemplates()
    {
      // Expects exactly five comma-separated names. Any other count gives five empty strings
      // instead. For example, "a,b" splits into 2 parts, and an empty stored string splits into 1
      // part; both yield the blank five.
      string[] templates = ReadString(ATTR_SKETCH_RECENT_TEMPLATES).Split(',');
      if (templates.Length != 5)
      {
        return new string[] { "", "", "", "", "" };
      }
      return templates;
    }

    public void SetSketchRecentTemplates(string[] templates)
    {
      // Joins the names with commas as given. A name that contains a comma, or an array whose
      // length is not five, will read back as five blanks.
      Write(ATTR_SKETCH_RECENT_TEMPLATES, string.Join(",", templates));
    }

    /// <summary>
    /// Digital images window and its annotation flags. The window info is stored as a string, like
    /// WriterWinInfo.
    /// </summary>
    public WindowInfo DigitalImagesWinInfo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadWindowInfo(ATTR_DIGITAL_IMAGES_WIN); }
      set { Write(ATTR_DIGITAL_IMAGES_WIN, value); }
    }

    public bool DigitalImagesShowAnnotations
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_DIGITAL_IMAGES_SHOW_ANNOTATIONS); }
      set { Write(ATTR_DIGITAL_IMAGES_SHOW_ANNOTATIONS, value); }
    }

    public bool DigitalImagesExportWithAnnotations
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_DIGITAL_IMAGES_EXPORT_W_ANNOTATIONS); }
      set { Write(ATTR_DIGITAL_IMAGES_EXPORT_W_ANNOTATIONS, value); }
    }

    /// <summary>
    /// Expanded or collapsed state per property-grid category, stored as comma-separated
    /// "key:value" pairs.
    /// </summary>
    public Dictionary<int, bool> SketchPropertyGridCategoryState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        // Empty entries are dropped, so a trailing comma or an empty attribute gives an empty
        // dictionary.
        var categoryStates = ReadString(ATTR_SKETCH_PROP_GRID_CAT_STATE).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        var catDictionary = new Dictionary<int, bool>(categoryStates.Length);
        foreach (var catState in categoryStates)
        {
          var catInfo = catState.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
          int stateKey;
          // Pairs whose key is not an integer are skipped. When a key repeats, the later pair
          // overwrites the earlier one.
          if (int.TryParse(catInfo[0], out stateKey))
          {
            // Any value other than the exact text "false" counts as true. For example,
            // "3:true,7:false,9:x" gives {3:true, 7:false, 9:true}.
            catDictionary[stateKey] = catInfo[1] != "false";
          }
        }
        return catDictionary;
      }
      set
      {
        if (value != null)
        {
          var sb = new StringBuilder();
          foreach (KeyValuePair<int, bool> state in value)
          {
            // Each pair is written as key, colon, then "true" or "false". The trailing comma is
            // trimmed after the loop, so {3:true,7:false} becomes "3:true,7:false".
            sb.Append(string.Format("{0}:{1}", state.Key, state.Value ? "true" : "false"));
            sb.Append(",");
          }
          Write(ATTR_SKETCH_PROP_GRID_CAT_STATE, sb.ToString().TrimEnd(new char[] { ',' }));
        }
        else
        {
          // A null dictionary is stored as an empty string, which the getter reads back as an
          // empty dictionary.
          Write(ATTR_SKETCH_PROP_GRID_CAT_STATE, string.Empty);
        }
      }
    }

    /// <summary>
    /// One of three summary-list slots sharing the SummaryListStateDoc type. GetSummaryListStateDoc
    /// finds or appends the child whose InSketch matches, so even a read can add a child element.
    /// </summary>
    public SummaryListStateDoc SketchSummaryListStateDoc
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        if (_sketchSumListState == null)
        {
          _sketchSumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inSketchSummary);
        }
        return _sketchSumListState;
      }
      set
      {
        if (_sketchSumListState == null)
        {
          _sketchSumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inSketchSummary);
        }
        // Stamps the slot's type onto the incoming document before copying. The copied state then
        // keeps this slot's InSketch rather than the source's. Note that this also changes the
        // caller's object.
        if (value != null)
        {
          value.InSketch = SummaryListStateDoc.SLType.inSketchSummary;
        }
        _sketchSumListState.Assign(value);
      }
    }

    public SummaryListStateDoc SketchRelItemSummaryListStateDoc
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        if (_sketchRelItemSumListState == null)
        {
          _sketchRelItemSumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inSketchRelItemSummary);
        }
        return _sketchRelItemSumListState;
      }
      set
      {
        if (_sketchRelItemSumListState == null)
        {
          _sketchRelItemSumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inSketchRelItemSummary);
        }
        if (value != null)
        {
          value.InSketch = SummaryListStateDoc.SLType.inSketchRelItemSummary;
        }
        _sketchRelItemSumListState.Assign(value);
      }
    }

    /// <summary>
    /// Estimate-level summary list. Unlike the two sketch slots, it is described in the schema as
    /// exactly one element.
    /// </summary>
    public SummaryListStateDoc SummaryListStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true, Skip=true)]
      get
      {
        if (_sumListState == null)
        {
          _sumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inEstimate); 
        }
        return _sumListState;
      }
      set
      {
        if (_sumListState == null)
        {
          _sumListState = GetSummaryListStateDoc(SummaryListStateDoc.SLType.inEstimate);
        }
        if (value != null)
        {
          value.InSketch = SummaryListStateDoc.SLType.inEstimate;
        }
        _sumListState.Assign(value);
      }
    }

    /// <summary>
    /// Created on first access with this document as parent and cached. The setter copies into that
    /// cached child rather than replacing it.
    /// </summary>
    public CatSelReviewStateDoc CatSelReviewStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true, Skip=true)]
      get
      {
        if (_catSelReviewState == null)
        {
          _catSelReviewState = new CatSelReviewStateDoc(this);
        }
        return _catSelReviewState;
      }
      set
      {
        if (_catSelReviewState == null)
        {
          _catSelReviewState = new CatSelReviewStateDoc(this);
        }
        _catSelReviewState.Assign(value);
      }
    }


    public ViewDoc InventoryGridStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne,
        Skip = true, 
        RequiresReview = true,
        Documentation = "ADDED:1-3-13 sbrandt rev 116465")]
      get
      {
        if (_inventoryGridState == null)
        {
          _inventoryGridState = new ViewDoc(this);
        }
        return _inventoryGridState;
      }
      set
      {
        // Unlike the other child setters, null here only drops the cached wrapper. The next get
        // then builds a new empty ViewDoc under this document.
        if (value == null)
        {
          _inventoryGridState = null;
        }
        else
        {
          if (_inventoryGridState == null)
          {
            _inventoryGridState = new ViewDoc(this);
          }
          _inventoryGridState.Assign(value);
        }
      }
    }

    public JewelryImportItemStateDoc JewelryImportItemStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, Skip=true, RequiresReview = true)]
      get
      {
        if (_jewelryImportItemState == null)
        {
          _jewelryImportItemState = new JewelryImportItemStateDoc(this);
        }
        return _jewelryImportItemState;
      }
      set
      {
        if (_jewelryImportItemState == null)
        {
          _jewelryImportItemState = new JewelryImportItemStateDoc(this);
        }
        _jewelryImportItemState.Assign(value);
      }
    }

    /// <summary>
    /// Splitting drops empty entries, so an empty or missing list yields a zero-length array, never
    /// null.
    /// </summary>
    [NotNull]
    public String[] GetRecentMacros()
    {
      return ReadString(ATTR_RECENT_MACROS).Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
    }

    public void SetRecentMacros([NotNull] String[] macros)
    {
      Write(ATTR_RECENT_MACROS, string.Join(",", macros));
    }

    /// <summary>
    /// Each quick-entry property maps to a fixed smart-list ID in QuickEntryTabStateDoc. Standard
    /// views use even IDs: 10, 12, 14, 16, 18 and 20, with summary 22 and labor minimums 24. Custom
    /// views use the odd IDs 11 to 21. Changing an ID would make previously saved layouts
    /// unreachable.
    /// </summary>
    public ViewDoc QuickEntryInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(10);
      }
      set
      {
        SaveQuickEntry(10, value);
      }
    }

    public ViewDoc QuickEntrySketchInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(20);
      }
      set
      {
        SaveQuickEntry(20, value);
      }
    }

    public ViewDoc QuickEntryLaborInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(12);
      }
      set
      {
        SaveQuickEntry(12, value);
      }
    }

    public ViewDoc QuickEntryMaterialsInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(14);
      }
      set
      {
        SaveQuickEntry(14, value);
      }
    }

    public ViewDoc QuickEntryEquipmentInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(16);
      }
      set
      {
        SaveQuickEntry(16, value);
      }
    }

    public ViewDoc QuickEntryOtherInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(18);
      }
      set
      {
        SaveQuickEntry(18, value);
      }
    }

    public ViewDoc QuickEntrySummary
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(22);
      }
      set
      {
        SaveQuickEntry(22, value);
      }
    }

    public ViewDoc LaborMinimumsColumns
    {
      [SchemaMethod(ExcludeFromSchema = true), NotNull]
      get
      {
        return GetQuickEntry(24);
      }
      [NotNull]
      set
      {
        SaveQuickEntry(24, value);
      }
    }

    public ViewDoc QuickEntryCustomInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(11);
      }
      set
      {
        SaveQuickEntry(11, value);
      }
    }

    public ViewDoc QuickEntryCustomSketchInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(21);
      }
      set
      {
        SaveQuickEntry(21, value);
      }
    }

    public ViewDoc QuickEntryCustomLaborInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(13);
      }
      set
      {
        SaveQuickEntry(13, value);
      }
    }

    public ViewDoc QuickEntryCustomMaterialsInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(15);
      }
      set
      {
        SaveQuickEntry(15, value);
      }
    }

    public ViewDoc QuickEntryCustomEquipmentInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(17);
      }
      set
      {
        SaveQuickEntry(17, value);
      }
    }

    public ViewDoc QuickEntryCustomOtherInfo
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get
      {
        return GetQuickEntry(19);
      }
      set
      {
        SaveQuickEntry(19, value);
      }
    }

    public SummaryMatrixStateDoc SummaryMatrixStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, Skip=true, RequiresReview = true)]
      get
      {
        if (_sumMatrixState == null)
        {
          _sumMatrixState = new SummaryMatrixStateDoc(this);
        }
        return _sumMatrixState;
      }
      set
      {
        if (_sumMatrixState == null)
        {
          _sumMatrixState = new SummaryMatrixStateDoc(this);
        }
        _sumMatrixState.Assign(value);
      }
    }

    public PTStateDoc PTState
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
      get
      {
        if (_ptState == null)
        {
          _ptState = new PTStateDoc(this);
        }
        return _ptState;
      }
      set
      {
        // Goes through the getter, so the child is created before Assign copies the value in.
        PTState.Assign(value);
      }
    }

    public QuickEntryTabStateDoc QuickEntryTabStateDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, Skip=true, RequiresReview = true)]
      get
      {
        if (_quickEntryState == null)
        {
          _quickEntryState = new QuickEntryTabStateDoc(this);
        }
        return _quickEntryState;
      }
      set
      {
        if (_quickEntryState == null)
        {
          _quickEntryState = new QuickEntryTabStateDoc(this);
        }
        _quickEntryState.Assign(value);
      }
    }

    /// <summary>
    /// Looks up the smart list with this ID. If none exists, a new one carrying the ID and view is
    /// added through AddOrUpdate; otherwise the existing list's View is replaced.
    /// </summary>
    private void SaveQuickEntry(int id, ViewDoc doc)
    {
      SmartListDoc list;
      if (!QuickEntryTabStateDoc.SmartListsDoc.GetFromID(id, out list))
      {
        list = new SmartListDoc();
        list.ID = id;
        list.View = doc;
        QuickEntryTabStateDoc.SmartListsDoc.AddOrUpdate(list);
      }
      else
      {
        list.View = doc;
      }
    }

    private ViewDoc GetQuickEntry(int id)
    {
      SmartListDoc list;
      // When no list has this ID, a fresh list with an empty ViewDoc is built but never added.
      // Edits to the returned view are then lost unless the caller passes it back through the
      // matching setter, which goes to SaveQuickEntry.
      if (!QuickEntryTabStateDoc.SmartListsDoc.GetFromID(id, out list))
      {
        list = new SmartListDoc();
        list.ID = id;
        list.View = new ViewDoc();
      }
      return list.View;
    }

    /// <summary>
    /// The All filter is stored as 0, and a stored 0 reads back as All. Every other filter is
    /// stored as its integer value.
    /// </summary>
    public LabelFilters LINLabelFilter
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        int val = ReadInt(ATTR_LIN_LABEL_FILTER);
        return (LabelFilters)(val == 0 ? (int)LabelFilters.All : val);
      }
      set
      {
        Write(ATTR_LIN_LABEL_FILTER, value == LabelFilters.All ? 0 : (int)value);
      }
    }

    public int GlobalChangesLastUsed
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
      get
      {
        int lastUsed;
        // Returns -1 when ReadInt reports no usable value, so callers can tell "never used" apart
        // from a stored index of 0.
        if (ReadInt(ATTR_GLBL_CHNGS_LST_USD, out lastUsed))
        {
          return lastUsed;
        }
        else
        {
          return -1;
        }
      }
      set
      {
        WriteEmptyIsSig(ATTR_GLBL_CHNGS_LST_USD, value);
      }
    }

    public WindowInfo QRReivewWinInfo
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadWindowInfo(ATTR_QR_REVIEW_WIN); }
      set { Write(ATTR_QR_REVIEW_WIN, value); }
    }

    /// <summary>
    /// Maps a label filter to a palette item type. All is treated like LineItem, while SketchLabels
    /// and any value not listed fall through to Sketch.
    /// </summary>
    public static PaletteItemDoc.ItemTypeEnum GetItemTypeFromLabelFilter(LabelFilters filter)
    {
      switch (filter)
      {
        case LabelFilters.LineItem:
        case LabelFilters.All:
          return PaletteItemDoc.ItemTypeEnum.LineItem;
        case LabelFilters.GroupingLabel:
          return PaletteItemDoc.ItemTypeEnum.Grouping;
        case LabelFilters.Note:
          return PaletteItemDoc.ItemTypeEnum.NoteItem;
        case LabelFilters.UserMarked:
          return PaletteItemDoc.ItemTypeEnum.UserMarked;
        case LabelFilters.SketchLabels:
        default:
          return PaletteItemDoc.ItemTypeEnum.Sketch;
      }
    }

    #region Linked Writes
    /// <summary>
    /// Clears all nine cached child wrappers, so that each lazy getter finds or creates its child
    /// again on next access instead of using a stale reference.
    /// </summary>
    protected override void DestroySubElements()
    {
      _quickEntryState = null;
      _sumMatrixState = null;
      _sketchSumListState = null;
      _sketchRelItemSumListState = null;
      _sumListState = null;
      _ptState = null;
      _catSelReviewState = null;
      _inventoryGridState = null;
      _jewelryImportItemState = null;
    }

    /// <summary>
    /// Walks the child elements with a single reusable cursor document. It stops at the first one
    /// whose InSketch equals the requested slot, and if none matches it appends a new child stamped
    /// with that slot.
    /// </summary>
    private SummaryListStateDoc GetSummaryListStateDoc(SummaryListStateDoc.SLType sketch)
    {
      SummaryListStateDoc sldoc = null;
      SummaryListStateDoc childdoc = new SummaryListStateDoc();
      if (GetFirstChildCheckTag(childdoc))
      {
        do
        {
          if (childdoc.InSketch == sketch)
          {
            sldoc = childdoc;
            break;
          }
        } while (GetNextChildCheckTag(childdoc, childdoc));
      }

      if (sldoc == null)
      {
        sldoc = new SummaryListStateDoc();
        sldoc.InSketch = sketch;
        AppendChild(sldoc);
      }
      return sldoc;
    }
    #endregion
    /// <summary>
    /// Docking layouts are binary blobs stored as hex-string attributes through the byte-array hex
    /// helpers.
    /// </summary>
    public byte[] SketchDockingState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:5-8-12 gwu 103027 d95040")]
      get { return ReadByteArrayFromHex(ATTR_SKETCH_DOCKING_STATE); }
      set { WriteByteArrayToHex(ATTR_SKETCH_DOCKING_STATE, value); }
    }

    public byte[] EstimateItemsDockingState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:5-8-12 gwu 103027 d95040")]
      get { return ReadByteArrayFromHex(ATTR_ESTIMATE_ITEMS_DOCKING_STATE); }
      set { WriteByteArrayToHex(ATTR_ESTIMATE_ITEMS_DOCKING_STATE, value); }
    }

    public byte[] PricingViewDockingState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:7-5-12 nfarr 105870 pt8999, pt8972")]
      get { return ReadByteArrayFromHex(ATTR_PRICING_VIEW_DOCKING_STATE); }
      set { WriteByteArrayToHex(ATTR_PRICING_VIEW_DOCKING_STATE, value); }
    }

    public byte[] InterviewViewDockingState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:7-5-12 nfarr 105870 pt8999, pt8972")]
      get { return ReadByteArrayFromHex(ATTR_INTERVIEW_VIEW_DOCKING_STATE); }
      set { WriteByteArrayToHex(ATTR_INTERVIEW_VIEW_DOCKING_STATE, value); }
    }

    public byte[] ComponentsDockingState
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, Documentation="ADDED:5-8-12 gwu 103027 d95040")]
      get { return ReadByteArrayFromHex(ATTR_COMPONENTS_DOCKING_STATE); }
      set { WriteByteArrayToHex(ATTR_COMPONENTS_DOCKING_STATE, value); }
    }

    public int SelectedTabIndx
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, Documentation="ADDED:10-26-12 tkeller 112868 d101539")]
      get
      {
        int selectedTab;
        // Falls back to tab 0 when no value can be read.
        return ReadInt(ATTR_SELECTED_TAB, out selectedTab) ? selectedTab : 0;
      }
      set { WriteEmptyIsSig(ATTR_SELECTED_TAB, value); }
    }

    /// <summary>
    /// The current valuation filter is a plain string attribute. This class does not interpret it.
    /// </summary>
    public string CurrentValuationFilter
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
      get { return ReadString(ATTR_CURRENT_VALUATION_FILTER); }
      set { Write(ATTR_CURRENT_VALUATION_FILTER, value); }
    }
  }
}
