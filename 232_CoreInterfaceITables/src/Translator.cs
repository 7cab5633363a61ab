/*
 * Converts stored (real) codes, descriptions, variable names and calculation expressions into the
 * text shown for the active culture, and back again, by looking them up in per-culture
 * DataDisplayHashTables. SetCulture picks a base culture and loads the culture's tables through
 * FillDdHt. Once those arrive, it loads the base culture's tables the same way. FillDdHt queues
 * callers on a load already in progress and shares finished tables through a static cache.
 * Translation stays off until the culture's own tables come back from a successful load, and most
 * conversions return their input unchanged while it is off. A static handler on SysLang's data-set
 * event reuses the instance registered for a cached culture to rewrite calculations and token
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Enums;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
	/// <summary>
	/// Each instance holds references to the culture's tables and, for cultures based on en-GB, the
	/// base tables. The copy constructor shares both references with its peer. SetCulture registers
	/// the instance in the static culture map so that ReplaceDataSet can find it.
	/// </summary>
	public class Translator : ITranslator
	{
		#region Constants

		/// <summary>
		/// Selector stored for miscellaneous items. SelCodeToDisplay and SelCodeFromDisplay send it
		/// through the MiscSels tables instead of the item table.
		/// </summary>
		private const string MISC_SEL = "MISC";

		#endregion

		#region Fields

		/// <summary>
		/// Tables loaded for each culture name, shared by every instance and guarded by
		/// _ddhtLockObject in SetCulture and FillDdHt. FillDdHt adds only tables whose fill
		/// succeeded, so a hit here means the tables loaded.
		/// </summary>
		private static readonly Dictionary<string, DataDisplayHashTables> _dataDisplayHashTablesCache = new Dictionary<string, DataDisplayHashTables>();
		/// <summary>
		/// Lock object for _dataDisplayHashTablesCache.
		/// </summary>
		private static object _ddhtLockObject = new object();
		/// <summary>
		/// Maps a culture name to the first instance that set that culture. Entries change under a
		/// lock on the dictionary itself, and ReplaceDataSet looks here before it builds a new
		/// translator.
		/// </summary>
		private static readonly Dictionary<string, Translator> _cultureToTranslatorMap = new Dictionary<string, Translator>();

		/// <summary>
		/// Tables for _culture. This is null while the culture is en-US and after a failed load.
		/// Methods that dereference it check _noTranslate first, and translation is only active
		/// once this holds the cached tables.
		/// </summary>
		protected DataDisplayHashTables _ddht;
		/// <summary>
		/// Tables for _baseCulture. They are read only while IsCultureDerivedNonUS is true. They
		/// are applied before _ddht on the way to display and after it on the way back.
		/// </summary>
		protected DataDisplayHashTables _ddhtInternational;
		/// <summary>
		/// Starts true, so a new instance passes text through unchanged. SetCulture sets it to
		/// false only when the tables handed back are the cached object for that culture.
		/// </summary>
		protected bool _noTranslate = true;
		/// <summary>
		/// True for the cultures listed in SetCulture other than en-GB and en-IE. For example,
		/// de-DE (base en-GB) gives true. en-GB itself gives false, and so does any culture with
		/// en-US as its base, such as fr-CA.
		/// </summary>
		private bool _isCultureDerivedNonUs;
		/// <summary>
		/// Culture handed to the Evaluator's delimiter swaps in CalcToDisplay and CalcFromDisplay.
		/// It is reset to the en-US culture whenever translation is switched off for en-US.
		/// </summary>
		[NotNull]
		private CultureInfo _ci;
		/// <summary>
		/// Passed to each DataDisplayHashTables this instance creates. Instances built by
		/// ReplaceDataSet carry null here.
		/// </summary>
		private readonly IGlobalData _globalData;
		/// <summary>
		/// Culture last set. It is also the key under which this instance may be registered in
		/// _cultureToTranslatorMap.
		/// </summary>
		[NotNull]
		private string _culture = "en-US";
		/// <summary>
		/// Culture whose tables fill _ddhtInternational. This is en-GB for the cultures listed in
		/// SetCulture and en-US otherwise, and en-US means no base tables are loaded.
		/// </summary>
		private string _baseCulture = "en-US";
		/// <summary>
		/// Guards _fillingTrackingMap. It is per instance, so only requests made through this
		/// instance queue on each other.
		/// </summary>
		private readonly object _fillingTrackingLock = new object();
		/// <summary>
		/// Load in progress or last finished for each culture requested through this instance.
		/// While an entry is still filling, a second request joins it instead of starting another
		/// load.
		/// </summary>
		private readonly Dictionary<string, DdhtFillingObject> _fillingTrackingMap = new Dictionary<string, DdhtFillingObject>();

		/// <summary>
		/// Runs once for the type, so ReplaceDataSet is subscribed a single time however many
		/// instances exist.
		/// </summary>
		static Translator()
		{
			SysLang.ReplaceDataSetLanguage += ReplaceDataSet;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Starts as en-US with translation off. No tables exist until a later SetCulture loads
		/// them.
		/// </summary>
		public Translator(IGlobalData globalData)
		{
			_globalData = globalData;
			_ci = SysLang.CULTURE_INFO_ENGLISH_US;
		}

		/// <summary>
		/// Copies the peer's state, including references to the same table objects, so both
		/// translate alike. The copy is not added to the culture map and starts with its own empty
		/// load tracking.
		/// </summary>
		public Translator([NotNull] Translator peer)
		{
			_ddht = peer._ddht;
			_ddhtInternational = peer._ddhtInternational;
			_noTranslate = peer._noTranslate;
			_culture = peer._culture;
			_ci = peer._ci;
			_globalData = peer._globalData;
			_isCultureDerivedNonUs = peer._isCultureDerivedNonUs;
			_baseCulture = peer._baseCulture;
		}

		/// <summary>
		/// False until SetCulture's load callback confirms the cached tables for the culture.
		/// </summary>
		public bool TranslationActive
		{
			get
			{
				return _noTranslate == false;
			}
		}

		public string Culture
		{
			get
			{
				return _culture;
			}
		}

		public bool IsCultureDerivedNonUS
		{
			get
			{
				return _isCultureDerivedNonUs;
			}
		}

		/// <summary>
		/// The user category placeholder USR_NOT_TRANSLATED is swapped for CORE_USR without a table
		/// lookup. CatCodeFromDisplay swaps it back, so the pair round-trips.
		/// </summary>
		[NotNull]
		public string CatCodeToDisplay([NotNull]string realCat)
		{
			if (_noTranslate)
				return realCat;

			if (realCat == RS.USR_NOT_TRANSLATED)
				return RS.CORE_USR;

			return _ddht.Cats.RealToDisplay(realCat);
		}

		/// <summary>
		/// Reverse of CatCodeToDisplay: CORE_USR goes back to USR_NOT_TRANSLATED, and any other
		/// text goes through the category table's display-to-real direction.
		/// </summary>
		[NotNull]
		public string CatCodeFromDisplay([NotNull]string dispCat)
		{
			if (_noTranslate)
				return dispCat;

			if (dispCat == RS.CORE_USR)
				return RS.USR_NOT_TRANSLATED;

			return _ddht.Cats.DisplayToReal(dispCat);
		}

		/// <summary>
		/// Category descriptions use the shared Descs table keyed by the text alone, so realCat
		/// does not change the result. The user-defined-items text is special-cased the same way as
		/// the user category code.
		/// </summary>
		[NotNull]
		public string CatDescToDisplay(string realCat, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			if (realDesc == RS.USER_DEFINED_ITEMS_NOT_TRANSLATED)
				return RS.CORE_USER_DEFINED_ITEMS;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		[NotNull]
		public string CatDescFromDisplay(string realCat, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			if (dispDesc == RS.CORE_USER_DEFINED_ITEMS)
				return RS.USER_DEFINED_ITEMS_NOT_TRANSLATED;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// The item table holds whole item codes. So the selector is joined with its category, the
		/// full code is translated, and only the selector part of the result is kept. Null or empty
		/// selectors come back as given, and MISC goes to the MiscSels tables.
		/// </summary>
		public string SelCodeToDisplay(string realCat, string realSel)
		{
			if ((_noTranslate) || (string.IsNullOrEmpty(realSel)))
				return realSel;

			if (realSel == MISC_SEL)
				return MiscSelCodeToDisplay;

			string realCode = Item.BuildCode(realCat, realSel);
			string displayCode = _ddht.Items.RealToDisplay(realCode);

			string displayCat;
			string displaySel;
			Item.ExtractCodePieces(displayCode, out displayCat, out displaySel);
			return displaySel;
		}

		/// <summary>
		/// Mirrors SelCodeToDisplay. The display selector is joined with the category into a lookup
		/// key for the item table, and the selector piece of the real code is returned. The display
		/// form of MISC maps back to MISC.
		/// </summary>
		public string SelCodeFromDisplay(string realCat, string dispSel)
		{
			if ((_noTranslate) || (string.IsNullOrEmpty(dispSel)))
				return dispSel;

			if (dispSel == MiscSelCodeToDisplay)
				return MISC_SEL;

			string dispCode = Item.BuildCode(realCat, dispSel);
			string realCode = _ddht.Items.DisplayToReal(dispCode);

			string realSel;
			Item.ExtractCodePieces(realCode, out realCat, out realSel);
			return realSel;
		}

		/// <summary>
		/// Display text for MISC_SEL from the MiscSels tables; this is MISC itself while
		/// translation is off.
		/// </summary>
		public string MiscSelCodeToDisplay
		{
			get
			{
				return TranslateMiscSelCodeToDisplay(MISC_SEL);
			}
		}

		/// <summary>
		/// Splits the code, translates the category and the selector separately, and rejoins them.
		/// The selector is translated with the real category because SelCodeToDisplay builds its
		/// item-table key from real pieces.
		/// </summary>
		public string ItemCodeToDisplay([NotNull]string realItemCode)
		{
			string realCat;
			string realSel;
			Item.ExtractCodePieces(realItemCode, out realCat, out realSel);
			string dispCat = CatCodeToDisplay(realCat);
			string dispSel = SelCodeToDisplay(realCat, realSel);

			return Item.BuildCode(dispCat, dispSel);
		}

		/// <summary>
		/// The category is converted first because SelCodeFromDisplay needs the real category to
		/// build its lookup key.
		/// </summary>
		[NotNull]
		public string ItemCodeFromDisplay([NotNull]string dispItemCode)
		{
			string dispCat;
			string dispSel;
			Item.ExtractCodePieces(dispItemCode, out dispCat, out dispSel);
			string realCat = CatCodeFromDisplay(dispCat);
			string realSel = SelCodeFromDisplay(realCat, dispSel);

			return Item.BuildCode(realCat, realSel);
		}

		/// <summary>
		/// The category and selector do not enter the lookup; the Descs table maps by description
		/// text alone.
		/// </summary>
		[NotNull]
		public string ItemDescToDisplay(string realCat, string realSel, [NotNull]string realDesc)
		{
			if (_noTranslate)
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		[NotNull]
		public string ItemDescFromDisplay(string realCat, string realSel, [NotNull]string dispDesc)
		{
			if (_noTranslate)
				return dispDesc;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		// The mobile item-entry models (Shared.Project) pass whether the price list is non-English based; codes and
		// descriptions of such a price list are shown as stored, untranslated (as the newer Translator does).
		public string CatCodeToDisplay(string realCat, bool nonEnglishBase) => nonEnglishBase ? realCat : CatCodeToDisplay(realCat);
		public string CatCodeFromDisplay(string dispCat, bool nonEnglishBase) => nonEnglishBase ? dispCat : CatCodeFromDisplay(dispCat);
		public string SelCodeToDisplay(string realCat, string realSel, bool nonEnglishBase) => nonEnglishBase ? realSel : SelCodeToDisplay(realCat, realSel);
		public string SelCodeFromDisplay(string realCat, string dispSel, bool nonEnglishBase) => nonEnglishBase ? dispSel : SelCodeFromDisplay(realCat, dispSel);
		public string ItemCodeToDisplay(string realItemCode, bool nonEnglishBase) => nonEnglishBase ? realItemCode : ItemCodeToDisplay(realItemCode);
		public string ItemDescToDisplay(string realCat, string realSel, string realDesc, bool nonEnglishBase) => nonEnglishBase ? realDesc : ItemDescToDisplay(realCat, realSel, realDesc);
		public string ItemDescFromDisplay(string realCat, string realSel, string dispDesc, bool nonEnglishBase) => nonEnglishBase ? dispDesc : ItemDescFromDisplay(realCat, realSel, dispDesc);
		public string UnitCodeToDisplay(string realUnit, bool nonEnglishBase) => nonEnglishBase ? realUnit : UnitCodeToDisplay(realUnit);
		public string UnitDescToDisplay(string realUnit, string realDesc, bool nonEnglishBase) => nonEnglishBase ? realDesc : UnitDescToDisplay(realUnit, realDesc);
		public string SalesTaxDescToDisplay(string realDesc, bool nonEnglishBase) => nonEnglishBase ? realDesc : SalesTaxDescToDisplay(realDesc);

		/// <summary>
		/// Item definition notes share the Descs table with ordinary descriptions, so the same text
		/// translates the same way wherever it appears.
		/// </summary>
		public string ItemDefnNotesToDisplay(string realCat, string realSel, string realDefnNotes)
		{
			if ((_noTranslate) || (realDefnNotes == null))
				return realDefnNotes;

			return _ddht.Descs.RealToDisplay(realDefnNotes);
		}

		public string ItemDefnNotesFromDisplay(string realCat, string realSel, string dispDefnNotes)
		{
			if ((_noTranslate) || (dispDefnNotes == null))
				return dispDefnNotes;

			return _ddht.Descs.DisplayToReal(dispDefnNotes);
		}

		/// <summary>
		/// The activity-level notes, included, excluded, quality, reference and green texts below
		/// all go through the same Descs table. The category, selector and activity arguments do
		/// not affect the result.
		/// </summary>
		public string ItemActDefnNotesToDisplay(string realCat, string realSel, string realAct, string realDefnNotes)
		{
			if ((_noTranslate) || (realDefnNotes == null))
				return realDefnNotes;

			return _ddht.Descs.RealToDisplay(realDefnNotes);
		}

		public string ItemActDefnNotesFromDisplay(string realCat, string realSel, string realAct, string dispDefnNotes)
		{
			if ((_noTranslate) || (dispDefnNotes == null))
				return dispDefnNotes;

			return _ddht.Descs.DisplayToReal(dispDefnNotes);
		}

		public string ItemActDefnIncludedToDisplay(string realCat, string realSel, string realAct, string realDefnIncluded)
		{
			if ((_noTranslate) || (realDefnIncluded == null))
				return realDefnIncluded;

			return _ddht.Descs.RealToDisplay(realDefnIncluded);
		}

		public string ItemActDefnIncludedFromDisplay(string realCat, string realSel, string realAct, string dispDefnIncluded)
		{
			if ((_noTranslate) || (dispDefnIncluded == null))
				return dispDefnIncluded;

			return _ddht.Descs.DisplayToReal(dispDefnIncluded);
		}

		public string ItemActDefnExcludedToDisplay(string realCat, string realSel, string realAct, string realDefnExcluded)
		{
			if ((_noTranslate) || (realDefnExcluded == null))
				return realDefnExcluded;

			return _ddht.Descs.RealToDisplay(realDefnExcluded);
		}

		public string ItemActDefnExcludedFromDisplay(string realCat, string realSel, string realAct, string dispDefnExcluded)
		{
			if ((_noTranslate) || (dispDefnExcluded == null))
				return dispDefnExcluded;

			return _ddht.Descs.DisplayToReal(dispDefnExcluded);
		}

		public string ItemActDefnQualityToDisplay(string realCat, string realSel, string realAct, string realDefnQuality)
		{
			if ((_noTranslate) || (realDefnQuality == null))
				return realDefnQuality;

			return _ddht.Descs.RealToDisplay(realDefnQuality);
		}

		public string ItemActDefnQualityFromDisplay(string realCat, string realSel, string realAct, string dispDefnQuality)
		{
			if ((_noTranslate) || (dispDefnQuality == null))
				return dispDefnQuality;

			return _ddht.Descs.DisplayToReal(dispDefnQuality);
		}

		public string ItemActDefnReferenceToDisplay(string realCat, string realSel, string realAct, string realDefnReference)
		{
			if ((_noTranslate) || (realDefnReference == null))
				return realDefnReference;

			return _ddht.Descs.RealToDisplay(realDefnReference);
		}

		public string ItemActDefnReferenceFromDisplay(string realCat, string realSel, string realAct, string dispDefnReference)
		{
			if ((_noTranslate) || (dispDefnReference == null))
				return dispDefnReference;

			return _ddht.Descs.DisplayToReal(dispDefnReference);
		}


		public string ItemActDefnGreenToDisplay(string realCat, string realSel, string realAct, string realDefnGreen)
		{
			if ((_noTranslate) || (realDefnGreen == null))
				return realDefnGreen;

			return _ddht.Descs.RealToDisplay(realDefnGreen);
		}

		public string ItemActDefnGreenFromDisplay(string realCat, string realSel, string realAct, string dispDefnGreen)
		{
			if ((_noTranslate) || (dispDefnGreen == null))
				return dispDefnGreen;

			return _ddht.Descs.DisplayToReal(dispDefnGreen);
		}

		[NotNull]
		public List<string> GetSortedItemList([NotNull]List<string> itemList)
		{
			return MakeSortedItemList(itemList);
		}
		/// <summary>
		/// Orders real item codes by how they appear on screen, so sorted lists follow the display
		/// language instead of the stored codes.
		/// </summary>
		[NotNull]
		private List<string> MakeSortedItemList([NotNull]List<string> itemList)
		{
			// With translation off, the caller's own list comes back unchanged and unsorted.
			if (TranslationActive)
			{
				// Keyed by display code with the real code as value, so reading Values in order
				// yields the real codes in display order.
				SysSortedList<string, string> sortedList = new SysSortedList<string, string>();
				for (int xx = 0, n = itemList.Count; xx < n; xx++)
				{
					string realItem = itemList[xx];
					// Null entries are dropped from the result when translation is on.
					if (realItem != null)
					{
						string displayItem = ItemCodeToDisplay(realItem);
						sortedList.Add(displayItem, realItem);
					}
				}
				// A new list is returned, and the caller's list is left as it was.
				itemList = new List<string>();
				for (int xx = 0, n = sortedList.Values.Count; xx < n; xx++)
					itemList.Add(sortedList.Values[xx]);
			}

			return itemList;
		}

		/// <summary>
		/// Activities have their own table with separate code and description directions, and no
		/// base-culture step applies to them.
		/// </summary>
		public string ActCodeToDisplay(string realAct)
		{
			if ((_noTranslate) || (realAct == null))
				return realAct;

			return _ddht.Acts.RealCodeToDisplay(realAct);
		}

		public string ActCodeFromDisplay(string dispAct)
		{
			if ((_noTranslate) || (dispAct == null))
				return dispAct;

			return _ddht.Acts.DisplayCodeToReal(dispAct);
		}

		/// <summary>
		/// The description lookup takes the real activity code as well as the text.
		/// </summary>
		public string ActDescToDisplay([NotNull]string realAct, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Acts.RealDescToDisplay(realAct, realDesc);
		}

		/// <summary>
		/// Base-culture table first, then the culture's own. With de-DE, for example, the stored
		/// unit goes through the en-GB units table and that result through the de-DE table. For
		/// en-GB or en-US-based cultures only the second step runs.
		/// </summary>
		public string UnitCodeToDisplay(string realUnit)
		{
			if ((_noTranslate) || (realUnit == null))
				return realUnit;

			string dispUnit = realUnit;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispUnit = _ddhtInternational.Units.RealCodeToDisplay(dispUnit);
			}
			return _ddht.Units.RealCodeToDisplay(dispUnit);
		}

		/// <summary>
		/// Mirror order of UnitCodeToDisplay: the culture's table first, then the base table. A
		/// code sent to display and back therefore crosses the same two tables in reverse.
		/// </summary>
		public string UnitCodeFromDisplay(string dispUnit)
		{
			if ((_noTranslate) || (dispUnit == null))
				return dispUnit;

			string realUnit = _ddht.Units.DisplayCodeToReal(dispUnit);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realUnit = _ddhtInternational.Units.DisplayCodeToReal(realUnit);
			}
			return realUnit;
		}

		/// <summary>
		/// The base table's description lookup is keyed by the real unit, while the culture table's
		/// lookup is keyed by the code as the base table shows it. That is why the code is
		/// translated alongside the description before the final lookup.
		/// </summary>
		public string UnitDescToDisplay([NotNull]string realUnit, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realUnit;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Units.RealDescToDisplay(realUnit, dispDesc);
				dispCode = _ddhtInternational.Units.RealCodeToDisplay(realUnit);
			}

			return _ddht.Units.RealDescToDisplay(dispCode, dispDesc);
		}

		/// <summary>
		/// Each table's description lookup is keyed by the code that table returns from
		/// DisplayCodeToReal. The culture table runs first and the base table second, the reverse
		/// of UnitDescToDisplay.
		/// </summary>
		public string UnitDescFromDisplay([NotNull]string realUnit, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string dispCode = _ddht.Units.DisplayCodeToReal(realUnit);

			string desc = _ddht.Units.DisplayDescToReal(dispCode, dispDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{				
				dispCode = _ddhtInternational.Units.DisplayCodeToReal(dispCode);
				desc = _ddhtInternational.Units.DisplayDescToReal(dispCode, desc);
			}
			return desc;
		}

		/// <summary>
		/// Does the real var match the Alpha Num Alpha syntax?
		/// </summary>
		/// <returns>returns the results parsed values </returns>
		[SuppressMessage("ReSharper", "RedundantAssignment")]
		private static bool IsAlphaNumAlphaVar([NotNull] string var, out string piece1, out int piece2, out string piece3)
		{
			// Reads a run of letters, then digits, then letters; all three runs must be non-empty
			// with nothing after them. "F12SF" gives "F", 12, "SF" and true. "F12" fails after the
			// digits, and "F12SF3" fails on the trailing 3. On failure the outs may still hold the
			// runs read so far.
			piece1 = "";
			piece2 = 0;
			piece3 = "";
			int xx = 0;
			int n = var.Length;

			if ((xx >= n) || (!char.IsLetter(var, xx)))
				return false;

			while ((xx < n) && char.IsLetter(var, xx))
			{
				piece1 = piece1 + var[xx];
				xx++;
			}

			// Digits are tested with char.IsNumber, which also accepts numerals outside 0-9.
			if ((xx >= n) || (!char.IsNumber(var, xx)))
				return false;

			string temp = "";
			while ((xx < n) && (char.IsNumber(var, xx)))
			{
				temp = temp + var[xx];
				xx++;
			}

			if ((xx >= n) || (!char.IsLetter(var, xx)))
				return false;

			// The digit run is converted only after the third run is known to start.
			SysConvert.StringToInt(temp, out piece2);

			while ((xx < n) && (char.IsLetter(var, xx)))
			{
				piece3 = piece3 + var[xx];
				xx++;
			}

			if (xx < n)
				return false;

			return true;
		}



		/// <summary>
		/// The variable goes through the base table when that step applies, then the culture table.
		/// A null result is treated as having no entry.
		/// </summary>
		[NotNull]
		public string VarCodeToDisplay([NotNull]string realVar)
		{
			if ((_noTranslate))
				return realVar;

			string result = realVar;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				result = _ddhtInternational.Vars.RealToDisplay(result);
			}
			result = _ddht.Vars.RealToDisplay(result);
			// Only when the table has no entry is the face-variable pattern tried. Any other
			// unmatched name comes back as realVar.
			if (result == null)
			{
				string piece1;
				int piece2;
				string piece3;
				if (IsAlphaNumAlphaVar(realVar, out piece1, out piece2, out piece3))
				{
					// Face variables are F, a number and SF or SQ. They are shown as the face
					// prefix, the number and the translated suffix. F3SF, for example, becomes the
					// prefix followed by 3 and VarCodeToDisplay("SF").
					if (piece1 == "F")
					{
						if ((piece3 == "SF") || (piece3 == "SQ"))
							return RS.FACE_VARIABLE_PREFIX + piece2 + VarCodeToDisplay(piece3);
					}
				}

				return realVar;
			}

			return result;
		}

		/// <summary>
		/// The culture table is tried first, and the base table only when the culture table found
		/// the name. A null from either step counts as no entry.
		/// </summary>
		public string VarCodeFromDisplay(string dispVar)
		{
			if ((_noTranslate) || (dispVar == null))
				return dispVar;

			string result = dispVar;
			result = _ddht.Vars.DisplayToReal(result);
			if (result != null)
			{
				if (_ddhtInternational != null && IsCultureDerivedNonUS)
				{
					result = _ddhtInternational.Vars.DisplayToReal(result);
				}
			}

			if (result == null)
			{
				string piece1;
				int piece2;
				string piece3;
				// Undoes the face-variable form. The display prefix, a number and the display text
				// of SF or SQ become "F", the number and the real suffix. So the prefix, 3 and the
				// display form of SQ give F3SQ.
				if (IsAlphaNumAlphaVar(dispVar, out piece1, out piece2, out piece3))
				{
					if (piece1 == RS.FACE_VARIABLE_PREFIX)
					{
						if ((piece3 == VarCodeToDisplay("SF")) || (piece3 == VarCodeToDisplay("SQ")))
							return "F" + piece2 + VarCodeFromDisplay(piece3);
					}
				}

				return dispVar;
			}

			return result;
		}

		/// <summary>
		/// Builds a new collection. Only button names are translated; tooltips and types are
		/// carried over as they are.
		/// </summary>
		public VarButtons VarButtonsToDisplay(VarButtons realVarButtons)
		{
			if ((_noTranslate) || (realVarButtons == null))
				return realVarButtons;

			VarButtons displayVarButtons = new VarButtons();

			for (int i = 0, ni = realVarButtons.Count; i < ni; i++)
			{
				VarButton vButton = realVarButtons[i];
				string name = VarCodeToDisplay(vButton.Name);
				string tip = vButton.ToolTip;
				VarButton displayVButton = new VarButton(name, tip, vButton.Type);
				displayVarButtons.Add(displayVButton);
			}

			return displayVarButtons;
		}

		/// <summary>
		/// Component keys carry the division letter in front of the code, and H shares L's entries.
		/// Division H with code AB looks up LAB, and Substring(1) removes the result's first
		/// character, which is the division letter when div is one character.
		/// </summary>
		public string CmpCodeToDisplay(string div, string realCmp)
		{
			if ((_noTranslate) || (realCmp == null))
				return realCmp;

			if (div == "H")
				div = "L";

			return _ddht.Cmps.RealToDisplay(div + realCmp).Substring(1);
		}

		public string CmpCodeFromDisplay(string div, string dispCmp)
		{
			if ((_noTranslate) || (dispCmp == null))
				return dispCmp;

			if (div == "H")
				div = "L";

			return _ddht.Cmps.DisplayToReal(div + dispCmp).Substring(1);
		}

		/// <summary>
		/// Component, support and depreciation-list descriptions go through the common Descs table.
		/// The division and code arguments do not enter the lookup.
		/// </summary>
		public string CmpDescToDisplay(string div, string realCmp, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		public string CmpDescFromDisplay(string div, string realCmp, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// Descriptions keyed by BSC code use the same Descs table, so they match the other
		/// description translations.
		/// </summary>
		public string CmpBSCDescToDisplay(string realCmp, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		public string CmpBSCDescFromDisplay(string realCmp, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// Maps the parsed division to one of four display strings held on the tables. A type that
		/// matches none of them gives an empty string, not the input.
		/// </summary>
		[NotNull]
		public string DivTypeToDisplay(string realDivType)
		{
			if (_noTranslate)
				return realDivType;

			DivTypeEnum divTypeEnum = DivType.GetDivTypeEnum(realDivType, false);
			switch (divTypeEnum)
			{
				case DivTypeEnum.Material:
					return _ddht.DivTypeMAT;
				case DivTypeEnum.Labor:
					return _ddht.DivTypeRLB;
				case DivTypeEnum.HomeownerLabor:
					return _ddht.DivTypeHLB;
				case DivTypeEnum.Equipment:
					return _ddht.DivTypeEQU;
				default:
					return "";
			}
		}

		/// <summary>
		/// Compares against the same four strings in order, so the first equal one wins. Text
		/// matching none of them gives an empty string.
		/// </summary>
		public string DivTypeFromDisplay(string dispDivType)
		{
			if (_noTranslate)
				return dispDivType;

			if (dispDivType == _ddht.DivTypeMAT)
				return DivType.GetDivString(DivTypeEnum.Material);

			if (dispDivType == _ddht.DivTypeRLB)
				return DivType.GetDivString(DivTypeEnum.Labor);

			if (dispDivType == _ddht.DivTypeHLB)
				return DivType.GetDivString(DivTypeEnum.HomeownerLabor);

			if (dispDivType == _ddht.DivTypeEQU)
				return DivType.GetDivString(DivTypeEnum.Equipment);

			return "";
		}

		/// <summary>
		/// BSC names use the IgnoreMatch description lookup keyed by the BSC code, while warnings
		/// below use the plain description lookup.
		/// </summary>
		public string BSCNameToDisplay([NotNull]string realBSCCode, string realName)
		{
			if ((_noTranslate) || (realName == null))
				return realName;

			return _ddht.BSCNames.RealDescToDisplayIgnoreMatch(realBSCCode, realName);
		}

		public string BSCWarningToDisplay([NotNull]string realBSCCode, string realWarning)
		{
			if ((_noTranslate) || (realWarning == null))
				return realWarning;

			return _ddht.BSCWarnings.RealDescToDisplay(realBSCCode, realWarning);
		}

		/// <summary>
		/// Support codes use the same division-prefixed keys as components, with H folded into L.
		/// The leading character of the result is dropped the same way.
		/// </summary>
		public string SptCodeToDisplay(string div, string realSpt)
		{
			if ((_noTranslate) || (realSpt == null))
				return realSpt;

			if (div == "H")
				div = "L";

			return _ddht.Spts.RealToDisplay(div + realSpt).Substring(1);
		}

		public string SptCodeFromDisplay(string div, string dispSpt)
		{
			if ((_noTranslate) || (dispSpt == null))
				return dispSpt;

			if (div == "H")
				div = "L";

			return _ddht.Spts.DisplayToReal(div + dispSpt).Substring(1);
		}

		public string SptDescToDisplay(string div, string realSpt, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		public string SptDescFromDisplay(string div, string realSpt, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		public string SptLaborDescToDisplay(string realSpt, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		public string SptLaborDescFromDisplay(string realSpt, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.Descs.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// Burden tax descriptions have their own table with no base-culture step.
		/// </summary>
		public string BurdenTaxDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.BurdenTaxes.RealToDisplay(realDesc);
		}

		public string BurdenTaxDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.BurdenTaxes.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// Sales tax descriptions have their own table with no base-culture step.
		/// </summary>
		[NotNull]
		public string SalesTaxDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.SalesTaxes.RealToDisplay(realDesc);
		}

		[NotNull]
		public string SalesTaxDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			return _ddht.SalesTaxes.DisplayToReal(dispDesc);
		}

		/// <summary>
		/// Rewrites each variable in the expression in place. location is the start of the token
		/// just found, and after the splice it moves past the inserted text. With "A+B" and A shown
		/// as "Xy", the text becomes "Xy+B" and scanning resumes at index 2.
		/// </summary>
		[NotNull]
		public string SalesTaxBaseToDisplay([NotNull]string realCalc)
		{
			if (_noTranslate)
				return realCalc;

			string result = realCalc;
			int location = 0;

			string realToken = null;
			while (Evaluator.NextUsageOfVariableInExpression(result, ref location, out realToken))
			{
				string dispToken = VarCodeToDisplay(realToken);
				result = result.Substring(0, location) + dispToken +
					  result.Substring(location + realToken.Length);
				location += dispToken.Length;
			}

			return result;
		}

		/// <summary>
		/// Same splice loop as SalesTaxBaseToDisplay. Each display variable is swapped for its real
		/// name, and location steps over the inserted real text.
		/// </summary>
		[NotNull]
		public string SalesTaxBaseFromDisplay([NotNull]string dispCalc)
		{
			if (_noTranslate)
				return dispCalc;

			string result = dispCalc;
			int location = 0;

			string dispToken = null;
			while (Evaluator.NextUsageOfVariableInExpression(result, ref location, out dispToken))
			{
				string realToken = VarCodeFromDisplay(dispToken);
				result = result.Substring(0, location) + realToken +
					  result.Substring(location + dispToken.Length);
				location += realToken.Length;
			}

			return result;
		}

		/// <summary>
		/// Keyed by the phase ID as text. The base table runs first and then the culture table,
		/// both with the IgnoreMatch description lookup.
		/// </summary>
		public string PhaseDescToDisplay(int phaseID, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string phaseIDStr = phaseID.ToString();
			string dispDesc = realDesc;

			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Phases.RealDescToDisplayIgnoreMatch(phaseIDStr, dispDesc);
			}
			return _ddht.Phases.RealDescToDisplayIgnoreMatch(phaseIDStr, dispDesc);
		}

		/// <summary>
		/// Translates the description, then drops any leading run of digits and trims the rest. A
		/// translated "12 Demolition" becomes "Demolition".
		/// </summary>
		public string PhaseDescToDisplayStripID(int phaseID, string realDesc)
		{
			string result;
			int count;

			result = PhaseDescToDisplay(phaseID, realDesc);
			count = 0;
			// Stops at the end of the text if it has no non-digit character.
			while (count < result.Length && Char.IsDigit(result[count]))
				count++;

			result = result.Substring(count).Trim();
			return result;
		}

		/// <summary>
		/// The Tols tables map a code and its description as a pair. The pair passes through the
		/// base table and then the culture's table, and only the code half is returned.
		/// </summary>
		public string TOLCodeToDisplay(string realTOL, string realDesc)
		{
			if ((_noTranslate) || (realTOL == null))
				return realTOL;

			string dispTOL = realTOL;
			string dispDesc = realDesc;

			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				_ddhtInternational.Tols.RealToDisplay(realTOL, realDesc, out dispTOL, out dispDesc);
			}
			_ddht.Tols.RealToDisplay(dispTOL, dispDesc, out dispTOL, out dispDesc);
			return dispTOL;
		}

		/// <summary>
		/// Culture table first, then the base table, on the code-and-description pair; the code
		/// half is returned.
		/// </summary>
		public string TOLCodeFromDisplay(string dispTOL, string dispDesc)
		{
			if ((_noTranslate) || (dispTOL == null))
				return dispTOL;

			string realTOL;
			string realDesc;
			_ddht.Tols.DisplayToReal(dispTOL, dispDesc, out realTOL, out realDesc);

			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				_ddhtInternational.Tols.DisplayToReal(realTOL, realDesc, out realTOL, out realDesc);
			}

			return realTOL;
		}

		// From 243's Translator (the other version of this part): Shared's project list shows an estimate's job type
		// through it.
		public string JobTypeToDisplay(string jobType)
		{
			// Runs whether or not translation is active. Matching is on the upper-cased text, so
			// "general" and "General" both map, and other job types come back as given.
			if (string.IsNullOrEmpty(jobType))
				return jobType;

			switch (jobType.ToUpper())
			{
				case "GENERAL":
					return RS.GENERAL;
				case "EMERGENCY":
					return RS.EMERGENCY;
				case "CONTENTS":
					return RS.JOB_TYPE_CONTENTS;
				default:
					return jobType;
			}
		}

		/// <summary>
		/// Same pair lookup as TOLCodeToDisplay, but the description half is returned.
		/// </summary>
		public string TOLDescToDisplay([NotNull]string realTOL, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispTOL = realTOL;

			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				_ddhtInternational.Tols.RealToDisplay(realTOL, realDesc, out dispTOL, out dispDesc);
			}
			_ddht.Tols.RealToDisplay(dispTOL, dispDesc, out dispTOL, out dispDesc);

			return dispDesc;
		}

		/// <summary>
		/// Same pair lookup as TOLCodeFromDisplay, but the description half is returned.
		/// </summary>
		public string TOLDescFromDisplay([NotNull]string dispTOL, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string desc;
			string realTOL;
			_ddht.Tols.DisplayToReal(dispTOL, dispDesc, out realTOL, out desc);

			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				_ddhtInternational.Tols.DisplayToReal(realTOL, desc, out realTOL, out desc);
			}
			return desc;
		}
		/// <summary>
		/// Coverage descriptions follow the chained single-table pattern also used below for misc
		/// strings, security groups, simple items, subrooms, charges, prefixes, shapes, address,
		/// phone, supplement-reason, tag and sketch types, reference searches and item definitions.
		/// The order is base table then culture table going out, and the reverse coming back.
		/// </summary>
		public string CoverageDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Coverages.RealToDisplay(dispDesc);
			}
			return _ddht.Coverages.RealToDisplay(dispDesc);
		}

		public string CoverageDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.Coverages.DisplayToReal(dispDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.Coverages.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		/// <summary>
		/// Expense codes and descriptions are translated separately. A description lookup needs the
		/// code in the form the table at that stage knows it.
		/// </summary>
		public string ExpenseCodeToDisplay(string realCode)
		{
			if ((_noTranslate) || (realCode == null))
				return realCode;

			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.Expenses.RealCodeToDisplay(dispCode);
			}
			return _ddht.Expenses.RealCodeToDisplay(dispCode);
		}

		public string ExpenseCodeFromDisplay(string dispCode)
		{
			if ((_noTranslate) || (dispCode == null))
				return dispCode;

			string realCode = dispCode;
			realCode = _ddht.Expenses.DisplayCodeToReal(realCode);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCode = _ddhtInternational.Expenses.DisplayCodeToReal(realCode);
			}
			return realCode;
		}

		/// <summary>
		/// The base description lookup is keyed by the real code, and the culture lookup by the
		/// code as the base table shows it.
		/// </summary>
		public string ExpenseDescToDisplay([NotNull]string realCode, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Expenses.RealDescToDisplay(realCode, dispDesc);
				dispCode = _ddhtInternational.Expenses.RealCodeToDisplay(realCode);
			}
			return _ddht.Expenses.RealDescToDisplay(dispCode, dispDesc);
		}

		/// <summary>
		/// Each description lookup is keyed by the code that its own table's DisplayCodeToReal
		/// returns, culture table first.
		/// </summary>
		public string ExpenseDescFromDisplay([NotNull]string realCode, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string desc = dispDesc;
			string displayCode = _ddht.Expenses.DisplayCodeToReal(realCode);
			desc = _ddht.Expenses.DisplayDescToReal(displayCode, desc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				displayCode = _ddhtInternational.Expenses.DisplayCodeToReal(displayCode);
				desc = _ddhtInternational.Expenses.DisplayDescToReal(displayCode, desc);
			}
			return desc;
		}

		/// <summary>
		/// Group names are matched in lower case, and a trailing number is carried through by the
		/// WithNumericSuffix lookup.
		/// </summary>
		public string GrpDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string result = realDesc.ToLower();
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				result = _ddhtInternational.Grps.RealToDisplayWithNumericSuffix(result);
				// The base table's output is lower-cased again so the culture table receives
				// lower-case text, as the base table did.
				result = result.ToLower();
			}
			result = _ddht.Grps.RealToDisplayWithNumericSuffix(result);

			// If the result equals the input apart from letter case, the caller's original text is
			// returned. An unmapped "Kitchen" that comes back as "kitchen" keeps its capital.
			if (string.Compare(result, realDesc, StringComparison.CurrentCultureIgnoreCase) != 0)
				return result;
			else
				return realDesc;
		}

		/// <summary>
		/// Same as GrpDescToDisplay in reverse order: culture table, then base table, with
		/// lower-cased input to each and the caller's casing kept when nothing but case changed.
		/// </summary>
		public string GrpDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string result = dispDesc.ToLower();
			result = _ddht.Grps.DisplayToRealWithNumericSuffix(result);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				result = result.ToLower();
				result = _ddhtInternational.Grps.DisplayToRealWithNumericSuffix(result);
			}

			if (string.Compare(result, dispDesc, StringComparison.CurrentCultureIgnoreCase) != 0)
				return result;
			else
				return dispDesc;
		}

		/// <summary>
		/// Process codes and descriptions follow the same code-then-description chaining as
		/// expenses.
		/// </summary>
		public string ProcessCodeToDisplay(string realCode)
		{
			if ((_noTranslate) || (realCode == null))
				return realCode;

			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.Processes.RealCodeToDisplay(dispCode);
			}
			return _ddht.Processes.RealCodeToDisplay(dispCode);
		}

		public string ProcessCodeFromDisplay(string dispCode)
		{
			if ((_noTranslate) || (dispCode == null))
				return dispCode;

			string realCode = dispCode;
			realCode = _ddht.Processes.DisplayCodeToReal(realCode);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCode = _ddhtInternational.Processes.DisplayCodeToReal(realCode);
			}
			return realCode;
		}

		public string ProcessDescToDisplay([NotNull]string realCode, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Processes.RealDescToDisplay(realCode, dispDesc);
				dispCode = _ddhtInternational.Processes.RealCodeToDisplay(realCode);
			}
			return _ddht.Processes.RealDescToDisplay(dispCode, dispDesc);
		}

		public string ProcessDescFromDisplay([NotNull]string realCode, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string desc = dispDesc;
			string displayCode = _ddht.Processes.DisplayCodeToReal(realCode);
			desc = _ddht.Processes.DisplayDescToReal(displayCode, desc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				displayCode = _ddhtInternational.Processes.DisplayCodeToReal(displayCode);
				desc = _ddhtInternational.Processes.DisplayDescToReal(displayCode, desc);
			}
			return desc;
		}

		/// <summary>
		/// The process and the activity text are packed into one key for the ProcessActivities
		/// table, and the translated key is unpacked again. There is no base-culture step.
		/// </summary>
		public string ProcessActivityToDisplay([NotNull]string realProcess, string realStr)
		{
			if ((_noTranslate) || (realStr == null))
				return realStr;

			string dispStr = _ddht.ProcessActivityToHashValue(realProcess, realStr);
			dispStr = _ddht.ProcessActivities.RealToDisplay(dispStr);
			return _ddht.ProcessActivityFromHashValue(dispStr);
		}

		public string ProcessActivityFromDisplay([NotNull]string realProcess, string dispStr)
		{
			if ((_noTranslate) || (dispStr == null))
				return dispStr;

			string realStr = _ddht.ProcessActivityToHashValue(realProcess, dispStr);
			realStr = _ddht.ProcessActivities.DisplayToReal(realStr);
			return _ddht.ProcessActivityFromHashValue(realStr);
		}

		public string ProcessActivityDescToDisplay(string realStr)
		{
			if ((_noTranslate) || (realStr == null))
				return realStr;

			string dispStr = realStr;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispStr = _ddhtInternational.ProcessActDescs.RealToDisplay(dispStr);
			}
			return _ddht.ProcessActDescs.RealToDisplay(dispStr);
		}

		public string ProcessActivityDescFromDisplay(string dispStr)
		{
			if ((_noTranslate) || (dispStr == null))
				return dispStr;

			string realStr = dispStr;
			realStr = _ddht.ProcessActDescs.DisplayToReal(realStr);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realStr = _ddhtInternational.ProcessActDescs.DisplayToReal(realStr);
			}
			return realStr;
		}

		/// <summary>
		/// Macro codes and descriptions follow the same code-then-description chaining as expenses.
		/// </summary>
		public string MacroCodeToDisplay(string realCode)
		{
			if ((_noTranslate) || (realCode == null))
				return realCode;

			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.Macros.RealCodeToDisplay(dispCode);
			}
			return _ddht.Macros.RealCodeToDisplay(dispCode);
		}

		public string MacroCodeFromDisplay(string dispCode)
		{
			if ((_noTranslate) || (dispCode == null))
				return dispCode;

			string realCode = _ddht.Macros.DisplayCodeToReal(dispCode);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCode = _ddhtInternational.Macros.DisplayCodeToReal(realCode);
			}
			return realCode;
		}

		public string MacroDescToDisplay([NotNull]string realCode, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Macros.RealDescToDisplay(realCode, dispDesc);
				dispCode = _ddhtInternational.Macros.RealCodeToDisplay(realCode);
			}
			return _ddht.Macros.RealDescToDisplay(dispCode, dispDesc);
		}

		public string MacroDescFromDisplay([NotNull]string realCode, string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string desc = dispDesc;
			string displayCode = _ddht.Macros.DisplayCodeToReal(realCode);
			desc = _ddht.Macros.DisplayDescToReal(displayCode, desc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				displayCode = _ddhtInternational.Macros.DisplayCodeToReal(displayCode);
				desc = _ddhtInternational.Macros.DisplayDescToReal(displayCode, desc);
			}
			return desc;
		}

		public string MiscStrToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.MiscStrs.RealToDisplay(dispDesc);
			}
			return _ddht.MiscStrs.RealToDisplay(dispDesc);
		}

		public string MiscStrFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = _ddht.MiscStrs.DisplayToReal(dispDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.MiscStrs.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		/// <summary>
		/// Security group codes use the SecurityGrpsCodes tables, separate from the SecurityGrps
		/// tables that hold their descriptions.
		/// </summary>
		public string SecurityGrpCodeToDisplay(string realCode)
		{
			if ((_noTranslate) || (realCode == null))
				return realCode;

			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.SecurityGrpsCodes.RealCodeToDisplay(dispCode);
			}
			return _ddht.SecurityGrpsCodes.RealCodeToDisplay(dispCode);
		}

		public string SecurityGrpCodeFromDisplay(string dispCode)
		{
			if ((_noTranslate) || (dispCode == null))
				return dispCode;

			string realCode = dispCode;
			realCode = _ddht.SecurityGrpsCodes.DisplayCodeToReal(realCode);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCode = _ddhtInternational.SecurityGrpsCodes.DisplayCodeToReal(realCode);
			}
			return realCode;
		}

		public string SecurityGrpDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.SecurityGrps.RealToDisplay(dispDesc);
			}
			return _ddht.SecurityGrps.RealToDisplay(dispDesc);
		}

		public string SecurityGrpDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.SecurityGrps.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.SecurityGrps.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string SimpleItemDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.SimpleItems.RealToDisplay(dispDesc);
			}

			return _ddht.SimpleItems.RealToDisplay(dispDesc);
		}

		public string SimpleItemDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.SimpleItems.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.SimpleItems.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		/// <summary>
		/// Reads the stored list for the data type, translates each name and adds it to displayDoc
		/// with AddUnique. If the read or the load fails, no names are added, and onComplete still
		/// receives displayDoc.
		/// </summary>
		public void SimpleItemsDescToDisplayAsync(IInstanceData instanceData, InstanceDataType instanceDataType, [NotNull] SimpleItemsDoc displayDoc, Action<XactDoc> onComplete)
		{
			instanceData.GetAsync(instanceDataType, (result, bytes) =>
				{
					SimpleItemsDoc trueDoc = new SimpleItemsDoc();
					if (result && trueDoc.Load(bytes, true))
					{
						foreach (SimpleItemDoc item in trueDoc)
						{
							displayDoc.AddUnique(SimpleItemDescToDisplay(item.ItemName));
						}
					}
					if (onComplete != null)
					{
						onComplete(displayDoc);
					}
				});
		}

		/// <summary>
		/// A new document is built from displayDoc, its names are turned back into stored text, and
		/// it is serialized and saved under the data type. If serialization fails, onComplete gets
		/// false and nothing is saved.
		/// </summary>
		public void SimpleItemsSaveDescFromDisplayAsync(IInstanceData instanceData, InstanceDataType instanceDataType, SimpleItemsDoc displayDoc, Action<bool> onComplete)
		{
			SimpleItemsDoc trueDoc = new SimpleItemsDoc(displayDoc);
			foreach (SimpleItemDoc item in trueDoc)
			{
				item.ItemName = SimpleItemDescFromDisplay(item.ItemName);
			}

			byte[] bytes;
			if (!XactDoc.Save(trueDoc, out bytes))
			{
				onComplete(false);
				return;
			}
			instanceData.AddOrUpdateAsync(null, instanceDataType, "", "", bytes, onComplete);
		}

		public string SubroomDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Subrooms.RealToDisplay(dispDesc);
			}
			return _ddht.Subrooms.RealToDisplay(dispDesc);
		}

		public string SubroomDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.Subrooms.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.Subrooms.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string AdditionalChargesDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.AdditionalCharges.RealToDisplay(dispDesc);
			}
			return _ddht.AdditionalCharges.RealToDisplay(dispDesc);
		}

		public string AdditionalChargesDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.AdditionalCharges.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.AdditionalCharges.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string ItemPrefixDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.ItemPrefixes.RealToDisplay(dispDesc);
			}
			return _ddht.ItemPrefixes.RealToDisplay(dispDesc);
		}

		public string ItemPrefixDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.ItemPrefixes.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.ItemPrefixes.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string DimShapeToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.DimShapes.RealToDisplay(dispDesc);
			}
			return _ddht.DimShapes.RealToDisplay(dispDesc);
		}

		public string DimShapeFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = _ddht.DimShapes.DisplayToReal(dispDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.DimShapes.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string AddressTypeDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.AddressTypes.RealToDisplay(dispDesc);
			}
			return _ddht.AddressTypes.RealToDisplay(dispDesc);
		}

		public string AddressTypeDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.AddressTypes.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.AddressTypes.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string PhoneTypeDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.PhoneTypes.RealToDisplay(dispDesc);
			}
			return _ddht.PhoneTypes.RealToDisplay(dispDesc);
		}

		/// <summary>
		/// dispDesc is marked non-null, so only _noTranslate is checked before the lookups.
		/// </summary>
		[NotNull]
		public string PhoneTypeDescFromDisplay([NotNull]string dispDesc)
		{
			if (_noTranslate)
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.PhoneTypes.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.PhoneTypes.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string SuppReasonsDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.SuppReasons.RealToDisplay(dispDesc);
			}
			return _ddht.SuppReasons.RealToDisplay(dispDesc);
		}

		public string SuppReasonsDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.SuppReasons.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.SuppReasons.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string TagTypeDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.TagTypes.RealToDisplay(dispDesc);
			}
			return _ddht.TagTypes.RealToDisplay(dispDesc);
		}


		public string TagTypeDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.TagTypes.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.TagTypes.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		public string SketchTemplateDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.SketchTemplates.RealToDisplay(dispDesc);
			}
			return _ddht.SketchTemplates.RealToDisplay(dispDesc);
		}

		public string SketchTemplateDescFromDisplay([CanBeNull] string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.SketchTemplates.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.SketchTemplates.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		/// <summary>
		/// Formula codes follow the same chaining as other codes.
		/// </summary>
		[NotNull]
		public string CalcFormulaCodeToDisplay([NotNull]string realCalcFormula)
		{
			if (_noTranslate)
				return realCalcFormula;

			string dispCode = realCalcFormula;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.CalcFormulas.RealCodeToDisplay(dispCode);
			}
			return _ddht.CalcFormulas.RealCodeToDisplay(dispCode);
		}

		public string CalcFormulaCodeFromDisplay(string dispCalcFormula)
		{
			if ((_noTranslate) || (dispCalcFormula == null))
				return dispCalcFormula;

			string realCode = dispCalcFormula;
			realCode = _ddht.CalcFormulas.DisplayCodeToReal(realCode);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCode = _ddhtInternational.CalcFormulas.DisplayCodeToReal(realCode);
			}
			return realCode;
		}

		/// <summary>
		/// The base description lookup is keyed by the real formula name, and the culture lookup by
		/// the name as the base table shows it.
		/// </summary>
		public string CalcFormulaDescToDisplay([NotNull]string realCalcFormula, string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realCalcFormula;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.CalcFormulas.RealDescToDisplay(realCalcFormula, dispDesc);
				dispCode = _ddhtInternational.CalcFormulas.RealCodeToDisplay(realCalcFormula);
			}
			return _ddht.CalcFormulas.RealDescToDisplay(dispCode, dispDesc);
		}

		/// <summary>
		/// Builds a new list. Name and description are translated from the real name, while Info is
		/// carried over unchanged.
		/// </summary>
		public Formulas CalcFormulaListToDisplay(Formulas realFormulas)
		{
			if ((_noTranslate) || (realFormulas == null))
				return realFormulas;

			Formulas displayFormulas = new Formulas();
			for (int i = 0, ni = realFormulas.Count; i < ni; i++)
			{
				Formula formula = realFormulas[i];
				string name = CalcFormulaCodeToDisplay(formula.Name);
				string desc = CalcFormulaDescToDisplay(formula.Name, formula.Desc);
				string info = formula.Info;
				Formula displayFormula = new Formula(name, desc, info);
				displayFormulas.Add(displayFormula);
			}

			return displayFormulas;
		}


		public string CalcToDisplay(string realCalc)
		{
			if ((_noTranslate) || (realCalc == null))
				return realCalc;

			string result = realCalc;

			// check if has a colon
			if (result.IndexOf(':') >= 0) 
			{
				// Text with a colon is treated as a formula name ending in that colon. The last
				// character is dropped, the name translated and the colon put back, so "Name:"
				// becomes CalcFormulaCodeToDisplay("Name") + ":". Such text skips the delimiter
				// swap.
				result = result.Substring(0, result.Length - 1);

				result = CalcFormulaCodeToDisplay(result) + ":";
			}
			else
			{
				// Same splice loop as SalesTaxBaseToDisplay, after which the whole expression has
				// its delimiters swapped to _ci.
				int location = 0;
				string realToken = null;
				while (Evaluator.NextUsageOfVariableInExpression(result, ref location, out realToken))
				{
					string div = null;
					string token = null;
					int number = 0;

					// Each variable is split into division, base name and number. Only the base
					// name is translated before reassembly, so the division and number parts stay
					// as written.
					Dim.GetVariableBreakdown(realToken, out div, out token, out number);
					string dispToken = VarCodeToDisplay(token);
					string dispVar = Dim.AssembleVariableFromBreakdown(div, dispToken, number);
					result = result.Substring(0, location) + dispVar +
							  result.Substring(location + realToken.Length);
					location += dispVar.Length;
				}

				// convert delimiters when necessary			
				Evaluator.SwapToCultureDelimiters(_ci, ref result);
			}


			return result;
		}

		public string CalcFromDisplay(string dispCalc)
		{
			if ((_noTranslate) || (dispCalc == null))
				return dispCalc;

			// convert delimiters when necessary
			Evaluator.SwapFromCultureDelimiters(_ci, ref dispCalc);

			// Delimiters were already swapped back above, for formula-name text as well as
			// expressions, before variables are matched.
			string result = dispCalc;

			// check if has a colon
			if (result.IndexOf(':') >= 0)
			{
				result = result.Substring(0, result.Length - 1);

				result = CalcFormulaCodeFromDisplay(result) + ":";
			}
			else
			{
				int location = 0;
				string dispToken = null;
				while (Evaluator.NextUsageOfVariableInExpression(result, ref location, out dispToken))
				{
					string div = null;
					string token = null;
					int number = 0;

					// Mirrors CalcToDisplay: only the base name of each variable is converted, and
					// the division and number are reassembled around it.
					Dim.GetVariableBreakdown(dispToken, out div, out token, out number);
					string realToken = VarCodeFromDisplay(token);
					string realVar = Dim.AssembleVariableFromBreakdown(div, realToken, number);
					result = result.Substring(0, location) + realVar +
								 result.Substring(location + dispToken.Length);
					location += realVar.Length;
				}
			}

			return result;
		}

		/// <summary>
		/// Reference search texts use the IHs tables with the same chaining.
		/// </summary>
		public string ReferenceSearchDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.IHs.RealToDisplay(dispDesc);
			}
			return _ddht.IHs.RealToDisplay(dispDesc);
		}

		public string ReferenceSearchDescFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.IHs.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.IHs.DisplayToReal(realDesc);
			}
			return realDesc;
		}

		/// <summary>
		/// Item definitions use the SketchItemDefs tables with the same chaining.
		/// </summary>
		public string ItemDefToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			string dispDesc = realDesc;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.SketchItemDefs.RealToDisplay(dispDesc);
			}
			return _ddht.SketchItemDefs.RealToDisplay(dispDesc);
		}

		public string ItemDefFromDisplay(string dispDesc)
		{
			if ((_noTranslate) || (dispDesc == null))
				return dispDesc;

			string realDesc = dispDesc;
			realDesc = _ddht.SketchItemDefs.DisplayToReal(realDesc);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realDesc = _ddhtInternational.SketchItemDefs.DisplayToReal(realDesc);
			}
			return realDesc;
		}
		// Sketch symbol names and categories go through their own tables, chained like the item
		// definitions (243's Translator has the ToDisplay pair).
		public string SketchSymbolToDisplay(string realName)
		{
			if ((_noTranslate) || (realName == null))
				return realName;

			string dispName = realName;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispName = _ddhtInternational.SketchSymbols.RealToDisplay(dispName);
			}
			return _ddht.SketchSymbols.RealToDisplay(dispName);
		}

		public string SketchSymbolFromDisplay(string dispName)
		{
			if ((_noTranslate) || (dispName == null))
				return dispName;

			string realName = _ddht.SketchSymbols.DisplayToReal(dispName);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realName = _ddhtInternational.SketchSymbols.DisplayToReal(realName);
			}
			return realName;
		}

		public string SketchSymbolCategoryToDisplay(string realCategory)
		{
			if ((_noTranslate) || (realCategory == null))
				return realCategory;

			string dispCategory = realCategory;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCategory = _ddhtInternational.SketchSymbolCategories.RealToDisplay(dispCategory);
			}
			return _ddht.SketchSymbolCategories.RealToDisplay(dispCategory);
		}

		public string SketchSymbolCategoryFromDisplay(string dispCategory)
		{
			if ((_noTranslate) || (dispCategory == null))
				return dispCategory;

			string realCategory = _ddht.SketchSymbolCategories.DisplayToReal(dispCategory);
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				realCategory = _ddhtInternational.SketchSymbolCategories.DisplayToReal(realCategory);
			}
			return realCategory;
		}

		/// <summary>
		/// Depreciation-list descriptions use the common Descs table with no base-culture step.
		/// </summary>
		public string DeprListDescToDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.RealToDisplay(realDesc);
		}

		public string DeprListDescFromDisplay(string realDesc)
		{
			if ((_noTranslate) || (realDesc == null))
				return realDesc;

			return _ddht.Descs.DisplayToReal(realDesc);
		}

		/// <summary>
		/// Runs whether or not translation is active. The named filters must match the whole text,
		/// while &lt;NONE&gt; matches anywhere in it. Each match adds its display string and a
		/// comma, and the last comma is cut. Because no whole-text name contains &lt;NONE&gt;, at
		/// most one entry results, and unmatched text comes back unchanged.
		/// </summary>
		public string PLFilterCodeToDisplay(string realCode)
		{
			StringBuilder sb = new StringBuilder();

			if (realCode.Equals("CONTENTS CLEANING"))
			{
				sb.Append(RS.CONTENTS_CLEANING);
				sb.Append(",");
			}
			if (realCode.Equals("CONTENTS ONLY"))
			{
				sb.Append(RS.CONTENTS_ONLY);
				sb.Append(",");
			}
			if (realCode.Equals("STRUCTURAL ONLY"))
			{
				sb.Append(RS.STRUCTURAL_ONLY);
				sb.Append(",");
			}
			if (realCode.Equals("DRYWALL"))
			{
				sb.Append(RS.DRYWALL);
				sb.Append(",");
			}
			if (realCode.Equals("FLOOR COVERING"))
			{
				sb.Append(RS.FLOOR_COVERING);
				sb.Append(",");
			}
			if (realCode.Equals("PAINTING"))
			{
				sb.Append(RS.PAINTING);
				sb.Append(",");
			}
			if (realCode.Equals("WALLBOARD AND PLASTER"))
			{
				sb.Append(RC.GetStr("WALLBOARD_AND_PLASTER"));
				sb.Append(",");
			}
			if (realCode.Equals("PAINTING AND DECORATION"))
			{
				sb.Append(RC.GetStr("PAINTING_AND_DECORATION"));
				sb.Append(",");
			}
			if (realCode.Contains("<NONE>"))
			{
				sb.Append(RS.GLOBAL_NONE);
				sb.Append(",");
			}
			if (sb.Length > 0)
			{
				sb.Length--;
			}
			if (string.IsNullOrEmpty(sb.ToString()))
			{
				return realCode;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Compares the whole display text with each display string and builds the stored names the
		/// same way, cutting the last comma. Text matching nothing comes back unchanged.
		/// </summary>
		public string PLFilterCodeFromDisplay(string displayCode)
		{
			StringBuilder sb = new StringBuilder();

			if (displayCode.Equals(RS.CONTENTS_CLEANING))
			{
				sb.Append("CONTENTS CLEANING,");
			}
			if (displayCode.Equals(RS.CONTENTS_ONLY))
			{
				sb.Append("CONTENTS ONLY,");
			}
			if (displayCode.Equals(RS.STRUCTURAL_ONLY))
			{
				sb.Append("STRUCTURAL ONLY,");
			}
			if (displayCode.Equals(RS.DRYWALL))
			{
				sb.Append("DRYWALL,");
			}
			if (displayCode.Equals(RS.FLOOR_COVERING))
			{
				sb.Append("FLOOR COVERING,");
			}
			if (displayCode.Equals(RS.PAINTING))
			{
				sb.Append("PAINTING,");
			}
			if (displayCode.Equals(RC.GetStr("WALLBOARD_AND_PLASTER")))
			{
				sb.Append("WALLBOARD AND PLASTER,");
			}
			if (displayCode.Equals(RC.GetStr("PAINTING_AND_DECORATION")))
			{
				sb.Append("PAINTING AND DECORATION,");
			}
			if (displayCode.Equals(RS.GLOBAL_NONE))
			{
				sb.Append("<NONE>,");
			}
			if (sb.Length > 0)
			{
				sb.Length--;
			}
			if (string.IsNullOrEmpty(sb.ToString()))
			{
				return displayCode;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Exact-match form: the first equal name wins, &lt;NONE&gt; must match the whole text, and
		/// anything else is returned as given.
		/// </summary>
		public string PLFilterExactCodeToDisplay(string realCode)
		{
			if (realCode == "CONTENTS CLEANING")
			{
				return RS.CONTENTS_CLEANING;
			}
			if (realCode == "CONTENTS ONLY")
			{
				return RS.CONTENTS_ONLY;
			}
			if (realCode == "STRUCTURAL ONLY")
			{
				return RS.STRUCTURAL_ONLY;
			}
			if (realCode == "DRYWALL")
			{
				return RS.DRYWALL;
			}
			if (realCode == "FLOOR COVERING")
			{
				return RS.FLOOR_COVERING;
			}
			if (realCode == "PAINTING")
			{
				return RS.PAINTING;
			}
			if (realCode == "WALLBOARD AND PLASTER")
			{
				return RC.GetStr("WALLBOARD_AND_PLASTER");
			}
			if (realCode == "PAINTING AND DECORATION")
			{
				return RC.GetStr("PAINTING_AND_DECORATION");
			}
			if (realCode == "<NONE>")
			{
				return RS.GLOBAL_NONE;
			}
			return realCode;
		}

		public string PLFilterExactCodeFromDisplay(string displayCode)
		{
			if (displayCode == RS.CONTENTS_CLEANING)
			{
				return "CONTENTS CLEANING";
			}
			if (displayCode == RS.CONTENTS_ONLY)
			{
				return "CONTENTS ONLY";
			}
			if (displayCode == RS.STRUCTURAL_ONLY)
			{
				return "STRUCTURAL ONLY";
			}
			if (displayCode == RS.DRYWALL)
			{
				return "DRYWALL";
			}
			if (displayCode == RS.FLOOR_COVERING)
			{
				return "FLOOR COVERING";
			}
			if (displayCode == RS.PAINTING)
			{
				return "PAINTING";
			}
			if (displayCode == RC.GetStr("WALLBOARD_AND_PLASTER"))
			{
				return "WALLBOARD AND PLASTER";
			}
			if (displayCode == RC.GetStr("PAINTING_AND_DECORATION"))
			{
				return "PAINTING AND DECORATION";
			}
			if (displayCode == RS.GLOBAL_NONE)
			{
				return "<NONE>";
			}
			return displayCode;
		}

		/// <summary>
		/// Maps the two stored project filter codes to their display strings; other codes pass
		/// through.
		/// </summary>
		public string ProjFilterCodeToDisplay(string realCode)
		{
			if (realCode == "All")
			{
				return RS.SHOW_ALL_VALUATIONS;
			}
			if (realCode == "Est")
			{
				return RS.SHOW_ESTIMATE_VALUATIONS;
			}
			return realCode;
		}

		public string ProjFilterCodeFromDisplay(string displayCode)
		{
			if (displayCode == RS.SHOW_ALL_VALUATIONS)
			{
				return "All";
			}
			if (displayCode == RS.SHOW_ESTIMATE_VALUATIONS)
			{
				return "Est";
			}
			return displayCode;
		}


		/// <summary>
		/// Same as the overload below, with no completion callback.
		/// </summary>
		public void SetCulture([NotNull]string culture)
		{
			SetCulture(culture, null);
		}

		public void SetCulture([NotNull]string culture, [CanBeNull] Action onComplete)
		{
			// Moves this instance's registration. The old culture's entry is removed only if it
			// points at this instance, and the new one is added only when no instance holds it, so
			// the first instance to set a culture keeps the slot.
			lock (_cultureToTranslatorMap)
			{
				Translator value;
				if (_cultureToTranslatorMap.TryGetValue(_culture, out value) && value == this)
				{
					_cultureToTranslatorMap.Remove(_culture);
				}
				_culture = culture;

				if (!_cultureToTranslatorMap.ContainsKey(_culture))
				{
					_cultureToTranslatorMap.Add(_culture, this);
				}
			}

			// Cultures listed here take en-GB as their base; every other culture, en-US included,
			// takes en-US.
			switch (_culture)
			{
				case "en-GB":
				case "en-IE":
				case "nl-NL":
				case "nl-BE":
				case "en-AU":
				case "en-NZ":
				case "fr-BE":
				case "fr-FR":
				case "de-DE":
				case "pt-BR":
				case "es-ES":
					_baseCulture = "en-GB";
					break;
				default:
					_baseCulture = "en-US";
					break;
			}
			// For example, de-DE gives base en-GB and true, en-IE gives base en-GB and false, and
			// fr-CA gives base en-US and false.
			_isCultureDerivedNonUs = (_culture != "en-GB" && _culture != "en-IE" && _baseCulture != "en-US");

			// en-US needs no tables. Both references are dropped, translation stays off and
			// onComplete runs at once.
			if (SysLang.IsEnglishUS(_culture))
			{
				_noTranslate = true;
				_ddht = null;
				_ddhtInternational = null;
				_ci = SysLang.CULTURE_INFO_ENGLISH_US;
				_isCultureDerivedNonUs = false;
				SysAction.RunAction(onComplete);
			}
			else
			{
				// Translation stays off until the callback sets _ddht from a successful load, so
				// methods return their input while the tables are loading.
				_ci = new CultureInfo(_culture);
				_noTranslate = true;
				// The culture's tables load first, and the base tables are requested only from
				// inside this callback. onComplete runs after both, or after the first when the
				// base is en-US.
				FillDdHt(_culture, ddht =>
				{
					_ddht = ddht;
					lock (_ddhtLockObject)
					{
						DataDisplayHashTables cached;
						// Translation turns on only if the tables handed back are the very object
						// cached for this culture. A failed load hands back uncached tables and
						// leaves translation off.
						_noTranslate = !(_dataDisplayHashTablesCache.TryGetValue(culture, out cached) && cached == ddht);
					}
					if (SysLang.IsEnglishUS(_baseCulture))
					{
						SysAction.RunAction(onComplete);
						return;
					}

					// For en-GB the base is en-GB too. After a successful first load, this second
					// request finds that load finished and takes the tables from the cache.
					FillDdHt(_baseCulture, ddhtInternational =>
					{
						_ddhtInternational = ddhtInternational;
						SysAction.RunAction(onComplete);
					});
				});
			}
		}

		/// <summary>
		/// Later callers for a culture queue on its pending load. Once that load has finished, a
		/// new call starts over: it takes the tables from the static cache shared across
		/// instances, or loads them again when they are not cached.
		/// </summary>
		private void FillDdHt(string culture, Action<DataDisplayHashTables> OnComplete)
		{
			lock (_fillingTrackingLock)
			{
				DdhtFillingObject fillingObject;
				if (_fillingTrackingMap.TryGetValue(culture, out fillingObject))
				{
					// IsFilling is read under the same lock OnCultureDdhtFilled takes. So a
					// callback is either added before the handler list is taken, or it sees the
					// load finished and falls through to start a new one.
					lock (fillingObject)
					{
						if (fillingObject.IsFilling)
						{
							fillingObject.CultureDdhtFilled += OnComplete;
							return;
						}
					}
				}

				// A finished load is replaced, so the tables come from the cache lookup below or
				// from a fresh load.
				fillingObject = new DdhtFillingObject();
				// The callback is attached before the load starts, so a load that completes at
				// once still finds it.
				fillingObject.CultureDdhtFilled += OnComplete;
				_fillingTrackingMap[culture] = fillingObject;
			}

			DataDisplayHashTables pulledDdht;
			bool isFilled;
			// A culture already filled by any instance is taken from the static cache instead of
			// being loaded again.
			lock (_ddhtLockObject)
			{
				isFilled = _dataDisplayHashTablesCache.TryGetValue(culture, out pulledDdht);
			}
			if (isFilled)
			{
				OnDDHTFilled(culture, pulledDdht);
			}
			else
			{
				DataDisplayHashTables ddht= new DataDisplayHashTables(_globalData);
                // On failure, this instance's translation is turned off and the unfilled tables
                // are passed on, which SetCulture's cache check then rejects. On success, an entry
                // cached meanwhile by another load wins, so all instances share one object per
                // culture.
                ddht.FillFromLanguage(culture, wasFilled =>
				{
					DataDisplayHashTables item;
					if (!wasFilled)
					{
						_noTranslate = true;
						_ddht = null;
						_ddhtInternational = null;
						item = ddht;
					}
					else
					{
						lock (_ddhtLockObject)
						{
							if (!_dataDisplayHashTablesCache.TryGetValue(culture, out item))
							{
								_dataDisplayHashTablesCache.Add(culture, ddht);
								item = ddht;
							}
						}
					}
					OnDDHTFilled(culture, item);
				});
			}	
		}

		/// <summary>
		/// Finds this culture's tracking entry and fires its queued callbacks with the tables;
		/// nothing runs if there is no entry.
		/// </summary>
		private void OnDDHTFilled(string culture, DataDisplayHashTables ddht)
		{
			DdhtFillingObject fillingObject;
			lock (_fillingTrackingLock)
			{
				_fillingTrackingMap.TryGetValue(culture, out fillingObject);
			}
			if (fillingObject != null)
			{
				fillingObject.OnCultureDdhtFilled(ddht);
			}
		}

		/// <summary>
		/// Empties the shared cache so the next request for each culture loads its tables again,
		/// then re-applies the current culture with OnComplete run when loading ends.
		/// </summary>
		public void ResetCulture(Action OnComplete)
		{
			_dataDisplayHashTablesCache.Clear();
			SetCulture(Cultures.Current, OnComplete);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Selector display text through the MiscSels tables, with the base table first when it
		/// applies.
		/// </summary>
		private string TranslateMiscSelCodeToDisplay([NotNull]string realCode)
		{
			if (_noTranslate)
				return realCode;

			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispCode = _ddhtInternational.MiscSels.RealToDisplay(dispCode);
			}
			return _ddht.MiscSels.RealToDisplay(dispCode);
		}

		/// <summary>
		/// Holds the callbacks waiting for one culture's load. When the load finishes it runs each
		/// callback once.
		/// </summary>
		private class DdhtFillingObject
		{
			/// <summary>
			/// Created at the start of a load, so it begins in the filling state.
			/// </summary>
			internal DdhtFillingObject()
			{
				IsFilling = true;
			}

			internal bool IsFilling { get; private set; }

			/// <summary>
			/// Callbacks queued for this load; it is swapped to null when they fire.
			/// </summary>
			private Action<DataDisplayHashTables> _ddhtFilled;

			internal event Action<DataDisplayHashTables> CultureDdhtFilled
			{
				// Lock-free add. Read the current list, combine it with the new handler, and store
				// the result only if no other thread changed the list in between; otherwise retry
				// with the fresh list.
				add
				{
					Action<DataDisplayHashTables> snapshot,
					              replaced;
					do
					{
						snapshot = _ddhtFilled;
						Action<DataDisplayHashTables> calcValue = (Action<DataDisplayHashTables>)Delegate.Combine(snapshot, value);
						replaced = Interlocked.CompareExchange(ref _ddhtFilled, calcValue, snapshot);
					} while (replaced != snapshot);
				}
				// Lock-free remove with the same read, compute, compare-and-swap retry as add.
				remove
				{
					Action<DataDisplayHashTables> snapshot,
					              replaced;
					do
					{
						snapshot = _ddhtFilled;
						Action<DataDisplayHashTables> calcValue = (Action<DataDisplayHashTables>)Delegate.Remove(snapshot, value);
						replaced = Interlocked.CompareExchange(ref _ddhtFilled, calcValue, snapshot);
					} while (replaced != snapshot);
				}
			}

			internal void OnCultureDdhtFilled(DataDisplayHashTables ddht)
			{
				// Clearing IsFilling first means later requests replace this entry instead of
				// queuing. The handler list is taken and cleared before running, so each callback
				// fires only once.
				Action<DataDisplayHashTables> tempEvent;
				// Clearing IsFilling and taking the list happen together under the lock FillDdHt
				// checks, so no handler can join after the snapshot.
				lock (this)
				{
					IsFilling = false;
					tempEvent = _ddhtFilled;
					_ddhtFilled = null;
				}
				SysAction.RunAction(tempEvent, ddht);
			}
		}

		#endregion

		#region Private Static Methods

		/// <summary>
		/// Handles only cultures whose tables are already cached; for any other culture the data
		/// comes back unchanged. The instance registered for the culture is reused, and otherwise a
		/// new one with no global data is set to that culture.
		/// </summary>
		[NotNull]
		private static object ReplaceDataSet(SysLang.CoreUIDataPiece dataPiece, [NotNull]string culture, [NotNull]object data)
		{
			DataDisplayHashTables ddht;
			if (_dataDisplayHashTablesCache.TryGetValue(culture, out ddht))
			{
				bool inList;
				Translator translator;
				lock (_cultureToTranslatorMap)
				{
					inList = _cultureToTranslatorMap.TryGetValue(culture, out translator);
				}
				if (!inList)
				{
					translator = new Translator((IGlobalData)null);
					translator.SetCulture(culture);
				}

				// A token list is rewritten in place and null is returned. The two calculation
				// pieces return the converted string, and any other piece returns null.
				switch (dataPiece)
				{
					case SysLang.CoreUIDataPiece.TokenList:
						translator.ReplaceTokenListData((List<XpertAliasSelectionItem>)data);
						return null;
					case SysLang.CoreUIDataPiece.CalcFromDisplay:
						return translator.CalcFromDisplay((string)data);
					case SysLang.CoreUIDataPiece.CalcToDisplay:
						return translator.CalcToDisplay((string)data);
					default:
						return null;
				}
			}

			return data;
		}

		#endregion

		public void ReplaceTokenListData([NotNull] List<XpertAliasSelectionItem> items)
		{
			if (_noTranslate)
				return;

			for (int i = 0, count = items.Count; i < count; ++i)
			{
				// Desc is converted before Name because the description lookup is keyed by the
				// real token name, which the next line overwrites.
				items[i].Desc = TokenDescToDisplay(items[i].Name, items[i].Desc);
				items[i].Name = TokenCodeToDisplay(items[i].Name);
			}
		}

		/// <summary>
		/// Token codes follow the same base-then-culture chaining as other codes.
		/// </summary>
		public string TokenCodeToDisplay([NotNull]string realToken)
		{
			if (_noTranslate || realToken == null)
				return realToken;

			string dispToken = realToken;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispToken = _ddhtInternational.Tokens.RealCodeToDisplay(dispToken);
			}
			return _ddht.Tokens.RealCodeToDisplay(dispToken);
		}

		/// <summary>
		/// The base description lookup is keyed by the real token, and the culture lookup by the
		/// token as the base table shows it.
		/// </summary>
		public string TokenDescToDisplay([NotNull]string realCode, string realDesc)
		{
			if (_noTranslate || realDesc == null)
				return realDesc;

			string dispDesc = realDesc;
			string dispCode = realCode;
			if (_ddhtInternational != null && IsCultureDerivedNonUS)
			{
				dispDesc = _ddhtInternational.Tokens.RealDescToDisplay(realCode, dispDesc);
				dispCode = _ddhtInternational.Tokens.RealCodeToDisplay(realCode);
			}
			return _ddht.Tokens.RealDescToDisplay(dispCode, dispDesc);
		}
	}
}
