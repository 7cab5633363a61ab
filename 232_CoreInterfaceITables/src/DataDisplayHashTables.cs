/*
 * Loads two translation documents for one culture through the injected IGlobalData and turns them
 * into lookup tables that map original codes and strings to translated ones, which callers read
 * through the properties. FillFromLanguage records the culture, prepares the debug resource
 * manager when asked, requests the first document and, inside that callback, the second; tables
 * are built and OnComplete is called only from the second callback. BuildHashTables reassigns
 * every table field and property, switching DebugResourceManager.FlagStrings off around the tables
 * drawn from the first document. ProcessActivityToHashValue and ProcessActivityFromHashValue
 * encode and decode the process and activity keys those tables use.
 */
using System;
using Core.Sys;
using System.IO;
using Core.Data;

namespace Core.Interface.ITables {
	/// <summary>
	/// Tables used for building inputs and updating display tree lists.
	/// </summary>
	public class DataDisplayHashTables {
		/// <summary>
		/// Each table field is assigned only as an out argument in BuildHashTables and exposed
		/// through the matching property. It stays null until a build has run.
		/// </summary>
		private TranslationStringPair _cats;
		private TranslationCodeAndDescPair _acts;
		private TranslationCodeAndDescPair _units;
		private TranslationStringPair _vars;
		private TranslationStringPair _burdenTaxes;
		private TranslationStringPair _salesTaxes;
		private TranslationCodeAndDescUniquePair _tols;
		private TranslationCodeAndDescPair _jobInfos;
		private TranslationStringPair _covs;
		private TranslationStringPair _grps;
		private TranslationStringPair _ihs;
		private TranslationStringPair _simpleItems;
		private TranslationStringPair _subrooms;
		private TranslationStringPair _additionalCharges;
		private TranslationStringPair _itemPrefixes;
		private TranslationStringPair _dimShapes;
		private TranslationStringPair _addressTypes;
		private TranslationStringPair _phoneTypes;
		private TranslationStringPair _suppReasons;
		private TranslationStringPair _sketchTemplates;
		private TranslationStringPair _tagTypes;
		private TranslationCodeAndDescPair _calcFormulas;
		private TranslationCodeAndDescPair _tokens;
		private TranslationStringPair _descs;
		private TranslationCodeAndDescPair _macros;
		private TranslationStringPair _miscStrs;
		private TranslationCodeAndDescPair _securityGrpsCodes;
		private TranslationStringPair _securityGrps;
		private TranslationCodeAndDescPair _expenses;
		private TranslationStringPair _sketchItemDefs;
		private TranslationStringPair _miscSels;
		private TranslationStringPair _sketchSymbols;
		private TranslationStringPair _sketchSymbolCategories;
		/// <summary>
		/// Settable from outside through IHEldaVio, but every BuildHashTables call resets it to
		/// null, so a value set before a language load does not survive it.
		/// </summary>
		protected TranslationStringPair _ihEldaVio;
		/// <summary>
		/// Assigned as soon as FillFromLanguage starts, so Culture reports the requested culture
		/// even while loading, or when no translation was found and the older tables were kept.
		/// </summary>
		protected string _culture;
		/// <summary>
		/// Source of both translation documents; assigned only by the constructor.
		/// </summary>
		private readonly IGlobalData _globalData;

    /// <summary>
    /// OnComplete receives true when tables were rebuilt. When it receives false, every table keeps
    /// its previous contents.
    /// </summary>
    public void FillFromLanguage([NotNull] string culture, Action<bool> OnComplete) {
			_culture = culture;
			// Captured by both callbacks. Either document loading, or the QuoteConsult case, sets
			// it true, and nothing sets it back to false.
			bool translationsExist = false;
			// Both documents are created before the requests so BuildHashTables always receives
			// two objects, even when only one of them loaded.
			LanguageReplaceDataDoc transDoc = new LanguageReplaceDataDoc();
			LanguageReplaceDataDoc dataTransDoc = new LanguageReplaceDataDoc();
			// If we're being translation pending, or a Debugging dll exists in this directory...
			bool isTranslationPending = DebugMode.TranslationPendingIndicator;
			// File.Exists with a bare file name is resolved against the process's current
			// directory, not the assembly's folder.
			if (isTranslationPending || File.Exists("Ixrerio.UI.Debugging.dll")) {
				// Initialize the debug resource manager's dictionary.
				DebugResourceManager.InitializeDictionary(culture, isTranslationPending);
			}
			// The culture is upper-cased, and the same key is used for both requests. Load runs
			// only after the request succeeded with non-null bytes, because the && conditions
			// short-circuit.
			_globalData.GetAsync(GlobalDataType.TranslationDocument, culture.ToUpper(), (gotDoc, desc, bytes) => {
				if (gotDoc && bytes != null && transDoc.Load(bytes, new bool?(true))) {
					translationsExist = true;
				} else if (BuildType.Product == BuildProductEnum.QuoteConsult) {
					// For QC, the translation document doesn't contain anything, and could be inadvertantly left out under
					// certain configurations, causing a failure of the translation step. So, if we don't see anything
					// there in the 'Translation' document, we can assume it is always okay anyways.
					translationsExist = true;
				}
				// Nested so the second request starts only after the first callback has set
				// translationsExist. The two documents are therefore fetched one after the other,
				// not in parallel.
				_globalData.GetAsync(GlobalDataType.DataTranslationDocument, culture.ToUpper(), (gotSecondDoc, secondDesc, bytes2) => {
					if (gotSecondDoc && bytes2 != null && dataTransDoc.Load(bytes2, new bool?(true))) {
						translationsExist = true;
					}
					// Example: the first document is missing in a non-QuoteConsult build but the
					// second loads. translationsExist becomes true here, and the pricing tables
					// are built from the unloaded first document.
					if (translationsExist) {
						BuildHashTables(transDoc, dataTransDoc);
					}
					OnComplete(translationsExist);
				});
			});
		}

		public DataDisplayHashTables(IGlobalData globalData) {
			_globalData = globalData;
		}

    #region DataDisplay Hash Tables
    public TranslationStringPair Cats {get {return _cats;} }
    public TranslationStringPair Items { get; private set; }
    public TranslationCodeAndDescPair Acts {get {return _acts;}}
    public TranslationCodeAndDescPair Units {get {return _units;}}
    public TranslationStringPair     Vars {get {return _vars;}}
    public TranslationStringPair Cmps { get; private set; }
    public TranslationCodeAndDescPair BSCNames { get; private set; }
    public TranslationCodeAndDescPair BSCWarnings { get; private set; }
    public TranslationStringPair Spts { get; private set; }
    public TranslationStringPair BurdenTaxes { get { return _burdenTaxes; } }
    public TranslationStringPair SalesTaxes { get { return _salesTaxes; } }
    public TranslationCodeAndDescPair Phases { get; private set; }
    public TranslationCodeAndDescUniquePair Tols { get { return _tols; } }
    public TranslationCodeAndDescPair JobInfos { get { return _jobInfos; } }
    public TranslationStringPair Coverages { get { return _covs; } }
    public TranslationStringPair Grps { get { return _grps; } }
    public TranslationStringPair SimpleItems             {get {return _simpleItems;}}
    public TranslationStringPair Subrooms                {get {return _subrooms;}}
    public TranslationStringPair AdditionalCharges       {get {return _additionalCharges;}}
    public TranslationStringPair ItemPrefixes            {get {return _itemPrefixes;}}
    public TranslationStringPair DimShapes               {get {return _dimShapes;}}
    public TranslationStringPair AddressTypes            {get {return _addressTypes;}}
    public TranslationStringPair SuppReasons             {get {return _suppReasons;   }}
    public TranslationStringPair PhoneTypes              {get {return _phoneTypes;    }}
    public TranslationStringPair TagTypes                { get { return _tagTypes; } }
    public TranslationStringPair SketchTemplates         { get { return _sketchTemplates; } }
    public TranslationCodeAndDescPair CalcFormulas {get {return _calcFormulas;}}
    public TranslationCodeAndDescPair Tokens {get {return _tokens;}}
    public TranslationCodeAndDescPair SecurityGrpsCodes {get {return _securityGrpsCodes;}}
    public TranslationStringPair SecurityGrps {get {return _securityGrps;}}
    public TranslationCodeAndDescPair Macros     {       get {return _macros;} }
    public TranslationCodeAndDescPair Expenses {get {return _expenses;}}
    public TranslationCodeAndDescPair Processes { get; private set; }
		public TranslationStringPair ProcessActivities { get; private set; }
		public TranslationStringPair ProcessActDescs { get; private set; }
    public TranslationStringPair Descs        {get {return _descs;}}
    public TranslationStringPair MiscStrs                {get {return _miscStrs;}}
    public TranslationStringPair SketchItemDefs          {get {return _sketchItemDefs;}}
    public TranslationStringPair MiscSels                {get {return _miscSels;}}
    public TranslationStringPair SketchSymbols           { get { return _sketchSymbols; } }
    public TranslationStringPair SketchSymbolCategories  { get { return _sketchSymbolCategories; } }
    public string DivTypeMAT { get; private set; }
    public string DivTypeRLB { get; private set; }
    public string DivTypeHLB { get; private set; }
    public string DivTypeEQU { get; private set; }
    #region Hashtables for the Export phase only
    /// <summary>
    /// Map imports items and operators for IHs
    /// </summary>
    public TranslationStringPair IHs { get { return _ihs; } }
		/// <summary>
		/// Mapping of instruction hour xact totals to be used in exporting
		/// </summary>
		public TranslationStringPair IHEldaVio { get { return _ihEldaVio; } set { _ihEldaVio = value; } }
		#endregion
		#endregion
		/// <summary>
		/// Culture used to translate values in current hash tables
		/// </summary>
		public string Culture { get { return _culture; } }

		#region DataDisplay Hash Tables

		private void BuildHashTables([NotNull] LanguageReplaceDataDoc pricingTransDoc, [NotNull] LanguageReplaceDataDoc xm8TransDoc) {
			// FlagStrings is switched off while the pricing-document tables are built and restored
			// before the ixrerio tables. The ixrerio tables are therefore built with the caller's setting,
			// and the pricing tables never are.
			bool flagStrings = DebugResourceManager.FlagStrings;
			DebugResourceManager.FlagStrings = false;

			pricingTransDoc.Cats.BuildHashTables(out _cats, false);
			pricingTransDoc.BurdenTaxes.BuildHashTables(out _burdenTaxes, false);
			pricingTransDoc.SalesTaxes.BuildHashTables(out _salesTaxes, false);
			pricingTransDoc.Descs.BuildHashTables(out _descs, false);

			DebugResourceManager.FlagStrings = flagStrings;

			xm8TransDoc.Vars.BuildHashTables(out _vars, false);
			xm8TransDoc.Coverages.BuildHashTables(out _covs, false);
			// TOLs is the only table built with the unique-code variant, which yields the
			// TranslationCodeAndDescUniquePair type.
			xm8TransDoc.TOLs.BuildHashTablesUniqueCode(out _tols, true);
			xm8TransDoc.JobInfos.BuildHashTables(out _jobInfos, true);
			xm8TransDoc.Grps.BuildHashTables(out _grps, true);
			xm8TransDoc.Subrooms.BuildHashTables(out _subrooms, false);
			xm8TransDoc.AdditionalCharges.BuildHashTables(out _additionalCharges, false);
			xm8TransDoc.IHs.BuildHashTables(out _ihs, false);
			xm8TransDoc.ItemPrefixes.BuildHashTables(out _itemPrefixes, false);
			xm8TransDoc.DimShapes.BuildHashTables(out _dimShapes, false);
			xm8TransDoc.AddressTypes.BuildHashTables(out _addressTypes, false);
			xm8TransDoc.PhoneTypes.BuildHashTables(out _phoneTypes, false);
			xm8TransDoc.SuppReasons.BuildHashTables(out _suppReasons, false);
			xm8TransDoc.SketchTemplates.BuildHashTables(out _sketchTemplates, false);
			xm8TransDoc.TagTypes.BuildHashTables(out _tagTypes, false);
			xm8TransDoc.CalcFormulas.BuildHashTables(out _calcFormulas, true);
			xm8TransDoc.Tokens.BuildHashTables(out _tokens, true);
			xm8TransDoc.Macros.BuildHashTables(out _macros, true);
			xm8TransDoc.MiscStrs.BuildHashTables(out _miscStrs, false);
			xm8TransDoc.SimpleItems.BuildHashTables(out _simpleItems, false);
			xm8TransDoc.Expenses.BuildHashTables(out _expenses, true);
			xm8TransDoc.SecurityGrpsCodes.BuildHashTables(out _securityGrpsCodes, true);
			xm8TransDoc.SecurityGrps.BuildHashTables(out _securityGrps, false);
			xm8TransDoc.Acts.BuildHashTables(out _acts, true);
			xm8TransDoc.Units.BuildHashTables(out _units, true);
			xm8TransDoc.SketchItemDefs.BuildHashTables(out _sketchItemDefs, false);
			xm8TransDoc.MiscSels.BuildHashTables(out _miscSels, false);
			xm8TransDoc.SketchSymbols.BuildHashTables(out _sketchSymbols, false);
			xm8TransDoc.SketchSymbolCategories.BuildHashTables(out _sketchSymbolCategories, false);

			// Off again for the four helper-built tables from the pricing document. Each helper
			// replaces its property with a new table rather than adding to the old one.
			DebugResourceManager.FlagStrings = false;

			BuildBSCWarnHashTables(pricingTransDoc);
			BuildSptHashTables(pricingTransDoc, false);
			BuildItemHashTables(pricingTransDoc, false);
			BuildCmpHashTables(pricingTransDoc, false);

			// Restore flag status.
			DebugResourceManager.FlagStrings = flagStrings;

			// Tables in ixrerio library.
			BuildProcessHashTables(xm8TransDoc, false);
			// Phases and Processes come from the ixrerio document even though they are built after the
			// pricing tables.
			BuildPhaseHashTables(xm8TransDoc);

			// Flush it so we don't carry around stale data.
			_ihEldaVio = null;
		}

		/// <summary>
		/// Walks the items with the GetFirst/GetNext cursor. When GetFirst finds nothing, Items is
		/// an empty table, not null. Each key is the original code and each value is
		/// OrigCatPlusNewSel.
		/// </summary>
		private void BuildItemHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, bool ignoreCase) {
			Items = new TranslationStringPair(ignoreCase);
			LangReplItemsDoc items = langReplDoc.Items;
			LangReplItemDoc item;
			if (items.GetFirst(out item)) {
				do {
					Items.Add(item.OrigCode, item.OrigCatPlusNewSel);
				} while (items.GetNext(ref item));
			}
		}

		/// <summary>
		/// Keys and values both carry the division prefix. Example: div "D", OrigCode "a1" and Code
		/// "b1" give the key "Da1" and the value "Db1", so a lookup needs the division prepended to
		/// the original code.
		/// </summary>
		private void BuildCmpHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, [NotNull] bool ignoreCase) {
			Cmps = new TranslationStringPair(ignoreCase);
			LangReplCmpsDoc cmps = langReplDoc.Cmps;
			LangReplCmpDoc cmp;
			if (cmps.GetFirst(out cmp)) {
				do {
					string div = cmp.Div;
					string key = div + cmp.OrigCode;
					string val = div + cmp.Code;
					Cmps.Add(key, val);
				} while (cmps.GetNext(ref cmp));
			}

			// Read after the loop, so they are set even when the document holds no components.
			DivTypeMAT = cmps.DivTypeMat;
			DivTypeRLB = cmps.DivTypeRetLab;
			DivTypeHLB = cmps.DivTypeHOLab;
			DivTypeEQU = cmps.DivTypeEqu;
			// If the translation doesn't have the div type, the div type has not been translated so
			// this would cause a problem locating them if not translated by the import. Sigh...
			if (DivTypeMAT.Length == 0) {
				DivTypeMAT = DivType.GetDivString(DivTypeEnum.Material);
			}
			if (DivTypeRLB.Length == 0) {
				DivTypeRLB = DivType.GetDivString(DivTypeEnum.Labor);
			}
			if (DivTypeHLB.Length == 0) {
				DivTypeHLB = DivType.GetDivString(DivTypeEnum.HomeownerLabor);
			}
			if (DivTypeEQU.Length == 0) {
				DivTypeEQU = DivType.GetDivString(DivTypeEnum.Equipment);
			}
		}

		/// <summary>
		/// Fills two parallel tables from the same records, one for names and one for warnings.
		/// Both are keyed by the original code and carry the translated code, and both pass false
		/// as the last Add argument.
		/// </summary>
		private void BuildBSCWarnHashTables([NotNull] LanguageReplaceDataDoc langReplDoc) {
			BSCNames = new TranslationCodeAndDescPair();
			BSCWarnings = new TranslationCodeAndDescPair();
			LangReplBSCsDoc bscWarns = langReplDoc.BSCWarnings;
			LangReplBSCDoc bscWarn;
			if (bscWarns.GetFirst(out bscWarn)) {
				do {
					BSCNames.Add(bscWarn.OrigCode, bscWarn.OrigName, bscWarn.Code, bscWarn.Name, false);
					BSCWarnings.Add(bscWarn.OrigCode, bscWarn.OrigWarning, bscWarn.Code, bscWarn.Warning, false);
				} while (bscWarns.GetNext(ref bscWarn));
			}
		}

		/// <summary>
		/// Uses the same division-prefixed key and value scheme as BuildCmpHashTables, without the
		/// division-type fallbacks.
		/// </summary>
		private void BuildSptHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, [NotNull] bool ignoreCase) {
			Spts = new TranslationStringPair(ignoreCase);
			LangReplSptsDoc spts = langReplDoc.Spts;
			LangReplSptDoc spt;
			if (spts.GetFirst(out spt)) {
				do {
					string key = spt.Div + spt.OrigCode;
					string val = spt.Div + spt.Code;
					Spts.Add(key, val);
				} while (spts.GetNext(ref spt));
			}
		}

		/// <summary>
		/// The numeric phase ID, as a string, serves as both original and translated code, so only
		/// the description is translated.
		/// </summary>
		private void BuildPhaseHashTables([NotNull] LanguageReplaceDataDoc langReplDoc) {
			Phases = new TranslationCodeAndDescPair();
			LangReplPhasesDoc phases = langReplDoc.Phases;
			LangReplPhaseDoc phase;
			if (phases.GetFirst(out phase)) {
				do {
          string id = phase.ID.ToString();
          Phases.Add(id, phase.OrigDesc, id, phase.Desc, false);
				} while (phases.GetNext(ref phase));
			}
		}

    /// <summary>
    /// Unlike the other helpers, iterates with foreach, and passes true as the last argument when
    /// adding to Processes.
    /// </summary>
    private void BuildProcessHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, [NotNull] bool ignoreCase) {
      Processes  = new TranslationCodeAndDescPair();
			ProcessActivities = new TranslationStringPair(ignoreCase);
			ProcessActDescs = new TranslationStringPair(ignoreCase);
      LangReplProcessDoc process;
        foreach (LangReplProcessDoc lreplProcDoc in langReplDoc.Processes) {
          // Get the process.
          process = lreplProcDoc;
          string origProcCode = process.OrigCode;
					Processes.Add(origProcCode, process.OrigDesc, process.Code, process.Desc, true);

          foreach (LangReplProcessActivityDoc activity in process.Activities) {
            // Both keys use the original process code, even for the translated activity. Example:
            // process "P" with activity "a" translated to "b" maps "P|a" to "P|b", so lookups must
            // be made with the untranslated process code.
            string origProcessActHashVal = ProcessActivityToHashValue(origProcCode, activity.OrigActivity);
            string procActHashVal = ProcessActivityToHashValue(origProcCode, activity.Activity);

            ProcessActivities.Add(origProcessActHashVal, procActHashVal);
						// Activity descriptions and activity texts share one table, so an original
						// description and an original text with the same wording both land in
						// ProcessActDescs.
						ProcessActDescs.Add(activity.OrigDesc, activity.Desc);
						ProcessActDescs.Add(activity.OrigText, activity.Text);
          }
        }
    }

    /// <summary>
    /// Joins the process and activity with "|", the separator ProcessActivityFromHashValue splits
    /// on.
    /// </summary>
    [NotNull]
    public string ProcessActivityToHashValue([NotNull] string process, [NotNull] string activity) {
      return String.Format("{0}|{1}", process, activity);
    }

    /// <summary>
    /// Returns the second piece after splitting on "|". Example: "P|a" gives "a", "P|a|b" gives
    /// only "a", and a string with no "|" gives an empty string.
    /// </summary>
    [NotNull]
    public string ProcessActivityFromHashValue([NotNull] string hashStr) {
      string[] pieces = hashStr.Split('|');
      if (pieces.Length > 1) {
        return pieces[1];
      }
      return string.Empty;
    }
    #endregion
  }

}
