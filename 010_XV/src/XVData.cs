/*
 * Holds the constants, default field values, abstract members and constructor of an abstract
 * valuation class built on an estimate (EstData). Tag constants are strings matched by their exact
 * text. Item hierarchy branch names are plain strings, with a single backslash kept in SEP.
 * Quality tags sit beside quality point values that rise from 0 to 60. The constructor stores the
 * estimate and then uses it, creates two fresh settings documents and replaces the static standard
 * filter that every instance shares. Subclasses supply section lookup, settings reading and
 * writing, and the total valuation through the abstract members, and four events carry error and
 * progress reports out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;

using Core.Data;
using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;

using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;

namespace XV {
    public abstract partial class XVData {
   #region Constants

   /// <summary>
   /// A numeric group type and a three-letter tag declared side by side as two separate constants,
   /// so changing one does not change the other.
   /// </summary>
   public const int    FAKE_GRP_TYPE_FAMILY        = 34;
   public const string FAKE_GRP_TYPE_FAMILY_TAG    = "FAM";
   /// <summary>
   /// The two delimiter characters differ, so splitting a string on '|' leaves any '&amp;' inside
   /// the pieces, and the reverse; both constant names keep the spelling DELIMETER.
   /// </summary>
   public const char   IH_OR_DELIMETER             = '|';
   public const char   IH_AND_DELIMETER            = '&';
   /// <summary>
   /// Holds "NS", the same text as TAG_NONE_SELECTED further down, so a comparison with either
   /// constant gives the same result.
   /// </summary>
   public const string NONE_SELECTED_TAG           = "NS";
   /// <summary>
   /// Declared apart from the quality tag group in the Quality Tags region, so a list of every
   /// quality tag has to take this one in as well.
   /// </summary>
   public const string QUALITY_TAG_MINIMAL_FINISH  = "MF";
   /// <summary>
   /// Room size of an item that is not sized by room (the -1 the room-size code writes).
   /// </summary>
   public const int    ROOMSIZE_NA                 = -1;
   /// <summary>
   /// The id the item hierarchy's GID test compares with: the garage's grouping type.
   /// </summary>
   public const int    AUX_STRUCTURE_GARAGE_ID     = (int)Core.Data.Estimation.GroupingType.Garage;
   /// <summary>
   /// What the valuation asks of a price-list item it adds to the estimate: the flags the
   /// estimate's own line fill uses.
   /// </summary>
   public const Ixrerio.Busi.Transfer.ItemFlags XVITEMFLAGS = Ixrerio.Busi.Transfer.ItemFlags.LinFill;

   #region xvdata tags
   /// <summary>
   /// These tags are compared by their string value, so renaming a constant does no harm, but
   /// changing its text leaves any value kept under the old text unmatched by the new one.
   /// </summary>
   public const string TAG_ACV_ACTUAL_AGE              = "ACV_ACTUAL_AGE";
   /// <summary>
   /// Has no TAG_ prefix though it sits among the tags, and its value "SUBTOTALS" differs from
   /// TAG_SUBTOTAL ("SUBTOTAL") in the room tags.
   /// </summary>
   public const string SUBTOTALS_BRANCH                = "SUBTOTALS";
   public const string TAG_ACV_BASED_ON_AGE            = "ACV_BASED_ON_AGE";
   public const string TAG_ACV_CONDITION               = "ACV_CONDITION";
   public const string TAG_ACV_EFFECTIVE_AGE           = "ACV_EFFECTIVE_AGE";
   /// <summary>
   /// A key separate from TAG_ACV_EFFECTIVE_AGE; the field _ACVEffectiveAgeEdited starts false, so
   /// an effective age reads as unedited until something sets it.
   /// </summary>
   public const string TAG_ACV_EFFECTIVE_AGE_EDITED    = "ACV_EFFECTIVE_AGE_EDITED";
   public const string TAG_ACV_PERCENTAGE              = "ACV_PERCENTAGE";
   public const string TAG_AVG_STORY_HEIGHT            = "AVG_STORY_HEIGHT";
   public const string TAG_BASEMENT_QUALITY            = "BASEMENT_QUALITY";
   public const string TAG_BELOW_GRADE_USE             = "BGU";
   public const string TAG_CALC_AUX_STRUCT_ONLY        = "CALC_AUX_STRUCT_ONLY";
   public const string TAG_CURRENT_PAGE                = "CURRENT_PAGE";
   /// <summary>
   /// The general, structure, structural options and common fixtures defaults-applied tags, plus
   /// TAG_NON_FOUNDATION_DEFAULTS_APPLIED, are distinct strings, so each can hold its own value.
   /// </summary>
   public const string TAG_DEFAULTS_APPLIED            = "DEFAULTS_APPLIED";
   public const string TAG_STRUCTURE_DEFAULTS_APPLIED  = "STRUCTURE_DEFAULTS_APPLIED";
   public const string TAG_STRUCTURAL_OPTIONS_DEFAULTS_APPLIED   = "STRUCTURAL_OPTIONS_DEFAULTS_APPLIED";
   public const string TAG_COMMON_FIXTURES_DEFAULTS_APPLIED      = "COMMON_FIXTURES_DEFAULTS_APPLIED";
   public const string TAG_DEPRECIATE_MATERIALS_ONLY   = "DEPR_MATLS_ONLY";
   public const string TAG_DEPRECIATE_OVERHEAD_AND_PROFIT    = "DEPR_OP";
   public const string TAG_EDITED_ROOMS                = "EDITED_ROOMS";
   public const string TAG_EDITED_SECTIONS             = "EDITED_SECTIONS";
   /// <summary>
   /// Unlike its neighbours the value ends in an underscore, so a key formed by appending text to
   /// it keeps that separator between prefix and suffix.
   /// </summary>
   public const string TAG_EDITED_TAGS_FOR_SECTION     = "EDITED_TAGS_FOR_SECTION_";
   public const string TAG_EDITED_VARS                 = "EDITED_VARS";
   public const string TAG_FINAL_REFRESH               = "FINAL_REFRESH";
   public const string TAG_FINAL_VAL                   = "FINAL_VAL";
   public const string TAG_FINAL_ACV_VAL               = "FINAL_ACV_VAL";
   public const string TAG_DEBRIS_REMOVAL_VAL          = "DEBRIS_REMOVAL_VAL";
   public const string TAG_NON_FOUNDATION_DEFAULTS_APPLIED = "NON_FOUNDATION_DEFAULTS_APPLIED";
   public const string TAG_PERIMETER                   = "PERIMETER";
   public const string TAG_PRIMARY_OCCUPANCY_SUBTOTAL  = "PRIMARY_OCCUPANCY_SUBTOTAL";
   public const string TAG_PRIMARY_OCCUPANCY_ACV_SUBTOTAL = "PRIMARY_OCCUPANCY_ACV_SUBTOTAL";
   public const string TAG_PROFILE                     = "PROFILE";
   public const string TAG_QUALITY_POINTS              = "QUALITY_POINTS";
   public const string TAG_REAPPLY_NON_FOUNDATION_DEFAULTS  = "REAPPLY_NON_FOUNDATION_DEFAULTS";
   public const string TAG_SF_KNOWN                    = "SF_KNOWN";
   public const string TAG_SMOOTHING_FACTOR            = "SMOOTHING_FACTOR";
   /// <summary>
   /// Many values here repeat the constant name exactly, but some do not, such as
   /// TAG_BELOW_GRADE_USE ("BGU") and the two depreciation tags, so match by value, not by name.
   /// </summary>
   public const string TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_NON_FOUNDATION_DEFAULTS = "USER_HAS_BEEN_PROMPTED_TO_REAPPLY_NON_FOUNDATION_DEFAULTS";
   public const string TAG_UI_SECTIONS_SEEN             = "UI_SECTIONS_SEEN";
   public const string TAG_SHOULD_CALCULATE_QUALITY_POINTS = "SHOULD_CALCULATE_QUALITY_POINTS";
   public const string TAG_USER_TOTAL_SF               = "USER_TOTAL_SF";
   public const string TAG_USERS_LAST_SELECTION_TO_REAPPLY_NON_FOUNDATION_DEFAULTS = "USERS_LAST_SELECTION_TO_REAPPLY_NON_FOUNDATION_DEFAULTS";
   /// <summary>
   /// The value "VAL_CALC_SUCCESS" is shorter than the constant name; text searches for this key
   /// must use the value.
   /// </summary>
   public const string TAG_VALUATION_CALCULATED_SUCCESSFULLY    = "VAL_CALC_SUCCESS";
   public const string TAG_XV_INITIALIZED              = "XV_INITIALIZED";
   public const string TAG_YEAR_BUILT                  = "YEAR_BUILT";
   public const string TAG_CLIMATE_CODE                = "CLIMATE_CODE";
   public const string TAG_CLIMATE_ZONE_OVERRIDE       = "CLIMATE_ZONE_OVERRIDE";
   public const string TAG_SEISMIC_ZONE                = "SEISMIC_ZONE";
   public const string TAG_SEISMIC_ZONE_OVERRIDE       = "SEISMIC_ZONE_OVERRIDE";
   public const string TAG_ACCESSIBILITY               = "ACCESSIBILITY";
   public const string TAG_SUPERVISION                 = "SUPERVISION";
   public const string TAG_FINISH_INDICATOR            = "FINISH_INDICATOR";
   public const string TAG_ZIP_CODE_PROCESSED          = "ZIP_CODE_PROCESSED";
   public const string TAG_USE_AUX_STRUCT_OP           = "USE_AUX_STRUCT_OP";
   public const string TAG_USE_AUX_STRUCT_PERMITS      = "USE_AUX_STRUCT_PERMITS";
   public const string TAG_USE_AUX_STRUCT_AF           = "USE_AUX_STRUCT_AF";
   #endregion

   /// <summary>
   /// XV_MIN_YEAR (1600) lies below XV_WARNING_YEAR (1850), so 1700 falls between the two limits
   /// and 1599 falls below both.
   /// </summary>
   public const int XV_MIN_YEAR = 1600;
   /// <summary>
   /// Percentage steps are uneven: up by 5 and down by 1, so 20 becomes 25 on increment and 19 on
   /// decrement, while the square-foot steps below are 50 either way.
   /// </summary>
   public const int XV_PERCENT_INCREMENT = 5;
   public const int XV_PERCENT_DECREMENT = 1;
   public const int XV_SF_DECREMENT = 50;
   public const int XV_SF_INCREMENT = 50;
   /// <summary>
   /// A string, not an int, so it equals only the text "1"; a usage held as the number 1 has to be
   /// converted before comparing.
   /// </summary>
   public const string XV_USAGE_SINGLE_FAMILY = "1";
   public const int XV_WARNING_YEAR = 1850;
   #endregion

   #region Members
   /// <summary>
   /// The three auxiliary structure objects start null and the constructor does not create them, so
   /// readers must allow for null until they are assigned.
   /// </summary>
   protected Ixrerio.Data.XV.AuxiliaryStructureInputs          _auxStructInputs        = null;
   protected Ixrerio.Data.XV.AuxiliaryStructureQuestions       _auxStructQuestions     = null;
   protected Ixrerio.Data.XV.AuxiliaryStructureListQuestions   _auxStructListQuestions = null;
   protected bool                                          _checkedForGeneralConst     = false;
   /// <summary>
   /// Public and mutable, unlike the fields around it, so code outside the class can switch it.
   /// </summary>
   public    bool                                          _walkingDebugIH = false;
   protected string                                        _basementQuality            = "";
   /// <summary>
   /// _calcResults is created with the object and can be appended to at once; _finalCalcResults is
   /// a separate string.
   /// </summary>
   protected StringBuilder                                 _calcResults                = new StringBuilder();
   protected string                                        _finalCalcResults           = "";
   /// <summary>
   /// Created with the object, so it is not null before any subtotal description is added.
   /// </summary>
   protected Questions                                     _subtotalGrpDescArray       = new Questions();
   /// <summary>
   /// No initializer, so as an int field it starts at 0.
   /// </summary>
   protected int                                           _belowGradeUse;
   protected XVRoomsDoc                                    _pXVRooms;
   private   double                                        _aboveGradeSF               = 0;
   private   double                                        _belowGradeSF               = 0;
   /// <summary>
   /// The ACV ages and percentage start at 0 while _ACVBasedOnAge starts true, so a new instance
   /// reads as age based with zero ages.
   /// </summary>
   private   int                                           _ACVActualAge               = 0;
   private   int                                           _ACVEffectiveAge            = 0;
   private   bool                                          _ACVEffectiveAgeEdited      = false;
   private   int                                           _ACVPercentage              = 0;
   private Ixrerio.Data.ProjDoc.XVAuxiliaryStructureDoc        _auxiliaryStructure         = null;
   private Ixrerio.Data.ProjDoc.XVBalconiesDoc                 _balconies                  = null;
   private Ixrerio.Data.ProjDoc.XVWindowsDoc                   _windows                    = null;
   private   bool                                          _ACVBasedOnAge              = true;
   /// <summary>
   /// _ACVCondition and _conditionFactor both start at 1, equal to ACV_AVERAGE_FACTOR, so a new
   /// instance starts at the average condition factor.
   /// </summary>
   private   double                                        _ACVCondition               = 1;
   private   double                                        _basementSF                 = 0;
   private   bool                                          _calculateAuxiliaryStructuresOnly = false;
   private   bool                                          _calculated                 = false;
   private   double                                        _concreteSlabSF             = 0;
   private   double                                        _conditionFactor            = 1;
   /// <summary>
   /// Depreciation age and amount start at 0d and the depreciation type at 0.
   /// </summary>
   private   double                                        _depreciationAge            = 0d;
   private   int                                           _depreciationType           = 0;
   private   double                                        _depreciationAmount         = 0d;
   private   bool                                          _depreciateMaterialsOnly    = false;
   /// <summary>
   /// Starts false here; the constructor's profile check can set it true.
   /// </summary>
   private   bool                                          _depreciateOverheadAndProfit = false;
   private   bool                                          _dontShowRoofSanityCheck    = false;
   /// <summary>
   /// Two separate zip code data objects are created with each instance, one per field, so filling
   /// one leaves the other as created.
   /// </summary>
   protected Ixrerio.Data.XV.XVZipCodeData                     _usZipCodeData              = new Ixrerio.Data.XV.XVZipCodeData();
   protected Ixrerio.Data.XV.XVZipCodeData                     _canZipCodeData             = new Ixrerio.Data.XV.XVZipCodeData();
   /// <summary>
   /// _dynamicQuestions and _questions below start null and the constructor does not create them.
   /// </summary>
   private   QuestionsArray                                _dynamicQuestions           = null;
   private   bool                                          _finalNeedsRefresh          = false;
   private   double                                        _finalValuation             = 0;
    private double _finalACVValuation = 0;
   private   double                                        _debrisRemovalVal           = 0;
   /// <summary>
   /// Created with the object, so it is not null after construction.
   /// </summary>
   private   Communication                                 _pComm                      = new Communication();
   /// <summary>
   /// Starts at -1, outside any zero-based index, so it cannot be mistaken for page 0.
   /// </summary>
   private   int                                           _currentPage                = -1;
   /// <summary>
   /// Of these occupancy flags only _isResidential starts true; the other six start false, so a new
   /// instance reads as residential.
   /// </summary>
   private   bool                                          _isAgricultural             = false;
   private   bool                                          _isAuxiliaryStructures      = false;
   private   bool                                          _isCommercial               = false;
   private   bool                                          _isCondoAB                  = false;
   private   bool                                          _isCondoBWI                 = false;
   private   bool                                          _isManHome                  = false;
   private   bool                                          _isResidential              = true;
   /// <summary>
   /// readonly, so only a constructor can assign it after the initializer; the constructor shown
   /// sets it from its itemHierBranch argument.
   /// </summary>
   private   readonly string                               _itemHierBranch             = "";
   private   double                                        _lastSmoothingFactor        = 0;
   private   bool                                          _loadDateEnteredDefault     = true;
   /// <summary>
   /// An unsigned 64-bit value starting at 0L, the same width as the 64-bit BitArrays below.
   /// </summary>
   private   ulong                                         _pagesVisitedInInterview    = 0L;
   /// <summary>
   /// Both primary occupancy edited flags start false.
   /// </summary>
   private   bool                                          _primaryOccupancySFEdited   = false;
   private   bool                                          _primaryOccupancyContainerSFEdited   = false;
   private   QuestionsArray                                _questions                  = null;
   private   bool                                          _promptForQuality           = true;
   private   string                                        _qualityDesc                = "";
   private   bool                                          _recalculateForNewQuality   = false;
   private   double                                        _roofingSquareFeet          = 0d;
   private   string                                        _purposeOrUse               = "";
   private   string                                        _purposeOrUseDesc           = "";
   private   string                                        _quality                    = "";
   private   string                                        _structQuality              = "";
    /// <summary>
    /// Fixed at 64 bits; reading or writing index 64 or above throws ArgumentOutOfRangeException,
    /// so indices have to stay in 0 to 63.
    /// </summary>
    private   BitArray                                      _structVarsEdited           = new BitArray(64);
   /// <summary>
   /// Static, so one filter is shared by every XVData instance; each constructor call replaces it,
   /// which also changes the filter seen by instances that already exist.
   /// </summary>
   private   static ABPairSet                              _standardFilter;
   /// <summary>
   /// The same 64-bit limit as _structVarsEdited applies, and all bits start false.
   /// </summary>
   private   BitArray                                      _uiSectionsSeen             = new BitArray(64);
   /// <summary>
   /// Architect fees and profit default to on, while condition use defaults to off.
   /// </summary>
   private   bool                                          _useArchFees                = true;
   private   bool                                          _useCondition               = false;
   private   bool                                          _useProfit                  = true;
   private   bool                                          _foundationMaterialApplies  = true;
    private bool _shouldCalculateQualityPoints = false;
    /// <summary>
    /// No initializer, so it starts false like any bool field.
    /// </summary>
    private bool _valuationCalculatedSuccessfully;
    /// <summary>
    /// The seismic zone and its override are separate strings, so an override can be held without
    /// changing the zone itself.
    /// </summary>
    private string _seismicZone = "";
    private string _seismicZoneOverride = "";

    /// <summary>
    /// Both point totals start at 0.0, the default for double fields.
    /// </summary>
    private double _qualityPoints;
    private double _roomQualityPoints;       

    /// <summary>
    /// Protected, so subclasses can read and add to the labor total; it starts at 0.
    /// </summary>
    protected double _laborTotal;

    /// <summary>
    /// The protected MH and auxiliary structure values start at 0 or false and are open to
    /// subclasses.
    /// </summary>
    protected int _belowGradeLevels;
    protected double _nadaRCV_MH;
    protected double _nadaACV_MH;
    protected double _nadaRCV_AddFeat;
    protected double _nadaACV_AddFeat;
    protected bool _useAuxStructOP;
    protected bool _useAuxStructPermits;
    protected bool _useAuxStructAF;    

    /// <summary>
    /// A fixed item code string; protected, so only this class and its subclasses can name it.
    /// </summary>
    protected const string MH_NADA_ITEM_CODE = "MSKMHNADA";
    
    /// <summary>
    /// The old-home and historical flags all start false.
    /// </summary>
    private bool _oldHomeHasHardwood = false;
    private bool _oldHomeHasWoodSiding = false;

    private bool _isHistoricalHome = false;

    private bool _promptForNewVersionCalculations = false;

    /// <summary>
    /// Private, unlike the public tag constants, so only this class can name this key;
    /// _loadDateEnteredDefault starts true.
    /// </summary>
    private const string TAG_LOAD_DATE_ENTERED_DEFAULT = "LOAD_DATE_ENTERED_DEFAULT";

    /// <summary>
    /// No initializer, so it is null until a dictionary is assigned; keys are strings and values
    /// doubles.
    /// </summary>
    protected Dictionary<String, Double> _functionHash;

    /// <summary>
    /// The climate, accessibility, supervision and finish fields are ints that start at 0.
    /// </summary>
    private int _climateCode;
    private int _climateZoneOverride;

    protected string _zipStr;
    private int _accessibility;
    private int _supervision;
    private int _finishIndicator;
    /// <summary>
    /// Both zip code flags start false.
    /// </summary>
    private bool _zipCodeProcessed;
    protected bool _zipCodeWarningHasBeenShown = false;

    /// <summary>
    /// Field initializers run before the constructor body, so these value sets exist when it
    /// starts; xvRoomSizeTags, xvDataDeckShapes and xvGarageSizeTags must be static, because a C#
    /// field initializer cannot read instance members.
    /// </summary>
    private readonly Ixrerio.Data.XV.XVValues _roomSizeValues = new Ixrerio.Data.XV.XVValues(xvRoomSizeTags, new RoomSizeList(), 1, 4);
    private readonly Ixrerio.Data.XV.XVValues _deckShapeValues = new Ixrerio.Data.XV.XVValues(xvDataDeckShapes, new DeckShapeList(), 0, 3);
    /// <summary>
    /// Unlike the two readonly sets above, this one is protected and not readonly, so a subclass
    /// can replace it.
    /// </summary>
    protected Ixrerio.Data.XV.XVValues _garageSizeValues = new Ixrerio.Data.XV.XVValues(xvGarageSizeTags, new GarageSizeList(), 2, 16);
    #endregion

   #region Abstracts
   /// <summary>
   /// Each subclass supplies its own section ids, roof type and year-built variable through these
   /// abstract properties.
   /// </summary>
   public abstract int         InterviewInfoSectID     { get; }  
   public abstract int         OwnerInfoSectID         { get; }
   public abstract string      RoofType                { get; set; }
   public abstract int         StructVarYearBuilt      { get; }
   /// <summary>
   /// Protected, so only this class and its subclasses read the UI section value set.
   /// </summary>
   protected abstract Ixrerio.Data.XV.XVValues     UISectionValues     { get; }

   /// <summary>
   /// Section counts come from the subclass; the section BitArrays hold 64 bits, so any count used
   /// to index them has to stay within 64.
   /// </summary>
   public abstract int         QuestionSectionCount    { get; }
   public abstract int         UISectionCount          { get; }
   #region Methods
   /// <summary>
   /// Lookups among section index, tag and description are left to the subclass:
   /// GetQuestionSectionIndex turns a tag into an index and GetQuestionSectionTag turns an index
   /// back into a tag.
   /// </summary>
   public abstract bool        IsQuestionSectionCount(int qs);
   public abstract int         GetQuestionSectionIndex(string tag);
   public abstract string      GetQuestionSectionTag(int index);

   public abstract void        GetNewSettings(bool newValuation);
   public abstract void        PutQuestionSectionEdited(int qs, bool value);

   public abstract void        PutUserDefinedFeaturesSectionSeen(bool value);
   /// <summary>
   /// Returns success as a bool and passes the grand total, the ACV grand total and an error string
   /// back through ref parameters, so callers must supply variables for all three.
   /// </summary>
   protected abstract bool     CalculateTotalValuation(PriceList pl, 
                                                       ref double grandTotal, ref double acvGrandTotal, 
                                                       bool writeItems, ref string pErrStr);
   /// <summary>
   /// Besides the bool result it reports through out cancelled and two ref flags; C# requires every
   /// implementation to assign cancelled before it returns.
   /// </summary>
   public abstract bool        CompareSettings(IWindowHandle parentWin, out bool cancelled,
      ref bool startupModeChanged, ref bool startupModeIsNowInterview);
   public abstract string      GetQuestionSectionDesc(int index);
   public abstract bool        GetQuestionSectionEdited(int index);
   /// <summary>
   /// Settings go in and out through XTSettingsDoc, the type of the Settings and OrigSettings
   /// objects the constructor creates.
   /// </summary>
   protected abstract void     ReadSettings(XTSettingsDoc settings);
   protected abstract void     WriteSettings(XTSettingsDoc settings);

   public abstract void        FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset);
   /// <summary>
   /// Returns a bool and hands an info string back through ref pInfoStr.
   /// </summary>
   public abstract bool        FinalValuationIsLegal(PriceList pl, ref string pInfoStr);
   public abstract bool        ValidateQuestionSection(int questionSection, XVSecondaryOccupancyDoc occDoc);
   #endregion

   #region Named  Methods
   /// <summary>
   /// Turns a value expression string into a double; protected, so only this class and its
   /// subclasses call it.
   /// </summary>
   protected abstract double   EvaluateValueExpression(string value);
   protected abstract bool     RequiredToSeeSection(int section);
   #endregion
   #endregion
    
    /// <summary>
    /// Each of these static properties reads XVRS on every get, so the text is whatever XVRS
    /// returns at that moment.
    /// </summary>
    public static string ERROR_MESSAGE_FS {
      get { return XVRS.ERROR_MESSAGE_FS; }
   }

   public static string ERROR_MESSAGE_EWF {
      get { return XVRS.ERROR_MESSAGE_EWF; }
   }

   public static string ERROR_MESSAGE_FM {
      get { return XVRS.ERROR_MESSAGE_FM; }
   }

   public static string ERROR_MESSAGE_WD {
      get { return XVRS.ERROR_MESSAGE_WD; }
   }

   public static string ERROR_MESSAGE_IPWS {
      get { return XVRS.ERROR_MESSAGE_IPWS; }
   }

   /// <summary>
   /// Returns XVRS.ERROR_MESSAGE_RC2, so here the property name and the resource name differ.
   /// </summary>
   public static string ERROR_MESSAGE_RC {
      get { return XVRS.ERROR_MESSAGE_RC2; }
   }

   public static string ERROR_MESSAGE_RFS {
      get { return XVRS.ERROR_MESSAGE_RFS; }
   }

   public static string ERROR_MESSAGE_RO {
      get { return XVRS.ERROR_MESSAGE_RO; }
   }

   public static string MIXED_UINAME {
      get { return XVRS.MIXED_UINAME; }
   }

   /// <summary>
   /// The UI names come from XVRS, while FAMILY_ROOM_PLURAL_DB_VALUE and BATHROOM_PLURAL_DB_VALUE
   /// further down are fixed strings, so UI text can differ from those values.
   /// </summary>
   public static string FAMILY_ROOM_UI_NAME {
      get { return XVRS.FAMILY_ROOM_UI_NAME; }
   }

   public static string FAMILY_ROOM_PLURAL_UI_NAME {
      get { return XVRS.FAMILY_ROOM_PLURAL_UI_NAME; }
   }

   public static string BATHROOM_PLURAL_UI_NAME {
      get { return XVRS.BATHROOM_PLURAL_UI_NAME; }
   }

   #region Names
      #region Residential
   /// <summary>
   /// Branch names are plain upper-case strings; SEP below holds a single backslash.
   /// </summary>
   public const string AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH = "AUXILIARY_STRUCTURES";
   public const string COMMERCIAL_ITEM_HIER_BRANCH           = "COMMERCIAL";
   public const string AGRICULTURAL_ITEM_HIER_BRANCH         = "AGRICULTURAL";
   public const string AB_ITEM_HIER_BRANCH                   = "CONDO";
   public const string MH_ITEM_HIER_BRANCH                   = "MANUFACTUREDHOME";
   public const string RES_ITEM_HIER_BRANCH                  = "RESIDENTIAL";
   public const string DATA_ITEM_HIER_BRANCH                 = "DATA";
   public const string INPUT_ITEM_HIER_BRANCH                = "INPUT";
   public const string DEFAULT_ROOMS_ITEM_HIER_BRANCH        = "DEFAULT_ROOMS";
   public const string DEFAULT_VALUES_ITEM_HIER_BRANCH       = "DEFAULT_VALUES";
   public const string DEFAULT_WINDOWS_ITEM_HIER_BRANCH      = "DEFAULT_WINDOWS";
   public const string STYLE_DEFAULTS_ITEM_HIER_BRANCH       = "STYLE_DEFAULTS";
   /// <summary>
   /// The pass names contain '=', so they cannot equal plain names such as DATA or INPUT.
   /// </summary>
   public const string PASS_1_ITEM_HIER_BRANCH               = "PASS=1";
   public const string PASS_2_ITEM_HIER_BRANCH               = "PASS=2";
   public const string PASS_3_ITEM_HIER_BRANCH               = "PASS=3";
   public const string FOUNDATION_ITEM_HIER_BRANCH           = "FOUNDATION";
    public const string NON_FOUNDATION_ITEM_HIER_BRANCH = "NON_FOUNDATION";
   public const string ELDAVIO_ITEM_HIER_BRANCH            = "ELDAVIO";
   /// <summary>
   /// The C# literal "\\" is one backslash character, so SEP.Length is 1.
   /// </summary>
   public const string SEP                                   = "\\";
   public const string VERSION_IXRERIO_ITEM_HIER_BRANCH          = "V=IXRERIO";
   /// <summary>
   /// An int among the string branch names around it.
   /// </summary>
   public const int    DEFAULT_YEAR_OFFSET                   = 5;
      #endregion
   #endregion

   #region Numbers
      #region Room Size Tags
   public const string TAG_NONE_SELECTED          = "NS";
      #endregion
      #region Quality Tags
   /// <summary>
   /// The tag text does not follow the constant names: economy is "ST" and standard is "A", so
   /// compare against the constant and never against a guessed letter.
   /// </summary>
   public const string QUALITY_TAG_UNKNOWN        = "U";
   public const string QUALITY_TAG_ECONOMY         = "ST";
   public const string QUALITY_TAG_STANDARD        = "A";
   public const string QUALITY_TAG_ABOVE_AVERGAGE = "H";
   public const string QUALITY_TAG_CUSTOM           = "C";
   public const string QUALITY_TAG_PREMIUM          = "P";

   /// <summary>
   /// Points rise in declaration order, 0, 1, 20, 33, 45, 60, with uneven gaps: standard to above
   /// average adds 13 and custom to premium adds 15. QUALITY_TAG_UNKNOWN has no point constant.
   /// </summary>
   public const double QUALITY_POINTS_MINIMAL   = 0;
   public const double QUALITY_POINTS_ECONOMY    = 1;
   public const double QUALITY_POINTS_STANDARD   = 20;
   public const double QUALITY_POINTS_ABOVE_AVERGAGE = 33;
   public const double QUALITY_POINTS_CUSTOM      = 45;
   public const double QUALITY_POINTS_PREMIUM     = 60;

   /// <summary>
   /// Excellent (0.7) is below average (1) and fair (1.3) is above it; as multipliers of 10,000
   /// they give 7,000, 10,000 and 13,000.
   /// </summary>
   public const double ACV_EXCELLENT_FACTOR       = 0.7;
   public const double ACV_AVERAGE_FACTOR            = 1;
   public const double ACV_FAIR_FACTOR            = 1.3;
      #endregion
      #region Dimmed
   /// <summary>
   /// These codes are compared as strings; "LW" is a prefix of "LWP", so a starts-with test on LW
   /// would also match LWP.
   /// </summary>
   public const string AGR_DIM_BY_LW              = "LW";
   public const string AGR_DIM_BY_DBCH            = "DBCH";
   public const string AGR_DIM_BY_HBC             = "HBC";
   public const string AGR_DIM_BY_DH              = "DH";
   public const string AGR_DIM_BY_LWP             = "LWP";
   public const string AGR_DIM_BY_DEFAULT         ="";
      #endregion
      #region Workspace Constants
   /// <summary>
   /// Protected, so only this class and its subclasses use this default of 500.
   /// </summary>
   protected const int ARCHITECT_FEE_DEFAULT = 500;

   /// <summary>
   /// The foot limits run from 6 to 35, and the average of 8 lies inside that range; a 5 ft room
   /// falls below the minimum and a 36 ft room above the maximum.
   /// </summary>
   public const int ROOM_MIN_HEIGHT_FEET    = 6;
   public const int ROOM_AVERAGE_HEIGHT_FEET = 8;
   public const int ROOM_MAX_HEIGHT_FEET    = 35;
   /// <summary>
   /// The metric limits here are the same heights as the foot limits above. 1.8288 m is the 6 ft
   /// minimum, and 10.668 m is 35 ft.
   /// </summary>
   public const double ROOM_MIN_HEIGHT_METERS = 1.8288;
   public const double ROOM_MAX_HEIGHT_METERS = 10.668;
      #endregion
      #region Square Footage
   /// <summary>
   /// An int, while its metric partner XV_MIN_SCM below is a double.
   /// </summary>
   public const int XV_MIN_SF = 400;
   /// <summary>
   /// 37.1612 is 400 multiplied by 0.0929030, which is 400 square feet stated in
   /// square metres. It is paired with XV_MIN_SF.
   /// </summary>
   public const double XV_MIN_SCM = 37.1612;
    
   /// <summary>
   /// The same value, 5, as XV_PERCENT_INCREMENT.
   /// </summary>
   public const int XV_PERCENT_STEPBY = 5;

   /// <summary>
   /// Both factors hold 1.0863, one value for both units; 2000 times it gives 2172.6.
   /// </summary>
   public const double XV_SF_FACTOR = 1.0863;
   public const double XV_SCM_FACTOR = 1.0863;
      #endregion
      #region Foundation Wall Height
   /// <summary>
   /// A const bool set to true, so any test on it takes the true branch.
   /// </summary>
   public const bool XV_NO_MULT_ROOMS = true;

   /// <summary>
   /// Uses the XD_ prefix rather than XV_; its value is 25.
   /// </summary>
   public const int XD_LIVING_SPACE_ABOVE_INCR = 25;
      #endregion
   #endregion

   #region Tags
   
   #region tags
   /// <summary>
   /// The text compared is the short value "OH_HW" or "OH_WS", not the longer constant name.
   /// </summary>
   public const string TAG_OLD_HOME_HAS_HARDWOOD = "OH_HW";
   public const string TAG_OLD_HOME_HAS_WOOD_SIDING = "OH_WS";

   public const string TAG_IS_HISTORICAL_HOME = "IS_HISTORICAL_HOME";
   public const string TAG_PROMPT_FOR_NEW_VERSION_CALCULATIONS = "PROMPT_FOR_NEW_VERSION_CALCULATIONS";
   #endregion

   // hardcode for roof type
   public const string ROOF_TYPE_TAG_FLAT                             = "F";
   /// <summary>
   /// "BUP" is a prefix of "BUPNG", so a starts-with test on the graveled code would also match the
   /// no-gravel one.
   /// </summary>
   public const string ROOF_COVERING_TAG_BUILTUP_GRAVELED             = "BUP";
   public const string ROOF_COVERING_TAG_BUILTUP_NOGRAVEL             = "BUPNG";
   public const string ROOF_COVERING_TAG_MEMBRANE_ELASTOMERIC         = "MEME";
   public const string ROOF_COVERING_TAG_MEMBRANE_PLASTOMERIC         = "MEMP";
   public const string ROOF_COVERING_TAG_SPRAYED_FOAM                 = "SPF";    
   /// <summary>
   /// "WF" and "POLE" are both wood-frame tags with unrelated text, so a test meant to cover both
   /// has to name both values.
   /// </summary>
   public const string TYPE_CONSTRUCTION_TAG_WOOD_FRAME               = "WF";
   public const string TYPE_CONSTRUCTION_TAG_WOOD_FRAME_POLE          = "POLE";
   public const string FOUNDATION_TAG_CONCRETE_SLAB                   = "CS";    


   #region Residential tags
   /// <summary>
   /// Residential settings pair a use flag with its amount or rate: flat dollar amount and
   /// percentage rate each sit next to the switch that names it.
   /// </summary>
   public const string TAG_RES_USE_FLAT_DOLLAR_AMOUNT                               = "RES_USE_FLAT_DOLLAR_AMOUNT";
   public const string TAG_RES_FLAT_DOLLAR_AMOUNT                                   = "RES_FLAT_DOLLAR_AMOUNT";
   public const string TAG_RES_USE_PERCENTAGE_RATE                                  = "RES_USE_PERCENTAGE_RATE";
   public const string TAG_RES_PERCENTAGE_RATE                                      = "RES_PERCENTAGE_RATE";

   public const string TAG_RES_INCLUDE_OP                                            = "RES_INCLUDE_OP";
   public const string TAG_RES_INCLUDE_PERMITS                                      = "RES_INCLUDE_PERMITS";
   public const string TAG_RES_INCLUDE_ADDITIONAL_FEATURES                              = "RES_INCLUDE_ADDITIONAL_FEATURES";
   public const string TAG_RES_USE_ARCHITECT_FEES                                           = "RES_USE_ARCHITECT_FEES";

   public const string TAG_RES_SET_CONVERT                                          = "RES_SET_CONVERT";
   public const string TAG_RES_USE_OLD_HOME                                         = "RES_USE_OLD_HOME";
   public const string TAG_RES_INCLUDE_FOUNDATION                                   = "RES_INCLUDE_FOUNDATION";
   public const string TAG_RES_ALLOW_USER_DEFINED_OVERALL_QUALITY                   = "RES_ALLOW_USER_DEFINED_OVERALL_QUALITY";
   public const string TAG_RES_ALLOW_NEGATIVE_FEATURES                              = "RES_ALLOW_NEGATIVE_FEATURES";
   public const string TAG_RES_USE_DEFAULTS                                         = "RES_USE_DEFAULTS";
   /// <summary>
   /// The worksheet value spells MOD, not MODE as in the interview tag and the commercial pair, and
   /// matching goes by this exact text.
   /// </summary>
   public const string TAG_RES_STARTUP_MODE_INTERVIEW                                       = "RES_STARTUP_MODE_INTERVIEW";
   public const string TAG_RES_STARTUP_MOD_WORKSHEET                                        = "RES_STARTUP_MOD_WORKSHEET";
   #endregion   

   #region Commercial tags
   /// <summary>
   /// The commercial tags repeat several residential ones under a CMC_ prefix; only the commercial
   /// set has an architect fees schedule, and only the residential set has flat dollar, percentage,
   /// convert, old home, foundation and overall quality tags.
   /// </summary>
   public const string TAG_CMC_USE_ARCHITECT_FEES                                   = "CMC_USE_ARCHITECT_FEES";
   public const string TAG_CMC_INCLUDE_OP                                            = "CMC_INCLUDE_OP";
   public const string TAG_CMC_INCLUDE_PERMITS                                      = "CMC_INCLUDE_PERMITS";
   public const string TAG_CMC_INCLUDE_ADDITIONAL_FEATURES                              = "CMC_INCLUDE_ADDITIONAL_FEATURES";
   public const string TAG_CMC_ARCHITECT_FEES_SCHEDULE                              = "CMC_ARCHITECT_FEES_SCHEDULE";
   public const string TAG_CMC_ALLOW_NEGATIVE_FEATURES                              = "CMC_ALLOW_NEGATIVE_FEATURES";
   public const string TAG_CMC_USE_DEFAULTS                                         = "CMC_USE_DEFAULTS";
   public const string TAG_CMC_STARTUP_MODE_INTERVIEW                                       = "CMC_STARTUP_MODE_INTERVIEW";
   public const string TAG_CMC_STARTUP_MODE_WORKSHEET                                       = "CMC_STARTUP_MODE_WORKSHEET";
   #endregion


   #region Room Tags

   /// <summary>
   /// Fixed English text containing a space, unlike the upper-case tags.
   /// </summary>
   public const string FAMILY_ROOM_PLURAL_DB_VALUE                               = "Family Rooms";
   public const string DESC_FAMILY_ROOM                                          = "FAMILY";
      
   public const string BATHROOM_PLURAL_DB_VALUE                                  = "Bathrooms";
      
   public const string TAG_COST_BD                                               = "COST_BD";
   public const string TAG_AMOUNT                                                = "AMOUNT";
   public const string TAG_DESC                                                  = "DESC";
   /// <summary>
   /// These two contain spaces and mixed case, so comparisons must match the exact text.
   /// </summary>
   public const string ORIGINAL_ITEMS_TAG                                        = "Original Items";
   public const string REPLACEMENT_ITEMS_TAG                                     = "Replacement Items";

   /// <summary>
   /// TAG_ROOM_QUALITY and TAG_ROOM_QUALITY_POINTS are keys separate from TAG_QUALITY_POINTS above.
   /// </summary>
   public const string TAG_ROOM_QUALITY                                          = "ROOM_QUALITY";
   public const string TAG_ROOM_QUALITY_POINTS                                   = "ROOM_QUALITY_POINTS";
   public const string TAG_TOTAL_SF                                              = "TOTAL_SF";
   /// <summary>
   /// Each SF tag here has an _EDITED partner, and the fields _primaryOccupancySFEdited and
   /// _primaryOccupancyContainerSFEdited start false.
   /// </summary>
   public const string TAG_PRIMARY_OCCUPANCY_SF                                  = "PRIMARY_OCCUPANCY_SF";
   public const string TAG_PRIMARY_OCCUPANCY_SF_EDITED                           = "PRIMARY_OCCUPANCY_SF_EDITED";
   public const string TAG_PRIMARY_OCCUPANCY_CONTAINER_SF                        = "PRIMARY_OCCUPANCY_CONTAINER_SF";
   public const string TAG_PRIMARY_OCCUPANCY_CONTAINER_SF_EDITED                 = "PRIMARY_OCCUPANCY_CONTAINER_SF_EDITED";
   public const string TAG_COVERED                                               = "COVERED";
   public const string TAG_NUM_CARPORT_WALLS                                     = "NUM_CARPORT_WALLS";
   public const string TAG_ENCLOSED                                              = "ENCLOSED";
   /// <summary>
   /// TAG_DECK_NUM_LEVELS holds "DECK_LEVELS", which differs from the constant name.
   /// </summary>
   public const string TAG_DECK_SHAPE                                            = "DECK_SHAPE";
   public const string TAG_DECK_NUM_LEVELS                                       = "DECK_LEVELS";
   public const string TAG_DECK_HEIGHT                                           = "DECK_HEIGHT";
   public const string TAG_LANAI_HEIGHT                                          = "LANAI_HEIGHT";
   public const string TAG_GARAGE_SUBTYPE                                        = "GARAGE_SUBTYPE";
   public const string TAG_LIVING_SPACE_ABOVE                                    = "LIVING_SPACE_ABOVE";
   public const string TAG_PART_OF_BASEMENT                                      = "PART_OF_BASEMENT";
   public const string TAG_HEATED                                                = "HEATED";
   public const string TAG_BUILT_OVER_POOL                                       = "BUILT_OVER_POOL";
   public const string TAG_OUTDOOR_FIREPLACES                                    = "OUTDOOR_FIREPLACES";
   public const string TAG_BELOW_GRADE                                           = "BELOW_GRADE";
   /// <summary>
   /// TAG_SUBTOTAL and TAG_SUBTOTAL_ACV differ only by the _ACV suffix.
   /// </summary>
   public const string TAG_SUBTOTAL                                              = "SUBTOTAL";
   public const string TAG_SUBTOTAL_ACV                                          = "SUBTOTAL_ACV";

   /// <summary>
   /// The short value "FT_EDITED" is the text compared, not the constant name.
   /// </summary>
   public const string TAG_FOUNDATION_TYPE_EDITED                                = "FT_EDITED";

   #endregion   
   #endregion

   /// <param name="itemHierBranch">Name for item hierarchy startup.</param>
   protected XVData([NotNull] EstData pED2, string itemHierBranch) : this(pED2, itemHierBranch, false) {
   }

   /// <summary>
   /// EstData is assigned first because the next statements read it. The cast to EstimateDoc throws
   /// InvalidCastException if the estimate is not an EstimateDoc. Settings and OrigSettings then
   /// receive separate new documents.
   /// </summary>
   protected XVData([NotNull] EstData pED2, string itemHierBranch, bool temporary) {
      EstData         = pED2;
      _itemHierBranch = itemHierBranch;
      // Each construction sets the estimate's labor efficiencies to the Difference type.
      EstData.SetLaborEfficienciesType(LaborEfficienciesType.Difference);
      ((EstimateDoc)EstData).UI.ShowExcluded = false;
      // Two distinct objects, so editing Settings leaves OrigSettings as constructed.
      Settings     = new XTSettingsDoc();
      OrigSettings = new XTSettingsDoc();
      
      _standardFilter = new ABPairSet();
        
      // On non-EldaVio builds, profile code "2T" turns on depreciation of overhead and profit
      // from the start. This is a default only; it sets the same field that
      // TAG_DEPRECIATE_OVERHEAD_AND_PROFIT names.
      if (!BuildType.IsEldaVio && "2T" == EstData.Xm8State.ProfileCode) {
            _depreciateOverheadAndProfit = true;
      }
   }

   #region Events
   /// <summary>
   /// A field-like event is null until a handler is added, so raising one with no subscribers needs
   /// a null check.
   /// </summary>
   public event DelShowErrorBox ShowErrorBox;
   public event DelCalcProgressOpen CalcProgressOpen;
   public event DelCalcProgressSetTitleText CalcProgressSetTitleText;
   public event DelCalcProgressSetLine1Text CalcProgressSetLine1Text;
   #endregion
}
}
