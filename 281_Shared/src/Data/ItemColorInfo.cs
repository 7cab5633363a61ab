/*
 * Picks an integer colour, or a PLCategoryType, for a transfer item. Items whose search result
 * source is Amazon or Ebay are looked up by that source, and all other items go by their category
 * code. The overloads chain from a document, to a source or a category string, then to a
 * PLCategoryType, and finally to a colour. Search types first map to a source and otherwise fall
 * back to the ContentsHandling colour. A missed lookup never throws: colour lookups fall back to
 * DefaultColor and the search type lookup to SourceEnum.Undefined.
 */
using Core.Data;
using Jalterel.Core.Project;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
// The sources are the items' own (TransferItemDoc.SearchResultItem.Source).
using SourceEnum = Core.Data.SearchResultItem.SourceEnum;

namespace Shared.Data
{
    public class ItemColorInfo
    {
        /// <summary>
        /// Fallback returned for a null document, an unmapped source or category type, or a
        /// category code that resolves to PLCategoryType.None; UserEnteredMISC is also mapped to
        /// it.
        /// </summary>
        const int DefaultColor = 0x6154A4;

        // Maps content items source type to searchresult PLCategory type
        private static Dictionary<SourceEnum, PLCategoryType> ContentsItemSourceType = new Dictionary<SourceEnum, PLCategoryType>
        {
            { SourceEnum.Amazon, PLCategoryType.AmazonItem },
            { SourceEnum.Ebay, PLCategoryType.EbayItem },
        };

        // Maps content items source type to color
        private static Dictionary<SourceEnum, int> SourceTypeColor = new Dictionary<SourceEnum, int>() {
            { SourceEnum.Amazon, 0xFBB02A },
            { SourceEnum.Ebay, 0xEE3A3F },
        };

        // Maps content items search types to source
        private static Dictionary<SearchType, SourceEnum> SearchTypeToSourceMap = new Dictionary<SearchType, SourceEnum> {
            { SearchType.Amazon, SourceEnum.Amazon },
            { SearchType.Ebay, SourceEnum.Ebay },
            // CALT (all online) has no item source here; its search type gets the contents handling colour, the same 0xA66E3D.
        };

        // Maps pl categories to a color
        private static Dictionary<PLCategoryType, int> PLCategoryTypeColor = new Dictionary<PLCategoryType, int>() {
            { PLCategoryType.Appliances, 0xA5C12F },
            { PLCategoryType.ContentsHandling, 0xA66E3D },
            { PLCategoryType.Cleaning, 0x1CC6D3 },
            { PLCategoryType.Concrete, 0x606060 },
            { PLCategoryType.DoorsWindows, 0x00BC9F },
            { PLCategoryType.Demolition, 0x232323 },
            { PLCategoryType.EarthworkLandscape, 0x4F3421 },
            { PLCategoryType.ElectricalLighting, 0xFBB713 },
            { PLCategoryType.Equipment, 0xBF7E0A },
            { PLCategoryType.ExteriorAddons, 0x707F4C },
            { PLCategoryType.ExteriorFinishes, 0x973732 },
            { PLCategoryType.Fencing, 0x342E77 },
            { PLCategoryType.FinishCarpentry, 0x7D483A },
            { PLCategoryType.Fire, 0xCB1C15 },
            { PLCategoryType.FloorCovering, 0x97B260 },
            { PLCategoryType.Hardware, 0x719A2C },
            { PLCategoryType.HVAC, 0x003399 },
            { PLCategoryType.Insulation, 0xFF679A },
            { PLCategoryType.Labor, 0xFF634F },
            { PLCategoryType.MobileHome, 0xD06724 },
            { PLCategoryType.PaintWallpaper, 0x004471 },
            { PLCategoryType.PermitsFees, 0x027234 },
            { PLCategoryType.Plumbing, 0x53A7C2 },
            { PLCategoryType.PRM, 0x3D7ED3 },
            { PLCategoryType.Remediation, 0xF36C01 },
            { PLCategoryType.Roofing, 0x538F91 },
            { PLCategoryType.RoughCarpentry, 0x846956 },
            { PLCategoryType.Specialty, 0xF99B40 },
            { PLCategoryType.Steel, 0x486079 },
            { PLCategoryType.Temporary, 0x7D65A1 },
            { PLCategoryType.TileMarble, 0x89566F },
            { PLCategoryType.UserEnteredMISC, DefaultColor },
            { PLCategoryType.WallCeilingFinishes, 0x65A880 },
            { PLCategoryType.EbayItem, 0xEE3A3F },
            { PLCategoryType.AmazonItem, 0xFBB02A },
            { PLCategoryType.Furniture, 0x8E44AD },
        };


        /// <summary>
        /// A shop source decides the colour whatever doc.Cat holds, so an Ebay item gets 0xEE3A3F
        /// even if its category code maps elsewhere. Other sources, NexTag included, go through the
        /// category string path.
        /// </summary>
        public static int GetMatchingColor(TransferItemDoc doc)
        {
            if (null == doc)
            {
                return DefaultColor;
            }
            SourceEnum source = doc.SearchResultItem.Source;
            if (IsAmazonOrEbay(source))
            {
                return GetMatchingColor(source);
            }
            else
            {
                return GetMatchingColor(doc.Cat);
            }
        }

        /// <summary>
        /// Unlike the colour overload there is no null branch, so doc and its SearchResultItem must
        /// be non-null.
        /// </summary>
        public static PLCategoryType GetMatchingType(TransferItemDoc doc)
        {
            SourceEnum source = doc.SearchResultItem.Source;
            if (IsAmazonOrEbay(source))
            {
                PLCategoryType type;
                // Both sources that pass IsAmazonOrEbay are keys of ContentsItemSourceType, so
                // this lookup finds a value whenever this branch is reached.
                ContentsItemSourceType.TryGetValue(source, out type);
                return type;
            }
            else
            {
                return GetMatchingType(doc.Cat);
            }
        }

        /// <summary>
        /// The conversion is left entirely to PLCategoryTypeHelper; a None result is what the
        /// string colour overload treats as unknown.
        /// </summary>
        public static PLCategoryType GetMatchingType (string category)
        {
            return PLCategoryTypeHelper.GetPLCategoryTypeFromCategoryCode(category);
        }

        public static int GetMatchingColor(string category)
        {
            PLCategoryType type = GetMatchingType(category);
            // An unrecognised code yields None, which goes straight to the default without
            // consulting the category colour table.
            if (PLCategoryType.None == type)
                return DefaultColor;
                
            return GetMatchingColor(type);
        }

        public static int GetMatchingColor(SourceEnum sourceEnum)
        {
            int color;

            // Only Amazon and Ebay have colours here; every other source, Undefined included, gets
            // DefaultColor.
            if (SourceTypeColor.TryGetValue(sourceEnum, out color))
            {
                return color;
            }
            else
            {
                return DefaultColor;
            }
        }

        public static int GetMatchingColor(PLCategoryType type)
        {
            int color;

            // Category types missing from PLCategoryTypeColor, None among them, fall back to
            // DefaultColor.
            if (PLCategoryTypeColor.TryGetValue(type, out color))
            {
                return color;
            }
            else
            {
                return DefaultColor;
            }
        }

        /// <summary>
        /// NexTag is deliberately not included here, so NexTag items are coloured by category
        /// rather than by source.
        /// </summary>
        public static bool IsAmazonOrEbay(SourceEnum source)
        {
            return source == SourceEnum.Amazon || source == SourceEnum.Ebay;
        }

        // From 180's copy (its MobileFeatureFlags.ShowCatSel asks it): the shop sources, NexTag included.
        public static bool IsAmazonOrEbayOrNexTag(SourceEnum source)
        {
            return IsAmazonOrEbay(source) || source == SourceEnum.NexTag;
        }

        /// <summary>
        /// Example: SearchType.Ebay maps to SourceEnum.Ebay and then to 0xEE3A3F, while any search
        /// type absent from SearchTypeToSourceMap comes back Undefined and takes the else branch.
        /// </summary>
        public static int GetColorForSearchType(SearchType searchType)
        {
            int color;

            SourceEnum sourceEnum = GetMatchingSourceEnum(searchType);
            if (sourceEnum != SourceEnum.Undefined)
            {
                color = GetMatchingColor(sourceEnum);
            }
            else
            {
                // A direct indexer is used, which cannot throw because ContentsHandling is a key
                // of the table.
                color = PLCategoryTypeColor[PLCategoryType.ContentsHandling];
            }
            return color;
        }

        /// <summary>
        /// Only the Amazon and Ebay search types are mapped; every other search type returns
        /// Undefined.
        /// </summary>
        public static SourceEnum GetMatchingSourceEnum(SearchType searchType)
        {
            SourceEnum source;
            if (SearchTypeToSourceMap.TryGetValue(searchType, out source))
            {
                return source;
            }

            return SourceEnum.Undefined;
        }
    }
}
