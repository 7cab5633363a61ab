/*
 * Defines the XML element wrappers for language replacement lists, in pairs of an entry type and a
 * container type. Each class binds one fixed element tag, resolved once into a static field and
 * handed to its base constructor, and takes everything else about the element from the base it
 * derives from. Entries derive from code-and-description, description-only or orig/display bases.
 * Each container is typed by both itself and its entry type and is built with a parent document.
 * Only the process entry owns a child wrapper, a lazily created activities list, and only the SPT
 * entry reads its own attributes and supplies its own key.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    /// <summary>
    /// Process entry with a code and description plus a nested activities list; it is the only
    /// entry in this file that holds a child element wrapper.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplProcessDoc
        : LangReplCodeAndDescDoc
    {
        #region Creation and Destruction

        /// <summary>
        /// Binds the base element to the PROCESS tag; the activities list is not built here but on
        /// the first read of Activities.
        /// </summary>
        public LangReplProcessDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Drops the activities wrapper reference; a later read of Activities does not return null
        /// but builds and caches a new wrapper with this process as parent.
        /// </summary>
        protected override void DestroySubElements()
        {
            _activities = null;
        }

        #endregion Creation and Destruction

        #region Properties

        /// <summary>
        /// Never returns null: the first read creates the wrapper with this process as its parent
        /// and caches it, and later reads return that same instance until DestroySubElements clears
        /// the field.
        /// </summary>
        [NotNull]
        public LangReplProcessActivitiesDoc Activities
        {
            get
            {
                if (null == _activities)
                {
                    _activities = new LangReplProcessActivitiesDoc(this);
                }
                return _activities;
            }
        }

        #endregion Properties

        #region Local Data Items

        /// <summary>
        /// Static readonly, so the tag is looked up once per type when the class is first used and
        /// every instance shares the same tag object.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROCESS");

        /// <summary>
        /// Null until Activities is first read; set back to null by DestroySubElements.
        /// </summary>
        private LangReplProcessActivitiesDoc _activities = null;

        #endregion Local Data Items
    }

    /// <summary>
    /// Container of PROCESS entries under a PROCESSES element; the first generic argument is the
    /// container's own type and the second fixes the entry type it holds.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplProcessesDoc
        : LangReplCodeAndDescContainer<LangReplProcessesDoc, LangReplProcessDoc>
    {
        #region Constructor

        /// <summary>
        /// The parent document goes straight to the base together with this container's tag;
        /// nothing else is set up here.
        /// </summary>
        public LangReplProcessesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROCESSES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only sales tax entry bound to the SALES_TAX tag.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSalesTaxDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSalesTaxDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAX");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SALES_TAX entries under a SALES_TAXES element, built with its parent document.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSalesTaxesDoc
        : LangReplDescOnlyContainer<LangReplSalesTaxesDoc, LangReplSalesTaxDoc>
    {
        #region Constructor

        public LangReplSalesTaxesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAXES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Uses the general LangReplCodeAndDescDoc as its entry type instead of a dedicated subclass
    /// with its own tag, under SECURITY_GRPS_CODES.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSecurityGrpsCodesDoc
        : LangReplCodeAndDescContainer<LangReplSecurityGrpsCodesDoc, LangReplCodeAndDescDoc>
    {
        #region Constructor

        public LangReplSecurityGrpsCodesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SECURITY_GRPS_CODES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Likewise takes the general LangReplDescDoc as its entry type rather than a dedicated
    /// subclass, under SECURITY_GRPS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSecurityGrpsDoc
        : LangReplDescOnlyContainer<LangReplSecurityGrpsDoc, LangReplDescDoc>
    {
        #region Constructor

        public LangReplSecurityGrpsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SECURITY_GRPS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to SIMPLE_ITEM.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSimpleItemDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSimpleItemDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIMPLE_ITEM");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SIMPLE_ITEM entries under SIMPLE_ITEMS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSimpleItemsDoc
        : LangReplDescOnlyContainer<LangReplSimpleItemsDoc, LangReplSimpleItemDoc>
    {
        #region Constructor

        public LangReplSimpleItemsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIMPLE_ITEMS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to SKETCH_ITEM_DEF.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchItemDefDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSketchItemDefDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_ITEM_DEF");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SKETCH_ITEM_DEF entries under SKETCH_ITEM_DEFS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchItemDefsDoc
        : LangReplDescOnlyContainer<LangReplSketchItemDefsDoc, LangReplSketchItemDefDoc>
    {
        #region Constructor

        public LangReplSketchItemDefsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_ITEM_DEFS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Built on the orig/display container base rather than a code or description base; it holds
    /// the category entries declared next.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchSymbolCategoriesDoc
        : LangReplOrigDispContainer<LangReplSketchSymbolCategoriesDoc, LangReplSketchSymbolCategoryDoc>
    {
        #region Constructor

        public LangReplSketchSymbolCategoriesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_SYMBOL_CATEGORIES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Orig/display entry bound to SKETCH_SYMBOL_CATEGORY, the entry type of the categories
    /// container above.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchSymbolCategoryDoc
        : LangReplOrigDispDoc
    {
        #region Constructor

        public LangReplSketchSymbolCategoryDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_SYMBOL_CATEGORY");

        #endregion Supporting Data
    }

    /// <summary>
    /// Orig/display entry bound to SKETCH_SYMBOL.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchSymbolDoc
        : LangReplOrigDispDoc
    {
        #region Constructor

        public LangReplSketchSymbolDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_SYMBOL");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SKETCH_SYMBOL entries under SKETCH_SYMBOLS, on the same orig/display base as the
    /// categories container.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchSymbolsDoc
        : LangReplOrigDispContainer<LangReplSketchSymbolsDoc, LangReplSketchSymbolDoc>
    {
        #region Constructor

        public LangReplSketchSymbolsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKETCH_SYMBOLS");

        #endregion Supporting Data
    }

    /// <summary>
    /// The element name is SKT_TEMPLATE, not a spelling of the class name, so a search by the full
    /// word will not find this tag.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchTemplateDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSketchTemplateDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKT_TEMPLATE");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SKT_TEMPLATE entries under SKT_TEMPLATES.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSketchTemplatesDoc
        : LangReplDescOnlyContainer<LangReplSketchTemplatesDoc, LangReplSketchTemplateDoc>
    {
        #region Constructor

        public LangReplSketchTemplatesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SKT_TEMPLATES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Derives directly from XactDocContained rather than a language replacement entry base, so it
    /// supplies its own element tag and key and reads its attributes itself.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSptDoc
        :  Core.Sys.XactDocs.XactDocContained
    {
        #region Constructors

        /// <summary>
        /// Passes the SPT tag to the base constructor.
        /// </summary>
        public LangReplSptDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Returns the same static SPT tag that the constructor passed to the base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Keys the entry by its orig attribute, so two SPT entries with the same original code
        /// produce the same key.
        /// </summary>
        public override string GetKey()
        {
            return OrigCode;
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// Reads the div attribute on every access; no value is cached on the object.
        /// </summary>
        public string Div
        {
            get
            {
                return ReadString(ATTR_SPT_DIV);
            }
        }

        /// <summary>
        /// Value of the orig attribute, which GetKey also returns.
        /// </summary>
        public string OrigCode
        {
            get
            {
                return ReadString(ATTR_ORIG);
            }
        }

        /// <summary>
        /// Value of the code attribute, read on every access.
        /// </summary>
        public string Code
        {
            get
            {
                return ReadString(ATTR_CODE);
            }
        }
        #endregion Methods

        #region Supporting Data

        /// <summary>
        /// Static, so resolved once and shared by the constructor and EleTag.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SPT");

        #endregion Supporting Data

        #region XML Tags and Attributes

        /// <summary>
        /// Attribute names read by the properties: div by Div, orig by OrigCode and GetKey, code by
        /// Code.
        /// </summary>
        private static readonly XMLTag ATTR_SPT_DIV = XMLTagStrings.GetTag("div");
        private static readonly XMLTag ATTR_ORIG = XMLTagStrings.GetTag("orig");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag("origDesc");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_SPT_ORIG_REST_DESC = XMLTagStrings.GetTag("origRestDesc");
        private static readonly XMLTag ATTR_SPT_REST_DESC = XMLTagStrings.GetTag("restDesc");
        private static readonly XMLTag ATTR_SPT_ORIG_TOTAL_DESC = XMLTagStrings.GetTag("origTotalDesc");
        private static readonly XMLTag ATTR_SPT_TOTAL_DESC = XMLTagStrings.GetTag("totalDesc");
        #endregion XML Tags and Attributes
    }

    /// <summary>
    /// Container of SPT entries on the plain LangReplContainer base, since its entries are not code
    /// or description entries; its element is SUPP_EVENTS, not a name built from SPT.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSptsDoc
        : LangReplContainer<LangReplSptsDoc, LangReplSptDoc>
    {
        #region Constructor

        /// <summary>
        /// The parent document goes straight to the base together with the SUPP_EVENTS tag.
        /// </summary>
        public LangReplSptsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_EVENTS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to SUBROOM.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSubroomDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSubroomDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUBROOM");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SUBROOM entries under SUBROOMS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSubroomsDoc
        : LangReplDescOnlyContainer<LangReplSubroomsDoc, LangReplSubroomDoc>
    {
        #region Constructor

        public LangReplSubroomsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUBROOMS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to SUPP_REASON.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSuppReasonDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplSuppReasonDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_REASON");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds SUPP_REASON entries under SUPP_REASONS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplSuppReasonsDoc
        : LangReplDescOnlyContainer<LangReplSuppReasonsDoc, LangReplSuppReasonDoc>
    {
        #region Constructor

        public LangReplSuppReasonsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_REASONS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to TAG_TYPE.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTagTypeDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplTagTypeDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAG_TYPE");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds TAG_TYPE entries under TAG_TYPES.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTagTypesDoc
        : LangReplDescOnlyContainer<LangReplTagTypesDoc, LangReplTagTypeDoc>
    {
        #region Constructor

        public LangReplTagTypesDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TAG_TYPES");

        #endregion Supporting Data
    }

    /// <summary>
    /// Code-and-description entry bound to TOKEN.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTokenDoc
        : LangReplCodeAndDescDoc
    {
        #region Constructor

        public LangReplTokenDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOKEN");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds TOKEN entries under TOKENS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTokensDoc
        : LangReplCodeAndDescContainer<LangReplTokensDoc, LangReplTokenDoc>
    {
        #region Constructor

        public LangReplTokensDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOKENS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Code-and-description entry bound to TOL.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTOLDoc
        : LangReplCodeAndDescDoc
    {
        #region Constructor

        public LangReplTOLDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOL");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds TOL entries under TOLS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplTOLsDoc
        : LangReplCodeAndDescContainer<LangReplTOLsDoc, LangReplTOLDoc>
    {
        #region Constructor

        public LangReplTOLsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOLS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Code-and-description entry bound to UNIT.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplUnitDoc
        : LangReplCodeAndDescDoc
    {
        #region Constructor

        public LangReplUnitDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNIT");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds UNIT entries under UNITS.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplUnitsDoc
        : LangReplCodeAndDescContainer<LangReplUnitsDoc, LangReplUnitDoc>
    {
        #region Constructor

        public LangReplUnitsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNITS");

        #endregion Supporting Data
    }

    /// <summary>
    /// Description-only entry bound to VAR.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplVarDoc
        : LangReplDescOnlyDoc
    {
        #region Constructor

        public LangReplVarDoc()
            : base(TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VAR");

        #endregion Supporting Data
    }

    /// <summary>
    /// Holds VAR entries under VARS, the last of the container pairs.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LangReplVarsDoc
        : LangReplDescOnlyContainer<LangReplVarsDoc, LangReplVarDoc>
    {
        #region Constructor

        public LangReplVarsDoc([NotNull] Core.Sys.XactDocs.XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        #endregion Constructor

        #region Supporting Data

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VARS");

        #endregion Supporting Data
    }
}
