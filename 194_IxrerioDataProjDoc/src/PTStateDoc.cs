/*
 * Persists the settings of a grid-and-window view as XML attributes on one element, using the read
 * and write helpers inherited from XactDoc. The settings cover window placement, a few summary and
 * grouping flags, a width and a visibility for each grid column, and a filter choice. The
 * constructors that build from a tag or from a parent apply a few defaults once, guarded by a flag
 * that is saved with the element. Column width, column visibility and window geometry getters
 * check DontUseDefaults: unless it is true they return built-in values and ignore what is stored,
 * while every setter always writes. A nested PTColumnsViewDoc child is created on first use and
 * released by DestroySubElements.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The marker attribute declares that the class performs no monetary calculations, and its
    /// members bear that out: they only store and return flags, sizes and an enumeration, even
    /// where column names refer to costs, tax or depreciation.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PTStateDoc : XactDoc
    {
        /// <summary>
        /// The element tag is used both by the constructors that create a new element and by the
        /// EleTag override, so the two always agree; changing the string changes the element name
        /// that is read from and written to XML.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PTState");
        /// <summary>
        /// Each attribute key is resolved once, when the type is initialized, through
        /// XMLTagStrings.GetTag, and each property below reads and writes through exactly one key.
        /// Renaming a key string changes which stored attribute is used, so values saved under the
        /// old name can no longer be reached.
        /// </summary>
        private static readonly XMLTag ATTR_PT_WIN = XMLTagStrings.GetTag("ptWinInfo");
        /// <summary>
        /// Key for the private flag that records whether SetDefaults has already run for this
        /// element; it is saved along with the other attributes.
        /// </summary>
        private static readonly XMLTag ATTR_INITIALIZED = XMLTagStrings.GetTag("initialized");
        private static readonly XMLTag ATTR_GRP_REC_WIN = XMLTagStrings.GetTag("grpRecWinInfo");
        private static readonly XMLTag ATTR_SHOW_SUMMARY = XMLTagStrings.GetTag("showSummary");
        private static readonly XMLTag ATTR_INC_RC = XMLTagStrings.GetTag("incRC");
        private static readonly XMLTag ATTR_GRP_COLS_EXP = XMLTagStrings.GetTag("grpColsExp");
        private static readonly XMLTag ATTR_USER_COLS = XMLTagStrings.GetTag("userColumns");
        private static readonly XMLTag ATTR_USER_COL_WIDTHS = XMLTagStrings.GetTag("userColWidths");
        /// <summary>
        /// Key for the master switch that every column width, column visibility and window geometry
        /// getter consults before looking at its own stored attribute.
        /// </summary>
        private static readonly XMLTag ATTR_DONT_USE_DEFAULTS = XMLTagStrings.GetTag("dontUseDefaults");
        /// <summary>
        /// Width keys, one per grid column. Values are stored as doubles and are honoured only
        /// while DontUseDefaults reads true; otherwise the matching DEFAULT_COL_*_WIDTH constant
        /// wins.
        /// </summary>
        private static readonly XMLTag ATTR_COL_CAT_WIDTH = XMLTagStrings.GetTag("colCatWidth");
        private static readonly XMLTag ATTR_COL_SUPPLEMENT_WIDTH = XMLTagStrings.GetTag("colSupWidth");
        private static readonly XMLTag ATTR_COL_DESC_WIDTH = XMLTagStrings.GetTag("colDescWidth");
        private static readonly XMLTag ATTR_COL_SUBLIMIT_WIDTH = XMLTagStrings.GetTag("colSublimitWidth");
        private static readonly XMLTag ATTR_COL_QTY_WIDTH = XMLTagStrings.GetTag("colQtyWidth");
        private static readonly XMLTag ATTR_COL_ESTIMATE_AMOUNT_WIDTH = XMLTagStrings.GetTag("colEstAmtWidth");
        private static readonly XMLTag ATTR_COL_BSC_WIDTH = XMLTagStrings.GetTag("colBSCWidth");
        private static readonly XMLTag ATTR_COL_O_AND_P_WIDTH = XMLTagStrings.GetTag("colOPWidth");
        private static readonly XMLTag ATTR_COL_SALES_TAX_WIDTH = XMLTagStrings.GetTag("colSalesTaxWidth");
        private static readonly XMLTag ATTR_COL_REPLACEMENT_COST_WIDTH = XMLTagStrings.GetTag("colRCWidth");
        private static readonly XMLTag ATTR_COL_RECOVERABLE_DEPRECIATION_WIDTH = XMLTagStrings.GetTag("colRecDeprWidth");
        private static readonly XMLTag ATTR_COL_NON_RECOVERABLE_DEPRECIATION_WIDTH = XMLTagStrings.GetTag("colNonRecDeprWidth");
        private static readonly XMLTag ATTR_COL_ACV_WIDTH = XMLTagStrings.GetTag("colACVWidth");
        private static readonly XMLTag ATTR_COL_SALVAGE_RETAINED_BY_INSURED_WIDTH = XMLTagStrings.GetTag("colSalvRetInsWidth");
        private static readonly XMLTag ATTR_COL_ADJUSTED_TOTAL_WIDTH = XMLTagStrings.GetTag("colAdjustedTotalWidth");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_WIDTH = XMLTagStrings.GetTag("colARCWidth");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_WIDTH = XMLTagStrings.GetTag("colARCTaxWidth");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_WIDTH = XMLTagStrings.GetTag("colARCWithTaxWidth");
        private static readonly XMLTag ATTR_COL_GROUP_WIDTH = XMLTagStrings.GetTag("colGroupWidth");
        private static readonly XMLTag ATTR_COL_PARTIAL_WIDTH = XMLTagStrings.GetTag("colPartialWidth");
        private static readonly XMLTag ATTR_COL_QTY_BUTTON_WIDTH = XMLTagStrings.GetTag("colQtyButtonWidth");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_WIDTH = XMLTagStrings.GetTag("colRCBEstTotWidth");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_PAID_WIDTH = XMLTagStrings.GetTag("colRCBPaidWidth");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_WIDTH = XMLTagStrings.GetTag("colRCBEstRemWidth");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_WIDTH = XMLTagStrings.GetTag("colRCBPendPayWidth");
        /// <summary>
        /// Visibility keys, paired one to one by column with the width keys above; they are gated
        /// by DontUseDefaults in the same way.
        /// </summary>
        private static readonly XMLTag ATTR_COL_CAT_IS_VISIBLE = XMLTagStrings.GetTag("colCatIsVisible");
        private static readonly XMLTag ATTR_COL_SUPPLEMENT_IS_VISIBLE = XMLTagStrings.GetTag("colSupIsVisible");
        private static readonly XMLTag ATTR_COL_DESC_IS_VISIBLE = XMLTagStrings.GetTag("colDescIsVisible");
        private static readonly XMLTag ATTR_COL_SUBLIMIT_IS_VISIBLE = XMLTagStrings.GetTag("colSublimitIsVisible");
        private static readonly XMLTag ATTR_COL_QTY_IS_VISIBLE = XMLTagStrings.GetTag("colQtyIsVisible");
        private static readonly XMLTag ATTR_COL_ESTIMATE_AMOUNT_IS_VISIBLE = XMLTagStrings.GetTag("colEstAmtIsVisible");
        private static readonly XMLTag ATTR_COL_BSC_IS_VISIBLE = XMLTagStrings.GetTag("colBSCIsVisible");
        private static readonly XMLTag ATTR_COL_O_AND_P_IS_VISIBLE = XMLTagStrings.GetTag("colOPIsVisible");
        private static readonly XMLTag ATTR_COL_SALES_TAX_IS_VISIBLE = XMLTagStrings.GetTag("colSalesTaxIsVisible");
        private static readonly XMLTag ATTR_COL_REPLACEMENT_COST_IS_VISIBLE = XMLTagStrings.GetTag("colRCIsVisible");
        private static readonly XMLTag ATTR_COL_RECOVERABLE_DEPRECIATION_IS_VISIBLE = XMLTagStrings.GetTag("colRecDeprIsVisible");
        private static readonly XMLTag ATTR_COL_NON_RECOVERABLE_DEPRECIATION_IS_VISIBLE = XMLTagStrings.GetTag("colNonRecDeprIsVisible");
        private static readonly XMLTag ATTR_COL_ACV_IS_VISIBLE = XMLTagStrings.GetTag("colACVIsVisible");
        private static readonly XMLTag ATTR_COL_SALVAGE_RETAINED_BY_INSURED_IS_VISIBLE = XMLTagStrings.GetTag("colSalvRetInsIsVisible");
        private static readonly XMLTag ATTR_COL_ADJUSTED_TOTAL_IS_VISIBLE = XMLTagStrings.GetTag("colAdjustedTotalIsVisible");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_IS_VISIBLE = XMLTagStrings.GetTag("colARCIsVisible");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_IS_VISIBLE = XMLTagStrings.GetTag("colARCTaxIsVisible");
        private static readonly XMLTag ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_IS_VISIBLE = XMLTagStrings.GetTag("colARCWithTaxIsVisible");
        private static readonly XMLTag ATTR_COL_GROUP_IS_VISIBLE = XMLTagStrings.GetTag("colGroupIsVisible");
        private static readonly XMLTag ATTR_COL_PARTIAL_IS_VISIBLE = XMLTagStrings.GetTag("colPartialIsVisible");
        private static readonly XMLTag ATTR_COL_QTY_BUTTON_IS_VISIBLE = XMLTagStrings.GetTag("colQtyButtonIsVisible");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_IS_VISIBLE = XMLTagStrings.GetTag("colRCBEstTotIsVisible");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_PAID_IS_VISIBLE = XMLTagStrings.GetTag("colRCBPaidIsVisible");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_IS_VISIBLE = XMLTagStrings.GetTag("colRCBEstRemIsVisible");
        private static readonly XMLTag ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_IS_VISIBLE = XMLTagStrings.GetTag("colRCBPendPayIsVisible");
        /// <summary>
        /// Key for the filter setting, which holds the integer value of a FilterTypeEnum member.
        /// </summary>
        private static readonly XMLTag ATTR_FILTER_TYPE = XMLTagStrings.GetTag("filterType");
        /// <summary>
        /// Keys for window position, size and maximized state. Unlike PTWinInfo and
        /// GroupedReceiptWinInfo, which keep a whole WindowInfo under a single attribute, these are
        /// separate scalar attributes, and DontUseDefaults gates them.
        /// </summary>
        private static readonly XMLTag ATTR_WINDOW_INFO_LEFT = XMLTagStrings.GetTag("windowInfoLeft");
        private static readonly XMLTag ATTR_WINDOW_INFO_TOP = XMLTagStrings.GetTag("windowInfoTop");
        private static readonly XMLTag ATTR_WINDOW_INFO_WIDTH = XMLTagStrings.GetTag("windowInfoWidth");
        private static readonly XMLTag ATTR_WINDOW_INFO_HEIGHT = XMLTagStrings.GetTag("windowInfoHeight");
        private static readonly XMLTag ATTR_WINDOW_INFO_MAXIMIZED = XMLTagStrings.GetTag("windowInfoMaximized");

        /// <summary>
        /// Fallback widths returned by the width getters whenever DontUseDefaults is false.
        /// Changing one changes the width reported for every document that has not turned the
        /// switch on, without touching any stored data.
        /// </summary>
        private const double DEFAULT_COL_CAT_WIDTH = 50;
        private const double DEFAULT_COL_SUPPLEMENT_WIDTH = 50;
        private const double DEFAULT_COL_DESC_WIDTH = 250;
        private const double DEFAULT_COL_SUBLIMIT_WIDTH = 100;
        private const double DEFAULT_COL_QTY_WIDTH = 60;
        private const double DEFAULT_COL_ESTIMATED_AMOUNT_WIDTH = 101;
        private const double DEFAULT_COL_BSC_WIDTH = 94;
        private const double DEFAULT_COL_O_AND_P_WIDTH = 94;
        private const double DEFAULT_COL_SALES_TAX_WIDTH = 94;
        private const double DEFAULT_COL_REPLACEMENT_COST_WIDTH = 101;
        private const double DEFAULT_COL_RECOVERABLE_DEPR_WIDTH = 94;
        private const double DEFAULT_COL_NON_RECOVERABLE_DEPR_WIDTH = 94;
        private const double DEFAULT_COL_ACV_WIDTH = 101;
        private const double DEFAULT_COL_SALV_RET_INSURED_WIDTH = 80;
        private const double DEFAULT_COL_ADJUSTED_TOTAL_WIDTH = 101;
        private const double DEFAULT_COL_ACTUAL_REPLACEMENT_COST_WIDTH = 101;
        private const double DEFAULT_COL_ARC_TAX_WIDTH = 60;
        private const double DEFAULT_COL_ARC_WITH_TAX_WIDTH = 116;
        private const double DEFAULT_COL_GROUP_WIDTH = 30;
        private const double DEFAULT_COL_PARTIAL_WIDTH = 30;
        private const double DEFAULT_COL_QTY_BUTTON_WIDTH = 35;
        private const double DEFAULT_COL_RCB_ESTIMATED_TOTAL_WIDTH = 94;
        private const double DEFAULT_COL_RCB_PAID_WIDTH = 94;
        private const double DEFAULT_COL_RCB_ESTIMATED_REMAINING_WIDTH = 94;
        private const double DEFAULT_COL_RCB_PENDING_PAYMENT_WIDTH = 94;

        /// <summary>
        /// Default visibility for each column. The getters do not read these constants; they encode
        /// the same default in the shape of their boolean expression. A true default becomes
        /// "!DontUseDefaults || stored" and a false default becomes "DontUseDefaults &amp;&amp;
        /// stored", so editing a constant here alone does not change what a getter returns.
        /// </summary>
        private const bool DEFAULT_COL_CAT_VISIBILITY = false;
        private const bool DEFAULT_COL_SUPPLEMENT_VISIBILITY = true;
        private const bool DEFAULT_COL_DESC_VISIBILITY = true;
        private const bool DEFAULT_COL_SUBLIMIT_VISIBILITY = false;
        private const bool DEFAULT_COL_QTY_VISIBILITY = true;
        private const bool DEFAULT_COL_ESTIMATED_AMOUNT_VISIBILITY = false;
        private const bool DEFAULT_COL_BSC_VISIBILITY = false;
        private const bool DEFAULT_COL_O_AND_P_VISIBILITY = false;
        private const bool DEFAULT_COL_SALES_TAX_VISIBILITY = false;
        private const bool DEFAULT_COL_REPLACEMENT_COST_VISIBILITY = true;
        private const bool DEFAULT_COL_RECOVERABLE_DEPR_VISIBILITY = false;
        private const bool DEFAULT_COL_NON_RECOVERABLE_DEPR_VISIBILITY = false;
        private const bool DEFAULT_COL_ACV_VISIBILITY = true;
        private const bool DEFAULT_COL_SALV_RET_INSURED_VISIBILITY = false;
        private const bool DEFAULT_COL_ADJUSTED_TOTAL_VISIBILITY = false;
        private const bool DEFAULT_COL_ACTUAL_REPLACEMENT_COST_VISIBILITY = true;
        private const bool DEFAULT_COL_ARC_TAX_VISIBILITY = true;
        private const bool DEFAULT_COL_ARC_WITH_TAX_VISIBILITY = true;
        private const bool DEFAULT_COL_GROUP_VISIBILITY = true;
        private const bool DEFAULT_COL_PARTIAL_VISIBILITY = true;
        private const bool DEFAULT_COL_QTY_BUTTON_VISIBILITY = true;
        private const bool DEFAULT_COL_RCB_ESTIMATED_TOTAL_VISIBILITY = true;
        private const bool DEFAULT_COL_RCB_PAID_VISIBILITY = true;
        private const bool DEFAULT_COL_RCB_ESTIMATED_REMAINING_VISIBILITY = true;
        private const bool DEFAULT_COL_RCB_PENDING_PAYMENT_VISIBILITY = true;

        /// <summary>
        /// Fallback window size returned by WindowInfoWidth and WindowInfoHeight while
        /// DontUseDefaults is false, for example 984 by 677 whatever sizes were written.
        /// </summary>
        private const double DEFAULT_WINDOW_INFO_WIDTH = 984;
        private const double DEFAULT_WINDOW_INFO_HEIGHT = 677;

        /// <summary>
        /// Cached child view document; it stays null until WSView is first read and is set back to
        /// null by DestroySubElements.
        /// </summary>
        private PTColumnsViewDoc _wsView;

        /// <summary>
        /// Creates a fresh element under TAG_NAME and then gives its summary and grouping flags
        /// their one-time defaults.
        /// </summary>
        public PTStateDoc()
            : base(TAG_NAME)
        {
            // This call comes after base construction because it reads and writes attributes
            // through the base class helpers.
            CheckInitialized();
        }
       
        /// <summary>
        /// Copy constructor. It delegates entirely to the base peer constructor and, unlike the
        /// other two constructors, does not call CheckInitialized. So ShowSummary, IncludeRC and
        /// GrpColsExpanded are whatever base(peer) carries rather than being forced to true, and
        /// _wsView starts null, so the child view is built on first access.
        /// </summary>
        public PTStateDoc(PTStateDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Builds the element under the given parent. If the initialized flag already reads true
        /// there, the saved ShowSummary, IncludeRC and GrpColsExpanded values are kept and not
        /// reset.
        /// </summary>
        public PTStateDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
            // Same one-time default step as the parameterless constructor, run after the parent
            // link is set up by the base constructor.
            CheckInitialized();
        }

        /// <summary>
        /// Clearing the cached child means the next read of WSView constructs a new
        /// PTColumnsViewDoc bound to this instance instead of returning the old object.
        /// </summary>
        protected override void DestroySubElements()
        {
            _wsView = null;
        }

        /// <summary>
        /// Passes straight through to the base Assign with no extra copying here; in particular
        /// this method does not replace the cached _wsView object itself.
        /// </summary>
        public void Assign(PTStateDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Ensures defaults are applied at most once per stored element. Because the flag is saved
        /// as an attribute, an element that already carries a true flag keeps its saved values
        /// across later constructions.
        /// </summary>
        private void CheckInitialized()
        {
            if (!Initialized28)
            {
                // Defaults are written before the flag is set. If SetDefaults threw, the flag
                // would stay false and the next construction would try again rather than leaving a
                // half-initialized element marked as done.
                SetDefaults();
                Initialized28 = true;
            }
        }

        /// <summary>
        /// Forces only the three summary and grouping flags to true. It leaves DontUseDefaults,
        /// column widths and visibility, window data and the filter untouched, and calling it
        /// directly does not set the initialized flag.
        /// </summary>
        public void SetDefaults()
        {
            ShowSummary = true;
            IncludeRC = true;
            GrpColsExpanded = true;
        }

        /// <summary>
        /// Returns the same tag that was passed to the base constructors, so the base class sees
        /// one element name for this type.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Private flag that is saved with the element; only CheckInitialized reads and writes it.
        /// </summary>
        private bool Initialized28
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_INITIALIZED); }
            set { Write(ATTR_INITIALIZED, value); }
        }

        /// <summary>
        /// The whole WindowInfo is saved as one string attribute through ReadWindowInfo and the
        /// WindowInfo overload of Write. It is not gated by DontUseDefaults and is separate from
        /// the WindowInfoLeft, Top, Width, Height and Maximized attributes further down.
        /// </summary>
        public WindowInfo PTWinInfo
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadWindowInfo(ATTR_PT_WIN); }
            set { Write(ATTR_PT_WIN, value); }
        }

        /// <summary>
        /// Stored the same way as PTWinInfo, under its own key, so the two windows keep independent
        /// placements.
        /// </summary>
        public WindowInfo GroupedReceiptWinInfo
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional)]
            get { return ReadWindowInfo(ATTR_GRP_REC_WIN); }
            set { Write(ATTR_GRP_REC_WIN, value); }
        }

        /// <summary>
        /// SetDefaults sets this to true on first initialization. After that the stored value is
        /// returned directly, with no DontUseDefaults gating.
        /// </summary>
        public bool ShowSummary
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_SHOW_SUMMARY); }
            set { Write(ATTR_SHOW_SUMMARY, value); }
        }

        /// <summary>
        /// Same lifecycle as ShowSummary: it is defaulted to true once by CheckInitialized and
        /// afterwards reflects only what was last written.
        /// </summary>
        public bool IncludeRC
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_INC_RC); }
            set { Write(ATTR_INC_RC, value); }
        }

        /// <summary>
        /// Same lifecycle as ShowSummary and IncludeRC; it is one of the three flags SetDefaults
        /// touches.
        /// </summary>
        public bool GrpColsExpanded
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_GRP_COLS_EXP); }
            set { Write(ATTR_GRP_COLS_EXP, value); }
        }

        /// <summary>
        /// Plain stored flag with no default gating. It is read independently of DontUseDefaults,
        /// so setting it does not by itself enable the per-column visibility values.
        /// </summary>
        public bool UserHideShowColumns
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_USER_COLS); }
            set { Write(ATTR_USER_COLS, value); }
        }

        /// <summary>
        /// Plain stored flag, also independent of DontUseDefaults; the width getters below look
        /// only at DontUseDefaults, not at this flag, when choosing stored versus built-in widths.
        /// </summary>
        public bool UserColumnWidths
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_USER_COL_WIDTHS); }
            set { Write(ATTR_USER_COL_WIDTHS, value); }
        }

        /// <summary>
        /// Reading builds the child on first use, with this instance as its parent, and caches it.
        /// The setter never swaps out the cached object: it reads WSView, creating the child if
        /// needed, and calls Assign on it with the given value, so the same child object stays in
        /// place.
        /// </summary>
        public PTColumnsViewDoc WSView
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
            get { return _wsView ?? (_wsView = new PTColumnsViewDoc(this)); }
            set { WSView.Assign(value); }
        }

        /// <summary>
        /// Master switch. While false, every column width, visibility and window geometry getter
        /// returns its built-in value, so anything written through those setters has no visible
        /// effect until this is set to true. Example: set ColCatWidth to 75 with the switch false
        /// and it still reads 50; after DontUseDefaults is set to true it reads 75.
        /// </summary>
        public bool DontUseDefaults
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return ReadBool(ATTR_DONT_USE_DEFAULTS); }
            set { Write(ATTR_DONT_USE_DEFAULTS, value); }
        }

        /// <summary>
        /// Pattern shared by all the width properties: the getter picks between the stored
        /// attribute and the constant according to DontUseDefaults, and the setter always writes,
        /// whatever the switch says.
        /// </summary>
        public double ColCatWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_CAT_WIDTH) : DEFAULT_COL_CAT_WIDTH; }
            set { Write(ATTR_COL_CAT_WIDTH, value); }
        }

        public double ColSupplementWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_SUPPLEMENT_WIDTH) : DEFAULT_COL_SUPPLEMENT_WIDTH; }
            set { Write(ATTR_COL_SUPPLEMENT_WIDTH, value); }
        }

        /// <summary>
        /// Example: with the switch off this reads 250 whatever was stored; with it on, it returns
        /// the stored double as read by ReadDouble.
        /// </summary>
        public double ColDescWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_DESC_WIDTH) : DEFAULT_COL_DESC_WIDTH; }
            set { Write(ATTR_COL_DESC_WIDTH, value); }
        }

        public double ColSublimitWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_SUBLIMIT_WIDTH) : DEFAULT_COL_SUBLIMIT_WIDTH; }
            set { Write(ATTR_COL_SUBLIMIT_WIDTH, value); }
        }

        public double ColQtyWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_QTY_WIDTH) : DEFAULT_COL_QTY_WIDTH; }
            set { Write(ATTR_COL_QTY_WIDTH, value); }
        }

        /// <summary>
        /// Its fallback comes from DEFAULT_COL_ESTIMATED_AMOUNT_WIDTH, which is 101, while its key
        /// is ATTR_COL_ESTIMATE_AMOUNT_WIDTH.
        /// </summary>
        public double ColEstimateAmountWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ESTIMATE_AMOUNT_WIDTH) : DEFAULT_COL_ESTIMATED_AMOUNT_WIDTH; }
            set { Write(ATTR_COL_ESTIMATE_AMOUNT_WIDTH, value); }
        }

        public double ColBSCWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_BSC_WIDTH) : DEFAULT_COL_BSC_WIDTH; }
            set { Write(ATTR_COL_BSC_WIDTH, value); }
        }

        public double ColOAndPWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_O_AND_P_WIDTH) : DEFAULT_COL_O_AND_P_WIDTH; }
            set { Write(ATTR_COL_O_AND_P_WIDTH, value); }
        }

        public double ColSalesTaxWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_SALES_TAX_WIDTH) : DEFAULT_COL_SALES_TAX_WIDTH; }
            set { Write(ATTR_COL_SALES_TAX_WIDTH, value); }
        }

        /// <summary>
        /// With the switch off this reads 101, the same fallback used for the ACV, adjusted total
        /// and actual replacement cost columns.
        /// </summary>
        public double ColReplacementCostWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_REPLACEMENT_COST_WIDTH) : DEFAULT_COL_REPLACEMENT_COST_WIDTH; }
            set { Write(ATTR_COL_REPLACEMENT_COST_WIDTH, value); }
        }

        public double ColRecoverableDepreciationWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_RECOVERABLE_DEPRECIATION_WIDTH) : DEFAULT_COL_RECOVERABLE_DEPR_WIDTH; }
            set { Write(ATTR_COL_RECOVERABLE_DEPRECIATION_WIDTH, value); }
        }

        public double ColNonRecoverableDepreciationWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_NON_RECOVERABLE_DEPRECIATION_WIDTH) : DEFAULT_COL_NON_RECOVERABLE_DEPR_WIDTH; }
            set { Write(ATTR_COL_NON_RECOVERABLE_DEPRECIATION_WIDTH, value); }
        }

        public double ColACVWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ACV_WIDTH) : DEFAULT_COL_ACV_WIDTH; }
            set { Write(ATTR_COL_ACV_WIDTH, value); }
        }

        public double ColSalvageRetainedByInsuredWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_SALVAGE_RETAINED_BY_INSURED_WIDTH) : DEFAULT_COL_SALV_RET_INSURED_WIDTH; }
            set { Write(ATTR_COL_SALVAGE_RETAINED_BY_INSURED_WIDTH, value); }
        }

        public double ColAdjustedTotalWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ADJUSTED_TOTAL_WIDTH) : DEFAULT_COL_ADJUSTED_TOTAL_WIDTH; }
            set { Write(ATTR_COL_ADJUSTED_TOTAL_WIDTH, value); }
        }

        /// <summary>
        /// Fallback 101. The two related tax columns that follow use 60 and 116.
        /// </summary>
        public double ColActualReplacementCostWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ACTUAL_REPLACEMENT_COST_WIDTH) : DEFAULT_COL_ACTUAL_REPLACEMENT_COST_WIDTH; }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_WIDTH, value); }
        }

        public double ColActualReplacementCostTaxWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_WIDTH) : DEFAULT_COL_ARC_TAX_WIDTH; }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_WIDTH, value); }
        }

        /// <summary>
        /// Example: with the switch off this reads 116 regardless of any stored width.
        /// </summary>
        public double ColActualReplacementCostWithTaxWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_WIDTH) : DEFAULT_COL_ARC_WITH_TAX_WIDTH; }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_WIDTH, value); }
        }

        /// <summary>
        /// The group, partial and quantity-button columns have the narrowest fallbacks: 30, 30 and
        /// 35.
        /// </summary>
        public double ColGroupWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_GROUP_WIDTH) : DEFAULT_COL_GROUP_WIDTH; }
            set { Write(ATTR_COL_GROUP_WIDTH, value); }
        }

        public double ColPartialWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_PARTIAL_WIDTH) : DEFAULT_COL_PARTIAL_WIDTH; }
            set { Write(ATTR_COL_PARTIAL_WIDTH, value); }
        }

        public double ColQtyButtonWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_QTY_BUTTON_WIDTH) : DEFAULT_COL_QTY_BUTTON_WIDTH; }
            set { Write(ATTR_COL_QTY_BUTTON_WIDTH, value); }
        }

        /// <summary>
        /// Here the fallback is the literal 94 rather than a named constant. It equals
        /// DEFAULT_COL_RCB_ESTIMATED_TOTAL_WIDTH, but changing that constant alone would not change
        /// this getter.
        /// </summary>
        public double ColRCBEstimatedTotalWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_WIDTH) : 94; }
            set { Write(ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_WIDTH, value); }
        }

        /// <summary>
        /// Also uses the literal 94 as its fallback, the same value as DEFAULT_COL_RCB_PAID_WIDTH.
        /// </summary>
        public double ColRCBPaidWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_RC_BENEFITS_PAID_WIDTH) : 94; }
            set { Write(ATTR_COL_RC_BENEFITS_PAID_WIDTH, value); }
        }

        /// <summary>
        /// Also uses the literal 94 as its fallback, the same value as
        /// DEFAULT_COL_RCB_ESTIMATED_REMAINING_WIDTH.
        /// </summary>
        public double ColRCBEstimatedRemainingWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_WIDTH) : 94; }
            set { Write(ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_WIDTH, value); }
        }

        /// <summary>
        /// Also uses the literal 94 as its fallback, the same value as
        /// DEFAULT_COL_RCB_PENDING_PAYMENT_WIDTH.
        /// </summary>
        public double ColRCBPendingPaymentWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_WIDTH) : 94; }
            set { Write(ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_WIDTH, value); }
        }

        /// <summary>
        /// Hidden by default: the getter returns true only when DontUseDefaults is true and the
        /// stored attribute reads true. With the switch off it is false whatever is stored, and
        /// short-circuiting means the attribute is not read at all.
        /// </summary>
        public bool ColCatIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_CAT_IS_VISIBLE); }
            set { Write(ATTR_COL_CAT_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default: with the switch off it is always true, and the attribute is not read.
        /// With the switch on, the stored value decides, so a stored false hides the column only
        /// once DontUseDefaults is true.
        /// </summary>
        public bool ColSupplementIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_SUPPLEMENT_IS_VISIBLE); }
            set { Write(ATTR_COL_SUPPLEMENT_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default, following the same "!DontUseDefaults || stored" form.
        /// </summary>
        public bool ColDescIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_DESC_IS_VISIBLE); }
            set { Write(ATTR_COL_DESC_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Hidden by default, following the same "DontUseDefaults &amp;&amp; stored" form.
        /// </summary>
        public bool ColSublimitIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_SUBLIMIT_IS_VISIBLE); }
            set { Write(ATTR_COL_SUBLIMIT_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default; the quantity column is visible unless the switch is on and the stored
        /// value is false.
        /// </summary>
        public bool ColQtyIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_QTY_IS_VISIBLE); }
            set { Write(ATTR_COL_QTY_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Hidden by default. The estimate amount, BSC, O&amp;P, sales tax, both depreciation
        /// columns, salvage and adjusted total columns all use this form.
        /// </summary>
        public bool ColEstimateAmountIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_ESTIMATE_AMOUNT_IS_VISIBLE); }
            set { Write(ATTR_COL_ESTIMATE_AMOUNT_IS_VISIBLE, value); }
        }

        public bool ColBSCIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_BSC_IS_VISIBLE); }
            set { Write(ATTR_COL_BSC_IS_VISIBLE, value); }
        }

        public bool ColOAndPIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_O_AND_P_IS_VISIBLE); }
            set { Write(ATTR_COL_O_AND_P_IS_VISIBLE, value); }
        }

        public bool ColSalesTaxIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_SALES_TAX_IS_VISIBLE); }
            set { Write(ATTR_COL_SALES_TAX_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default; with the switch on, the stored value alone decides visibility.
        /// </summary>
        public bool ColReplacementCostIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_REPLACEMENT_COST_IS_VISIBLE); }
            set { Write(ATTR_COL_REPLACEMENT_COST_IS_VISIBLE, value); }
        }

        public bool ColRecoverableDepreciationIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_RECOVERABLE_DEPRECIATION_IS_VISIBLE); }
            set { Write(ATTR_COL_RECOVERABLE_DEPRECIATION_IS_VISIBLE, value); }
        }

        public bool ColNonRecoverableDepreciationIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_NON_RECOVERABLE_DEPRECIATION_IS_VISIBLE); }
            set { Write(ATTR_COL_NON_RECOVERABLE_DEPRECIATION_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default, following the "!DontUseDefaults || stored" form.
        /// </summary>
        public bool ColACVIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_ACV_IS_VISIBLE); }
            set { Write(ATTR_COL_ACV_IS_VISIBLE, value); }
        }

        public bool ColSalvageRetainedByInsuredIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_SALVAGE_RETAINED_BY_INSURED_IS_VISIBLE); }
            set { Write(ATTR_COL_SALVAGE_RETAINED_BY_INSURED_IS_VISIBLE, value); }
        }

        public bool ColAdjustedTotalIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_COL_ADJUSTED_TOTAL_IS_VISIBLE); }
            set { Write(ATTR_COL_ADJUSTED_TOTAL_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default, as are its tax and with-tax companions that follow.
        /// </summary>
        public bool ColActualReplacementCostIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_ACTUAL_REPLACEMENT_COST_IS_VISIBLE); }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_IS_VISIBLE, value); }
        }

        public bool ColActualReplacementCostTaxIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_IS_VISIBLE); }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_TAX_IS_VISIBLE, value); }
        }

        public bool ColActualReplacementCostWithTaxIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_IS_VISIBLE); }
            set { Write(ATTR_COL_ACTUAL_REPLACEMENT_COST_WITH_TAX_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default. The group, partial and quantity-button columns and all four RCB
        /// columns use this form.
        /// </summary>
        public bool ColGroupIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_GROUP_IS_VISIBLE); }
            set { Write(ATTR_COL_GROUP_IS_VISIBLE, value); }
        }

        public bool ColPartialIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_PARTIAL_IS_VISIBLE); }
            set { Write(ATTR_COL_PARTIAL_IS_VISIBLE, value); }
        }

        public bool ColQtyButtonIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_QTY_BUTTON_IS_VISIBLE); }
            set { Write(ATTR_COL_QTY_BUTTON_IS_VISIBLE, value); }
        }

        /// <summary>
        /// Shown by default; the RCB visibility getters match their true
        /// DEFAULT_COL_RCB_*_VISIBILITY constants.
        /// </summary>
        public bool ColRCBEstimatedTotalIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_IS_VISIBLE); }
            set { Write(ATTR_COL_RC_BENEFITS_ESTIMATED_TOTAL_IS_VISIBLE, value); }
        }

        public bool ColRCBPaidIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_RC_BENEFITS_PAID_IS_VISIBLE); }
            set { Write(ATTR_COL_RC_BENEFITS_PAID_IS_VISIBLE, value); }
        }

        public bool ColRCBEstimatedRemainingIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_IS_VISIBLE); }
            set { Write(ATTR_COL_RC_BENEFITS_ESTIMATED_REMAINING_IS_VISIBLE, value); }
        }

        public bool ColRCBPendingPaymentIsVisible
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return !DontUseDefaults || ReadBool(ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_IS_VISIBLE); }
            set { Write(ATTR_COL_RC_BENEFITS_PENDING_PAYMENT_IS_VISIBLE, value); }
        }

        /// <summary>
        /// The stored integer is cast straight to the enum, and a C# cast does not check
        /// membership, so a stored integer with no matching member comes back as an undefined
        /// FilterTypeEnum value. The setter stores the member's integer value through
        /// WriteEmptyIsSig.
        /// </summary>
        public FilterTypeEnum FilterType
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional)]
            get { return (FilterTypeEnum)ReadInt(ATTR_FILTER_TYPE); }
            set { WriteEmptyIsSig(ATTR_FILTER_TYPE, (int)value); }
        }

        /// <summary>
        /// Reports only whether the filter attribute is present. This lets callers tell an unset
        /// filter apart from a stored one before relying on FilterType. It is not gated by
        /// DontUseDefaults.
        /// </summary>
        public bool FilterTypeExists
        {
            [SchemaMethod(RequiresReview = true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional)]
            get { return AttributeExists(ATTR_FILTER_TYPE); }
        }

        /// <summary>
        /// With the switch off this returns -1 whatever is stored; with it on, it returns the
        /// stored number.
        /// </summary>
        public double WindowInfoLeft
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_WINDOW_INFO_LEFT) : -1; }
            set { Write(ATTR_WINDOW_INFO_LEFT, value); }
        }

        /// <summary>
        /// Same rule as WindowInfoLeft: -1 while DontUseDefaults is false, otherwise the stored
        /// value.
        /// </summary>
        public double WindowInfoTop
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_WINDOW_INFO_TOP) : -1; }
            set { Write(ATTR_WINDOW_INFO_TOP, value); }
        }

        /// <summary>
        /// Example: with the switch off this reads 984 even after 1200 was written; once the switch
        /// is on it reads 1200.
        /// </summary>
        public double WindowInfoWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_WINDOW_INFO_WIDTH) : DEFAULT_WINDOW_INFO_WIDTH; }
            set { Write(ATTR_WINDOW_INFO_WIDTH, value); }
        }

        /// <summary>
        /// Falls back to 677 while DontUseDefaults is false, otherwise returns the stored height.
        /// </summary>
        public double WindowInfoHeight
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults ? ReadDouble(ATTR_WINDOW_INFO_HEIGHT) : DEFAULT_WINDOW_INFO_HEIGHT; }
            set { Write(ATTR_WINDOW_INFO_HEIGHT, value); }
        }

        /// <summary>
        /// False unless the switch is on and the stored attribute reads true, matching the
        /// "DontUseDefaults &amp;&amp; stored" form used for the hidden-by-default columns.
        /// </summary>
        public bool WindowInfoMaximized
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, Documentation = "ADDED:11-14-12 jdoe 114168")]
            get { return DontUseDefaults && ReadBool(ATTR_WINDOW_INFO_MAXIMIZED); }
            set { Write(ATTR_WINDOW_INFO_MAXIMIZED, value); }
        }
    }
}
