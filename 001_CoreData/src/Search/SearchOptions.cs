/*
 * Holds the parameters of a palette search: text, category, selector, departments, feature
 * filters, price range, profile and culture preferences, serialized through DataContract. String
 * properties fall back to empty strings on read, and the filter list is created on first read.
 * Equality and hashing look only at search string, category, feature filters and profile code.
 * ShouldCheckCache decides from price range, filters, category, selector and hierarchy level
 * whether CheckCache is true.
 */
namespace Core.Data.Search
{
    using Core.Sys;
    using Core.Sys.NoRes;
    using Jalterel.Core.Project;
    using Poc.Core.Project.Busi;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Contains search options used for returning palette item docs.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SearchOptions : IEquatable<SearchOptions>
    {
        #region Data Members
        /// <summary>
        /// New options default to Usa; the copy constructor overwrites this with the source's
        /// country.
        /// </summary>
        private CountryType _countryType = CountryType.Usa;
        private string _searchString;
        private string _searchCategory;
        private string _searchDepartments;
        private string _originalCleanSearchString;
        private List<FeatureFilterTuple> _featureFilters;

        [DataMember]
        public CountryType CountryType
        {
            get { return _countryType; }
            set { _countryType = value; }
        }

        [NotNull]
        [DataMember]
        public string SearchString
        {
            // Reading a null backing field stores and returns an empty string, so even after
            // SearchString = null the getter yields "" rather than null.
            get => this._searchString ?? (this._searchString = string.Empty);
            set => this._searchString = value;
        }

        [NotNull]
        [DataMember]
        public string OriginalCleanSearchString
        {
            // Unlike SearchString, this property has no empty-string fallback: the getter returns
            // exactly what was last assigned.
            get => this._originalCleanSearchString;
            set => this._originalCleanSearchString = value;
        }

        [NotNull, DataMember]
        public string SearchCategory
        {
            get => this._searchCategory ?? (this._searchCategory = string.Empty);
            set => this._searchCategory = value;
        }

        [NotNull, DataMember]
        public string ProfileCode { get; set; }

        [CanBeNull, DataMember]
        public string SearchSelector { get; set; }

        /// <summary>
        /// The price bounds have private setters, so only code in this class, such as the copy
        /// constructor, assigns them. Both start at 0, which counts as no bound.
        /// </summary>
        [DataMember]
        public decimal BeginPriceRange { get; private set; }

        [DataMember]
        public decimal EndPriceRange { get; private set; }

        public bool CheckCache => this.ShouldCheckCache();

        [NotNull, DataMember]
        public string SearchDepartments
        {
            // The backing fallback is empty, but the parameterless constructor assigns "*", so new
            // options start with "*" unless a caller overrides it.
            get => this._searchDepartments ?? (this._searchDepartments = string.Empty);
            set => this._searchDepartments = value;
        }

        [NotNull]
        public List<FeatureFilterTuple> FeatureFilters
        {
            get => this._featureFilters ?? (this._featureFilters = new List<FeatureFilterTuple>());
            set => this._featureFilters = value;
        }

        public decimal CurrentHierarchyLevel { get; set; }
        public bool ShowOnlyActive { get; set; }
        public bool? MatchByBrand { get; set; }
        public bool MatchByBrandFamily { get; set; }
        #endregion

        /// <summary>
        /// Sets only the search string, departments and cultures. Category, selector and profile
        /// code stay null; read back, category gives "" while SearchSelector and ProfileCode give
        /// null.
        /// </summary>
        public SearchOptions()
        {
            this.SearchString = string.Empty;
            this.SearchDepartments = "*";
            this.PreferredCulture = Cultures.CurrentInfo;
            this.AlternateCultures = new List<CultureInfo>();
        }

        public SearchOptions(string category, string searchString)
            : this(category, string.Empty, searchString)
        {
        }

        public SearchOptions(string category, string selector, string searchString)
            : this()
        {
            this.SearchString = searchString;
            this.SearchCategory = category;
            this.SearchSelector = selector;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so every property is copied from other.
        /// FeatureFilters gets a new list that holds the same tuple objects, while
        /// AlternateCultures keeps the very same list instance. Reading other's getters also turns
        /// its null strings into empty ones.
        /// </summary>
        public SearchOptions(SearchOptions other)
        {
            this.BeginPriceRange = other.BeginPriceRange;
            this.CountryType = other.CountryType;
            this.CurrentHierarchyLevel = other.CurrentHierarchyLevel;
            this.EndPriceRange = other.EndPriceRange;
            this.FeatureFilters = new List<FeatureFilterTuple>(other.FeatureFilters);
            this.MatchByBrand = other.MatchByBrand;
            this.MatchByBrandFamily = other.MatchByBrandFamily;
            this.OriginalCleanSearchString = other.OriginalCleanSearchString;
            this.ProfileCode = other.ProfileCode;
            this.SearchCategory = other.SearchCategory;
            this.SearchDepartments = other.SearchDepartments;
            this.SearchSelector = other.SearchSelector;
            this.SearchString = other.SearchString;
            this.ShowOnlyActive = other.ShowOnlyActive;
            this.PLSearchType = other.PLSearchType;
            this.NonEnglishBasedPL = other.NonEnglishBasedPL;
            this.PreferredCulture = other.PreferredCulture;
            this.AlternateCultures = other.AlternateCultures;
        }

        /// <summary>
        /// Looks for and returns the brand from the FeatureFilters
        /// </summary>
        public string Brand
        {
            get
            {
                // The first filter whose Description equals "Brand" exactly (case-sensitive) wins;
                // with no such filter the result is null, which HasBrandVendorOrPriceFilter reads
                // as no brand filter.
                var f = this.FeatureFilters.FirstOrDefault(feature => feature.Description == "Brand");
                return f == null ? null : f.Value;
            }
        }

        /// <summary>
        /// Looks for and returns the vendor from the FeatureFilters
        /// </summary>
        public string Vendor
        {
            get
            {
                var f = this.FeatureFilters.FirstOrDefault(feature => feature.Description == "Vendor");
                return f == null ? null : f.Value;
            }
        }

        /// <summary>
        /// Checks to see if a begin or end price range is set.
        /// </summary>
        public bool HasPriceRangeFilter
        {
            // Only positive bounds count here, whereas ShouldCheckCache treats any non-zero bound,
            // including a negative one, as a filter.
            get { return this.BeginPriceRange > 0 || this.EndPriceRange > 0; }
        }

        /// <summary>
        /// Shared logic to determine if this instances has a filter by Brand, Vendor,
        /// or Price Range.
        /// </summary>
        public bool HasBrandVendorOrPriceFilter
        {
            get
            {
                return this.Brand != null || this.Vendor != null || this.HasPriceRangeFilter;
            }
        }

        [NotNull, DataMember]
        public PLSearchType PLSearchType { get; set; }

        [DataMember]
        public bool NonEnglishBasedPL { get; set; }

        #region Private Methods

        /// <summary>
        /// Starts from true and drops to false on the first rule that applies, in this order: a
        /// non-zero price bound, then a non-empty filter list, then a missing category or selector
        /// together with a hierarchy level other than 0 or 7184. Example: no price, no filters,
        /// category "Paint", selector null and level 3 gives false. The same with level 0 gives
        /// true.
        /// </summary>
        private bool ShouldCheckCache()
        {
            bool @bool = true;
            if (this.BeginPriceRange != 0 || this.EndPriceRange != 0)
            {
                @bool = false;
            }
            else if ((this.FeatureFilters != null) && (this.FeatureFilters.Count > 0))
            {
                @bool = false;
            }
            else if (string.IsNullOrEmpty(this.SearchCategory) || string.IsNullOrEmpty(this.SearchSelector))
            {
                if ((this.CurrentHierarchyLevel != 0) && (this.CurrentHierarchyLevel != 7184))
                {
                    @bool = false;
                }
            }

            return @bool;
        }

        #endregion

        /// <summary>
        /// Flattens the filters into alternating description and value strings joined by "|||":
        /// filters Brand=Acme and Vendor=X give "Brand|||Acme|||Vendor|||X". An empty list gives
        /// "", and string.Join turns a null description or value into an empty segment.
        /// </summary>
        [NotNull]
        public string UrlEncodeFeatureFilter()
        {
            if (this.FeatureFilters == null)
            {
                return "";
            }
            
            var filterList = new List<string>();
            foreach (var filter in this.FeatureFilters)
            {
                filterList.Add(filter.Description);
                filterList.Add(filter.Value);
            }

            return string.Join("|||", filterList);
        }

        /// <summary>
        /// Builds a one-line summary such as "(oak), category=Floor, selector=Int, filtered on
        /// features = Brand:Acme and Vendor:X, profile=P1". The feature part is left out when there
        /// are no filters, and the profile part when ProfileCode is null or empty.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder("");

            builder.AppendFormat("({0})", this.SearchString);
            builder.AppendFormat(", category={0}", this.SearchCategory);
            builder.AppendFormat(", selector={0}", this.SearchSelector);
            if (this.FeatureFilters != null && this.FeatureFilters.Count > 0)
            {
                var featureList = new List<string>(this.FeatureFilters.Count);
                foreach (var feature in this.FeatureFilters)
                {
                    featureList.Add(string.Format("{0}:{1}", feature.Description, feature.Value));
                }

                builder.AppendFormat(", filtered on features = {0}", string.Join(" and ", featureList));
            }

            if (!string.IsNullOrEmpty(this.ProfileCode))
            {
                builder.AppendFormat(", profile={0}", this.ProfileCode);
            }

            return builder.ToString();
        }

        public override bool Equals(object obj)
        {
            var searchOptions = obj as SearchOptions;
            return searchOptions != null && this.Equals(searchOptions);
        }

        /// <summary>
        /// Compares search string, category, feature filters in order, and profile code. Selector,
        /// price range and country are ignored, and GetHashCode uses only fields compared here.
        /// </summary>
        public bool Equals([NotNull] SearchOptions other)
        {
            var isAllEqualSoFar = this.SearchString == other.SearchString && this.SearchCategory == other.SearchCategory;

            if (isAllEqualSoFar)
            {
                // The lists count as equal when one is null and the other is null or empty.
                if (this.FeatureFilters == null)
                {
                    isAllEqualSoFar = other.FeatureFilters == null || other.FeatureFilters.Count == 0;
                }
                else if (other.FeatureFilters == null)
                {
                    isAllEqualSoFar = this.FeatureFilters.Count == 0;
                }
                else if (this.FeatureFilters.Count != other.FeatureFilters.Count)
                {
                    isAllEqualSoFar = false;
                }
                else
                {
                    // The counts are already equal here, so both enumerators advance together and
                    // filters are compared pairwise by position. The same filters in a different
                    // order compare unequal.
                    var thisEnumerator = this.FeatureFilters.GetEnumerator();
                    var otherEnumerator = other.FeatureFilters.GetEnumerator();
                    while (thisEnumerator.MoveNext() && otherEnumerator.MoveNext())
                    {
                        var thisFeature = thisEnumerator.Current;
                        var otherFeature = otherEnumerator.Current;

                        // Sometimes an item of a list will be null.  Make sure that we handle this correctly.
                        if (thisFeature != null || otherFeature != null)
                        {
                            // Exactly one side being null at a position ends the comparison as
                            // unequal; both null counts as a match.
                            if (thisFeature == null || otherFeature == null)
                            {
                                isAllEqualSoFar = false;
                                break;
                            }

                            // Filters match only when both Description and Value are equal; the
                            // tuple objects need not be the same instance.
                            isAllEqualSoFar = isAllEqualSoFar &&
                                              thisFeature.Description == otherFeature.Description &&
                                              thisFeature.Value == otherFeature.Value;
                        }
                    }
                }
            }

            isAllEqualSoFar = isAllEqualSoFar && this.ProfileCode == other.ProfileCode;

            return isAllEqualSoFar;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the hashes by multiplying the running value by 397 and XOR-ing in the
                // next one. unchecked lets the multiplication wrap instead of throwing, and a null
                // ProfileCode contributes 0.
                int result = (this.SearchString != null ? this.SearchString.GetHashCode() : 0);
                result = (result * 397) ^ (this.SearchCategory != null ? this.SearchCategory.GetHashCode() : 0);
                result = (result * 397) ^ (this.ProfileCode != null ? this.ProfileCode.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Starts as an empty list from the parameterless constructor. The copy constructor shares
        /// the source's list, so adding a culture to one copy shows in the other.
        /// </summary>
        public List<CultureInfo> AlternateCultures
        {
            get;
            set;
        }

        public CultureInfo PreferredCulture
        {
            get;
            set;
        }

        /// <summary>
        /// A reference type with public mutable fields; Equals compares instances field by field
        /// rather than by reference.
        /// </summary>
        public class FeatureFilterTuple
        {
            public string Description;
            public string Value;
        }
    }
}
