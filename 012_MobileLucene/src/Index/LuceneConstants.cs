/*
 * Central string constants for the index: the name and value of the version marker file, and the
 * field names under which documents are written and queried. MakeLanguageConstant derives
 * per-language variants of a name by suffixing a language code.
 */
namespace Mobile.Lucene.Index {
    public static class LuceneConstants
    {
        /// <summary>
        /// Joins with an underscore, so ("desc", "fr") gives "desc_fr".
        /// </summary>
        public static string MakeLanguageConstant(string constant, string langCode)
        {
            return string.Format("{0}_{1}", constant, langCode);
        }

        /// <summary>
        /// LuceneIndexWriter writes this exact text into the file named by IndexVersionFileName
        /// inside each index folder it rebuilds.
        /// </summary>
        public const string IndexVersion = "3.0.53";
        public const string IndexVersionFileName = "IndexVersion";

        public const string Item = "item";
        public const string Retired = "retired";
        public const string DepartmentID = "department_id";
        public const string Department = "department";
        public const string Category = "category";
        public const string CategoryCode = "cat_code";
        public const string SelectorCode = "sel_code";
        public const string Type = "type";
        public const string Description = "description";
        public const string Manufacturer = "manufacturer";
        public const string ManufacturerPretty = "manufacturer_pretty";
        public const string Model = "model";
        /// <summary>
        /// LuceneIndexWriter fills these four fields. The partial ones get prefix and suffix
        /// fragments from IndexHelper, and the whole ones get deduplicated lowercase words. The
        /// catsel variants also include the category and selector codes.
        /// </summary>
        public const string PartialWithoutCatSel = "partial";
        public const string PartialWithCatSel = "partial_catsel";
        public const string WholeWithoutCatSel = "whole";
        public const string WholeWithCatSel = "whole_catsel";
        public const string WholeWithSynonyms = "wholeS";
        public const string IsRetired = "isRetired";
        public const string IsOutOfStock = "isOS";
        public const string Word = "word";
        public const string Full = "full";
        public const string StoreItems = "store_items";
        public const string CompCode = "comp_code";
        public const string TypeID = "type_id";
        public const string BrandID = "brand_id";
        public const string ItemAttrs = "item_attrs";
        public const string ItemPrice = "item_price";
        public const string VendorName = "vendor_name";
        public const string VendorNamePretty = "vendor_name_pretty";
        public const string VisItemPrice = "vis_item_price";
        public const string UPCCode = "upc_code";
        public const string IsLowestPrice = "is_low_price";
        public const string IsMedianPrice = "is_median_price";
        public const string FeatureScore = "feature_score";
        public const string FeaturePrefix = "feature";
        public const string RequiredFeatureSuffix = "minimum";
        public const string BrandFamily = "brand_family";
        public const string MatchBrandDefault = "match_brand_default";
        /// <summary>
        /// Synonyms holds the joined synonym text of matching search terms, analyzed;
        /// SynonymsPartial holds its fragments.
        /// </summary>
        public const string Synonyms = "synonyms";
        public const string SynonymsPartial = "synonyms_partial";

        public const string Code = "code";
        public const string GParentCode = "gparent_code";
        public const string Parent = "parent";
        public const string Name = "name";
        public const string DepFactor = "factor";
        public const string DepCap = "cap";

        public const string IsAllOther = "allOther";

        public const string GroupID = "groupID";

        public const string RModel = "rModel";
        public const string RManufacturer = "rMan";
        public const string RDescription = "rDesc";
        public const string LifeExp = "lifeExp";

        public const string AttrKey = "key";
        public const string AttrKeyHeader = "header";

        public const string AttrID = "attributeID";
        public const string AttrTypeID = "typeID";
        /// <summary>
        /// Same text as Description, so both constants address one field name.
        /// </summary>
        public const string AttrDesc = "description";
        public const string AttrIndex = "index";
        public const string AttrReplMin = "replacementMinimum";
        public const string AttrValue = "value";
        public const string AttrScore = "score";
        public const string AttrTopScore = "top";

        /// <summary>
        /// Cat is indexed with a keyword analyzer as one whole token, while Sel and CatSel use a
        /// simple analyzer; all three come from the first three characters and the rest of an
        /// entry's CatSel.
        /// </summary>
        public const string Cat = "cat";
        public const string Sel = "sel";
        public const string LocalizedCat = "localized_cat";
        public const string LocalizedSel = "localized_sel";
        public const string LocalizedCatSel = "localized_catsel";
        public const string CatSel = "catsel";
        public const string ItemType = "itemType";
        public const string Desc = "desc";
        /// <summary>
        /// LocalizedDesc is stored but not indexed, and it keeps the description as it was before
        /// diacritics are removed.
        /// </summary>
        public const string LocalizedDesc = "localized_desc";
        public const string FirstWordDesc = "first_word_desc";
        public const string CatDesc = "catdesc";
        public const string ItemId = "itemID";
        public const string SKGroup = "skgroup";
        public const string SrchFct = "srchfct";
        public const string Price = "price";
        /// <summary>
        /// Holds "Y", "N" or "B" as an untokenized string rather than a boolean.
        /// </summary>
        public const string IsContents = "isContents";

        public const string IsPremium = "prm";
        public const string VPFProfileCode = "vpf_profile";

    }
}
