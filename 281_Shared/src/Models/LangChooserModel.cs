/*
 * Builds the list of cultures the product offers, drops three culture keys, sorts the rest by
 * native name ignoring case, and tracks which one is selected. The constructor first runs
 * GenerateAvailableFormat, which fills _availableCultureItems and DisplayNameArray in the same
 * sorted order and selects the default culture. It then moves the selection to the culture code
 * stored in preferences when that code is in the list. Index and name lookups return an empty
 * string, null or -1 for anything outside the list instead of throwing.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Util;
using Jalterel.Core.ResourceStrings;
using CultureItem = Core.Sys.CultureItem;

namespace Shared.Models
{
    public class LangChooserModel
    {
        /// <summary>
        /// Position in _availableCultureItems of the selected culture; the CurrentIndex setter
        /// keeps it inside the list's bounds.
        /// </summary>
        private int _currentIndex;
		private List<CultureItem> _availableCultureItems;
		public string[] DisplayNameArray { get; private set; }

		/// <summary>
		/// Culture name of the selected item, such as en-US; CurrentLanguageCode and
		/// CurrentCountryCode are both cut from this value.
		/// </summary>
		public string CurrentCultureCode
		{
			get
			{
				return _availableCultureItems[_currentIndex].CultureInfo.Name;
			}
		}

        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                // Values outside 0..Count-1 are ignored without error, so setting -1 or Count
                // leaves the previous selection in place.
                if (value > -1 && value < _availableCultureItems.Count)
                {
                    _currentIndex = value;
                }
            }
        }

        public int DefaultIndex
        {
            get
            {
                // Falls back to 1 when the preferred culture is absent; the loop has no break, so
                // a later match would replace an earlier one.
                int defaultIndex = 1;
		        // Which English culture counts as the default depends on RegionUtil.IsGlobal.
		        var defaultCulture = RegionUtil.IsGlobal ? "en-GB" : "en-US";

                for (var i = 0; i < _availableCultureItems.Count; i++)
                {
					if (_availableCultureItems[i].CultureInfo.Name == defaultCulture)
                    {
                        defaultIndex = i;
                    }
                }

                return defaultIndex;
            }
        }

        public string DefaultCultureCode
		{
			get
				{
				return GetCultureCode(DefaultIndex);
			}
        }

		public string CurrentLanguageCode
		{
			get
			{
				return GetLanguageCode(CurrentCultureCode);
			}
		}

		public string CurrentCountryCode
		{
			get
			{
				return GetCountryCode(CurrentCultureCode);
			}
		}

		public List<string> AvailableCultureItems
		{
			get
			{
				var availableCultureItems = new List<string>();
				foreach (var cultureItem in _availableCultureItems)
				{
					availableCultureItems.Add(cultureItem.CultureInfo.DisplayName);
				}

				return availableCultureItems;
			}
		}

		public List<string> AvailableCultureCodes
		{
			get
			{
				var availableCultureCodes = new List<string>();
				foreach (var cultureItem in _availableCultureItems)
				{
					availableCultureCodes.Add(cultureItem.CultureInfo.Name);
				}

				return availableCultureCodes;
			}
		}

        public LangChooserModel()
        {
            var preferences = FactoryManager.PreferenceFactory.Create();
            // Read before GenerateAvailableFormat runs so that the stored code can override the
            // default selection it sets.
            var lastCultureCode = preferences.CultureCode;
            GenerateAvailableFormat();
            var index = GetIndexFromCultureCode(lastCultureCode);
            // -1 means the stored code is empty or not offered, so the default selected by
            // GenerateAvailableFormat stays.
            if (index != -1)
            {
                CurrentIndex = index;
            }
        }

        /// <summary>
        /// Takes the first two characters, so fr-FR gives fr; null or empty gives an empty string.
        /// </summary>
        public static string GetLanguageCode(string cultureCode)
        {
            return !String.IsNullOrEmpty(cultureCode) ? cultureCode.Substring(0, 2) : String.Empty;
        }

        public static string GetCountryCode(string cultureCode)
        {
            // Takes the two characters starting at index 3, so fr-FR gives FR; the code is
            // expected in the five-character xx-YY form.
            return !String.IsNullOrEmpty(cultureCode) ? cultureCode.Substring(3, 2) : String.Empty;
        }

        private void GenerateAvailableFormat()
        {
            _availableCultureItems = new List<CultureItem>();
            var availableFormats = Language.GetSpecificCulturesAllowedInProduct(RegionUtil.IsGlobal);
            // Done before DisplayNameArray is sized so that the array length matches the cultures
            // actually kept.
            RemoveExtraCultures(availableFormats);

            DisplayNameArray = new string[availableFormats.Count];
            foreach (var pair in availableFormats)
            {
                _availableCultureItems.Add(pair.Value);
            }
            // Sorting happens before DisplayNameArray is filled, so DisplayNameArray[i] and
            // _availableCultureItems[i] always describe the same culture, which the index lookups
            // depend on.
            _availableCultureItems.Sort(CompareCultureItems);

            for (var i = 0; i < _availableCultureItems.Count; i++)
            {
				DisplayNameArray[i] = _availableCultureItems[i].CultureInfo.NativeName;
            }

            // Default selection only; the constructor may replace it with the stored preference.
            CurrentIndex = DefaultIndex;
        }

        private int CompareCultureItems(CultureItem item1, CultureItem item2)
        {
			// Case-insensitive comparison of native names, so the list order follows what the user
			// sees in DisplayNameArray.
			return String.Compare(item1.CultureInfo.NativeName, item2.CultureInfo.NativeName, true);
        }

		// Remove culture items from the available list that we no longer allow in the product.
		public static void RemoveExtraCultures(Dictionary<string, CultureItem> availableFormats)
		{
			// Dictionary.Remove returns false for an absent key, so missing entries are skipped;
			// whether a key matches depends on the dictionary's key comparer.
			availableFormats.Remove("DE-AT");
			availableFormats.Remove("DE-CH");
			availableFormats.Remove("FR-CH");
		}

        public string GetCultureCode(int formatIndex)
        {
            if (formatIndex < 0 || formatIndex > _availableCultureItems.Count - 1)
            {
                return string.Empty;
            }

			return _availableCultureItems[formatIndex].CultureInfo.Name;
        }

		public string GetDisplayName(int formatIndex)
        {
			if (formatIndex < 0 || formatIndex > _availableCultureItems.Count - 1)
			{
				return string.Empty;
			}

			return _availableCultureItems[formatIndex].CultureInfo.NativeName;
        }

        public string GetCultureCodeFromDisplayName(string displayName)
        {
            if (!String.IsNullOrEmpty(displayName))
            {
				for (var i = 0; i < _availableCultureItems.Count; i++)
                {
					// Exact, case-sensitive match against NativeName, the same text
					// DisplayNameArray shows.
					if (_availableCultureItems[i].CultureInfo.NativeName == displayName)
                    {
						return _availableCultureItems[i].CultureInfo.Name;
                    }
                }
            }

            return string.Empty;
        }

		public int GetIndexFromCultureCode(string cultureCode)
		{
			if (!String.IsNullOrEmpty(cultureCode))
			{
				for (var i = 0; i < _availableCultureItems.Count; i++)
				{
					if (_availableCultureItems[i].CultureInfo.Name == cultureCode)
					{
						return i;
					}
				}
			}

			return -1;
		}

		public int GetIndexFromDisplayName(string displayName)
		{
			if (!String.IsNullOrEmpty(displayName))
			{
				for (var i = 0; i < _availableCultureItems.Count; i++)
				{
					if (_availableCultureItems[i].CultureInfo.NativeName == displayName)
					{
						return i;
					}
				}
			}

			return -1;
        }

        public int GetIndexFromLanguage(string languageCode)
        {
	        if (!string.IsNullOrEmpty(languageCode))
            {
				for (var i = 0; i < _availableCultureItems.Count; i++)
		        {
			        // Compares the two-letter language, so when several cultures share a language
			        // (en-GB and en-US) the first in native-name order wins.
			        if (_availableCultureItems[i].CultureInfo.TwoLetterISOLanguageName == languageCode)
			        {
				        return i;
			        }
                }
            }

            return -1;
        }

        public CultureItem GetCultureItem(int currentIndex)
        {
            // Returns null outside the list, so callers must check the result before using it.
            if (currentIndex < 0 || currentIndex > _availableCultureItems.Count - 1)
            {
                return null;
            }

            return _availableCultureItems[currentIndex];
        }
    }
}
