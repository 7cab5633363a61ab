/*
 * Marks localized strings so translation gaps show up on screen. A string that a non-US culture
 * has no entry of its own for is returned, unless excluded, with an "@" prefix. A string whose
 * translation equals the English has its first letter swapped for a look-alike symbol. GetString
 * does this check for each lookup by comparing the normal fallback lookup with a second manager
 * limited to the culture's own resource set, while the static helpers FlagPendingOrSameAsEnglish
 * and FlagSameAsEnglish apply the same marks to strings callers supply. Symbol marking depends on
 * InitializeDictionary, which sets FlagStrings and builds the shared same-as-English set that the
 * helpers read and extend. The class also holds lazily built US-to-UK and AU substitution lists
 * and exports them, and the set, as string rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace Core.Sys
	{
	/// <summary>
	/// The base lookup uses culture fallback, while _noParentsRM sees only each culture's own
	/// resources; the difference between the two shows whether a string was really translated.
	/// Every other piece of flagging state is static, so all instances share FlagStrings, the
	/// current culture and the same-as-English set.
	/// </summary>
	public class DebugResourceManager : ResourceManager
		{
		// ******************** public constants ********************
		public const string NOT_TRANSLATED_FILENAME = "NotTranslated.txt";
		/// <summary>
		/// Prefixed to a string the current non-US culture has no own entry for, both by GetString
		/// and by FlagPendingOrSameAsEnglish; a prefixed string no longer equals its source, which
		/// matters to the equality checks in FlagPendingOrSameAsEnglish.
		/// </summary>
		public const string TRANSLATION_PENDING_INDICATOR = "@";
		public const string SAME_AS_ENGLISH = "SAME_AS_ENGLISH";

		// ******************** fields ********************
		[NotNull]
		private readonly ResourceManager _noParentsRM;
		/// <summary>
		/// Keys are resource names read from NotTranslated.txt, and values are always null because
		/// only ContainsKey is used. It is filled once in the constructor and not changed
		/// afterwards.
		/// </summary>
		[NotNull]
		private Dictionary<string, object> _notTranslated;

		/// <summary>
		/// Cache behind TranslationsUK; stays null until the property is first read.
		/// </summary>
		private static List<FullTranslationInfo> _uk;
		/// <summary>
		/// Cache behind TranslationsAU; stays null until the property is first read.
		/// </summary>
		private static List<FullTranslationInfo> _au;

		/// <summary>
		/// Internal, so instances can only be created inside this assembly. Both managers get the
		/// same base name and assembly: the base does ordinary lookups with parent fallback, and
		/// _noParentsRM is only asked for a culture's own resource set in GetString.
		/// </summary>
		internal DebugResourceManager([NotNull] string baseName, [NotNull] Assembly assembly) : base(baseName, assembly)
			{
			_noParentsRM = new ResourceManager(baseName, assembly);
			// Runs last in the constructor so _notTranslated is assigned before any GetString call
			// can read it.
			BuildNotTranslatedHashTable();
			}

		/// <summary>
		/// Loads NotTranslated.txt from the folder of the resource assembly, one resource name per
		/// line. A missing file leaves the dictionary empty. Every exception is swallowed: a
		/// duplicate line makes Add throw, so the names read before it are kept and the rest of the
		/// file is skipped.
		/// </summary>
		private void BuildNotTranslatedHashTable()
			{
			// Assigned before the try so the field is never null, even when reading fails part
			// way.
			_notTranslated = new Dictionary<string, object>();
			try
				{
				// MainAssembly is the base class's copy of the assembly passed to the constructor,
				// so the file is looked for beside that assembly, not in the working directory.
				string dir = Path.GetDirectoryName(MainAssembly.Location);
				if (dir != null)
					{
					string path = Path.Combine(dir, NOT_TRANSLATED_FILENAME);
					// Absence of the file is a normal case and just means no resource names are
					// excluded from the "@" prefix.
					if (File.Exists(path))
						using (StreamReader reader = new StreamReader(path))
							{
							String line;
							// Each whole line, including surrounding spaces and blank lines,
							// becomes a key; it must equal the resource name exactly, case
							// included, to match, because the dictionary uses the default ordinal
							// comparer.
							while ((line = reader.ReadLine()) != null)
								_notTranslated.Add(line, null);
							}
					}
				}
			catch
				{
				// Ignore - if there's a problem, just don't flag nonTranslated strings
				}
			}

		public override string GetString(string name, CultureInfo culture)
			{
			// Normal lookup with parent fallback: s is the culture's own value if it has one,
			// otherwise a parent's or the neutral value.
			string s = base.GetString(name, culture);
			if (!string.IsNullOrEmpty(s))
				{
				// The checks below need a culture name, so a null culture is replaced here, after
				// the base lookup has already run.
				if (culture == null)
					culture = CultureInfo.CurrentCulture;

				if (SysLang.IsEnglishUS(culture.Name))	// doesn't do translations
					return s;

				// See if there is a resource set specific to this culture
				ResourceSet rsCulturalInfo = _noParentsRM.GetResourceSet(culture, true, false);
				// The resource set on the line above is requested with createIfNotExists true and
				// tryParents false, so null means the culture has no resources of its own and s is
				// returned untouched.
				if (rsCulturalInfo != null)
					{
					// See if culture has a translation for s
					string translated = rsCulturalInfo.GetString(name);
					// Null means s came from a parent culture, so the English text is being shown
					// in place of a translation. Otherwise s is the culture's own value and goes
					// to FlagIfSameAsEnglish with false: it is never added to the set from here,
					// and it is only marked when FlagStrings is on and the set matches it.
					if (translated == null)
						{
						// Not translated - could be a value in the english resx file
						// Strings with TOK indicators or underscores shouldn't be translated.
						// Tab names and column names shouldn't be translated.
						Regex tok = new Regex("[TOK][0-9]+.*", RegexOptions.IgnoreCase);
						// The pattern is unanchored and case-insensitive, so a T, O or K followed
						// by a digit anywhere in s, as in "Item t2" or "O1", skips the mark. Names
						// listed in NotTranslated.txt are skipped too. This prefix is added
						// whether or not FlagStrings is set.
						if (!_notTranslated.ContainsKey(name) &&
						    !tok.IsMatch(s))	// Don't use Translation.IsTranslatable() since it checks special characters we don't care about here
							s = TRANSLATION_PENDING_INDICATOR + s;
						}
					else
						{
						// If English string is same as translation, mark as SAME_AS_ENGLISH
						FlagIfSameAsEnglish(ref s, s.Trim(trim), false);
						}
					}
				}
			// Every path ends here with s unchanged, prefixed with "@", or with its first letter
			// swapped for an indicator symbol.
			return s;
			}

		// ******************** public properties ********************
		/// <summary>
		/// Get and Set whether to flag strings that are the same as English, and strings who have no translation.
		/// This is only used on a local basis by developers using Local Expert or Local Claims Xpert
		/// </summary>
		public static bool FlagStrings { get; set; }


		// ******************** public routines ********************
		/// <summary>
		/// Pass in culture code and whether to flag strings.
		/// This goes through the _french, _spanish, _frenchAndSpanish hash table and creates a combined
		/// hashTable of the ones that are the same as English.
		/// </summary>
		public static void InitializeDictionary(string culture, bool flagStrings)
			{
			// Stored before the early return so FlagStrings can be toggled without a culture
			// change. _culture starts as "en-US", so a first call with "en-US" keeps the initial
			// empty set.
			FlagStrings = flagStrings;
			// The comparison is ordinal, so a differently cased name such as "FR-CA" counts as a
			// change and triggers a rebuild.
			if (_culture == culture)	// no change - don't rebuild the sameAsEnglish
				return;
			// A rebuild replaces _sameAsEnglish, so any words FlagIfSameAsEnglish added for the
			// previous culture are discarded.
			_culture = culture;			// culture changed - save new value and rebuild sameAsEnglish

			switch (_culture)
				{
				// Case labels match exactly; "fr-FR" or "fr-ca" fall to default and get an empty
				// set.
				case "fr-CA":									// (Parameter doesn't affect these)
					// The French table is copied first because CombineHashtables adds into its
					// first argument, and FlagIfSameAsEnglish later adds to _sameAsEnglish;
					// without the copy the static table itself would grow. The result holds the
					// French-only words plus the shared French and Spanish words.
					_sameAsEnglish = CombineHashtables(
						new Dictionary<string, object>(_french),
						_frenchAndSpanish);
					break;
				case "es-MX":
					// Same construction as fr-CA, with the Spanish-only table copied and the
					// shared words added.
					_sameAsEnglish = CombineHashtables(
						new Dictionary<string, object>(_spanish),
						_frenchAndSpanish);
					break;
				// Behaves like default: no word starts as same-as-English, so only words reported
				// at runtime through FlagIfSameAsEnglish enter the set.
				case "nl-NL":		// placeholder for isolated translations (only on Expert)
					_sameAsEnglish = new Dictionary<string, object>();
					break;
				default:
					_sameAsEnglish = new Dictionary<string, object>();
					break;
				}
			}

		/// <summary>
		/// Adds every entry of smaller into larger and returns larger itself, not a new dictionary.
		/// Dictionary.Add throws ArgumentException for a key both hold, so the French and Spanish
		/// tables must share no key with _frenchAndSpanish, or InitializeDictionary throws for that
		/// culture.
		/// </summary>
		private static Dictionary<string, object> CombineHashtables(
			[NotNull] Dictionary<string, object> larger,
			[NotNull] Dictionary<string, object> smaller)
			{
			// Go through all the items in the smaller hash table and add them to the larger one.
			IDictionaryEnumerator myEnumerator = smaller.GetEnumerator();
			while (myEnumerator.MoveNext())
				{
				// The non-generic enumerator yields object keys, hence the cast; every key in
				// these tables is a string.
				string key = (string) myEnumerator.Key;
				if (key != null)
					larger.Add(key, myEnumerator.Value);
				}
			return larger;	// now contains everything
			}

		/// <summary>
		/// This is called after all translation have been done, so if the original string originally had the
		/// prepended translations indicator (TRANSLATION_PENDING_INDICATOR), then the prepended indicator will
		/// take precedence and the Same_As_English indicator will not be appended.
		/// </summary>
		[NotNull]
		public static string FlagPendingOrSameAsEnglish([NotNull] string orig, [NotNull] string display, bool isSameAsEnglish)
			{
			// Flag if display is same as English
			if (display.Length == 0)
				return display;
			// Same-as-English marking runs first; if it changed the text, orig no longer equals
			// text and the pending prefix below is skipped, so a string never carries both marks.
			string text = FlagSameAsEnglish(orig, display, isSameAsEnglish);

			// Flag as pending if the string is unchanged and translatable
			Regex tok = new Regex("[TOK][0-9]+.*", RegexOptions.IgnoreCase);
			// Pending needs FlagStrings, a text still identical to orig (case and padding
			// included), IsTranslatable approval and no T/O/K-digit pattern. Example with
			// FlagStrings on: orig and display both "Window", not in the set and accepted by
			// IsTranslatable, give "@Window"; display "Fenêtre" differs from orig and is returned
			// as is.
			if (FlagStrings && orig == text &&		// only indicate pending if nothing else has changed the string
					IsTranslatable(text) &&
					!tok.IsMatch(text))
				text = TRANSLATION_PENDING_INDICATOR + text;
			return text;
			}


		/// <summary>
		/// Strips the trim characters from both ends of real and display, and only when the
		/// stripped forms match hands the stripped display to FlagIfSameAsEnglish; otherwise
		/// display comes back unchanged. Example: real "Name:" and display " Name " both become
		/// "Name", so the display may be marked. A null or empty display returns at once.
		/// </summary>
		[NotNull]
		public static string FlagSameAsEnglish([NotNull] string real, [NotNull] string display, bool flaggedSameAsEnglish)
			{
			if (!string.IsNullOrEmpty(display))
				{
				// Reassigns the parameter only; the caller's string is unaffected.
				real = real.Trim(trim);
				string trimmed = display.Trim(trim);
				// String equality is ordinal and case-sensitive, so "Name" and "NAME" do not match
				// here, even though FlagIfSameAsEnglish uppercases afterwards.
				if (trimmed == real)
					FlagIfSameAsEnglish(ref display, trimmed, flaggedSameAsEnglish);
				}
			return display;
			}

		///<summary>
		/// UpperCase the original string and remove any ampersands.
		/// Then, if flaggedSameAsEnglish is true, or the SameAsEnglish hashtable contains an entry for the item,
		/// replace the first letter with a character that indicates "SAME_AS_ENGLISH"
		///</summary>
		private static void FlagIfSameAsEnglish([NotNull] ref string display, [NotNull] string trimmed, bool flaggedSameAsEnglish)
			{
			// Builds the key form the set uses: uppercase, with ampersands removed, so "&Save As"
			// becomes "SAVE AS". ToUpper uses the current culture.
			trimmed = trimmed.ToUpper().Replace("&", "");

			// Add to hashtable if flagged as Same As English	(Will be written to disk in LogTranslations)
			if (flaggedSameAsEnglish && IsTranslatable(trimmed) && !_sameAsEnglish.ContainsKey(trimmed))
				_sameAsEnglish.Add(trimmed, null);

			// The recording step above runs even when flagging is off; only the visible marking
			// depends on FlagStrings.
			if (!FlagStrings)
				return;

			// Matches when the caller says so, when the whole key or its form with trailing S's
			// stripped is in the set, or when its only translatable word is.
			if (flaggedSameAsEnglish || SameAsEnglish(trimmed) || ContainsSameAsEnglish(trimmed))
				{
				// Special alpha-numeric characters are used to indicate that the string is the same in English and
				// the current culture. We don't use (SAME_AS_ENGLISH) since this can cause problems when the
				// translated string is too long, we don't have the room to display SAME_AS_ENGLISH.
				char[] chars = display.ToCharArray();
				// Walks to the first letter, skipping digits, spaces and punctuation, so "3 Doors"
				// becomes "3 Δoors".
				for (int i = 0; i < chars.Length; i++)
					{
					char ch = chars[i];
					// Only check letters - numbers, punctuation will just throw off the indicator
					if (Char.IsLetter(ch))
						{
						// Lowercase letters use the same table entry, so "total" becomes "Θotal";
						// the letter's original case is not kept.
						char upper = Char.ToUpper(ch);
						string replacement = _indicators[upper];
						if (replacement == null)	// don't know how to replace it
							break;
						// Remove then Insert at the same index swaps the single character for the
						// symbol string; only the first letter is replaced before returning.
						display = display.Remove(i, 1);
						display = display.Insert(i, replacement);
						return;
						}
					}
				}
			}

		// ******************** hashtable functions ********************
		private static bool SameAsEnglish([NotNull] string text)
			{
			// TrimEnd removes every trailing 'S', not just one: "ZONES" finds "ZONE", while
			// "CLASSES" is looked up as "CLASSE". Text must already be uppercase, as
			// FlagIfSameAsEnglish supplies it.
			char[] plural = new[] {'S'};
			return (_sameAsEnglish.ContainsKey(text) ||
					  _sameAsEnglish.ContainsKey(text.TrimEnd(plural)));
			}

		/// <summary>
		/// Splits on parentheses, braces and spaces and needs exactly one word that IsTranslatable
		/// accepts; zero words, or two or more, give false. Example: "ZONE (3)" splits into "ZONE",
		/// "", "3", "", where "3" and the empty pieces are too short, so if "ZONE" is accepted the
		/// result is SameAsEnglish("ZONE").
		/// </summary>
		private static bool ContainsSameAsEnglish([NotNull] string trimmed)
			{
			string[] words = trimmed.Split(_separators);
			string notTranslatable = null;
			foreach (string word in words)
				{
				if (word == null) continue;
				if (IsTranslatable(word))
					{
					// Expects at most a single translatable word
					// If says two words are the same in English, it's not a match.
					// If there are no translatable words in this, then we're too worried.
					// This should cover Sluice Gate, Sliding Glass Door, and Incandescent Light Bulb
					if (notTranslatable != null)
						return false;
					// notTranslatable holds the single translatable word found so far; finding a
					// second one returns false above.
					notTranslatable = word;
					}
				}

			return notTranslatable != null && SameAsEnglish(notTranslatable);
			}

		/// <summary>
		/// Adds a length rule to Translation.IsTranslatable: text of one character or less after
		/// trimming whitespace is never translatable, so single letters and digits are never
		/// recorded, flagged as pending or used as the word in ContainsSameAsEnglish.
		/// </summary>
		private static bool IsTranslatable([NotNull] string text)
			{
			return text.Trim().Length > 1 && Translation.IsTranslatable(text);
			}

		/// <summary>
		/// One row of [key, note] per entry, in the dictionary's enumeration order, with "" where
		/// the value is null. Values are cast to string, so only string or null values may be
		/// stored in the set.
		/// </summary>
		public static List<String[]> GetSameAsEnglishList()
			{
			List<String[]> list = new List<String[]>();
			foreach (KeyValuePair<string, object> kvp in _sameAsEnglish)
				{
				string[] row = new[] {kvp.Key, (string) (kvp.Value ?? "")};
				list.Add(row);
				}

			return list;
			}

		/// <summary>
		/// One row per UK entry in list order: the US text, the UK text, the approved phrases
		/// joined with ", " ("" when null) and the notes; exceptions are not exported. Reading
		/// TranslationsUK builds the list on first use.
		/// </summary>
		public static List<String[]> GetUKTranslationList()
			{
			List<String[]> list = new List<String[]>();
			foreach (FullTranslationInfo row in TranslationsUK)
				{
				string approved = row.Approved == null ? "" : string.Join(", ", row.Approved);
				string[] strings = new[] { row.US, row.Translation, approved, row.Notes };
				list.Add(strings);
				}

			return list;
			}

		/// <summary>
		/// Same row layout as the UK export, built from TranslationsAU; the first column holds the
		/// AU table's source term.
		/// </summary>
		public static List<String[]> GetAUTranslationList()
			{
			List<String[]> list = new List<String[]>();
			foreach (FullTranslationInfo row in TranslationsAU)
				{
				string approved = row.Approved == null ? "" : string.Join(", ", row.Approved);
				string[] strings = new[] { row.US, row.Translation, approved, row.Notes };
				list.Add(strings);
				}

			return list;
			}

		/// <summary>
		/// Mutable record for one substitution entry. Exceptions and Approved may be null, as most
		/// entries pass null for them; how they affect matching is decided by whatever code reads
		/// the lists.
		/// </summary>
		public class FullTranslationInfo
			{
			public string US;
			public string Translation;
			public string[] Exceptions;
			public string[] Approved;
			public string Notes;

			public FullTranslationInfo(string us, string translation, string[] exceptions, string[] approved, string notes)
				{
				US = us;
				Translation = translation;
				Exceptions = exceptions;
				Approved = approved;
				Notes = notes;
				}
			}

		/// <summary>
		/// Built on the first read and cached in _uk, so every later read returns the same List
		/// instance and any change a caller makes is seen by all callers. Entries stay in the order
		/// added. Several longer phrases precede shorter ones they contain ("Range Hood" before
		/// "Range", "Deductibles" before "Deductible", "Metric Ton" before "Ton"), so reordering
		/// changes what a reader walking the list meets first.
		/// </summary>
		public static List<FullTranslationInfo> TranslationsUK
			{
			get
				{
				if (_uk == null)
					{
					_uk = new List<FullTranslationInfo>();

					// Long strings that we don't want partial replacements of.
					AddUK("ACV", "IV", null, null, "Actual Cash Value");
					AddUK("Actual Cash Value", "Indemnity Value", null, null, "ACV");
					AddUK("Agency", "Broker", null, new[] {"Federal Emergency Management Agency", "Liberty Agency Markets"}, "");
					AddUK("Agencies", "Brokers", null, null, "");
					AddUK("Aluminum", "Aluminium", null, null, "");
					AddUK("Analog", "Analogue", null, null, "");
					AddUK("Antenna", "Aerial", null, null, "");
					AddUK("Apartment", "Flat", null, null, "");
					AddUK("Baseboard", "Skirting", null, null, "");
					AddUK("Behavior", "Behaviour", null, null, "");
					AddUK("Bid", "Tender", new[] {"Bidet"}, null, "");
					AddUK("Canceled", "Cancelled", null, null, "");
					AddUK("Casing", "Architrave", null, null, "");
					// US text ending in *** marks an entry whose notes say it is not handled
					// automatically; it is still included in the exported rows.
					AddUK("Cell***", "Mobile", null, null, "(phone) For consistency, we should never use Cell in this context.  If this is seen, it should be reported and changed to Cellular in the US strings.  Then it will get translated for UK.");
					AddUK("Cellular", "Mobile", null, null, "(phone) [trailing 'phone' is generally dropped]");
					AddUK("Center", "Centre", new[] {"<center>", "</center>"}, null, "");
					AddUK("Cents", "Pence", null, null, "");
					AddUK("Cinder Block", "Block", null, null, "");
					AddUK("Checkbox", "Tickbox", null, null, "");
					AddUK("Check box", "Tickbox", null, null, "");
					AddUK("Check Box", "Tickbox", null, null, "");
					// "Check" has two entries with different replacements and exception lists;
					// both are kept, in this order, and a reader of the list sees the "Cheque"
					// entry first.
					AddUK("Check", "Cheque", new[] { "Checkpoint", "Check Point", "Check the", "Checkmark", "Checklist", "Checkbox",
					                                 "Check box", "Checked", "Check on", "Check to", "Checks to", "Check for", "Check here", "Check your", "Check over", "Checking", "Recheck",
					                                 "Check failed", "Check complete", "double-check", "Spell Check", "Please check", "to check", "Check Selected", "Check Selected"}, null, "bank");
					AddUK("Check", "Tick", new[] { "Checkpoint", "Check Point", "Check the", "Checkmark", "Checklist", "Checkbox",
					                               "Check box", "Checked", "Check on", "Check to", "Checks to", "Check for", "Check your", "Check over", "Checking", "Recheck",
					                               "Check failed", "Check complete", "double-check", "Spell Check" }, null, "As in checkbox");
					AddUK("Checkmark", "Tick", null, null, "");
					AddUK("Claim No.", "Claim Ref.", null, null, "");
					AddUK("Claim Number", "Claim Reference", null, null, "");
					AddUK("Claim #", "Claim Ref.", null, null, "");
					AddUK("Claim Representative", "Claim Handler", null, null, "");
					AddUK("Claim Rep", "Claim Handler", new[] {"Claim Report"}, null, "");
					AddUK("Claimant", "3rd party", null, null, "");
					AddUK("Coat Closet", "Cloakroom", null, null, "");
					AddUK("Color", "Colour", new[] {"Colorado"}, null, "");
					AddUK("Condominium", "Flat", null, null, "");
					AddUK("Condo Unit", "Flat", null, null, "");
					AddUK("Condo", "Flat", null, null, "");
					AddUK("Cooktop", "Hob", null, null, "");
					AddUK("Counterclockwise", "Anticlockwise", null, null, "");
					AddUK("Curb", "Kerb", null, null, "");
					AddUK("Deductibles", "Excesses", null, null, "");
					AddUK("Deductible", "Excess", null, null, "");
					AddUK("Drapes", "Curtains", null, null, "");
					AddUK("Drywall", "Wallboard", null, null, "");
					AddUK("Dumpster", "Skip", null, null, "");
					AddUK("Duplex", "Semi-detached house", null, null, "");
					AddUK("Elevator", "Lift", null, null, "");
					AddUK("Equipment", "Plant", null, new[]{"Sports equipment", "Office equipment", "Camera equipment", "Computer equipment", "Audio/Visual equipment"}, "Only use plant when referring to heavy machinery or construction.");
					AddUK("Estimator", "Surveyor", null, null, "");
					AddUK("Exterior", "External", new[] {"Exterior of", "Exterior and"}, null, "Exterior (door)");
					AddUK("Faucet", "Tap", null, null, "");
					AddUK("Family Room", "Lounge", null, null, "");
					AddUK("Fiber", "Fibre", null, null, "");
					AddUK("Fire Department", "Fire Brigade", null, null, "");
					AddUK("Fireplace Surround", "Mantlepiece", null, null, "");
					AddUK("First Floor", "Ground Floor", null, null, "level with ground, next floor up is 1st floor");
					AddUK("Garbage", "Rubbish", null, null, "");
					AddUK("Gray", "Grey", null, null, "");
					AddUK("Ground", "Earthing", new[] {"Background", "Ground Floor", "Underground"}, null, "");
					AddUK("Guttering", "Drainpiping", null, null, "downward");
					AddUK("Gutter", "Drainpipe", null, null, "downward");
					AddUK("Homeowner's", "Household", null, null, "");
					AddUK("Homeowners", "Household", null, null, "");
					AddUK("Homeowner", "Household", null, new[] {"Homeowner Repair Program"}, "");
					AddUK("Interior", "Internal", new[] {"Interior of", "Interior and"}, null, "Interior (door)");
					AddUK("Jack", "Phone Socket", new[] {"Jackson"}, null, "Phone jack");
					AddUK("Jewelry", "Jewellery", null, null, "");
					AddUK("Labor", "Labour", new[] {"Collaborat"}, null, "");
					AddUK("Last Name", "Surname", null, null, "");
					AddUK("Leveling", "Levelling", null, null, "");
					AddUK("License", "Licence", null, null, "");
					AddUK("Liter", "Litre", null, null, "");
					AddUK("Living Room", "Sitting Room", null, null, "");
					AddUK("Cause of Loss", "Cause", null, null, "");
					AddUK("Coverage/Loss", "Coverage/Peril", null, null, "");
					AddUK("Date of Loss", "Loss Date", null, null, "");
					AddUK("Estimated Loss", "Estimated Peril", null, null, "");
					AddUK("Loss of Use", "Emergency Expenses", null, null, "");
					AddUK("Type of Loss", "Peril", null, null, "");
					AddUK("Louvered", "Louvred", null, null, "");
					AddUK("Louver", "Louvre", null, null, "");
					AddUK("Lumber", "Timber", null, null, "");
					AddUK("Master Bath", "Ensuite", null, null, "");
					AddUK("Meter", "Metre", new[] {"Diameter", "Perimeter", "Parameter"}, null, "Meter, Kilometer, etc. when a unit of measure");
					AddUK("Miter", "Mitre", new[] {"Delimiter"}, null, "");
					AddUK("Mold", "Mould", null, null, "");
					AddUK("MST", "GMT", new[] {"farmstead", "circumstance"}, null, "Time zones");
					AddUK("Outlet", "Socket", null, null, "Electrical outlet");
					AddUK("Paneled", "Panelled", null, null, "");
					AddUK("Paneling", "Panelling", null, null, "");
					AddUK("Percent", "Per cent", new[] {"Percentage"}, null, "Percentage doesn't change.");
					AddUK("Personal Property", "Contents", null, null, "");
					AddUK("Policy #", "Policy Ref.", null, null, "");
					AddUK("Policy No.", "Policy Ref.", null, null, "");
					AddUK("Policy Number", "Policy Reference", null, null, "");
					AddUK("Rambler", "Bungalow", null, null, "");
					AddUK("Range Hood", "Cooker Hood", null, null, "");
					AddUK("Range hood", "Cooker hood", null, null, "");
					AddUK("Range", "Rangecooker", new[] {"Arrangement", "Orange", "Price Range", "Date Range", "out of range", "Range of", "Page Range", "above range", "following range", "Rangecooker", "range from"}, null, "Stove");
					AddUK("RCV", "RV", null, null, "Replacement Cost Value");
					AddUK("Replacement Cost Value", "Reinstatement Value", null, null, "RCV");
					AddUK("Reference***", "Insurer", null, null, "Not handled by tool, must be reported and added manually if change is needed.");
					AddUK("Residential", "Domestic", null, null, "");
					AddUK("Restoration/Service/Remodel", "Restoration/Repair/Refurbish", null, null, "");
					AddUK("Rough-In", "1st Fix", null, null, "");		// Translation tool only works if use -, not /
					AddUK("Rough-in", "1st Fix", null, null, "");
					AddUK("Finish***", "2nd Fix", null, null, "Comparable to Rough-In/1st Fix.  Not handled by tool, must be reported and added manually if change is needed.");
					AddUK("Shade", "Blind", null, null, "");
					AddUK("Shingle", "Tile", null, null, "Roof shingles");
					AddUK("Sidewalk", "Pavement", null, null, "");
					AddUK("Policy Limit", "Sums Insured", null, null, "");
					AddUK("Limits", "Sums Insured", new[] {"Article Limits", "Sublimits"}, null, "Coverage Limits, Apply Limits");
					AddUK("Limit", "Sum Insured", new[] {"Article Limit", "Limited", "Search Limit", "User Limit", "Delimiter", "Limitation", "Limiting", "Sublimit"}, null, "Coverage Limit");
					AddUK("Single (limit)***", "Item (limit)", null, null, "Single (limit).  Not handled by tool, must be reported and added manually if change is needed.");
					AddUK("Single***", "Detached", null, null, "Single (Family Dwelling).  Not handled by tool, must be reported and added manually if change is needed.");
					AddUK("Sloped", "Pitched", null, null, "Slope is used with ceilings, pitch is only used with roofs.");
					AddUK("Slope", "Pitch", null, null, "Slope is used with ceilings, pitch is only used with roofs.");
					AddUK("Sod", "Turf", null, null, "");
					AddUK("Specialty", "Speciality", null, null, "as in expertise");
					AddUK("Spelled", "Spelt", null, null, "");
					AddUK("Store", "Shop", new[] {"Restore", "Storing", "Stored", "Storey"}, null, "");
					AddUK("Storied", "Storeyed", null, null, "");
					AddUK("Stories", "Storeys", null, null, "");
					AddUK("Story", "Storey", new[] {"Clerestory", "History"}, null, "");
					AddUK("Stove", "Cooker", null, null, "");
					AddUK("Dwelling", "Building", null, null, "");
					AddUK("Structural", "Building", null, null, "");
					AddUK("Sublimit", "Article Limit", null, null, "");
					AddUK("Theater", "Theatre", null, null, "");
					AddUK("Tire", "Tyre", new[] {"Entire"}, null, "");
					AddUK("Metric Ton", "Tonne", null, null, "");
					AddUK("Ton", "Tonne", new[] {"Stone", "Button", "Washington", "tonshire", "Cortona"}, null, "A Ton is sometimes a different quantity than a Metric Ton, so it may not always be replaced.");
					AddUK("Tub", "Bath", new[] {"Tube", "Bathtub"}, null, "");
					AddUK("Vapor", "Vapour", null, null, "");
					AddUK("Water Heater", "Boiler", null, null, "");
					AddUK("Zipcode", "Postcode", null, null, "");
					AddUK("Zip Code", "Postcode", null, null, "");
					AddUK("Zip code", "Postcode", null, null, "");
					AddUK("ZIP Code", "Postcode", null, null, "");
					AddUK("St/Zip", "Cnty/Postcode", null, null, "This is typically used in labels, so abbreviate to minimize truncation");
					AddUK("State/Zip", "Cnty/Postcode", null, null, "This is typically used in labels, so abbreviate to minimize truncation");
					AddUK("States", "Counties", new[] {"United States"}, null, "");
					AddUK("State", "County", new[] {"Statement", "statement", "stated", "SolveLio", "United States", "State/Province", "Torsarix"}, null, "");
					AddUK("State/Province", "*County or Region*", null, null, "Depends on context.");
					AddUK("State/Prov", "*County or Region*", null, null, "Depends on context.");
					AddUK("Zip/Postal Code", "Postcode", null, null, "");
					AddUK("Zip", "Postcode", new[] {"*.zip", "Zip File", "ZIP File", "Unzip", "Zip/Postal Code"}, null, "");

					// These fragment entries, and the single-letter entry after them, come after
					// all the whole-word entries; the shorter the source text, the longer its
					// exception list tends to be.
					AddUK("liz", "lis", null, null, "'z' verbs - Finalize, Initializing, etc.");
					AddUK("miz", "mis", null, null, "'z' verbs - Customize, Minimize, etc.");
					AddUK("niz", "nis", null, null, "'z' verbs - Synchronize, Recognize, etc.");
					AddUK("riz", "ris", new[] {"Arizona", "Horiz.", "Horizon", "Parameteriz"}, null, "'z' verbs - Authorize, Summarize, etc.");
					// The broadest entry, a single letter, carries the longest exception list.
					AddUK("Z", "S", new[] { "Size", "Sizing", "Zip", "Zero", "Wizard", "Amazon",
					                        "Arizona", "Zoom", "Zone", "CSZ", "Trapezoid", "Frieze", "Hazard", "Bronze", "Horz", "Horiz",
					                        "Terrazzo", "* z)", "z     =", "z    =", "Parameteriz", "+Z", "Bezel", "Freeze",
					                        "Credenza", "Razor", "Gazebo", "Glaz", "Puzzle", "Froz"}, null, "To catch any 'z' verbs not handled elsewhere");

					// These are last for a reason!
					AddUK("\\$", "ι", null, null, "");	// Put last so we don't replace all $'s with ι's
					}

				return _uk;
				}
			}

		/// <summary>
		/// Appends to _uk; only valid while the getter is filling the list, since _uk is null
		/// before that.
		/// </summary>
		private static void AddUK(string us, string uk, string[] exceptions, string[] approved, string notes)
			{
			_uk.Add(new FullTranslationInfo(us, uk, exceptions, approved, notes));
			}

		/// <summary>
		/// Built lazily and cached in _au, like TranslationsUK. Many source terms are outputs of
		/// the UK table (UK turns "Estimator" into "Surveyor" and "Claim Number" into "Claim
		/// Reference", and these map to "Assessor" and "Claim Number" here). Others, such as
		/// "Labor" and "Estimator", are US terms, so the source column holds both kinds.
		/// </summary>
		public static List<FullTranslationInfo> TranslationsAU
			{
			get
				{
				if (_au == null)
					{
					_au = new List<FullTranslationInfo>();

					// Long strings that we don't want partial replacements of.
					AddAU("City", "Suburb", new[] {"Capacity", "Electricity", "Opacity", "Velocity"}, null, "");
					AddAU("Surveyor", "Assessor", null, null, "");
					AddAU("Subcontractor", "Builder", null, null, "");
					AddAU("Contractor", "Builder", null, null, "");
					AddAU("Claim Ref.", "Claim No.", null, null, "");
					AddAU("Claim Reference", "Claim Number", null, null, "");
					AddAU("Household", "Personal Insurance", null, null, "");
					AddAU("Commercial", "Commercial Insurance", null, null, "");
					AddAU("Initial Coverage", "Inception Date", null, null, "");
					AddAU("Initial Coverage:", "Inception Date:", null, null, "");
					AddAU("Policy Dates", "Effective Dates", null, null, "");
					AddAU("Policy Dates:", "Effective Dates:", null, null, "");
					AddAU("Reserve", "Initial Reserve", new[] {"Preserve"}, null, "");
					AddAU("Tax Jurisdiction", "GST", null, null, "");
					AddAU("VAT Level", "GST", null, null, "");
					AddAU("Labor Burden", "Labour Burden", null, null, "");
					AddAU("Sales Taxes are", "GST is", null, null, "");
					AddAU("Sales Taxes", "GST", null, null, "");
					AddAU("Sales Tax", "GST", null, null, "");
					AddAU("Labor Minimum", "Labour Minimum", null, null, "");
					AddAU("Labor", "Labour", new[] {"Collaborate", "Collaboration", "Collaborator"}, null, "");
					AddAU("VAT", "GST", new[] {"Activate", "Activated", "Activation", "Conservatory", "Elevate", "Elevated", "Elevation", "Elevator", "Excavate", "Excavated", "Excavation", "Preservation", "Private", "Renovation", "Reservation"}, null, "");
					AddAU("Estimator", "Assessor", null, null, "");
					AddAU("Pound", "Dollar", new[] {"Expound"}, null, "");
					AddAU("Project Management", "Claim Plan", null, null, "");
					AddAU("Project Man.", "Claim Plan", null, null, "");
					AddAU("Proj Man", "Claim Plan", null, null, "");
					AddAU("Policy Ref.", "Policy No.", null, null, "");
					AddAU("Policy Reference", "Policy Number", null, null, "");
					AddAU("Peril", "Loss", null, null, "");
					AddAU("Square Foot", "Square Metre", null, null, "");
					AddAU("Square Feet", "Square Metres", null, null, "");
					AddAU("Square Footage", "Square Metreage", null, null, "");
					AddAU("Footage", "Metreage", null, null, "");
					AddAU("Foot", "Metre", null, null, "");
					AddAU("Feet", "Metres", null, null, "");
					}

				return _au;
				}
			}

		/// <summary>
		/// Stores the source term in the US field, which is why GetAUTranslationList shows it in
		/// the first column.
		/// </summary>
		private static void AddAU(string uk, string au, string[] exceptions, string[] approved, string notes)
			{
			_au.Add(new FullTranslationInfo(uk, au, exceptions, approved, notes));
			}
		// ******************** fields ********************
		private static string _culture = "en-US";
		/// <summary>
		/// Shared set of uppercase same-as-English keys, replaced by InitializeDictionary and grown
		/// by FlagIfSameAsEnglish. It starts empty, so nothing counts as same-as-English until a
		/// French or Spanish culture is initialized. Values are notes, null when there is none.
		/// </summary>
		private static Dictionary<string, object> _sameAsEnglish = new Dictionary<string, object>();

		/// <summary>
		/// Characters which we will trim off the front and ends of strings, as well as replace all whitespace with
		/// empty strings, when comparing English values to other culture values for SAME_AS_ENGLISH comparison or logging.
		/// Basically, these characters will be ignored for comparison purposes.
		/// </summary>
		private static readonly char[] trim = {':', '.', '*', '=', ' ', '/'};
		/// <summary>
		/// Word boundaries for ContainsSameAsEnglish; any other punctuation stays part of a word,
		/// so "ZONE," is a different word from "ZONE".
		/// </summary>
		private static char[] _separators = {'(', ')', '{', '}', ' '};

		// We use special chars so users can come to us and tell us that translation isn't correct.
		// We can see special chars in default font - standard chars have boxes instead
		// But if an alphabetic char is translated and we don't give it a special char, we'll have problems.
		[NotNull]
		private static readonly Dictionary<char, string> _indicators = new Dictionary<char, string>
			{
			{'A', "ā"},
			{'B', "β"},
			{'C', "ć"},
			{'D', "Δ"},
			{'E', "ē"},
			{'F', "Φ"},
			{'G', "Γ"},
			{'H', "η"},
			{'I', "ĩ"},
			{'J', "ї"},
			{'K', "δ"},
			{'L', "λ"},
			{'M', "μ"},
			{'N', "п"},
			{'O', "ō"},
			{'P', "Π"},
			{'Q', "Ω"},
			{'R', "λ"},
			{'S', "Σ"},
			{'T', "Θ"},
			{'U', "ū"},
			{'V', "Λ"},
			{'W', "Ψ"},
			{'X', "ξ"},
			{'Y', "г"},
			{'Z', "ζ"},
			};

		/// <summary>
		/// Words that stay the same in both French and Spanish, merged into the set for fr-CA and
		/// es-MX. Keys are uppercase like every other key in the set; a value, when present, is a
		/// note that GetSameAsEnglishList exports. Keys containing spaces can only match as whole
		/// text through SameAsEnglish, since ContainsSameAsEnglish splits on spaces.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, object> _frenchAndSpanish = new Dictionary<string, object>
			{
				{"ACT", "ABBREVIATION FOR ACTIVITY"},
				{"AUTO", null},
				{"BASE", null},
				{"CAT", "ABBREVIATION FOR CATEGORY"},
				{"EBRCB", null},
				{"ENGLISH", null},
				{"EXTERIOR", null},
				{"FRANΓAIS", null},
				{"ESPAΡOL", null},
				{"EXCEL", null},
				{"FINAL", null},
				{"HTML", null},
				{"INFO", null},
				{"ISO CLAIMSEARCH", null},
				{"MACRO", null},
				{"N/A", null},
				{"NORMAL", null},
				{"ORIGINAL", null},
				{"PDF", "PORTABLE DOCUMENT FILE"},
				{"PI", "AS IN 3.14159..."},
				{"RDF", null},
				{"RTF", "RICH TEXT FORMAT"},
				{"SKETCH", null},
				{"SMARTLIST", null},
				{"TIFF", null},
				{"TOTAL", null},
				{"TRIPLE", null},
				{"TXT", null},
				{"UPP", null},
				{"VARIABLE", null},
				{"LORDEVEX", null},
				{"FENDANEX", null},
				{"XPERTS", null},
				{"ZOOM", "WHEN USED ALONE - ZOOM IN AND ZOOM OUT BOTH HAVE TRANSLATIONS"}
			};

		/// <summary>
		/// French-only words, copied for fr-CA; no key may repeat a key of _frenchAndSpanish,
		/// because CombineHashtables merges with Add.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, object> _french = new Dictionary<string, object>
			{
				// There are words that are the same in French and English that we have decided not to translate.
				{"ACTION", null},
				{"AGENT", null},
				{"ALABAMA", null},
				{"ALASKA", null},
				{"ALBERTA", null},
				{"AMERICAN EXPRESS", null},
				{"ANGLE", null},
				{"ARIZONA", null},
				{"ARKANSAS", null},
				{"AUDITORIUM", null},
				{"BIDET", null},
				{"CABINET", null},
				{"CALC", null},
				{"CANADA", null},
				{"CASCADE", null},
				{"CATASTROPHE", null},
				{"CAUSE", null},
				{"CC", "(FOR EMAIL)"},
				{"CERTIFICATION", null},
				{"CHANDELIER", null},
				{"CLIENT", null},
				{"CODE", null},
				{"COLORADO", null},
				{"COMMERCIAL", null},
				{"COMMODE", null},
				{"COMPOSITION", null},
				{"CONDITION", null},
				{"CONFIGURATION", null},
				{"CONNECTICUT", null},
				{"CONSTRUCTION", null},
				{"CONTACT", null},
				{"CONTRACTOR", null},
				{"DATE", null},
				{"DELAWARE", null},
				{"DEMO", null},
				{"DESCRIPTION", null},
				{"DESTINATION", null},
				{"DIMENSION", null},
				{"DIRECTION", null},
				{"DISCOVER", "CREDIT CARD"},
				{"DISPOSITION", null},
				{"DIVISION", null},
				{"DOCUMENT", null},
				{"DOUBLE", null},
				{"DUPLEX", null},
				{"ELLIPSE", null},
				{"ESC", "KEYBOARD KEY"},
				{"EXCELLENT", null},
				{"EXEMPT", null},
				{"EXP", "ABBREVIATION FOR EXPIRES"},
				{"EXPLOSION", null},
				{"EXT", "ABBREVIATION FOR EXTENSION"},
				{"FORMAT", null},
				{"GARAGE", null},
				{"GALLON", null},
				{"HORIZONTAL", null},
				{"HRS", "ABBREVIATION FOR HOURS"},
				{"ID", null},
				{"IDAHO", null},
				{"ILLINOIS", null},
				{"INDIANA", null},
				{"INDEX", null},
				{"INDIGO", null},
				{"IMAGE", null},
				{"INFORMATION", null},
				{"INSPECTION", null},
				{"IOWA", null},
				{"ITEM", null},
				{"KANSAS", null},
				{"KENTUCKY", null},
				{"KEY", null},
				{"LATITUDE", null},
				{"LONGITUDE", null},
				{"M/M", "ABBREVIATION FOR MARGIN AND MARKUP"},
				{"MAINE", null},
				{"MANATOBA", null},
				{"MARYLAND", null},
				{"MASONITE", null},
				{"MASSACHUSETTES", null},
				{"MASTER CARD", null},
				{"MAT", "ABBREVIATION FOR MATERIAL"},
				{"MAX", "ABBREVIATION FOR MAXIMUM"},
				{"MAXIMUM", null},
				{"MEMBRANE", null},
				{"MESSAGE", null},
				{"MICHIGAN", null},
				{"MINNESOTA", null},
				{"MINIMUM", null},
				{"MINUTE", null},
				{"MISSISSIPPI", null},
				{"MISSOURI", null},
				{"MODIFICATION", null},
				{"MODULE", null},
				{"MONTANA", null},
				{"MULTIPLE", null},		// There are technically two translations, but I'm not sure which we should use.
				{"<MULT>", null},
				{"NEBRASKA", null},
				{"NEVADA", null},
				{"NEW HAMPSHIRE", null},
				{"NEW JERSEY", null},
				{"NEW YORK", null},
				{"NOTE", null},
				{"NOTIFICATION", null},
				{"NUNAVUT", null},
				{"OHIO", null},
				{"OK", null},
				{"OKLAHOMA", null},
				{"ONTARIO", null},
				{"OPTION", null},
				{"ORANGE", null},
				{"OREGON", null},
				{"ORIENTATION", null},
				{"PAGE", null},
				{"PALETTE", null},
				{"PERSONNEL", null},
				{"PHASE", null},
				{"PHOTO", null},
				{"PIXELS", null},
				{"PLACE", null},
				{"PORT", null},
				{"PORTRAIT", null},
				{"POSITION", null},
				{"PROFIT", null},
				{"PROVINCE", null},
				{"PUERTO RICO", null},
				{"QUESTION", null},
				{"RE-INSPECTION", null},
				{"RECON", "ABBREVIATION FOR RECONSTRUCTION"},
				{"RECTANGLE", null},
				{"RHODE ISLAND", null},
				{"ROSE", null},
				{"SASKATCHEWAN", null},
				{"SECTION", null},
				{"SEGMENT", null},
				{"SERVICE", null},
				{"SESSION", null},
				{"SIMPLE", null},
				{"SKU", null},
				{"SOLUTION", null},
				{"SOURCE", null},
				{"STANDARD", null},
				{"STOCK", null},
				{"STRUCTURE", null},
				{"STUCCO", null},
				{"STYLE", null},
				{"SUBROGATION", null},
				{"SUGGESTION", null},
				{"SURFACE", null},
				{"TAXES", null},
				{"TAXI - TRAIN", null},
				{"TEAL", null},
				{"TENNESSEE", null},
				{"TEST", null},
				{"TEXAS", null},
				{"TEXTURE", null},
				{"THERMOSTAT", null},
				{"TONNAGE", null},
				{"TRIANGLE", null},
				{"TURQUOISE", null},
				{"TYPE", null},
				{"USAGE", null},
				{"UTAH", null},
				{"VALUATION", null},
				{"VARIATION", null},
				{"VERMONT", null},
				{"VERSION", null},
				{"VERTICAL", null},
				{"VIOLET", null},
				{"VISA", null},
				{"VOLUME", null},
				{"WASHINGTON", null},
				{"WISCONSIN", null},
				{"WYOMING", null},
				{"X", "REDUCED PHONE EXTENSION"},
				{"ZONE", null}
			};

		/// <summary>
		/// Spanish-only words, copied for es-MX, under the same rule of no overlap with
		/// _frenchAndSpanish.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, object> _spanish = new Dictionary<string, object>
			{
				// There are terms that are the same in English and Spanish that we have decided not to translate.
				{"ACV", null},
				{"APS", null},
				{"AUDIO", null},
				{"BPP", null},
				{"BSP", "AS IN BACKSPACE"},
				{"CLR", "AS IN CLEAR"},
				{"CMU", null},
				{"COLOR", null},
				{"DEPR", "DEPRECIATION"},
				{"DEPT", "AS IN DEPARTMENT"},
				{"DESC", "AS IN DESCRIPTION"},
				{"E-MAIL", null},
				{"EMAIL", null},
				{"EDITOR", null},
				{"ERROR", null},
				{"FAX", null},
				{"FRV", null},
				{"GENERAL", null},
				{"HOTEL", null},
				{"HSB", null},
				{"INDUSTRIAL", null},
				{"INTERIOR", null},
				{"MANUAL", null},
				{"MATERIAL", null},
				{"MOTEL", null},
				{"NO", null},
				{"PERSONAL", null},
				{"RCV", null},
				{"REAL", null},
				{"RECTANGULAR", null},
				{"RGB", "AS IN RED/GREEN/BLUE"},
				{"SAUNA", null},
				{"SEL", "ABBREVIATION FOR SELECTOR"},
				{"SELECTOR", null},
				{"SMART OBJECT", null},
				{"SUB TOTAL", null},
				{"T  E", "T & E"},
				{"TRAPEZOIDAL", null},
				{"TRIANGULAR", null},
			};
		}
	}
