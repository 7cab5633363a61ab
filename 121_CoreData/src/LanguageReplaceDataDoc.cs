/*
 * Holds the language replacement data as one XML element whose many child containers, one for each
 * kind of translated record, are created only when first needed. Each container property reads its
 * private field and, when that field is null, builds the container with this document as parent
 * and caches it. A setter never replaces the cached reference; it hands the incoming container to
 * the cached one's Assign. DestroySubElements clears every cached field, so the next property read
 * builds a fresh container, and the element tag is shared by all instances through one static
 * field.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LanguageReplaceDataDoc : LastModifiedDoc
	{
		/// <summary>
		/// Resolved once for the type, passed to each constructor that takes a tag and returned by
		/// EleTag, so every instance writes the same element name.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LANG_REPL_DATA");

		/// <summary>
		/// Creates a standalone document; no child container exists until one of the properties
		/// below is read.
		/// </summary>
		public LanguageReplaceDataDoc() : base(TAG_NAME) { }

		//-----------------------------------------------------------------------

		public LanguageReplaceDataDoc([NotNull] LanguageReplaceDataDoc peer) : base(peer) { }

		/// <summary>
		/// Attaches the new document under parent with the shared tag; child containers are still
		/// built only on first access.
		/// </summary>
		public LanguageReplaceDataDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		//-----------------------------------------------------------------------

		/// <summary>
		/// Assign from a peer
		/// </summary>
		public void Assign([NotNull] LanguageReplaceDataDoc peer)
		{
			// The cast makes overload resolution pick the base Assign that accepts an XactDoc.
			base.Assign((XactDoc)peer);
		}

		//-----------------------------------------------------------------------

		/// <summary>
		/// Delete any allocated items. This is overridden by derived classes.
		/// </summary>
		protected override void DestroySubElements()
		{
			// Nulling a field drops its cached container; because every getter rebuilds on null, a
			// read after this call returns a new container built against this document instead of
			// the old one. A field left out of this list would keep serving its previous container
			// after a destroy.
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
		//-----------------

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		//-----------------

		#region Containers

		/// <summary>
		/// Contains Categories
		/// </summary>
		[NotNull]
		public LangReplCatsDoc Cats
		{
			// This pattern is used by every container property: ?? returns the cached container,
			// or else stores a new one built with this document as parent and returns it, so two
			// reads in a row return the same instance.
			get { return _cats ?? (_cats = new LangReplCatsDoc(this)); }
			// The setter reads Cats first, which builds the container if the field is null, then
			// passes value to that container's Assign; the field keeps pointing at this document's
			// own container, never at value.
			set { Cats.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Items
		/// </summary>
		[NotNull]
		public LangReplItemsDoc Items
		{
			// Example: after construction, the first read of Items builds one LangReplItemsDoc and
			// the second read returns that same object; after DestroySubElements, the next read
			// builds another.
			get { return _items ?? (_items = new LangReplItemsDoc(this)); }
			set { Items.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Activities
		/// </summary>
		[NotNull]
		public LangReplActsDoc Acts
		{
			get { return _acts ?? (_acts = new LangReplActsDoc(this)); }
			set { Acts.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Units
		/// </summary>
		[NotNull]
		public LangReplUnitsDoc Units
		{
			get { return _units ?? (_units = new LangReplUnitsDoc(this)); }
			// Because the setter goes through the getter, assigning Units on a document whose
			// field is null first creates a container parented to this document, then assigns into
			// it.
			set { Units.Assign(value); }
		}

		//-------------------
		/// <summary>
		/// Contains Variables
		/// </summary>
		[NotNull]
		public LangReplVarsDoc Vars
		{
			get { return _vars ?? (_vars = new LangReplVarsDoc(this)); }
			set { Vars.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains CMPs
		/// </summary>
		[NotNull]
		public LangReplCmpsDoc Cmps
		{
			get { return _cmps ?? (_cmps = new LangReplCmpsDoc(this)); }
			set { Cmps.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains BSCs
		/// </summary>
		[NotNull]
		public LangReplBSCsDoc BSCWarnings
		{
			get { return _bscWarnings ?? (_bscWarnings = new LangReplBSCsDoc(this)); }
			set { BSCWarnings.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Expenses
		/// </summary>
		[NotNull]
		public LangReplExpensesDoc Expenses
		{
			get { return _expenses ?? (_expenses = new LangReplExpensesDoc(this)); }
			set { Expenses.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Processes
		/// </summary>
		[NotNull]
		public LangReplProcessesDoc Processes
		{
			get { return _processes ?? (_processes = new LangReplProcessesDoc(this)); }
			set { Processes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Spts
		/// </summary>
		[NotNull]
		public LangReplSptsDoc Spts
		{
			get { return _spts ?? (_spts = new LangReplSptsDoc(this)); }
			set { Spts.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Burden taxes
		/// </summary>
		[NotNull]
		public LangReplBurdenTaxesDoc BurdenTaxes
		{
			get { return _burdenTaxes ?? (_burdenTaxes = new LangReplBurdenTaxesDoc(this)); }
			set { BurdenTaxes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Sales Taxes
		/// </summary>
		[NotNull]
		public LangReplSalesTaxesDoc SalesTaxes
		{
			get { return _salesTaxes ?? (_salesTaxes = new LangReplSalesTaxesDoc(this)); }
			set { SalesTaxes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Macros
		/// </summary>
		[NotNull]
		public LangReplMacrosDoc Macros
		{
			get { return _macros ?? (_macros = new LangReplMacrosDoc(this)); }
			set { Macros.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Misc Strs
		/// </summary>
		[NotNull]
		public LangReplMiscStrsDoc MiscStrs
		{
			get { return _miscStrs ?? (_miscStrs = new LangReplMiscStrsDoc(this)); }
			set { MiscStrs.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Security Grps
		/// </summary>
		[NotNull]
		public LangReplSecurityGrpsDoc SecurityGrps
		{
			// SecurityGrps and SecurityGrpsCodes have separate fields and separate containers, so
			// assigning or rebuilding one leaves the other as it was.
			get { return _securityGrps ?? (_securityGrps = new LangReplSecurityGrpsDoc(this)); }
			set { SecurityGrps.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Security Grps Codes
		/// </summary>
		[NotNull]
		public LangReplSecurityGrpsCodesDoc SecurityGrpsCodes
		{
			get { return _securityGrpsCodes ?? (_securityGrpsCodes = new LangReplSecurityGrpsCodesDoc(this)); }
			set { SecurityGrpsCodes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Simple Items
		/// </summary>
		[NotNull]
		public LangReplSimpleItemsDoc SimpleItems
		{
			get { return _simpleItems ?? (_simpleItems = new LangReplSimpleItemsDoc(this)); }
			set { SimpleItems.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Phases
		/// </summary>
		[NotNull]
		public LangReplPhasesDoc Phases
		{
			get { return _phases ?? (_phases = new LangReplPhasesDoc(this)); }
			set { Phases.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains TOLs
		/// </summary>
		[NotNull]
		public LangReplTOLsDoc TOLs
		{
			get { return _tols ?? (_tols = new LangReplTOLsDoc(this)); }
			set { TOLs.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains JobInfos
		/// </summary>
		[NotNull]
		public LangReplJobInfosDoc JobInfos
		{
			get { return _jobInfos ?? (_jobInfos = new LangReplJobInfosDoc(this)); }
			set { JobInfos.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Coverages
		/// </summary>
		[NotNull]
		public LangReplCoveragesDoc Coverages
		{
			get { return _coverages ?? (_coverages = new LangReplCoveragesDoc(this)); }
			set { Coverages.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Grps
		/// </summary>
		[NotNull]
		public LangReplGrpsDoc Grps
		{
			get { return _grps ?? (_grps = new LangReplGrpsDoc(this)); }
			set { Grps.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Subrooms
		/// </summary>
		[NotNull]
		public LangReplSubroomsDoc Subrooms
		{
			get { return _subrooms ?? (_subrooms = new LangReplSubroomsDoc(this)); }
			set { Subrooms.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Additional Charges
		/// </summary>
		[NotNull]
		public LangReplAdditionalChargesDoc AdditionalCharges
		{
			get { return _additionalCharges ?? (_additionalCharges = new LangReplAdditionalChargesDoc(this)); }
			set { AdditionalCharges.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains ItemPrefixes
		/// </summary>
		[NotNull]
		public LangReplItemPrefixesDoc ItemPrefixes
		{
			get { return _itemPrefixes ?? (_itemPrefixes = new LangReplItemPrefixesDoc(this)); }
			set { ItemPrefixes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Shapes
		/// </summary>
		[NotNull]
		public LangReplDimShapesDoc DimShapes
		{
			get { return _dimShapes ?? (_dimShapes = new LangReplDimShapesDoc(this)); }
			set { DimShapes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Address Types
		/// </summary>
		[NotNull]
		public LangReplAddressTypesDoc AddressTypes
		{
			get { return _addressTypes ?? (_addressTypes = new LangReplAddressTypesDoc(this)); }
			set { AddressTypes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Phone Types
		/// </summary>
		[NotNull]
		public LangReplPhoneTypesDoc PhoneTypes
		{
			get { return _phoneTypes ?? (_phoneTypes = new LangReplPhoneTypesDoc(this)); }
			set { PhoneTypes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Supp Reasons
		/// </summary>
		[NotNull]
		public LangReplSuppReasonsDoc SuppReasons
		{
			get { return _suppReasons ?? (_suppReasons = new LangReplSuppReasonsDoc(this)); }
			set { SuppReasons.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains SketchItemDef.
		/// </summary>
		public LangReplSketchItemDefsDoc SketchItemDefs
		{
			// SketchItemDefs and the three properties after it carry no NotNull attribute, yet
			// their getters follow the same pattern and so never return null.
			get { return _sketchItemDefs ?? (_sketchItemDefs = new LangReplSketchItemDefsDoc(this)); }
			set { SketchItemDefs.Assign(value); }
		}

		public LangReplMiscSelsDoc MiscSels
		{
			get { return _miscSels ?? (_miscSels = new LangReplMiscSelsDoc(this)); }
			set { MiscSels.Assign(value); }
		}

		public LangReplSketchSymbolsDoc SketchSymbols
		{
			get { return _sketchSymbols ?? (_sketchSymbols = new LangReplSketchSymbolsDoc(this)); }
			set { SketchSymbols.Assign(value); }
		}

		public LangReplSketchSymbolCategoriesDoc SketchSymbolCategories
		{
			get { return _sketchSymbolCategories ?? (_sketchSymbolCategories = new LangReplSketchSymbolCategoriesDoc(this)); }
			set { SketchSymbolCategories.Assign(value); }
		}

		#endregion Containers

		//
		// Calc Formulas (Calcs, IHs, Tokens)
		//

		/// <summary>
		/// Contains "Calcs"
		/// </summary>
		[NotNull]
		public LangReplCalcFormulasDoc CalcFormulas
		{
			// CalcFormulas, IHs and Tokens sit outside the Containers region but are cached,
			// built, assigned and cleared in the same way as the containers above.
			get { return _calcFormulas ?? (_calcFormulas = new LangReplCalcFormulasDoc(this)); }
			set { CalcFormulas.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains "IHs"
		/// </summary>
		[NotNull]
		public LangReplIHsDoc IHs
		{
			// The cast to XactDoc makes the compiler choose the constructor that takes an XactDoc
			// parent; Descs below is built with the same cast.
			get { return _ihs ?? (_ihs = new LangReplIHsDoc((XactDoc)this)); }
			set { IHs.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains "Tokens"
		/// </summary>
		[NotNull]
		public LangReplTokensDoc Tokens
		{
			get { return _tokens ?? (_tokens = new LangReplTokensDoc(this)); }
			set { Tokens.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Sketch templates
		/// </summary>
		[NotNull]
		public LangReplSketchTemplatesDoc SketchTemplates
		{
			get { return _skTemplates ?? (_skTemplates = new LangReplSketchTemplatesDoc(this)); }
			set { SketchTemplates.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Tag Types
		/// </summary>
		[NotNull]
		public LangReplTagTypesDoc TagTypes
		{
			get { return _tagTypes ?? (_tagTypes = new LangReplTagTypesDoc(this)); }
			set { TagTypes.Assign(value); }
		}

		//-------------------

		/// <summary>
		/// Contains Descs
		/// </summary>
		[NotNull]
		public LangReplDescsDoc Descs
		{
			get { return _descs ?? (_descs = new LangReplDescsDoc((XactDoc)this)); }
			set { Descs.Assign(value); }
		}

		//-------------------

		private LangReplCatsDoc _cats;
		/// <summary>
		/// Each field stays null until its property is first read and becomes null again after
		/// DestroySubElements, so code in this class should use the property rather than the field.
		/// </summary>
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
	}
}
