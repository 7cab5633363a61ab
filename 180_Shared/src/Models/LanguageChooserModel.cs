/*
 * Builds a sorted list of the cultures the product allows for the current region and tracks which
 * one is selected. It also offers lookups between list index, culture code, native display name
 * and two-letter language code. The constructor builds the list, which selects the default
 * culture, and then moves the selection to the culture stored in preferences when that culture is
 * in the list. The index lookups return an empty string, null or -1 for an index or key outside
 * the list instead of throwing. The file also defines ListDisplayItem, the keyed base type that
 * ListModel needs for its items.
 */
using System.Collections.Generic;
using Core.Data;
using Shared.Util;
using Jalterel.Core.ResourceStrings;
using Shared.Managers;

namespace Shared.Models
{
    public class LangChooserModel
    {
        /// <summary>
        /// Native names kept in the same order as _availableCultureItems, so an index means the
        /// same culture in both.
        /// </summary>
        private string[] _localizedLanguagesArray;
        private int _currentIndex;
        private List<CultureItem> _availableCultureItems;

        public string CurrentCultureCode
        {
            // Indexes the list directly, so it needs a non-empty culture list.
            get { return _availableCultureItems[_currentIndex].CultureInfo.Name; }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }

            set
            {
                // Out-of-range values are ignored without error; with 3 cultures, setting 5 or -1
                // keeps the current selection.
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
                //in case we cannot find a match
                int defaultIndex = 1;
                string defaultCulture = RegionUtil.IsGlobal ? "en-GB" : "en-US";
                // The loop does not break, so the last entry whose name equals the regional
                // default is the one returned.
                for (int i = 0; i < _availableCultureItems.Count; i++)
                {
					var availItem = _availableCultureItems [i];
					if (availItem.CultureInfo.Name == defaultCulture)
					{
						defaultIndex = i;
					}
                }
                return defaultIndex;
            }
        }

        public string DefaultCultureCode
        {
            get { return GetCultureCode(DefaultIndex); }
        }

        public string CurrentLanguageCode
        {
            get { return GetLanguageCode(CurrentCultureCode); }
        }

        public string CurrentCountryCode
        {
            get { return GetCountryCode(CurrentCultureCode); }
        }

        public List<string> AvailableCultureItems
        {
            get
            {
                var items = new List<string>();
                foreach (var item in _availableCultureItems)
                {
                    items.Add(item.CultureInfo.DisplayName);
                }
                return items;
            }
        }

        public List<string> AvailableCultureCodes
        {
            get
            {
                var codes = new List<string>();
                foreach (var item in _availableCultureItems)
                {
                    codes.Add(item.CultureInfo.Name);
                }
                return codes;
            }
        }

        public LangChooserModel()
        {
            // Building the list first sets the selection to the default, so a stored culture that
            // is not offered leaves the default selected.
            var prefs = FactoryManager.PreferenceFactory.Create();
            string currentCulture = prefs.CultureCode;
            GenerateAvailableFormat();
            var idx = GetIndexFromCultureCode(currentCulture);
            if (idx != -1)
            {
                CurrentIndex = idx;
            }
        }

        public static string GetLanguageCode(string cultureCode)
        {
            // Assumes a code of the form "fr-CA": "fr-CA" gives "fr", and a non-empty code shorter
            // than two characters makes Substring throw.
            if (!string.IsNullOrEmpty(cultureCode))
            {
                return cultureCode.Substring(0, 2);
            }
            return string.Empty;
        }

        public static string GetCountryCode(string cultureCode)
        {
            if (!string.IsNullOrEmpty(cultureCode))
            {
                // Takes characters 3 and 4, so "fr-CA" gives "CA"; a non-empty code shorter than
                // five characters makes Substring throw.
                return cultureCode.Substring(3, 2);
            }
            return string.Empty;
        }

        private void GenerateAvailableFormat()
        {
            _availableCultureItems = new List<CultureItem>();
            var list = Language.GetSpecificCulturesAllowedInProduct(RegionUtil.IsGlobal);
            // Removed before the display array is sized, so the array length matches the culture
            // list.
            RemoveExtraCultures(list);

            _localizedLanguagesArray = new string[list.Count];
            foreach (var de in list)
            {
                _availableCultureItems.Add(de.Value);
            }

            // Ordered case-insensitively by native name, so the list order follows what the user
            // reads.
            _availableCultureItems.Sort(CompareCultureItems);

            for (int i = 0; i < _availableCultureItems.Count; i++)
            {
                // Filled after sorting so that each display name lines up with its culture's
                // index.
                _localizedLanguagesArray[i] = _availableCultureItems[i].CultureInfo.NativeName;
            }

            // Puts the selection on the regional default; the constructor may then override it
            // with the stored culture.
            CurrentIndex = DefaultIndex;
        }

        private int CompareCultureItems(CultureItem item1, CultureItem item2)
        {
            return string.Compare(item1.CultureInfo.NativeName, item2.CultureInfo.NativeName,
                true);
        }

        public static void RemoveExtraCultures(Dictionary<string, CultureItem> availableFormats)
        {
            // Removing a key the dictionary lacks has no effect, so these calls do not depend on
            // which cultures were returned.
            availableFormats.Remove("DE-AT");
            availableFormats.Remove("DE-CH");
            availableFormats.Remove("FR-CH");
        }

        public string[] DisplayNameArray
        {
            get { return _localizedLanguagesArray; }
        }

        public string GetCultureCode(int formatIndex)
        {
            return formatIndex >= 0 && formatIndex < _availableCultureItems.Count ?
                _availableCultureItems[formatIndex].CultureInfo.Name : string.Empty;
        }

        public string GetDisplayName(int formatIndex)
        {
            return formatIndex >= 0 && formatIndex < _availableCultureItems.Count ?
                _availableCultureItems[formatIndex].CultureInfo.NativeName : string.Empty;
        }

        public string GetCultureCodeFromDisplayName(string displayName)
        {
            if (!string.IsNullOrEmpty(displayName))
            {
                for (int i = 0; i < _availableCultureItems.Count; i++)
                {
                    // Exact, case-sensitive match on the native name; the first match in sorted
                    // order wins.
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
            if (!string.IsNullOrEmpty(cultureCode))
            {
                for (int i = 0; i < _availableCultureItems.Count; i++)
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
            if (!string.IsNullOrEmpty(displayName))
            {
                for (int i = 0; i < _availableCultureItems.Count; i++)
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
                for (int i = 0; i < _availableCultureItems.Count; i++)
                {
                    // Several cultures can share a language, so the one whose native name sorts
                    // first is returned; with "en-GB" and "en-US" both offered, "en" gives
                    // whichever of them comes earlier.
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
            if (currentIndex >= 0 && currentIndex < _availableCultureItems.Count)
            {
                return _availableCultureItems[currentIndex];
            }

            return null;
        }
    }

    /// <summary>
    /// Items are identified and ordered by one string key: equality compares keys, and ordering is
    /// ordinal with the comparison reversed.
    /// </summary>
    public class ListDisplayItem : System.IEquatable<ListDisplayItem>, System.IComparable<ListDisplayItem>
    {
        public string SortKey { get; private set; }

        public ListDisplayItem(string key)
        {
            if (key == null)
            {
                // A null key is rejected here so that Equals and CompareTo can read SortKey
                // without checking it.
                throw new System.ArgumentNullException("key");
            }

            SortKey = key;
        }

        public virtual bool Equals(ListDisplayItem other)
        {
            if (other == null)
            {
                return false;
            }

            // string.Equals is ordinal and case-sensitive, so "Alpha" and "alpha" are different
            // items.
            return SortKey.Equals(other.SortKey);
        }

        public virtual int CompareTo(ListDisplayItem other)
        {
            // The arguments are swapped, so a.CompareTo(b) is negative when b's key sorts before
            // a's: "b".CompareTo("a") is negative, and a standard sort with this comparer gives
            // descending order.
            return string.Compare(other.SortKey, SortKey, System.StringComparison.Ordinal);
        }
    }
}
