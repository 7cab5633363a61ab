using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Core.Sys;


namespace Core.Data.Search
{
    /// <summary>
    /// Options for the xCentral search module.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SearchOptions : IEquatable<SearchOptions>, ICustomBinarySerializable
    {
        /// <summary>
        /// The prefix for the department option that excludes the specified departments.
        /// </summary>
        public const string EXCLUDE_DEPTS_PREFIX = "NOT,";

        /// <summary>
        /// We use an unusual delimiter during the querystring encoding to avoid clashes.
        /// </summary>
        private const string SEPARATOR = "|||";


        /// <summary>
        /// We have to make a field so that when we serialize it
        /// something sensible happens. If we did an auto-generated prop
        /// then countrytype would be stored in an additional backing field.
        /// </summary>
        private CountryType _countryType = CountryType.USA;

        /// <summary>
        /// Backing field for SearchString.
        /// </summary>
        private string _searchString;

        /// <summary>
        /// Backing field for SearchCategory.
        /// </summary>
        private string _searchCategory;

        /// <summary>
        /// Backing field for SearchDepartments.
        /// </summary>
        private string _searchDepartments;

        /// <summary>
        /// Used to persist the search string query
        /// </summary>
        private string _originalCleanSearchString;

        /// <summary>
        /// Backing field for <see cref="FeatureFilters" />
        /// </summary>
        private List<FeatureFilterTuple> _featureFilters;


        /// <summary>
        /// Gets or sets the country to be used for all monetary calculations.
        /// </summary>
        /// <value>The type of the country.</value>
        [DataMember]
        public CountryType CountryType
        {
            get { return _countryType; }
            set { _countryType = value; }
        }

        /// <summary>
        /// Gets or sets the string to search for.
        /// </summary>
        /// <value>The search query.</value>
        [NotNull, DataMember]
        public string SearchString
        {
            // A null backing value is replaced by an empty string on first read, so this getter
            // never returns null. SearchCategory and SearchDepartments follow the same rule.
            get { return _searchString ?? (_searchString = String.Empty); }
            set { _searchString = value; }
        }

        /// <summary>
        /// Gets or sets the Clean search string that has not changes not been changed from the original entry
        /// </summary>
        [NotNull, DataMember]
        public string OriginalCleanSearchString
        {
            get { return _originalCleanSearchString; }
            set { _originalCleanSearchString = value; }
        }

        /// <summary>
        /// Gets or sets the category from the categories catalog.
        /// </summary>
        /// <value>The search category.</value>
        [NotNull, DataMember]
        public string SearchCategory
        {
            get { return _searchCategory ?? (_searchCategory = String.Empty); }
            set { _searchCategory = value; }
        }

        /// <summary>
        /// Gets or sets the Profile Code.
        /// </summary>
        /// <value>The Profile Code of the items to be filtered.</value>
        [NotNull, DataMember]
        public string ProfileCode { get; set; }

        /// <summary>
        /// Gets or sets the selector within a category.
        /// </summary>
        /// <value>The search selector.</value>
        [DataMember, CanBeNull]
        public string SearchSelector { get; set; }

        /// <summary>
        /// Gets the begin range for a price search.
        /// </summary>
        /// <value>The begin price range.</value>
        [DataMember]
        public decimal BeginPriceRange { get; private set; }

        /// <summary>
        /// Gets the end range for a price search.
        /// </summary>
        /// <value>The end price range.</value>
        [DataMember]
        public decimal EndPriceRange { get; private set; }

        /// <summary>
        /// Determines whether given the current state of the options, must check cache
        /// </summary>
        public bool CheckCache { get { return ShouldCheckCache(); } }

        /// <summary>
        /// Gets or sets the list of departments to search in.
        /// The empty string indicates all departments.
        /// You can also specify the departments to exclude by using the "NOT," prefix, e.g. "NOT,1,2,3".
        /// </summary>
        [NotNull, DataMember]
        public string SearchDepartments
        {
            get { return _searchDepartments ?? (_searchDepartments = String.Empty); }
            set { _searchDepartments = value; }
        }

        /// <summary>
        /// Gets or sets a list of key/value tuples that are used for filtering searches based any feature,
        /// not just department.  If this list is null, or the keys do not have any valid description
        /// then the results are not filtered on department.
        /// <para>
        /// If the key is not a valid feature name or is a disabled feature, it is ignored.
        /// </para>
        /// </summary>
        [NotNull]
        public List<FeatureFilterTuple> FeatureFilters { get { return _featureFilters ?? (_featureFilters = new List<FeatureFilterTuple>()); } set { _featureFilters = value; } }

        /// <summary>
        /// Gets or sets the current hierarchy level of the element currently being searched for replacement.
        /// When set to the default value (0), the overall search result will contain replacement candidates from all
        /// levels of the hierarchy. This is the default behavior.
        /// <para>
        /// When set to any other value (excluding 7184, which indicates the PRICE LIST category),
        /// the results will only contain replacement candidates from the specified hierarchy level.
        /// </para>
        /// <para>
        /// When set to 7184 (indicating a truly generic PRICE LIST item that is not based on any other item in the hierarchy), the results
        /// will contain replacement candidates from all levels of the hierarchy, and the ZENLELIX search will also be performed.
        /// </para>
        /// </summary>
        public decimal CurrentHierarchyLevel { get; set; }

        /// <summary>
        /// Gets or sets the Status property to display only active items based on a hierarchy of levels in search results
        /// </summary>
        public bool ShowOnlyActive { get; set; }

        /// <summary>
        /// Use this option to force match (or mismatch) the results' brand against CurrentHierarchyLevel
        /// <para>
        /// When set to null (default), brands don't need to be considered.
        /// "true" - force results to match the current brand parameter passed in; discard non-matching results
        /// "false" - force results to NOT match the current brand;  discard matching results
        /// </para>
        /// </summary>
        public bool? MatchByBrand { get; set; }

        /// <summary>
        /// Use this option to get more results when MatchByBrand is set to true. The criteria changes to match the first 3-5 characters of the current brand name only.
        /// </summary>
        public bool MatchByBrandFamily { get; set; }

        /// <summary>
        /// This is the preferred culture that a result should be matched against if possible, when the user is adding a new item.
        ///  The time zone is used here, however in a similar scenario as the time zone is in, in that the culture should only change
        ///  when a new search result is being added to the active file
        /// </summary>
        public CultureInfo PreferredCulture { get; set; }

        /// <summary>
        /// These are alternate cultures that a result should be matched against if the preferred culture does not yeild any results,
        /// when the user is adding a new item. Like the preferred culture, these are only recomputed when a new search result is being added to the active file.
        /// </summary>
        public List<CultureInfo> AlternateCultures { get; set; }


        public SearchOptions()
        {
            SearchString = string.Empty;
            // This constructor sets departments to "*", while the four-argument constructor leaves
            // it unset, so that one reads as an empty string.
            SearchDepartments = "*";
            PreferredCulture = Cultures.CurrentInfo;
            AlternateCultures = new List<CultureInfo>();
        }

        public SearchOptions(string category, string searchString)
            : this(category, string.Empty, searchString)
        {

        }

        public SearchOptions(string category, string selector, string searchString)
            : this()
        {
            SearchString = searchString;
            SearchCategory = category;
            SearchSelector = selector;
        }

        /// <summary>
        /// Default constructor for the SearchOptions object.
        /// </summary>
        /// <param name="searchString">The string to search for.</param>
        /// <param name="category">The category from the categories catalog.</param>
        /// <param name="profile">The price list profile code.</param>
        /// <param name="showOnlyActive">Whether search results should be filtered on StatusCode="ACT".</param>
        public SearchOptions([NotNull] string searchString, string category, string profile, bool showOnlyActive)
        {
            SearchString = searchString;
            SearchCategory = category;
            ProfileCode = profile;
            ShowOnlyActive = showOnlyActive;
        }

        /// <summary>
        /// Clone an Existing SearchOptions Object
        /// </summary>
        /// <param name="other"></param>
        public SearchOptions(SearchOptions other)
        {
            BeginPriceRange = other.BeginPriceRange;
            CountryType = other.CountryType;
            CurrentHierarchyLevel = other.CurrentHierarchyLevel;
            EndPriceRange = other.EndPriceRange;
            // FeatureFilters gets a new list, so the two objects can add or remove filters
            // independently; the tuple objects themselves are shared. AlternateCultures is shared
            // as the same list.
            FeatureFilters = new List<FeatureFilterTuple>(other.FeatureFilters);
            MatchByBrand = other.MatchByBrand;
            MatchByBrandFamily = other.MatchByBrandFamily;
            OriginalCleanSearchString = other.OriginalCleanSearchString;
            ProfileCode = other.ProfileCode;
            SearchCategory = other.SearchCategory;
            SearchDepartments = other.SearchDepartments;
            SearchSelector = other.SearchSelector;
            SearchString = other.SearchString;
            ShowOnlyActive = other.ShowOnlyActive;
            PLSearchType = other.PLSearchType;
            NonEnglishBasedPL = other.NonEnglishBasedPL;
            PreferredCulture = other.PreferredCulture;
            AlternateCultures = other.AlternateCultures;
        }

        public string Brand
        {
            get
            {
                // Returns the value of the first "Brand" filter only; later entries with the same
                // description are ignored.
                var val = FeatureFilters.FirstOrDefault(f => f.Description == "Brand");
                if (val == null)
                    return null;
                return val.Value;
            }
        }

        public void FilterOnlyByBrand(string brand)
        {
            // Selecting a brand drops all price and feature filters, so only the brand remains.
            // Passing null leaves no filters at all.
            BeginPriceRange = 0;
            EndPriceRange = 0;
            FeatureFilters.Clear();

            if (brand != null)
                FeatureFilters.Add(new FeatureFilterTuple("Brand", brand));
        }

        public string Vendor
        {
            get
            {
                var val = FeatureFilters.FirstOrDefault(f => f.Description == "Vendor");
                if (val == null)
                    return null;
                return val.Value;
            }
        }

        public void FilterOnlyByVendor(string vendor)
        {
            // Same as FilterOnlyByBrand: price and all other feature filters are dropped, and null
            // leaves none.
            BeginPriceRange = 0;
            EndPriceRange = 0;
            FeatureFilters.Clear();

            if (vendor != null)
                FeatureFilters.Add(new FeatureFilterTuple("Vendor", vendor));
        }

        /// <summary>
        /// Zero means "no bound", so a range with both ends at 0 counts as no price filter.
        /// </summary>
        public bool HasPriceRangeFilter { get { return BeginPriceRange > 0 || EndPriceRange > 0; } }

        /// <summary>
        /// The one filter the options carry (FilterOnlyByBrand and FilterOnlyByVendor each drop the
        /// others), as Core.Busi's local MIL search names it.
        /// </summary>
        public enum SearchFilterType
        {
            NONE,
            BRAND,
            VENDOR,
            PRICE,
            // Named by 142 (Ixrerio.MP.EWD: the contents and price list searches), which no version of the enum held; added at the end, no number moved.
            All,
            AndWithSeeAlso,
        }

        public SearchFilterType FilterType
        {
            get
            {
                if (Brand != null)
                    return SearchFilterType.BRAND;
                if (Vendor != null)
                    return SearchFilterType.VENDOR;
                return HasPriceRangeFilter ? SearchFilterType.PRICE : SearchFilterType.NONE;
            }
        }
        public bool HasBrandVendorOrPriceFilter { get { return Brand != null || Vendor != null || HasPriceRangeFilter; } }

        public void FilterOnlyByPrice(decimal begin, decimal end)
        {
            // The feature filters are cleared but the brand and vendor shortcuts live in that
            // list, so they are removed too; AddPriceRangeFilter alone keeps them.
            FeatureFilters.Clear();
            AddPriceRangeFilter(begin, end);
        }

        public void AddPriceRangeFilter(decimal begin, decimal end)
        {
            BeginPriceRange = begin;
            EndPriceRange = end;
        }

        [NotNull, DataMember]
        public PLSearchType PLSearchType { get; set; }

        [DataMember]
        public bool NonEnglishBasedPL { get; set; }

        #region Query string methods

        /// <summary>
        /// This indicates whether Clean query should be checked for reuse
        /// by examining parameters pre-encoding
        /// </summary>
        private bool ShouldCheckCache()
        {
            // Cache is consulted only with no price range and no feature filters. Then, with both
            // category and selector set, the answer is true; otherwise it depends on hierarchy
            // level 0 or 7184.
            if (BeginPriceRange == 0 && EndPriceRange == 0)
            {
                if (FeatureFilters == null || FeatureFilters.Count == 0)
                {
                    if (string.IsNullOrEmpty(SearchCategory) || string.IsNullOrEmpty(SearchSelector))
                        return CurrentHierarchyLevel == 0 || CurrentHierarchyLevel == 7184;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Encode the feature filter and comparison filter items into their own url-segments
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public string UrlEncodeFeatureFilter()
        {
            if (FeatureFilters == null)
                return "";

            List<string> feat = new List<string>();

            foreach (var segment in FeatureFilters)
            {
                feat.Add(segment.Description);
                feat.Add(segment.Value);
            }

            // Description and value alternate in one flat list, e.g. Brand/Acme becomes
            // "Brand|||Acme"; a value containing "|||" would shift later pairs.
            return string.Join(SEPARATOR, feat);
        }

        /// <summary>
        /// Decode feature filter from QueryString
        /// </summary>
        /// <param name="encoded"></param>
        public void UrlDecodeFeatureFilter([CanBeNull] string encoded)
        {
            // An empty or null string clears the filters; the getter then returns a new empty
            // list.
            if (string.IsNullOrEmpty(encoded))
            {
                FeatureFilters = null;
                return;
            }

            var strFF = encoded.Split(new[] { SEPARATOR }, StringSplitOptions.None);

            if (strFF.Length == 0)
            {
                FeatureFilters = null;
                return;
            }

            var tupleFilters = new List<FeatureFilterTuple>();

            // Pairs are read two at a time, so an odd number of parts makes strFF[i + 1] throw
            // IndexOutOfRangeException.
            for (var i = 0; i < strFF.Length; i += 2)
                tupleFilters.Add(new FeatureFilterTuple(strFF[i], strFF[i + 1]));

            FeatureFilters = tupleFilters;
        }
        #endregion

        public override string ToString()
        {
            StringBuilder generatedMessage = new StringBuilder("");
            generatedMessage.AppendFormat("({0})", SearchString);
            generatedMessage.AppendFormat(", category={0}", SearchCategory);
            generatedMessage.AppendFormat(", selector={0}", SearchSelector);

            if (FeatureFilters != null && FeatureFilters.Count > 0)
            {
                var featureFilters = new List<string>(FeatureFilters.Count);
                foreach (FeatureFilterTuple ff in FeatureFilters)
                    featureFilters.Add(String.Format("{0}:{1}", ff.Description, ff.Value));
                generatedMessage.AppendFormat(", filtered on features = {0}", string.Join(" and ", featureFilters));
            }
            if (!string.IsNullOrEmpty(ProfileCode))
                generatedMessage.AppendFormat(", profile={0}", ProfileCode);

            return generatedMessage.ToString();
        }

        public override bool Equals(object obj)
        {
            SearchOptions _other = obj as SearchOptions;
            return _other != null && Equals(_other);
        }

        /// <summary>
        /// Compares search string, category, feature filters in order, and profile code. Selector,
        /// price range, departments and country do not take part.
        /// </summary>
        public bool Equals([NotNull] SearchOptions other)
        {
            // don't check CountryType, since the SearchThread will set it automatically.
            // don't check SearchDepartments either

            bool isEqual = (SearchString == other.SearchString && SearchCategory == other.SearchCategory);

            // check FeatureFilters
            if (isEqual)
            {
                if (FeatureFilters == null)
                {
                    // A null list and an empty list count as equal.
                    isEqual = other.FeatureFilters == null || other.FeatureFilters.Count == 0;
                }
                else if (other.FeatureFilters == null)
                {
                    isEqual = FeatureFilters.Count == 0;
                }
                else if (FeatureFilters.Count != other.FeatureFilters.Count)
                {
                    isEqual = false;
                }
                else
                {
                    checked
                    {
                        for (int i = 0; isEqual && i < FeatureFilters.Count; i++)
                        {
                            // Two null entries at the same index are equal; one null and one
                            // non-null are not.
                            if (FeatureFilters[i] != null || other.FeatureFilters[i] != null)
                            {
                                if (FeatureFilters[i] == null || other.FeatureFilters[i] == null)
                                    isEqual = false;
                                else
                                    isEqual = isEqual && FeatureFilters[i].Description == other.FeatureFilters[i].Description &&
                                              FeatureFilters[i].Value == other.FeatureFilters[i].Value;
                            }
                        }
                    }
                }
            }

            isEqual = isEqual && ProfileCode == other.ProfileCode;

            return isEqual;
        }

        /// <summary>
        /// The hash uses only search string, category and profile code, which Equals compares, so
        /// equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (SearchString != null ? SearchString.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SearchCategory != null ? SearchCategory.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ProfileCode != null ? ProfileCode.GetHashCode() : 0);

                return hashCode;
            }
        }

        /// <summary>
        /// Only search string, category and price range are written; Deserialize must read them in
        /// this same order and every other option is lost.
        /// </summary>
        public void Serialize([NotNull] BinaryWriter writer)
        {
            writer.Write(SearchString);
            writer.Write(SearchCategory, true);
            writer.Write(BeginPriceRange);
            writer.Write(EndPriceRange);
        }

        public void Deserialize([NotNull] BinaryReader reader)
        {
            SearchString = reader.ReadString();
            SearchCategory = reader.ReadString(true);
            BeginPriceRange = reader.ReadDecimal();
            EndPriceRange = reader.ReadDecimal();
        }

        /// <summary>
        /// Simple struct tuple that stores a feature name/value pair
        /// </summary>
        public class FeatureFilterTuple
        {
            /// <summary>
            /// This is the item description NAME that we use xdata.dll inside PriceListItem
            /// to get the correct feature.  This is the internal, generic name.  But this class
            /// provides, among other things, a map of GenericName to TranslatedName.
            /// </summary>
            public string Description;
            /// <summary>
            /// This is the item description VALUE that we can use as a condition for inclusion/exclusion
            /// of items when doing a search.
            /// </summary>
            public string Value;

            public FeatureFilterTuple(string desc, string val)
            {
                Description = desc;
                Value = val;
            }
        }
    }
}
