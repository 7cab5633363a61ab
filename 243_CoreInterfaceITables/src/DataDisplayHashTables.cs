using System;
using System.Collections.Generic;
using System.IO;

using Core;
using Core.Data;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.ResourceStrings;

namespace Core.Interface.ITables
{
	/// <summary>
	/// Holds the translation lookup tables for one language. Every table is replaced by the next
	/// successful fill; after a failed fill the tables keep whatever an earlier fill left, or stay
	/// null if none succeeded.
	/// </summary>
	public class DataDisplayHashTables
	{
        private TranslationStringPair _cats;
        public TranslationStringPair Cats { get { return _cats; } }
        public TranslationStringPair Items { get; private set; }
        private TranslationCodeAndDescPair _acts;
        public TranslationCodeAndDescPair Acts { get { return _acts; } }
        private TranslationCodeAndDescPair _units;
        public TranslationCodeAndDescPair Units { get { return _units; } }
        private TranslationStringPair _vars;
        public TranslationStringPair Vars { get { return _vars; } }
        public TranslationStringPair Cmps { get; private set; }
        public TranslationCodeAndDescPair BSCNames { get; private set; }
        public TranslationCodeAndDescPair BSCWarnings { get; private set; }
        public TranslationStringPair Spts { get; private set; }
        private TranslationStringPair _burdenTaxes;
        private TranslationStringPair _salesTaxes;
        public TranslationStringPair SalesTaxes { get { return _salesTaxes; } }
        public TranslationCodeAndDescPair Phases { get; private set; }
        private TranslationCodeAndDescUniquePair _tols;
        public TranslationCodeAndDescUniquePair Tols { get { return _tols; } }
        private TranslationCodeAndDescPair _jobInfos;
        private TranslationStringPair _covs;
        public TranslationStringPair Coverages { get { return _covs; } }
        private TranslationStringPair _grps;
        public TranslationStringPair Grps { get { return _grps; } }
        private TranslationStringPair _ihs;
        public TranslationStringPair IHs { get { return _ihs; } }
        private TranslationStringPair _simpleItems;
        private TranslationStringPair _subrooms;
        private TranslationStringPair _additionalCharges;
        private TranslationStringPair _itemPrefixes;
        private TranslationStringPair _dimShapes;
        private TranslationStringPair _addressTypes;
        private TranslationStringPair _phoneTypes;
        private TranslationStringPair _suppReasons;
        public TranslationStringPair SuppReasons { get { return _suppReasons; } }
        public TranslationStringPair PhoneTypes { get { return _phoneTypes; } }
        private TranslationStringPair _sketchTemplates;
        public TranslationStringPair SketchTemplates { get { return _sketchTemplates; } }
        private TranslationStringPair _tagTypes;
        private TranslationCodeAndDescPair _calcFormulas;
        public TranslationCodeAndDescPair CalcFormulas { get { return _calcFormulas; } }
        private TranslationCodeAndDescPair _tokens;
        public TranslationCodeAndDescPair Tokens { get { return _tokens; } }
        private TranslationStringPair _descs;
        public TranslationStringPair Descs { get { return _descs; } }
        private TranslationCodeAndDescPair _macros;
        public TranslationCodeAndDescPair Macros { get { return _macros; } }
        private TranslationStringPair _miscStrs;
        private TranslationCodeAndDescPair _securityGrpsCodes;
        private TranslationStringPair _securityGrps;
        public TranslationCodeAndDescPair Processes { get; private set; }
        public TranslationStringPair ProcessActivities { get; private set; }
        public TranslationStringPair ProcessActDescs { get; private set; }
        private TranslationCodeAndDescPair _expenses;
        private TranslationStringPair _sketchItemDefs;
        public TranslationStringPair SketchItemDefs { get { return _sketchItemDefs; } }
        private TranslationStringPair _miscSels;
        public TranslationStringPair MiscSels { get { return _miscSels; } }
        private TranslationStringPair _sketchSymbols;
        public TranslationStringPair SketchSymbols { get { return _sketchSymbols; } }
        private TranslationStringPair _sketchSymbolCategories;
        public TranslationStringPair SketchSymbolCategories { get { return _sketchSymbolCategories; } }

        // code/desc pairs not a simple vt_ tbl -- contained in cmp_div_cats
        public string DivTypeMAT { get; private set; }
        /// <summary>
        /// These four division strings come from the component document and fall back to the
        /// built-in division strings when the document leaves them empty.
        /// </summary>
        public string DivTypeRLB { get; private set; }
        public string DivTypeHLB { get; private set; }
        public string DivTypeEQU { get; private set; }

        /// <summary>
        /// Cleared on every rebuild so that nothing derived from a previous language survives a
        /// language switch.
        /// </summary>
        protected TranslationStringPair _ihEldaVio;

        // culture-- used to retrieve current language on startup, and detect language switch events.  primarily for improved logging clarity.
        protected string _culture;

        private readonly IGlobalData _globalData;

        public DataDisplayHashTables(IGlobalData globalData)
        {
            _globalData = globalData;
        }

        /// <summary>
        /// Loads both translation documents for the culture and rebuilds the tables only when both
        /// load. Returns false and leaves the existing tables untouched otherwise.
        /// </summary>
        public bool FillFromLanguage([NotNull] string culture)
		{
			InitializeDictionary(culture);

			var transDoc = new LanguageReplaceDataDoc();
			var dataTransDoc = new LanguageReplaceDataDoc();

			string desc;
			byte[] bytes;
			// The lookup key is the upper-cased culture, so "fr-ca" and "FR-CA" select the same
			// document.
			var gotDoc = _globalData.Get(GlobalDataType.TranslationDocument, culture.ToUpper(), out desc, out bytes);
			var translationsExist = TranslationDocumentExist(gotDoc, bytes, transDoc);

			string secondDesc;
			byte[] bytes2;
			var gotSecondDoc = _globalData.Get(GlobalDataType.DataTranslationDocument, culture.ToUpper(), out secondDesc, out bytes2);

			return FinishFillingFromLanguage(translationsExist, gotSecondDoc, bytes2, transDoc, dataTransDoc);
		}

		/// <summary>
		/// Same result as FillFromLanguage, but the second document is requested only after the
		/// first callback has run, and OnComplete is invoked on whatever thread the last callback
		/// runs on.
		/// </summary>
		public void FillFromLanguageAsync([NotNull] string culture, Action<bool> OnComplete)
		{
			InitializeDictionary(culture);

			var transDoc = new LanguageReplaceDataDoc();
			var dataTransDoc = new LanguageReplaceDataDoc();
			_globalData.GetAsync(GlobalDataType.TranslationDocument, culture.ToUpper(), (gotDoc, desc, bytes) =>
			{
				var translationsExist = TranslationDocumentExist(gotDoc, bytes, transDoc);

				_globalData.GetAsync(GlobalDataType.DataTranslationDocument, culture.ToUpper(),
					(gotSecondDoc, secondDesc, bytes2) =>
					{
						OnComplete(FinishFillingFromLanguage(translationsExist, gotSecondDoc, bytes2, transDoc, dataTransDoc));
					});
			});
		}

		/// <summary>
		/// Records the culture and sets up the debug resource dictionary when pending-translation
		/// flagging is on or the debugging assembly sits in the working directory.
		/// </summary>
		public void InitializeDictionary(string culture)
		{
			_culture = culture;

			bool doFlagging = DebugMode.TranslationPendingIndicator;
			if (doFlagging || File.Exists("Ixrerio.UI.Debugging.dll"))
				DebugResourceManager.InitializeDictionary(culture, doFlagging);
		}

		/// <summary>
		/// For the DevFlag product the pricing document counts as present even when it failed to
		/// load, so the outcome rests on the data translation document alone.
		/// </summary>
		private bool TranslationDocumentExist(bool gotDoc, byte[] bytes, LanguageReplaceDataDoc transDoc)
		{
			if (TranslationExist(gotDoc, bytes, transDoc))
				return true;

			// NC had output and translations were attempted during RTM phase on NC even tho the translation assets don't always exist.
			// Defer to the Pricing translation assets for NC language.
			if (BuildType.Product == BuildProductEnum.DevFlag)
				return true;

			return false;
		}

		private bool TranslationExist(bool gotDoc, byte[] bytes, LanguageReplaceDataDoc languageReplDoc)
		{
			// A null byte array counts as "no document" rather than reaching Load.
			return gotDoc && (bytes != null && languageReplDoc.Load(bytes, true));
		}

		private bool FinishFillingFromLanguage(bool translationsExist, bool gotDataTranslationDocument, byte[] dataTranslationDocumentBytes,
			LanguageReplaceDataDoc transDoc, LanguageReplaceDataDoc dataTransDoc)
		{
			// Both documents must be present; a missing data document cancels the fill even when
			// the pricing document loaded.
			translationsExist &=
				TranslationExist(gotDataTranslationDocument, dataTranslationDocumentBytes, dataTransDoc);

			if (translationsExist)
			{
				BuildHashTables(transDoc, dataTransDoc);
			}

			return translationsExist;
		}

        /// <summary>
        /// Consolidated function to build all the hash tables, used by FinishFillingFromLanguage()
        /// </summary>
        private void BuildHashTables([NotNull] LanguageReplaceDataDoc pricingTransDoc, [NotNull] LanguageReplaceDataDoc xm8TransDoc)
        {
            // temporarily disable nonlocalized string flagging to avoid replacing illegal chars with translated strings
            bool wasFlagged = DebugResourceManager.FlagStrings;
            // Flagging is switched off around the pricing tables and restored afterwards; it must
            // be restored even when it was already off, so the saved value is reused rather than
            // forced to true.
            DebugResourceManager.FlagStrings = false;

            // Pricing business data
            pricingTransDoc.Cats.BuildHashTables(ref _cats, false);
            pricingTransDoc.BurdenTaxes.BuildHashTables(ref _burdenTaxes, false);
            pricingTransDoc.SalesTaxes.BuildHashTables(ref _salesTaxes, false);
            pricingTransDoc.Descs.BuildHashTables(ref _descs, false);

            // restore nonlocalized string flagging
            DebugResourceManager.FlagStrings = wasFlagged;
            
            // Ixrerio business data
            xm8TransDoc.Vars.BuildHashTables(ref _vars, false);
            xm8TransDoc.Coverages.BuildHashTables(ref _covs, false);
            // TOLs use the unique-code builder, so each code maps to exactly one translation.
            xm8TransDoc.TOLs.BuildHashTablesUniqueCode(ref _tols, true);
            xm8TransDoc.JobInfos.BuildHashTables(ref _jobInfos, true);
            xm8TransDoc.Grps.BuildHashTables(ref _grps, true);
            xm8TransDoc.Subrooms.BuildHashTables(ref _subrooms, false);
            xm8TransDoc.AdditionalCharges.BuildHashTables(ref _additionalCharges, false);
            xm8TransDoc.IHs.BuildHashTables(ref _ihs, false);
            xm8TransDoc.ItemPrefixes.BuildHashTables(ref _itemPrefixes, false);
            xm8TransDoc.DimShapes.BuildHashTables(ref _dimShapes, false);
            xm8TransDoc.AddressTypes.BuildHashTables(ref _addressTypes, false);
            xm8TransDoc.PhoneTypes.BuildHashTables(ref _phoneTypes, false);
            xm8TransDoc.SuppReasons.BuildHashTables(ref _suppReasons, false);
            xm8TransDoc.SketchTemplates.BuildHashTables(ref _sketchTemplates, false);
            xm8TransDoc.TagTypes.BuildHashTables(ref _tagTypes, false);
            xm8TransDoc.CalcFormulas.BuildHashTables(ref _calcFormulas, true);
            xm8TransDoc.Tokens.BuildHashTables(ref _tokens, true);
            xm8TransDoc.Macros.BuildHashTables(ref _macros, true);
            xm8TransDoc.MiscStrs.BuildHashTables(ref _miscStrs, false);
            xm8TransDoc.SimpleItems.BuildHashTables(ref _simpleItems, false);
            xm8TransDoc.Expenses.BuildHashTables(ref _expenses, true);
            xm8TransDoc.SecurityGrpsCodes.BuildHashTables(ref _securityGrpsCodes, true);   // security group codes
            xm8TransDoc.SecurityGrps.BuildHashTables(ref _securityGrps, false);            // security group description
            xm8TransDoc.Acts.BuildHashTables(ref _acts, true);
            xm8TransDoc.Units.BuildHashTables(ref _units, true);
            xm8TransDoc.SketchItemDefs.BuildHashTables(ref _sketchItemDefs, false);
            xm8TransDoc.MiscSels.BuildHashTables(ref _miscSels, false);
            xm8TransDoc.SketchSymbols.BuildHashTables(ref _sketchSymbols, false);
            xm8TransDoc.SketchSymbolCategories.BuildHashTables(ref _sketchSymbolCategories, false);

            // Off again for the pricing-derived item, component and BSC tables, which are built
            // after the Ixrerio tables.
            DebugResourceManager.FlagStrings = false;

            // The Spt, Item and Cmp tables are built case-sensitive; Phases and BSC tables take no
            // case option here.
            BuildBSCWarnHashTables(pricingTransDoc);
            BuildSptHashTables(pricingTransDoc, false);
            BuildItemHashTables(pricingTransDoc, false);
            BuildCmpHashTables(pricingTransDoc, false);

            // restore nonlocalized string flagging
            DebugResourceManager.FlagStrings = wasFlagged;

            BuildProcessHashTables(xm8TransDoc, false);
            BuildPhaseHashTables(xm8TransDoc);

            _ihEldaVio = null;
        }

		/// <summary>
		/// Items map the original code to the original category plus the new selection text.
		/// </summary>
		private void BuildItemHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, bool ignoreCase)
		{
			Items = new TranslationStringPair(ignoreCase);
			var items = langReplDoc.Items;
			LangReplItemDoc curDoc;

			// By punting here, we get a non-null tables, albeit null maps. This values will still get displayed
			// However, they will not come up in the tables if a lookup is performed using the HashMaps. This is
			// desirable, because otherwise the table population would have to be deferred
			if (!items.GetFirst(out curDoc))
				return;

			// GetFirst/GetNext is a cursor; the do/while runs only after GetFirst succeeded, so an
			// empty document leaves an empty but non-null table.
			do
			{
				Items.Add(curDoc.OrigCode, curDoc.OrigCatPlusNewSel);
			} while (items.GetNext(ref curDoc));
		}

		private void BuildCmpHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, bool ignoreCase)
		{
			Cmps = new TranslationStringPair(ignoreCase);
			var cmps = langReplDoc.Cmps;
			LangReplCmpDoc curDoc;
			if (cmps.GetFirst(out curDoc))
			{
				do
				{
                    string div = curDoc.Div;
					// Keys carry the division prefix, e.g. division "M" and code "123" give
					// "M123", so the same code in two divisions cannot collide.
					var origCode = div + curDoc.OrigCode;
					var xm8Code = div + curDoc.Code;

					Cmps.Add(origCode, xm8Code);
				} while (cmps.GetNext(ref curDoc));
			}

            // Assigned even when the component list is empty, so the fallbacks below always run.
            DivTypeMAT = cmps.DivTypeMat;
            DivTypeRLB = cmps.DivTypeRetLab;
            DivTypeHLB = cmps.DivTypeHOLab;
            DivTypeEQU = cmps.DivTypeEqu;

            if (DivTypeMAT.Length == 0)
                DivTypeMAT = DivType.GetDivString(DivTypeEnum.MaterialEnum);
            if (DivTypeRLB.Length == 0)
                DivTypeRLB = DivType.GetDivString(DivTypeEnum.RetailLabEnum);
            if (DivTypeHLB.Length == 0)
                DivTypeHLB = DivType.GetDivString(DivTypeEnum.HOLabEnum);
            if (DivTypeEQU.Length == 0)
                DivTypeEQU = DivType.GetDivString(DivTypeEnum.EquipmentEnum);
		}

		private void BuildBSCWarnHashTables([NotNull] LanguageReplaceDataDoc langReplDoc)
        {
			BSCNames = new TranslationCodeAndDescPair();
			BSCWarnings = new TranslationCodeAndDescPair();
			var bscs = langReplDoc.BSCWarnings;
			LangReplBSCDoc curDoc;
			if (!bscs.GetFirst(out curDoc))
				return;

			do
			{
				// Names and warnings share the code pair; one document row fills both tables.
				BSCNames.Add(curDoc.OrigCode, curDoc.OrigName, curDoc.Code, curDoc.Name, false);
				BSCWarnings.Add(curDoc.OrigCode, curDoc.OrigWarning, curDoc.Code, curDoc.Warning, false);
			} while (bscs.GetNext(ref curDoc));
        }

		private void BuildSptHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, bool ignoreCase)
		{
			Spts = new TranslationStringPair(ignoreCase);
			var spts = langReplDoc.Spts;
			LangReplSptDoc curDoc;
			if (!spts.GetFirst(out curDoc))
				return;

			do
			{
				// Same division-prefix keying as the component table.
				var origCode = curDoc.Div + curDoc.OrigCode;
				var xm8Code = curDoc.Div + curDoc.Code;

				Spts.Add(origCode, xm8Code);
			} while (spts.GetNext(ref curDoc));
		}

		private void BuildPhaseHashTables([NotNull] LanguageReplaceDataDoc langReplDoc)
		{
			// The phase IDs are numeric, as opposed to the process codes, which are alpha-numeric. Hence their case Does
			// not matter, and in this case, i.e, a numeric, the string comparer works as a numeric comparer
			Phases = new TranslationCodeAndDescPair();
			var phases = langReplDoc.Phases;
			LangReplPhaseDoc curDoc;
			if (!phases.GetFirst(out curDoc))
				return;

			do
			{
				// Apparently we only format desc in the LangReplDoc but not the user tables.
				// So desc is filled but codes are empty.
				var phaseID = curDoc.ID.ToString();
				// The numeric ID is used as both original and new code, so only the description is
				// translated.
				Phases.Add(phaseID, curDoc.OrigDesc, phaseID, curDoc.Desc, false);
			} while (phases.GetNext(ref curDoc));
		}

		private void BuildProcessHashTables([NotNull] LanguageReplaceDataDoc langReplDoc, bool ignoreCase)
		{
			Processes = new TranslationCodeAndDescPair();
			ProcessActivities = new TranslationStringPair(ignoreCase);
			ProcessActDescs = new TranslationStringPair(ignoreCase);
			foreach (var process in langReplDoc.Processes)
			{
				var origCode = process.OrigCode;
				// Process codes are added case-insensitively, unlike the activity tables, which
				// take ignoreCase from the caller.
				Processes.Add(origCode, process.OrigDesc, process.Code, process.Desc, true);
				foreach (var activity in process.Activities)
				{
					// Activities are keyed under the original process code on both sides, so a
					// lookup needs the untranslated process code.
					var origKey = ProcessActivityToHashValue(origCode, activity.OrigActivity);
					var newKey = ProcessActivityToHashValue(origCode, activity.Activity);
					ProcessActivities.Add(origKey, newKey);
					// Description and text go into one table; identical original strings from
					// different activities share a key.
					ProcessActDescs.Add(activity.OrigDesc, activity.Desc);
					ProcessActDescs.Add(activity.OrigText, activity.Text);
				}
			}
		}

		[NotNull]
		public string ProcessActivityToHashValue([NotNull] string process, [NotNull] string activity)
		{
			// Example: process "DRY" and activity "01" give "DRY|01". A "|" inside either part
			// makes the key ambiguous.
			return string.Format("{0}|{1}", process, activity);
		}
	}

    #region Abstract Base Class for enum-string mappings

    /// <summary>
    /// This abstract base class needs a derived type for each enum it is to map, simple example below:
    ///
        /// public enum TestEnum
        /// {
        ///     One = 1,
        ///     Two = 2,
        ///     Three = 3,
        ///     Four = 4,
        /// }
        /// 
        /// public class TestEnumStringMap : EnumStringMapBase<TestEnum>
        /// {
        ///     public TestEnumStringMap()
        ///     {
        ///         AddToDictionaries(TestEnum.One, "1");
        ///         AddToDictionaries(TestEnum.Two, "Two");
        ///         AddToDictionaries(TestEnum.Three, "Third");
        ///         AddToDictionaries(TestEnum.Four, "four");
        ///     }
        /// 
        ///     public override TestEnum Default { get { return TestEnum.Four; } }
        /// }
    /// 
    /// But this abstract base class can be used for any arbitrary enum type, not just int-based enums;
    ///
        /// public enum OtherEnum
        /// {
        ///     One = (byte) 'A' << 24 | (byte) 'I' << 16 | (byte) 'I' << 8 | 'R',
        ///     Two = (byte) 'A' << 24 | (byte) 'I' << 16 | (byte) 'I' << 8 | 'G',
        ///     Three = (byte) 'D' << 24 | (byte) 'C' << 16 | (byte) 'I' << 8 | 'R',
        ///     Four = (byte) 'D' << 24 | (byte) 'H' << 16 | (byte) 'A' << 8 | 'I',
        /// }
        /// 
        /// public class OtherEnumStringMap : EnumStringMapBase<OtherEnum>
        /// {
        ///     public OtherEnumStringMap()
        ///     {
        ///         AddToDictionaries(OtherEnum.One, "DISPATCH");
        ///         AddToDictionaries(OtherEnum.Two, "SECOND");
        ///         AddToDictionaries(OtherEnum.Three, "Third");
        ///         AddToDictionaries(OtherEnum.Four, "FOUR");
        ///     }
        /// 
        ///     public override OtherEnum Default { get { return OtherEnum.Three; } }
        /// }
    ///
    /// </summary>
    /// <typeparam name="T">ideally an enum type, but anything the compiler will allow, which generally means anything that implements IComparable.</typeparam>
    public abstract class EnumStringMapBase<T> where T : IComparable
    {
        #region Interface

        /// <summary>
        ///     abstract property allows some clever logic for defaults, such as which particular alert type
        ///     should be "displayed" when a pusher does not send an alert type.
        /// </summary>
        public abstract T Default { get; }

        /// <summary>
        ///     Allows derived class to specify which strings correspond to which members of the T enum (or whatever type is
        ///     specified)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="text"></param>
        protected void AddToDictionaries(T type, string text)
        {
            // Add throws on a duplicate enum value or a duplicate string, so each mapping must be
            // one-to-one.
            _enumToString.Add(type, text);
            _stringToEnum.Add(text, type);
        }

        /// <summary>
        /// Returns null for an unmapped value.
        /// </summary>
        public string GetString(T type)
        {
            string value;
            if (_enumToString.TryGetValue(type, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Null or unknown text yields Default rather than an error; the string match is
        /// case-sensitive.
        /// </summary>
        public T GetEnum(string text)
        {
            T value;
            if (text != null && _stringToEnum.TryGetValue(text, out value))
                return value;
            return Default;
        }

        #endregion

        [NotNull] private readonly Dictionary<T, string> _enumToString = new Dictionary<T, string>();
        [NotNull] private readonly Dictionary<string, T> _stringToEnum = new Dictionary<string, T>();
    }

    #endregion
}
