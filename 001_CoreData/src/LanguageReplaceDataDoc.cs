/*
 * Root document for the LANG_REPL_DATA element, giving access to 39 kinds of child document. Each
 * property creates its child the first time it is read, passing this document to the child's
 * constructor, and caches that instance in a private field so later reads return the same object.
 * DestroySubElements clears all 39 caches at once, after which the next read of a property builds
 * a new child. The lastModified attribute comes from the LastModifiedDoc base.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LanguageReplaceDataDoc : LastModifiedDoc
    {
        #region Private Static Fields

        /// <summary>
        /// One tag serves both as the element name given to the base constructor and as the EleTag
        /// override, so the two always agree.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LANG_REPL_DATA");

        #endregion


        #region Private Instance Fields

        /// <summary>
        /// Each field below caches one child document; null means the child has not been read since
        /// construction or since the last DestroySubElements.
        /// </summary>
        private LangReplCatsDoc _cats;
        private LangReplItemsDoc _items;
        private LangReplActsDoc _acts;
        private LangReplUnitsDoc _units;
        private LangReplVarsDoc _vars;
        private LangReplCmpsDoc _cmps;
        private LangReplBSCsDoc _bscWarnings;
        private LangReplSptsDoc _spts;
        private LangReplBurdenTaxesDoc _burdenTaxes;
        private LangReplSalesTaxesDoc _salesTaxes;
        private LangReplPhasesDoc _phases;
        private LangReplTOLsDoc _tols;
        private LangReplCoveragesDoc _coverages;
        private LangReplGrpsDoc _grps;
        private LangReplSubroomsDoc _subrooms;
        private LangReplAdditionalChargesDoc _additionalCharges;
        private LangReplItemPrefixesDoc _itemPrefixes;
        private LangReplDimShapesDoc _dimShapes;
        private LangReplAddressTypesDoc _addressTypes;
        private LangReplPhoneTypesDoc _phoneTypes;
        private LangReplSuppReasonsDoc _suppReasons;
        private LangReplSketchItemDefsDoc _sketchItemDefs;
        private LangReplCalcFormulasDoc _calcFormulas;
        private LangReplIHsDoc _ihs;
        private LangReplTokensDoc _tokens;
        private LangReplSketchTemplatesDoc _skTemplates;
        private LangReplTagTypesDoc _tagTypes;
        private LangReplMacrosDoc _macros;
        private LangReplDescsDoc _descs;
        private LangReplJobInfosDoc _jobInfos;
        private LangReplSimpleItemsDoc _simpleItems;
        private LangReplExpensesDoc _expenses;
        private LangReplProcessesDoc _processes;
        private LangReplSecurityGrpsDoc _securityGrps;
        private LangReplSecurityGrpsCodesDoc _securityGrpsCodes;
        private LangReplMiscStrsDoc _miscStrs;
        private LangReplMiscSelsDoc _miscSels;
        private LangReplSketchSymbolsDoc _sketchSymbols;
        private LangReplSketchSymbolCategoriesDoc _sketchSymbolCategories;

        #endregion


        #region Constructors

        /// <summary>
        /// Creates no children; each one appears only when its property is first read.
        /// </summary>
        public LanguageReplaceDataDoc() : base(TAG_NAME) { }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// On first read this builds a LangReplCatsDoc owned by this document and stores it in
        /// _cats; later reads return that same instance.
        /// </summary>
        [NotNull]
        public LangReplCatsDoc Cats
        {
            get
            {
                if (_cats == null)
                {
                    _cats = new LangReplCatsDoc(this);
                }
                return _cats;
            }
        }

        /// <summary>
        /// Same create-once-then-reuse pattern as Cats, cached in _items until DestroySubElements
        /// runs.
        /// </summary>
        [NotNull]
        public LangReplItemsDoc Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new LangReplItemsDoc(this);
                }
                return _items;
            }
        }

        /// <summary>
        /// Cached in _acts; only reading the property creates the child, so code that never touches
        /// Acts never builds one.
        /// </summary>
        [NotNull]
        public LangReplActsDoc Acts
        {
            get
            {
                if (_acts == null)
                {
                    _acts = new LangReplActsDoc(this);
                }
                return _acts;
            }
        }

        /// <summary>
        /// Backed by _units; after DestroySubElements the next read returns a different
        /// LangReplUnitsDoc from the one handed out before.
        /// </summary>
        [NotNull]
        public LangReplUnitsDoc Units
        {
            get
            {
                if (_units == null)
                {
                    _units = new LangReplUnitsDoc(this);
                }
                return _units;
            }
        }

        /// <summary>
        /// Backed by _vars and created with this document as the constructor argument.
        /// </summary>
        [NotNull]
        public LangReplVarsDoc Vars
        {
            get
            {
                if (_vars == null)
                {
                    _vars = new LangReplVarsDoc(this);
                }
                return _vars;
            }
        }

        /// <summary>
        /// Backed by _cmps, following the same lazy pattern.
        /// </summary>
        [NotNull]
        public LangReplCmpsDoc Cmps
        {
            get
            {
                if (_cmps == null)
                {
                    _cmps = new LangReplCmpsDoc(this);
                }
                return _cmps;
            }
        }

        /// <summary>
        /// The property name differs from its type: it caches a LangReplBSCsDoc in _bscWarnings.
        /// </summary>
        [NotNull]
        public LangReplBSCsDoc BSCWarnings
        {
            get
            {
                if (_bscWarnings == null)
                {
                    _bscWarnings = new LangReplBSCsDoc(this);
                }
                return _bscWarnings;
            }
        }

        /// <summary>
        /// Backed by _expenses; it is marked NotNull because the getter creates the child whenever
        /// the field is empty.
        /// </summary>
        [NotNull]
        public LangReplExpensesDoc Expenses
        {
            get
            {
                if (_expenses == null)
                {
                    _expenses = new LangReplExpensesDoc(this);
                }
                return _expenses;
            }
        }

        /// <summary>
        /// Backed by _processes, which is created on the first read.
        /// </summary>
        [NotNull]
        public LangReplProcessesDoc Processes
        {
            get
            {
                if (_processes == null)
                {
                    _processes = new LangReplProcessesDoc(this);
                }
                return _processes;
            }
        }

        /// <summary>
        /// Backed by _spts.
        /// </summary>
        [NotNull]
        public LangReplSptsDoc Spts
        {
            get
            {
                if (_spts == null)
                {
                    _spts = new LangReplSptsDoc(this);
                }
                return _spts;
            }
        }

        /// <summary>
        /// Backed by _burdenTaxes, which is separate from the sales-tax child below.
        /// </summary>
        [NotNull]
        public LangReplBurdenTaxesDoc BurdenTaxes
        {
            get
            {
                if (_burdenTaxes == null)
                {
                    _burdenTaxes = new LangReplBurdenTaxesDoc(this);
                }
                return _burdenTaxes;
            }
        }

        /// <summary>
        /// Backed by _salesTaxes, which has its own field and type apart from BurdenTaxes.
        /// </summary>
        [NotNull]
        public LangReplSalesTaxesDoc SalesTaxes
        {
            get
            {
                if (_salesTaxes == null)
                {
                    _salesTaxes = new LangReplSalesTaxesDoc(this);
                }
                return _salesTaxes;
            }
        }

        /// <summary>
        /// Backed by _macros.
        /// </summary>
        [NotNull]
        public LangReplMacrosDoc Macros
        {
            get
            {
                if (_macros == null)
                {
                    _macros = new LangReplMacrosDoc(this);
                }
                return _macros;
            }
        }

        /// <summary>
        /// Backed by _miscStrs; not to be confused with MiscSels, which caches a different document
        /// type.
        /// </summary>
        [NotNull]
        public LangReplMiscStrsDoc MiscStrs
        {
            get
            {
                if (_miscStrs == null)
                {
                    _miscStrs = new LangReplMiscStrsDoc(this);
                }
                return _miscStrs;
            }
        }

        /// <summary>
        /// Backed by _securityGrps, which is independent of SecurityGrpsCodes with its own field
        /// and type.
        /// </summary>
        [NotNull]
        public LangReplSecurityGrpsDoc SecurityGrps
        {
            get
            {
                if (_securityGrps == null)
                {
                    _securityGrps = new LangReplSecurityGrpsDoc(this);
                }
                return _securityGrps;
            }
        }

        /// <summary>
        /// Backed by _securityGrpsCodes.
        /// </summary>
        [NotNull]
        public LangReplSecurityGrpsCodesDoc SecurityGrpsCodes
        {
            get
            {
                if (_securityGrpsCodes == null)
                {
                    _securityGrpsCodes = new LangReplSecurityGrpsCodesDoc(this);
                }
                return _securityGrpsCodes;
            }
        }

        /// <summary>
        /// Backed by _simpleItems, which is distinct from the _items cache behind Items.
        /// </summary>
        [NotNull]
        public LangReplSimpleItemsDoc SimpleItems
        {
            get
            {
                if (_simpleItems == null)
                {
                    _simpleItems = new LangReplSimpleItemsDoc(this);
                }
                return _simpleItems;
            }
        }

        /// <summary>
        /// Backed by _phases.
        /// </summary>
        [NotNull]
        public LangReplPhasesDoc Phases
        {
            get
            {
                if (_phases == null)
                {
                    _phases = new LangReplPhasesDoc(this);
                }
                return _phases;
            }
        }

        /// <summary>
        /// Backed by _tols.
        /// </summary>
        [NotNull]
        public LangReplTOLsDoc TOLs
        {
            get
            {
                if (_tols == null)
                {
                    _tols = new LangReplTOLsDoc(this);
                }
                return _tols;
            }
        }

        /// <summary>
        /// Backed by _jobInfos.
        /// </summary>
        [NotNull]
        public LangReplJobInfosDoc JobInfos
        {
            get
            {
                if (_jobInfos == null)
                {
                    _jobInfos = new LangReplJobInfosDoc(this);
                }
                return _jobInfos;
            }
        }

        /// <summary>
        /// Backed by _coverages.
        /// </summary>
        [NotNull]
        public LangReplCoveragesDoc Coverages
        {
            get
            {
                if (_coverages == null)
                {
                    _coverages = new LangReplCoveragesDoc(this);
                }
                return _coverages;
            }
        }

        /// <summary>
        /// Backed by _grps.
        /// </summary>
        [NotNull]
        public LangReplGrpsDoc Grps
        {
            get
            {
                if (_grps == null)
                {
                    _grps = new LangReplGrpsDoc(this);
                }
                return _grps;
            }
        }

        /// <summary>
        /// Backed by _subrooms.
        /// </summary>
        [NotNull]
        public LangReplSubroomsDoc Subrooms
        {
            get
            {
                if (_subrooms == null)
                {
                    _subrooms = new LangReplSubroomsDoc(this);
                }
                return _subrooms;
            }
        }

        /// <summary>
        /// Backed by _additionalCharges.
        /// </summary>
        [NotNull]
        public LangReplAdditionalChargesDoc AdditionalCharges
        {
            get
            {
                if (_additionalCharges == null)
                {
                    _additionalCharges = new LangReplAdditionalChargesDoc(this);
                }
                return _additionalCharges;
            }
        }

        /// <summary>
        /// Backed by _itemPrefixes.
        /// </summary>
        [NotNull]
        public LangReplItemPrefixesDoc ItemPrefixes
        {
            get
            {
                if (_itemPrefixes == null)
                {
                    _itemPrefixes = new LangReplItemPrefixesDoc(this);
                }
                return _itemPrefixes;
            }
        }

        /// <summary>
        /// Backed by _dimShapes.
        /// </summary>
        [NotNull]
        public LangReplDimShapesDoc DimShapes
        {
            get
            {
                if (_dimShapes == null)
                {
                    _dimShapes = new LangReplDimShapesDoc(this);
                }
                return _dimShapes;
            }
        }

        /// <summary>
        /// Backed by _addressTypes.
        /// </summary>
        [NotNull]
        public LangReplAddressTypesDoc AddressTypes
        {
            get
            {
                if (_addressTypes == null)
                {
                    _addressTypes = new LangReplAddressTypesDoc(this);
                }
                return _addressTypes;
            }
        }

        /// <summary>
        /// Backed by _phoneTypes.
        /// </summary>
        [NotNull]
        public LangReplPhoneTypesDoc PhoneTypes
        {
            get
            {
                if (_phoneTypes == null)
                {
                    _phoneTypes = new LangReplPhoneTypesDoc(this);
                }
                return _phoneTypes;
            }
        }

        /// <summary>
        /// Backed by _suppReasons.
        /// </summary>
        [NotNull]
        public LangReplSuppReasonsDoc SuppReasons
        {
            get
            {
                if (_suppReasons == null)
                {
                    _suppReasons = new LangReplSuppReasonsDoc(this);
                }
                return _suppReasons;
            }
        }

        /// <summary>
        /// Carries no NotNull attribute, yet like the others its getter never returns null, because
        /// it creates the child when the field is empty.
        /// </summary>
        public LangReplSketchItemDefsDoc SketchItemDefs
        {
            get
            {
                if (_sketchItemDefs == null)
                {
                    _sketchItemDefs = new LangReplSketchItemDefsDoc(this);
                }
                return _sketchItemDefs;
            }
        }

        /// <summary>
        /// Also unannotated, and also never null for the same reason.
        /// </summary>
        public LangReplMiscSelsDoc MiscSels
        {
            get
            {
                if (_miscSels == null)
                {
                    _miscSels = new LangReplMiscSelsDoc(this);
                }
                return _miscSels;
            }
        }

        /// <summary>
        /// A compact form of the same pattern: ?? returns the cached child, or assigns a new one
        /// and returns it.
        /// </summary>
        public LangReplSketchSymbolsDoc SketchSymbols => _sketchSymbols ?? (_sketchSymbols = new LangReplSketchSymbolsDoc(this));

        /// <summary>
        /// Same compact lazy pattern, cached in _sketchSymbolCategories.
        /// </summary>
        public LangReplSketchSymbolCategoriesDoc SketchSymbolCategories =>
            _sketchSymbolCategories ?? (_sketchSymbolCategories = new LangReplSketchSymbolCategoriesDoc(this));

        /// <summary>
        /// Backed by _calcFormulas.
        /// </summary>
        [NotNull]
        public LangReplCalcFormulasDoc CalcFormulas
        {
            get
            {
                if (_calcFormulas == null)
                {
                    _calcFormulas = new LangReplCalcFormulasDoc(this);
                }
                return _calcFormulas;
            }
        }

        /// <summary>
        /// Backed by _ihs.
        /// </summary>
        [NotNull]
        public LangReplIHsDoc IHs
        {
            get
            {
                if (_ihs == null)
                {
                    _ihs = new LangReplIHsDoc(this);
                }
                return _ihs;
            }
        }

        /// <summary>
        /// Backed by _tokens.
        /// </summary>
        [NotNull]
        public LangReplTokensDoc Tokens
        {
            get
            {
                if (_tokens == null)
                {
                    _tokens = new LangReplTokensDoc(this);
                }
                return _tokens;
            }
        }

        /// <summary>
        /// The field name _skTemplates is shorter than the property name, but DestroySubElements
        /// clears it like the rest.
        /// </summary>
        [NotNull]
        public LangReplSketchTemplatesDoc SketchTemplates
        {
            get
            {
                if (_skTemplates == null)
                {
                    _skTemplates = new LangReplSketchTemplatesDoc(this);
                }
                return _skTemplates;
            }
        }

        /// <summary>
        /// Backed by _tagTypes.
        /// </summary>
        [NotNull]
        public LangReplTagTypesDoc TagTypes
        {
            get
            {
                if (_tagTypes == null)
                {
                    _tagTypes = new LangReplTagTypesDoc(this);
                }
                return _tagTypes;
            }
        }

        /// <summary>
        /// Backed by _descs, which is the last of the 39 lazily built children.
        /// </summary>
        [NotNull]
        public LangReplDescsDoc Descs
        {
            get
            {
                if (_descs == null)
                {
                    _descs = new LangReplDescsDoc(this);
                }
                return _descs;
            }
        }

        #endregion


        #region Overrides

        /// <summary>
        /// Clears all 39 cached children in one step. Children already handed out keep existing for
        /// whoever holds them, but this document builds fresh ones on the next property read.
        /// </summary>
        protected override void DestroySubElements()
        {
            _cats = null;
            _items = null;
            _acts = null;
            _units = null;
            _vars = null;
            _cmps = null;
            _bscWarnings = null;
            _spts = null;
            _burdenTaxes = null;
            _salesTaxes = null;
            _phases = null;
            _tols = null;
            _coverages = null;
            _grps = null;
            _subrooms = null;
            _additionalCharges = null;
            _itemPrefixes = null;
            _dimShapes = null;
            _addressTypes = null;
            _phoneTypes = null;
            _calcFormulas = null;
            _ihs = null;
            _tokens = null;
            _skTemplates = null;
            _descs = null;
            _simpleItems = null;
            _macros = null;
            _miscStrs = null;
            _expenses = null;
            _processes = null;
            _securityGrps = null;
            _securityGrpsCodes = null;
            _tagTypes = null;
            _jobInfos = null;
            _suppReasons = null;
            _sketchItemDefs = null;
            _miscSels = null;
            _sketchSymbols = null;
            _sketchSymbolCategories = null;
        }

        /// <summary>
        /// Returns the same tag passed to the base constructor.
        /// </summary>
        protected override XMLTag EleTag => TAG_NAME;

        #endregion
    }
}
