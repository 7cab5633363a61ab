/*
 * Models a search result as a tree of XML-backed XactDoc nodes. MILSearchResult is the root: it
 * stores brand-match flags and counts as attributes and holds a SearchResultItems list and a
 * FeatureInfos list, each created on first access. Each FeatureInfo owns a FeatureValues list of
 * scored FeatureValue nodes. FeatureInfos.Merge combines two feature lists by matching description
 * and value text, and FeatureValues offers lookup by value, a score-sorted copy and score
 * comparison. Cached child wrappers are cleared in DestroySubElements, so the next property read
 * builds a fresh wrapper bound to the same parent.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Data
{
    // SERIALIZATION INFO:
    // Derived classes of XactDoc are used outside of just the (de)serialization functions, so
    // they must remain EXACTLY identical. If you must make any changes, make sure you add an
    // XMLTag for each field and properly update the XML serialization and deserialization
    // functions to fill all fields properly.

    [Serializable]
    public class MILSearchResult : XactDoc, System.Runtime.Serialization.ISerializable
    {
        public MILSearchResult() : base(TAG_ID) { }
        /// <summary>
        /// Builds from an existing result through the base peer constructor; what gets carried over
        /// is decided by XactDoc.
        /// </summary>
        public MILSearchResult([NotNull] MILSearchResult peer) : base(peer) { }
        public MILSearchResult([NotNull] XactDoc parent) : base(parent, TAG_ID) { }

        /// <summary>
        /// Lets the base tear down its own state first, then drops the cached wrappers so
        /// SearchResults and FeatureResults are rebuilt against this node on their next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _searchResults = null;
            _featureResults = null;
        }

        /// <summary>
        /// The getter creates the container with this node as parent on first read. The setter
        /// assigns into that container through Assign instead of replacing the field, so callers
        /// keep the same instance until DestroySubElements runs.
        /// </summary>
        public SearchResultItems SearchResults { [NotNull] get => _searchResults ?? (_searchResults = new SearchResultItems(this)); [CanBeNull] set => SearchResults.Assign(value); }
        public FeatureInfos FeatureResults { [NotNull] get => _featureResults ?? (_featureResults = new FeatureInfos(this)); [CanBeNull] set => FeatureResults.Assign(value); }

        /// <summary>
        /// Each flag and its count are separate attributes; nothing here keeps a flag and its count
        /// in step.
        /// </summary>
        public bool MatchByBrandFamily { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadBool(MATCH_BRAND_FAMILY); [CanBeNull] set => Write(MATCH_BRAND_FAMILY, value); }
        public int MatchByBrandFamilyCount { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadInt(MATCH_BRAND_FAMILY_COUNT); [CanBeNull] set => Write(MATCH_BRAND_FAMILY_COUNT, value); }
        public bool MatchByBrand { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadBool(MATCH_BRAND); [CanBeNull] set => Write(MATCH_BRAND, value); }
        public int MatchByBrandCount { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadInt(MATCH_BRAND_COUNT); [CanBeNull] set => Write(MATCH_BRAND_COUNT, value); }

        /// <summary>
        /// Returns false when the container was never created, without creating it; reading
        /// SearchResults instead would allocate an empty container.
        /// </summary>
        public bool HasSeachResults()
        {
            return _searchResults != null && _searchResults.Any();
        }

        // ELEMENT Name                         | Type                  | Description
        // -------------------------------------|-----------------------|------------
        // MIL_SEARCH_RESULT                    | XML_NODE              |
        // --ATTRIBUTE match_brand_family       | BOOL                  |
        // --ATTRIBUTE match_brand_family_count | INT                   |
        // --ATTRIBUTE match_brand              | BOOL                  |
        // --ATTRIBUTE match_brand_count        | INT                   |
        // --ELEMENT MIL_ITEM_INFOS             | SearchResultItems     |
        // --ELEMENT MIL_FEATURE_INFOS          | FeatureInfos          |

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_SEARCH_RESULT");

        /// <summary>
        /// Attribute tags for the four brand-match properties, resolved once when the class is
        /// first used.
        /// </summary>
        private static readonly XMLTag MATCH_BRAND = XMLTagStrings.GetTag("match_brand");
        private static readonly XMLTag MATCH_BRAND_COUNT = XMLTagStrings.GetTag("match_brand_count");
        private static readonly XMLTag MATCH_BRAND_FAMILY = XMLTagStrings.GetTag("match_brand_family");
        private static readonly XMLTag MATCH_BRAND_FAMILY_COUNT = XMLTagStrings.GetTag("match_brand_family_count");

        /// <summary>
        /// Null until the first read of the matching property, and again after DestroySubElements.
        /// </summary>
        private SearchResultItems _searchResults;
        private FeatureInfos _featureResults;
    }

    /// <summary>
    /// Container of FeatureInfo nodes; features are identified by their Description text.
    /// </summary>
    [Serializable]
    public class FeatureInfos : XactDocContainer<FeatureInfo>, System.Runtime.Serialization.ISerializable
    {
        public FeatureInfos() : base(TAG_ID) { }
        public FeatureInfos([NotNull]FeatureInfos peer) : base(peer) { }
        public FeatureInfos([NotNull]XactDoc parent) : base(parent, TAG_ID) { }

        /// <summary>
        /// Folds other into this list. A feature whose description is unknown here is added as the
        /// same object. For a known description, only values whose Value text is not yet present
        /// are appended. Example: here Color {white}; other has Color {white, black} and Size {34};
        /// the result is Color {white, black} plus Size.
        /// </summary>
        public void Merge(FeatureInfos other)
        {
            // A null argument leaves the list unchanged.
            if (other == null) { return; }

            foreach (FeatureInfo thatFeature in other)
            {
                FeatureInfo thisFeature = GetByDescription(thatFeature.Description);

                if (thisFeature == null)
                {
                    Add(thatFeature);
                }
                else
                {
                    // Quick and dirty way of getting the list of values.
                    List<string> existingValues = thisFeature.Values.Select(v => v.Value).ToList();

                    foreach (FeatureValue thatValue in thatFeature.Values)
                    {
                        if (!existingValues.Contains(thatValue.Value))
                        {
                            thisFeature.Values.Add(thatValue);
                        }
                    }
                }
            }
        }

        [CanBeNull]
        public FeatureInfo GetByDescription([CanBeNull]string desc)
        {
            // Linear scan with GetFirst/GetNext. It returns the first match, or null when the list
            // is empty or nothing matches. String == is ordinal and case-sensitive.
            if (!GetFirst(out FeatureInfo info)) { return null; }

            do
            {
                if (info.Description == desc) { return info; }
            }
            while (GetNext(ref info));

            return null;
        }

        // ELEMENT Name                    | Type                  | Description
        // --------------------------------|-----------------------|------------
        // MIL_FEATURE_INFOS            | XML_NODE              | a list of MIL_FEATURE_INFO

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFOS");
    }

    /// <summary>
    /// One named feature with its list of candidate values and a top-feature flag.
    /// </summary>
    [Serializable]
    public class FeatureInfo : XactDocContained, System.Runtime.Serialization.ISerializable
    {
        public FeatureInfo() : base(TAG_ID) { }
        public FeatureInfo([NotNull]FeatureInfo peer) : base(peer) { }

        /// <summary>
        /// Created on first read with this feature as parent. The setter copies into the existing
        /// list through Assign.
        /// </summary>
        [NotNull] public FeatureValues Values { get => _values ?? (_values = new FeatureValues(this)); set => Values.Assign(value); }

        public string Description { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadString(ATTR_DESCRIPTION); [CanBeNull] set => Write(ATTR_DESCRIPTION, value); }
        /// <summary>
        /// Stored in the "top" attribute and read back as a bool.
        /// </summary>
        public bool TopFeature { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get => ReadBool(ATTR_TOP_FEATURE); set => Write(ATTR_TOP_FEATURE, value); }

        /// <summary>
        /// Clears the cached value list after the base teardown, so Values is rebuilt on next
        /// access.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _values = null;
        }

        // ELEMENT Name                    | Type                  | Description
        // --------------------------------|-----------------------|------------
        // MIL_FEATURE_INFO                  | XML_NODE              |
        // --ATTRIBUTE desc                 | STRING                |
        // --ATTRIBUTE top                  | BOOL                  |
        // --ELEMENT MIL_FEATURE_VALUES | FeatureValues         |

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFO");

        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_TOP_FEATURE = XMLTagStrings.GetTag("top");

        /// <summary>
        /// Backing field for Values; null until first read or after DestroySubElements.
        /// </summary>
        private FeatureValues _values;
    }

    [Serializable]
    public class FeatureValues : XactDocContainer<FeatureValue>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Orders values by Score ascending, so the lowest score sorts first.
        /// </summary>
        private class FeatureValueScoreComparer : IComparer<FeatureValue>
        {
            public int Compare([NotNull] FeatureValue x, [NotNull] FeatureValue y)
            {
                return x.Score.CompareTo(y.Score);
            }
        }

        public FeatureValues() : base(TAG_ID) { }
        public FeatureValues([NotNull]FeatureValues peer) : base(peer) { }
        public FeatureValues([NotNull]XactDoc parent) : base(parent, TAG_ID) { }

        /// <summary>
        /// Linear scan in container order. It returns the first value whose text equals val
        /// exactly, or null when there is none.
        /// </summary>
        [CanBeNull]
        public FeatureValue GetByValue([CanBeNull]string val)
        {
            if (!GetFirst(out FeatureValue featureValue)) { return null; }

            do
            {
                if (featureValue.Value == val) { return featureValue; }
            }
            while (GetNext(ref featureValue));

            return null;
        }

        /// <summary>
        /// Copies the container's entries into a new list and sorts that list ascending by score,
        /// leaving the container's own order untouched. Example: scores 5, 2, 9 come back as 2, 5,
        /// 9. List.Sort is not stable, so entries with equal scores may change relative order.
        /// </summary>
        [NotNull]
        public List<FeatureValue> GetInScoreSortedOrder()
        {
            // Sized to Count up front to avoid regrowth while copying.
            List<FeatureValue> theList = new List<FeatureValue>(Count);

            if (!GetFirst(out FeatureValue featureValue)) { return theList; }

            do
            {
                theList.Add(featureValue);
            }
            while (GetNext(ref featureValue));

            theList.Sort(new FeatureValueScoreComparer());

            return theList;
        }

        // Compare the weights of the two strings, string isn't found return 0 as the weight.
        public int CompareScores([CanBeNull]string firstVal, [CanBeNull]string secondVal)
        {
            FeatureValue first = GetByValue(firstVal);
            FeatureValue second = GetByValue(secondVal);

            // Example: first found with score 3 and second not found gives 3.CompareTo(0), a
            // positive result. If neither is found the result is 0.
            int firstScore = first == null ? 0 : first.Score;
            int secondScore = second == null ? 0 : second.Score;

            return firstScore.CompareTo(secondScore);
        }

        // ELEMENT Name          | Type           | Description
        // ----------------------|----------------|------------
        // MIL_FEATURE_VALUES        | XML_NODE       | a list of MIL_FEATURE_INFO

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_VALUES");
    }

    /// <summary>
    /// A single feature value with its score and occurrence count, each stored as an attribute.
    /// </summary>
    [Serializable]
    public class FeatureValue : XactDocContained, System.Runtime.Serialization.ISerializable
    {
        public FeatureValue() : base(TAG_ID) { }
        public FeatureValue([NotNull]FeatureValue peer) : base(peer) { }

        public string Value { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true), NotNull] get => ReadString(ATTR_VALUE); [CanBeNull] set => Write(ATTR_VALUE, value); }
        public int Score { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get => ReadInt(ATTR_SCORE); set => Write(ATTR_SCORE, value); }
        public int FeatureCount { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)] get => ReadInt(ATTR_COUNT); set => Write(ATTR_COUNT, value); }

        // ELEMENT Name                    | Type           | Description
        // -------------------------------|-----------------|------------
        // MIL_FEATURE_INFO                  | XML_NODE       |
        // --ATTRIBUTE value              | STRING         | The value of the feature. (i.e. 34" white)
        // --ATTRIBUTE score              | INT            | The score of the feature.
        // --ATTRIBUTE featurecount       | INT            | The count of the feature.

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_FEATURE_INFO");

        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        private static readonly XMLTag ATTR_SCORE = XMLTagStrings.GetTag("score");
        private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("featurecount");
    }

    /// <summary>
    /// Container of SearchResultItem nodes that also exposes them through the project-level
    /// interface.
    /// </summary>
    [Serializable]
    public class SearchResultItems : XactDocContainer<SearchResultItem>, System.Runtime.Serialization.ISerializable, Jalterel.Core.Project.ISearchResultItems
    {
        public SearchResultItems() : base(TAG_ID) { }
        public SearchResultItems(SearchResultItems peer) : base(peer) { }
        public SearchResultItems(XactDoc parent) : base(parent, TAG_ID) { }

        /// <summary>
        /// Interface-typed view over this container, created on first read of Items.
        /// </summary>
        private XactDocList<Jalterel.Core.Project.ISearchResultItem, SearchResultItem> _searchResultItems;

        public IList<Jalterel.Core.Project.ISearchResultItem> Items
        {
            get { return _searchResultItems ?? (_searchResultItems = new XactDocList<Jalterel.Core.Project.ISearchResultItem, SearchResultItem>(this)); }
        }

        /// <summary>
        /// Returns a new detached item; the caller must add it to Items for it to become part of
        /// this container.
        /// </summary>
        public Jalterel.Core.Project.ISearchResultItem CreateItem()
        {
            return new SearchResultItem();
        }

        /// <summary>
        /// Only the cached interface view is cleared here; Items rebuilds it on next access.
        /// </summary>
        protected override void DestroySubElements()
        {
            _searchResultItems = null;
        }

        /// <summary>
        /// Explicit interface implementation that forwards serialization to the base GetObjectData.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Appends other's items in order until other runs out or this container's total reaches
        /// maxItems; -1 means no cap. Example: Count 3, maxItems 5 and other holding 4 items adds
        /// 2, leaving 5. If Count already meets the cap, nothing is added. Any other negative cap
        /// also adds nothing. Items are added as the same objects other holds, and other must not
        /// be null.
        /// </summary>
        public void Add(SearchResultItems other, int maxItems = -1)
        {
            int currentCount = Count;

            bool hasValue = other.GetFirst(out SearchResultItem item);

            while (hasValue && (maxItems == -1 || currentCount < maxItems))
            {
                Add(item);
                currentCount++;
                hasValue = other.GetNext(ref item);
            }
        }

        /// <summary>
        /// Each entry is a new SearchResultItem built from the stored one, so the list does not
        /// hold the container's own objects. An empty container yields an empty list.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetList()
        {
            List<SearchResultItem> theList = new List<SearchResultItem>();

            if (GetFirst(out SearchResultItem item))
            {
                do
                {
                    theList.Add(new SearchResultItem(item));
                }
                while (GetNext(ref item));
            }

            return theList;
        }

        /// <summary>
        /// Stored as an attribute and independent of Count. It can differ from the number of items
        /// actually held, for example after a capped Add.
        /// </summary>
        public int TotalCount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get => ReadInt(TOTAL_COUNT);
            set => Write(TOTAL_COUNT, value);
        }

        // ELEMENT Name               | Type           | Description
        // ---------------------------|----------------|------------
        // MIL_ITEM_INFOS                | XML_NODE       | ListOfItems
        // --ATTRIBUTE TOTAL_COUNT    | INT            | Total number of items found

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_ITEM_INFOS");

        /// <summary>
        /// Attribute tag for TotalCount.
        /// </summary>
        private static readonly XMLTag TOTAL_COUNT = XMLTagStrings.GetTag("TOTAL_COUNT");
    }
}
