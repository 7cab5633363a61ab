using System.Collections.Generic;
using Core.Data;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;

namespace Shared.Data
{
    /// <summary>
    /// Maps estimate items to display colour ids (packed integers) and price-list category types;
    /// any unmatched source or category falls back to DefaultColor.
    /// </summary>
    public class ItemColorInfo
    {
        #region Constants
        /// <summary>
        /// Same value as the UserEnteredMISC entry, so a miscellaneous item cannot be told apart
        /// from an unmatched one by colour alone.
        /// </summary>
        private const int DefaultColor = 6378660;
        #endregion

        #region Public Members

        /// <summary>
        /// Get color id of the item based on its category / source fields
        /// returns default if invalid color
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static int GetMatchingColor(TransferItemDoc doc)
        {
            // A null doc yields the default; a doc whose SearchResultItem is null is not guarded
            // and throws on the next line.
            if (doc == null)
            {
                return DefaultColor;
            }

            // Source is checked before the category so that Amazon, Ebay and NexTag items take
            // their shop colour whatever their Cat holds.
            var source = doc.SearchResultItem.Source;

            // short circuit return the matching color associated with the contents search
            if (IsAmazonOrEbayOrNexTag(source))
            {
                // Resolves to the SourceEnum overload, not the category one, because source is
                // typed SourceEnum.
                return GetMatchingColor(source);
            }

            // fallback, return the matching color for the category
            return GetMatchingColor(doc.Cat);
        }
        /// <summary>
        /// Unlike GetMatchingColor, this has no null check on doc.
        /// </summary>
        public static PLCategoryType GetMatchingType(TransferItemDoc doc)
        {
            var source = doc.SearchResultItem.Source;

            // If item is from the contents, use the associated contents type
            if (IsAmazonOrEbayOrNexTag(source))
            {
                PLCategoryType type;
                // The three shop sources are all keys of ContentsItemSourceType, so the lookup
                // succeeds; a miss would return default(PLCategoryType).
                ContentsItemSourceType.TryGetValue(source, out type);
                return type;
            }

            // other source types
            return GetMatchingType(doc.Cat);
        }

        /// <summary>
        /// Get category type of the category code
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static PLCategoryType GetMatchingType(string category)
        {
            return PLCategoryTypeHelper.GetPLCategoryTypeFromCategoryCode(category);
        }

        /// <summary>
        /// Get color id of the category
        /// returns default if invalid color or category
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static int GetMatchingColor(string category)
        {
            var type = GetMatchingType(category);
            // Unknown is tested here so that an invalid category code gets DefaultColor without a
            // table lookup.
            if (type == PLCategoryType.Unknown) // category is invalid, return the default
            {
                return DefaultColor;
            }

            return GetMatchingColor(type);
        }
        /// <summary>
        /// Gets color id for Amazon, Ebay, and NexTag Search types
        /// </summary>
        /// <param name="sourceEnum">Source Enum</param>
        /// <returns>
        /// color found corresponding to the source enum.
        /// Default color if source enum does not match
        /// </returns>
        private static int GetMatchingColor(SourceEnum sourceEnum)
        {
            int color;
            // SourceEnum.All has a colour here but fails IsAmazonOrEbayOrNexTag, so it is reached
            // only through GetColorForSearchType.
            if (SourceTypeColor.TryGetValue(sourceEnum, out color))
            {
                return color;
            }

            return DefaultColor;
        }

        /// <summary>
        /// Get color id of the category
        /// returns default if invalid color or category
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetMatchingColor(PLCategoryType type)
        {
            int color;
            // Category types absent from the table, Unknown among them, fall back to DefaultColor.
            if (PLCategoryTypeColor.TryGetValue(type, out color))
            {
                return color;
            }

            return DefaultColor;
        }
        /// <summary>
        /// Checks if the source is one of the third party contents types (Amazon, Ebay and NexTag)
        /// </summary>
        /// <param name="source">SourceEnum</param>
        /// <returns>True if contents source otherwise false</returns>
        public static bool IsAmazonOrEbayOrNexTag(SourceEnum source)
        {
            return source == SourceEnum.Amazon ||
                   source == SourceEnum.Ebay ||
                   source == SourceEnum.NexTag;
        }

        #endregion



        /// <summary>
        /// Returns the color value for a search type.
        /// </summary>
        /// <param name="searchType"></param>
        /// <returns>Color value as an int</returns>
        public static int GetColorForSearchType(SearchType searchType)
        {
            int color;

            // if result type is one of the contents source types, return it's associated color
            var sourceEnum = GetMatchingSourceEnum(searchType); 
            // SearchType.ALL maps to SourceEnum.All, which takes this branch and gets 10907197,
            // the same value as ContentsHandling.
            if (sourceEnum != SourceEnum.None)
            {
                color = GetMatchingColor(sourceEnum);
            }
            // otherwise, assume it is a price list category type and return build in contents hand'g color.
            else
            {
                // Indexer rather than TryGetValue: this throws KeyNotFoundException if
                // ContentsHandling is ever dropped from the table.
                color = PLCategoryTypeColor[PLCategoryType.ContentsHandling];
            }
        
            return color;
        }

        /// <summary>
        /// Gets Source Enum for Search type
        /// </summary>
        /// <param name="searchType">SearchType</param>
        /// <returns>SourceEnum</returns>
        public static SourceEnum GetMatchingSourceEnum(SearchType searchType)
        {
            SourceEnum sourceEnum;
            if (SearchTypeToSourceMap.TryGetValue(searchType, out sourceEnum))
            {
                return sourceEnum;
            }
            // None signals "no shop source" to GetColorForSearchType, which then uses the contents
            // handling colour.
            return SourceEnum.None;
        }

        #region Private Members

        private static readonly Dictionary<SourceEnum, PLCategoryType> ContentsItemSourceType =
            new Dictionary<SourceEnum, PLCategoryType>
        {
            {SourceEnum.Amazon,  PLCategoryType.AmazonItem},
            {SourceEnum.Ebay,    PLCategoryType.EbayItem},
            {SourceEnum.NexTag,  PLCategoryType.NexTagItem},
        };

        /// <summary>
        /// The shop colours equal the AmazonItem, EbayItem and NexTagItem entries in
        /// PLCategoryTypeColor; change both tables together.
        /// </summary>
        private static readonly Dictionary<SourceEnum, int> SourceTypeColor =
            new Dictionary<SourceEnum, int>
        {
            {SourceEnum.Amazon,  16494634},
            {SourceEnum.Ebay,    15612479},
            {SourceEnum.NexTag,  10672934},
            {SourceEnum.All,     10907197},
        };
         
        private static readonly Dictionary<SearchType, SourceEnum> SearchTypeToSourceMap =
            new Dictionary<SearchType, SourceEnum>
        {
            {SearchType.Amazon, SourceEnum.Amazon},
            {SearchType.Ebay,   SourceEnum.Ebay}, 
            {SearchType.NexTag, SourceEnum.NexTag},
            {SearchType.ALL,    SourceEnum.All},
        };


        /// <summary>
        /// Duplicate keys in a collection initializer throw when the type is first used, so each
        /// category may appear only once.
        /// </summary>
        private static readonly Dictionary<PLCategoryType, int> PLCategoryTypeColor =
            new Dictionary<PLCategoryType, int>
        {
            {PLCategoryType.Appliances,         10862895},
            {PLCategoryType.ContentsHandling,   10907197},
            {PLCategoryType.Cleaning,           1885907},
            {PLCategoryType.Concrete,           6316128},
            {PLCategoryType.DoorsWindows,       48287},
            {PLCategoryType.Demolition,         2302755},
            {PLCategoryType.EarthworkLandscape, 5190689},
            {PLCategoryType.ElectricalLighting, 16496403},
            {PLCategoryType.Equipment,          12549642},
            {PLCategoryType.ExteriorAddons,     7372620},
            {PLCategoryType.ExteriorFinishes,   9910066},
            {PLCategoryType.Fencing,            3419767},
            {PLCategoryType.FinishCarpentry,    8210490},
            {PLCategoryType.Fire,               13310997},
            {PLCategoryType.FloorCovering,      9941600},
            {PLCategoryType.Hardware,           7445036},
            {PLCategoryType.HVAC,               13209},
            {PLCategoryType.Insulation,         16738202},
            {PLCategoryType.Labor,              16737103},
            {PLCategoryType.MobileHome,         13657892},
            {PLCategoryType.PaintWallpaper,     17521},
            {PLCategoryType.PermitsFees,        160308}, // Permits & Fees
            {PLCategoryType.Plumbing,           5482434},
            {PLCategoryType.PRM,                4030163},
            {PLCategoryType.Remediation,        15952897},
            {PLCategoryType.Roofing,            5476241},
            {PLCategoryType.RoughCarpentry,     8677718},
            {PLCategoryType.Specialty,          16358208},
            {PLCategoryType.Steel,              4743289},
            {PLCategoryType.Temporary,          8218017},
            {PLCategoryType.TileMarble,         9000559},
            {PLCategoryType.UserEnteredMISC,    6378660}, // same as the default color
            {PLCategoryType.WallCeilingFinishes,6662272},
            {PLCategoryType.EbayItem,           15612479},
            {PLCategoryType.NexTagItem,         10672934},
            {PLCategoryType.AmazonItem,         16494634},
            {PLCategoryType.Furniture,          9323693}
        };

        #endregion
    }
}
