/*
 * Represents one search result as an XML-backed document element named by the MIL_ITEM_INFO tag,
 * plus its child container of item attributes. Each property reads or writes a single attribute
 * through the base class's typed Read and Write calls, so the element's attributes, not fields,
 * hold the state. Drill-down type and source are stored as plain integers, and the explicit
 * interface members convert to the interface's enums by number, so enum member order is part of
 * the stored format. Vendor name and in-stock state share one attribute and are parsed into two
 * cached fields on every access. ToString flattens selected fields into one DELIM-separated
 * record, and ItemAttrs holds the ItemAttr children and can join their values into one string.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Core.Sys;

using System.Text;
using ISearchResultItem_ = Jalterel.Core.Project.ISearchResultItem;
using DrillDownEnum_ = Jalterel.Core.Project.DrillDownEnum;
using SourceEnum_ = Jalterel.Core.Project.SourceEnum;

namespace Core.Data
{
    #region SearchResultItem XactDoc Class
    [Serializable()]
    [ClassCertified(NoMonetaryCalculations=true)]
    public class SearchResultItem : XactDocContained, ISerializable, ISearchResultItem_
    {
        public const string MIL_IN_PROGRESS_FILE_NAME = "MIL_IN_PROGRESS.TXT";

        public const decimal MIL_GROUP_STRUCTURAL = 2866;

        /// <summary>
        /// ToString writes this single character, code 253, after every field but the last, and
        /// values go in unescaped, so splitting the record back into fields works only while no
        /// field value contains this character.
        /// </summary>
        public static readonly char DELIM = Convert.ToChar(253);
        /// <summary>
        /// Undefined and the next fifteen values have explicit text, and Undefined maps to an empty
        /// string. Any later member, for example MIL, falls to Enum.GetName and returns its bare
        /// name "MIL". A number with no member, such as (SourceEnum)999, makes Enum.GetName return
        /// null.
        /// </summary>
        public static string SourceEnumToDescription(SearchResultItem.SourceEnum e)
        {
            switch (e)
            {
                case SearchResultItem.SourceEnum.Undefined:
                    return "";
                case SearchResultItem.SourceEnum.VendorItems:
                    return "Vendor Items";
                case SearchResultItem.SourceEnum.GeneralQuoteItems:
                    return "General Quote Items";
                case SearchResultItem.SourceEnum.NexTag:
                    return "NexTag";
                case SearchResultItem.SourceEnum.Amazon:
                    return "Amazon";
                case SearchResultItem.SourceEnum.Ebay:
                    return "Ebay";
                case SearchResultItem.SourceEnum.Google:
                    return "Google";
                case SearchResultItem.SourceEnum.OnlineXactContents:
                    return "Online XactContents";
                case SearchResultItem.SourceEnum.ExternalItemSource:
                    return "External Item Source";
                case SearchResultItem.SourceEnum.ExcelImport:
                    return "Excel Import";
                case SearchResultItem.SourceEnum.ContentsCollaboration:
                    return "Contents Collaboration";
                case SearchResultItem.SourceEnum.ERS:
                    return "ERS";
                case SearchResultItem.SourceEnum.ContentsScope:
                    return "Contents Scope";
                case SearchResultItem.SourceEnum.ContentsMobile:
                    return "Contents Mobile";
                case SearchResultItem.SourceEnum.ContentsTrack:
                    return "Contents Track";
                case SearchResultItem.SourceEnum.XactContentsImport:
                    return "XactContents Import";
                default:
                    return Enum.GetName(typeof(SearchResultItem.SourceEnum), e);
            }
        }
    
        /// <summary>
        /// DrillDownType persists these members as their integer positions (None is 0, RetiredItem
        /// 1, NexTagItem 2, and so on), and the interface property casts by number. Renaming a
        /// member is harmless, but inserting or reordering members would give every stored value
        /// after that point a different meaning.
        /// </summary>
        public enum DrillDownEnum
        {
            None,
            RetiredItem,
            NexTagItem,
            // Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
            SketchGroupAssoc,
            // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
            MILPTS,
            NoDrillDown,
            // Named by 142 (Ixrerio.MP.EWD: the contents and price list searches), which no version of the enum held; added at the end, no number moved.
            AlternateItems,
            Bundled,
            CUSTOM_ITEM_DRILLDOWN,
            CanDrillDown,
            CanNOTDrillDown,
            IsCategory,
            IsDiscontinued,
            MIL,
            MatchingItems,
            NotRetired,
            OptionCodes,
            PartialSet,
            Unknown,
            Url,
            VENDOR_DRILLDOWN,
            WebItemResults,
        }

        /// <summary>
        /// They are in order here because they are saved to the db
        /// </summary>
        public enum SourceEnum
        {
            /// <summary>
            /// Undefined is 0, and SourceEnumToDescription gives it an empty description.
            /// </summary>
            Undefined,
            VendorItems,
            GeneralQuoteItems,
            NexTag,
            Amazon,
            Ebay,
            Google,
            OnlineXactContents,
            ExternalItemSource,
            ExcelImport,
            ContentsCollaboration,
            ERS,
            ContentsScope,
            ContentsMobile,
            ContentsTrack,
            XactContentsImport,
            // Named by Core.Busi (075: the items of the local MIL search), which no version of the enum held; added at the end, no number moved.
            MIL,
            // Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
            Xref,
            linItem,
            priceListItem,
            // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
            AutomatchedCostPlusPriceVariance,
            AutomatchedManualCost,
            AutomatchedMetalStampingMold,
            AutomatchedResource,
            AutomatchedSubcontractor,
            AutomatchedWageCategory,
            PCAReorderedGenericItems,
            PCA_ModifiedItemsFromAutomatchPage,
            WEB,
            // Named by 113 (Ixrerio.Busi.ProjReprice), which no version of the enum held; added at the end, no number moved.
            ItemBscApplies,
            ItemBsc,
            ItemNBN,
            ItemContents,
            Manual,
            ItemShop,
            Permit,
            VCDProject,
            Favorite,
            Desc,
            UPC,
            ManualLabor,
            // Named by 142 (Ixrerio.MP.EWD: the contents and price list searches), which no version of the enum held; added at the end, no number moved.
            CPS,
            Catalog,
            Custom,
            DataAlerts,
            FP,
            IC,
            Magic,
            MasterFile,
            MasterFileWithOverride,
            MilArt,
            MilFlorist,
            MilJewelry,
            PriceMedia,
            RP,
            RecentlyUsed,
            TP,
            XO,
            XPredict_Website,
            // Named by 260 (Shared.Project: the added-item comparer's demand items), which no version of the enum held; added at the end, no number moved.
            DEMAND,
        }

        /// <summary>
        /// Both directions are numeric casts with no range check. A value that one enum has and the
        /// other lacks passes through as an unnamed number instead of failing.
        /// </summary>
        DrillDownEnum_ ISearchResultItem_.DrillDownType
        {
            get { return (DrillDownEnum_)DrillDownType; }
            set { DrillDownType = (DrillDownEnum)value; }
        }

        /// <summary>
        /// The getter unwraps the stored XWDateTime to a DateTime. The setter wraps the incoming
        /// value with SaveFormat.DateTime before writing, so values set through the interface are
        /// always stored in that format.
        /// </summary>
        DateTime ISearchResultItem_.PriceDate
        {
            get { return PriceDate.DateTime; }
            set { PriceDate = new XWDateTime(value, SaveFormat.DateTime); }
        }

        /// <summary>
        /// The interface's enum holds the same values in the same order (and BrowserTool after them).
        /// </summary>
        SourceEnum_ ISearchResultItem_.Source
        {
            // The cast is numeric both ways. A value with no member in SourceEnum, such as the one
            // after DEMAND, is stored as its plain number, and SourceEnumToDescription then
            // returns null for it.
            get { return (SourceEnum_)Source; }
            set { Source = (SourceEnum)value; }
        }

        /// <summary>
        /// Goes through the lazy Attributes getter, so reading this through the interface creates
        /// the child container if it does not exist yet.
        /// </summary>
        Jalterel.Core.Project.IItemAttrs ISearchResultItem_.Attributes
        {
            get { return Attributes; }
        }

        /// <summary>
        /// Maps a country to a fixed group number: AUSTRALIA gives 7184, UK gives 10551, and every
        /// other country gives 2865.
        /// </summary>
        public static decimal GetContentsGroupId(CountryType countryType)
        {
            switch (countryType)
            {
                case CountryType.AUSTRALIA:
                    return 7184;

                case CountryType.UK:
                    return 10551;

                default:
                    return 2865;
            }
        }
        /// <summary>
        /// Element name for the whole item. The default constructor passes it to the base and
        /// EleTag returns it, so both must keep using the same tag.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MIL_ITEM_INFO");
        private static readonly XMLTag ATTR_IS_PL = XMLTagStrings.GetTag("isPL");
        private static readonly XMLTag ATTR_IS_MIL_ITEM = XMLTagStrings.GetTag("isMILItem");
        private static readonly XMLTag ATTR_ITEM_ID = XMLTagStrings.GetTag("item_id");
        private static readonly XMLTag ATTR_DRILL_DOWN_TYPE = XMLTagStrings.GetTag("dd_type");
        private static readonly XMLTag ATTR_DILL_DOWN_ITEM_ID = XMLTagStrings.GetTag("r_item_id");
        private static readonly XMLTag ATTR_VENDOR_ID = XMLTagStrings.GetTag("store_id");
        private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("group_id");
        private static readonly XMLTag ATTR_DEPT = XMLTagStrings.GetTag("dept");
        private static readonly XMLTag ATTR_DEPR_CAP = XMLTagStrings.GetTag("depr_cap");
        private static readonly XMLTag ATTR_DEPR_FACTOR = XMLTagStrings.GetTag("depr_factor");
        private static readonly XMLTag ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("life_exp");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_MANUFACTURER = XMLTagStrings.GetTag("man");
        private static readonly XMLTag ATTR_VENDOR = XMLTagStrings.GetTag("store");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_SKU = XMLTagStrings.GetTag("sku");
        private static readonly XMLTag ATTR_MODEL = XMLTagStrings.GetTag("model");
        private static readonly XMLTag ATTR_PRICE_HIGH = XMLTagStrings.GetTag("price_h");
        private static readonly XMLTag ATTR_IS_LOW_PRICE = XMLTagStrings.GetTag("is_low_price");
        private static readonly XMLTag ATTR_IS_MEDIAN_PRICE = XMLTagStrings.GetTag("is_median_price");
        private static readonly XMLTag ATTR_PRICE = XMLTagStrings.GetTag("price");
        private static readonly XMLTag ATTR_PRICE_DATE = XMLTagStrings.GetTag("price_date");
        private static readonly XMLTag ATTR_SHIPPING_RATE = XMLTagStrings.GetTag("shipping_rate");
        private static readonly XMLTag ATTR_HAS_SHIPPING_RATE = XMLTagStrings.GetTag("has_shipping_rate");
        private static readonly XMLTag ATTR_INCLUDE_SHIPPING_RATE_IN_PRICE = XMLTagStrings.GetTag("include_shipping_rate_in_price");
        private static readonly XMLTag ATTR_CATEGORY = XMLTagStrings.GetTag("category");
        private static readonly XMLTag ATTR_SELECTOR = XMLTagStrings.GetTag("sel");
        private static readonly XMLTag ATTR_IS_REPLACEMENT = XMLTagStrings.GetTag("isRep");
        private static readonly XMLTag ATTR_COMPONENT_CODE = XMLTagStrings.GetTag("comCode");
        private static readonly XMLTag ATTR_URL = XMLTagStrings.GetTag("url");
        private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
        private static readonly XMLTag ATTR_REP_MODEL = XMLTagStrings.GetTag("repModel");
        private static readonly XMLTag ATTR_REP_MAN = XMLTagStrings.GetTag("repMan");
        private static readonly XMLTag ATTR_REP_DESC = XMLTagStrings.GetTag("repDesc");
        private static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source");
        private static readonly XMLTag ATTR_IMAGE_URL = XMLTagStrings.GetTag("imageURL");
        private static readonly XMLTag ATTR_IMAGE_THUMB_URL = XMLTagStrings.GetTag("imageThumbURL");
               
        #region Attributes

        /// <summary>
        /// Each property in this region reads and writes one attribute of this element under the
        /// tag constant declared above. The attribute on its getter records the schema type and
        /// usage.
        /// </summary>
        public decimal ItemID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_ITEM_ID); }
            set { Write(ATTR_ITEM_ID, value); }
        }
        public bool IsPLItem
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_PL); }
            set { Write(ATTR_IS_PL, value); }
        }
        public bool IsMILItemInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_MIL_ITEM); }
            set { Write(ATTR_IS_MIL_ITEM, value); }
        }
        /// <summary>
        /// Stored with ReadInt and Write of the integer value. The getter casts without checking,
        /// so a stored number outside DrillDownEnum comes back as an unnamed value.
        /// </summary>
        public DrillDownEnum DrillDownType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (DrillDownEnum)ReadInt(ATTR_DRILL_DOWN_TYPE); }
            set { Write(ATTR_DRILL_DOWN_TYPE, (int)value); }
        }
        public decimal DrillDownItemID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DILL_DOWN_ITEM_ID); }
            set { Write(ATTR_DILL_DOWN_ITEM_ID, value); }
        }
        public decimal VendorID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_VENDOR_ID); }
            set { Write(ATTR_VENDOR_ID, value); }
        }
        public decimal GroupID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }
        public string DepartmentName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DEPT); }
            set { Write(ATTR_DEPT, value); }
        }
        public decimal DepreciationCap
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DEPR_CAP); }
            set { Write(ATTR_DEPR_CAP, value); }
        }
        public decimal DepreciationFactor
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DEPR_FACTOR); }
            set { Write(ATTR_DEPR_FACTOR, value); }
        }
        /// <summary>
        /// Falls back to a value derived from DepreciationFactor only while no life_exp attribute
        /// exists. Once a value is set, that stored value always wins.
        /// </summary>
        public decimal LifeExpectancy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get 
            {
                if (!AttributeExists(ATTR_LIFE_EXPECTANCY))
                {
                    decimal df = DepreciationFactor;
                    // Life expectancy is the reciprocal of the factor, rounded to an int: a factor
                    // of 0.1 gives 10 and 0.25 gives 4. A factor of 0 returns 0 instead of
                    // dividing by zero. The derived value is not written back.
                    return df == 0 ? 0 : SysMath.RoundDoubleToInt(1 / (double)df);
                }
                
                return ReadDecimal(ATTR_LIFE_EXPECTANCY); 
            }
            set { Write(ATTR_LIFE_EXPECTANCY, value); }
        }
        public string Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }
        public string Manufacturer
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_MANUFACTURER); }
            set { Write(ATTR_MANUFACTURER, value); }
        }
        /// <summary>
        /// The "store" attribute carries both the vendor name and the stock state. The setter
        /// parses it first so the current stock state is kept, then replaces only the name. For
        /// example, with "Store A - last known price" stored, setting "Store B" writes "Store B -
        /// last known price".
        /// </summary>
        public string Vendor
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { GetVendorAndStockAttribute(ReadString(ATTR_VENDOR)); return _vendorName; }
            set { GetVendorAndStockAttribute(ReadString(ATTR_VENDOR)); _vendorName = value; SetVendorAndStockAttribute(); }
        }
        /// <summary>
        /// Shares the "store" attribute with Vendor. Setting false on a stored "Store A" writes
        /// "Store A - last known price", and setting true writes back just "Store A".
        /// </summary>
        public bool IsInStock
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { GetVendorAndStockAttribute(ReadString(ATTR_VENDOR)); return _isInStock; }
            set { GetVendorAndStockAttribute(ReadString(ATTR_VENDOR)); _isInStock = value; SetVendorAndStockAttribute(); }
        }
        /// <summary>
        /// LastIndexOf finds the final occurrence of the suffix. Text before it, trimmed, becomes
        /// the name and the item counts as out of stock, and anything after the suffix is dropped.
        /// Without the suffix the whole trimmed text is the name and the item is in stock: " Store
        /// A " gives "Store A" and true.
        /// </summary>
        private void GetVendorAndStockAttribute(string attribute)
        {
            int locOfStr = attribute.LastIndexOf(" - last known price");
            if (locOfStr != -1)
            {
                _vendorName = attribute.Substring(0, locOfStr).Trim();
                _isInStock = false;
            }
            else
            {
                _vendorName = attribute.Trim();
                _isInStock = true;
            }
        }
        /// <summary>
        /// Writes the suffix only when out of stock, which is the exact inverse of the parse above.
        /// An empty name that is out of stock is written as " - last known price" and parses back
        /// to an empty name and false.
        /// </summary>
        private void SetVendorAndStockAttribute()
        {
            string s = string.Format("{0}{1}", _vendorName, _isInStock ? string.Empty : " - last known price");
            Write(ATTR_VENDOR, s);
        }
        /// <summary>
        /// Child container, created on the first Attributes access with this item as its parent,
        /// and cleared by DestroySubElements.
        /// </summary>
        private ItemAttrs _attrsDoc = null;
        /// <summary>
        /// These two caches are refreshed from the "store" attribute at the start of every Vendor
        /// or IsInStock accessor. They are never read without that refresh, so the attribute stays
        /// the only real source.
        /// </summary>
        private bool _isInStock;
        private string _vendorName;
        public string Description
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        public string Sku
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_SKU); }
            set { Write(ATTR_SKU, value); }
        }
        public string Model
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_MODEL); }
            set { Write(ATTR_MODEL, value); }
        }
        public bool IsLowestPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_LOW_PRICE); }
            set { Write(ATTR_IS_LOW_PRICE, value); }
        }
        public bool IsMedianPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_MEDIAN_PRICE); }
            set { Write(ATTR_IS_MEDIAN_PRICE, value); }
        }
        public double Price
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_PRICE); }
            set { Write(ATTR_PRICE, value); }
        }
        public double PriceHigh
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_PRICE_HIGH); }
            set { Write(ATTR_PRICE_HIGH, value); }
        }
        public XWDateTime PriceDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDateTime(ATTR_PRICE_DATE); }
            set { Write(ATTR_PRICE_DATE, value); }
        }

        public double ShippingRate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_SHIPPING_RATE); }
            set { Write(ATTR_SHIPPING_RATE, value); }
        }
        public bool HasShippingRate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_HAS_SHIPPING_RATE); }
            set { Write(ATTR_HAS_SHIPPING_RATE, value); }
        }
        public bool IncludeShippingInPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_INCLUDE_SHIPPING_RATE_IN_PRICE); }
            set { Write(ATTR_INCLUDE_SHIPPING_RATE_IN_PRICE, value); }
        }
        public string Category
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_CATEGORY); }
            set { Write(ATTR_CATEGORY, value); }
        }
        public string Selector
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_SELECTOR); }
            set { Write(ATTR_SELECTOR, value); }
        }
        public bool IsReplacement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_REPLACEMENT); }
            set { Write(ATTR_IS_REPLACEMENT, value); }
        }
        public string ComponentCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_COMPONENT_CODE); }
            set { Write(ATTR_COMPONENT_CODE, value); }
        }
        public string URL
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_URL); }
            set { Write(ATTR_URL, value); }
        }
        public string City
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_CITY); }
            set { Write(ATTR_CITY, value); }
        }
        public string ReplacementModel
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_REP_MODEL); }
            set { Write(ATTR_REP_MODEL, value); }
        }
        public string ReplacementManufacturer
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_REP_MAN); }
            set { Write(ATTR_REP_MAN, value); }
        }
        public string ReplacementDescription
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_REP_DESC); }
            set { Write(ATTR_REP_DESC, value); }
        }
        /// <summary>
        /// Stored as an integer, like DrillDownType. The getter casts without a range check, so the
        /// position of every SourceEnum member matters.
        /// </summary>
        public SourceEnum Source
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (SearchResultItem.SourceEnum)ReadInt(ATTR_SOURCE); }
            set { Write(ATTR_SOURCE, (int)value); }
        }
        /// <summary>
        /// The base class uses this tag to name the element, which must match the TAG_ID passed by
        /// the default constructor.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// The getter creates the container on first use and returns that same instance afterward.
        /// </summary>
        public ItemAttrs Attributes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get 
            {
                if (_attrsDoc == null)
                {
                    _attrsDoc = new ItemAttrs(this);
                }

                return _attrsDoc;
            }
            // The setter never replaces the container reference. It makes sure one exists and
            // passes the value to its Assign, so anyone holding the earlier reference still sees
            // this item's container.
            set
            {
                if (_attrsDoc == null)
                {
                    _attrsDoc = new ItemAttrs(this);
                }

                _attrsDoc.Assign(value);
            }
        }
        public string ImageURL
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_IMAGE_URL); }
            set { Write(ATTR_IMAGE_URL, value); }
        }
        public string ImageThumbnailURL
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_IMAGE_THUMB_URL); }
            set { Write(ATTR_IMAGE_THUMB_URL, value); }
        }
        #endregion Attributes

        #region ISerializable Members
        /// <summary>
        /// Adds nothing of its own beyond the base data. The three private caches are rebuilt from
        /// attributes when next accessed.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion ISerializable Members

        /// <summary>
        /// Dropping the cached container makes the next Attributes access build a fresh one
        /// attached to this item.
        /// </summary>
        protected override void DestroySubElements()
        {
            _attrsDoc = null;
        }
        #region XactDoc Members
        /// <summary>
        /// A typed overload that passes the peer to the base Assign. The private caches are not
        /// touched here; Vendor and IsInStock re-parse on their next access anyway.
        /// </summary>
        public void Assign(SearchResultItem peer)
        {
            base.Assign(peer);
        }
        #endregion XactDoc Members
        /// <summary>
        /// The default constructor names the element with TAG_ID. The copy constructor hands the
        /// peer to the base and leaves _attrsDoc null until first access.
        /// </summary>
        public SearchResultItem() : base(TAG_ID) { }
        public SearchResultItem(SearchResultItem peer) : base(peer) { }

        #endregion SearchResultItem XactDoc Class

        /// <summary>
        /// Emits 22 fields, each followed by DELIM, then the Attributes container with no delimiter
        /// after it, so a parser reads fields by position and any reordering shifts them. Vendor
        /// appears without its stock suffix, so the stock state is lost, and the price date is
        /// written as Ticks. Numbers are formatted with the current culture because no format
        /// provider is passed. DrillDownType, Source, LifeExpectancy, the image URLs and the price
        /// flags are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder retStr = new StringBuilder();
            retStr.AppendFormat("{0}{1}", ItemID, DELIM); 
            retStr.AppendFormat("{0}{1}", DrillDownItemID, DELIM);
            retStr.AppendFormat("{0}{1}", VendorID, DELIM);
            retStr.AppendFormat("{0}{1}", GroupID, DELIM);
            retStr.AppendFormat("{0}{1}", DepartmentName, DELIM);
            retStr.AppendFormat("{0}{1}", DepreciationCap, DELIM);
            retStr.AppendFormat("{0}{1}", DepreciationFactor, DELIM);
            retStr.AppendFormat("{0}{1}", Type, DELIM);
            retStr.AppendFormat("{0}{1}", Manufacturer, DELIM);
            retStr.AppendFormat("{0}{1}", Vendor, DELIM);
            retStr.AppendFormat("{0}{1}", Description, DELIM);
            retStr.AppendFormat("{0}{1}", Sku, DELIM);
            retStr.AppendFormat("{0}{1}", Model, DELIM);
            retStr.AppendFormat("{0}{1}", Price, DELIM);
            retStr.AppendFormat("{0}{1}", PriceHigh, DELIM);
            retStr.AppendFormat("{0}{1}", PriceDate.Ticks, DELIM);
            retStr.AppendFormat("{0}{1}", Category, DELIM);
            retStr.AppendFormat("{0}{1}", Selector, DELIM);
            retStr.AppendFormat("{0}{1}", IsReplacement, DELIM);
            retStr.AppendFormat("{0}{1}", ComponentCode, DELIM);
            retStr.AppendFormat("{0}{1}", URL, DELIM);
            retStr.AppendFormat("{0}{1}", City, DELIM);
            // Reading Attributes here creates the child container if it does not exist yet.
            retStr.AppendFormat("{0}", Attributes);
            return retStr.ToString();
        }

        /// <summary>
        /// Rewrites 16 string attributes with their trimmed values; ImageThumbnailURL is not among
        /// them. Each line reads and then writes, so every one of these attributes is written even
        /// when nothing changes.
        /// </summary>
        public void TrimStringFields()
        {
            this.Category = this.Category.Trim();
            this.City = this.City.Trim();
            this.ComponentCode = this.ComponentCode.Trim();
            this.DepartmentName = this.DepartmentName.Trim();
            this.Description = this.Description.Trim();
            this.ImageURL = this.ImageURL.Trim();
            this.Manufacturer = this.Manufacturer.Trim();
            this.Model = this.Model.Trim();
            this.ReplacementDescription = this.ReplacementDescription.Trim();
            this.ReplacementManufacturer = this.ReplacementManufacturer.Trim();
            this.ReplacementModel = this.ReplacementModel.Trim();
            this.Selector = this.Selector.Trim();
            this.Sku = this.Sku.Trim();
            this.Type = this.Type.Trim();
            this.URL = this.URL.Trim();
            // The Vendor getter already returns a trimmed name, and the setter re-parses the
            // stored text first, so the out-of-stock suffix survives this round trip.
            this.Vendor = this.Vendor.Trim();
        }
    }

    #region SearchResultAttrs XactDocContainer Class
    /// <summary>
    /// Container element under the ITEM_ATTRS tag that holds ItemAttr children and exposes them
    /// through the IItemAttrs interface.
    /// </summary>
    [SchemaElement(AsContainerInSchemaFor = "Core.Data.ItemAttr")]
    public class ItemAttrs : XactDocContainer<ItemAttr>, Jalterel.Core.Project.IItemAttrs
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_ATTRS");
        #region Constructors
        public ItemAttrs() : base(TAG_ID) { }
        public ItemAttrs(ItemAttrs peer) : base(peer) { }
        /// <summary>
        /// This constructor attaches the container to a parent document.
        /// SearchResultItem.Attributes uses it, passing the item as the parent.
        /// </summary>
        public ItemAttrs(XactDoc parent) : base(parent, TAG_ID) { }
        #endregion Constructors

        public void Assign(ItemAttrs peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// List view over this container's children. It is built on first use of Items and cleared
        /// by DestroySubElements, so it is rebuilt after the children are destroyed.
        /// </summary>
        private XactDocList<Jalterel.Core.Project.IItemAttr, ItemAttr> _itemAttrs;

        public System.Collections.Generic.IList<Jalterel.Core.Project.IItemAttr> Items
        {
            get { return _itemAttrs ?? (_itemAttrs = new XactDocList<Jalterel.Core.Project.IItemAttr, ItemAttr>(this)); }
        }

        /// <summary>
        /// Returns a new ItemAttr that is not added to this container here.
        /// </summary>
        public Jalterel.Core.Project.IItemAttr CreateItem()
        {
            return new ItemAttr();
        }

        protected override void DestroySubElements()
        {
            _itemAttrs = null;
        }
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// A null or empty value adds nothing, and a null description becomes an empty string.
        /// Add("Color", "") adds nothing, while Add(null, "Red") adds an entry with an empty
        /// description and the value "Red".
        /// </summary>
        public void Add(string desc, string val)
        {
            if (!string.IsNullOrEmpty(val))
            {
                Add(new ItemAttr(desc == null ? string.Empty : desc, val));
            }
        }

        /// <summary>
        /// Walks the children in container order with GetFirst and GetNext and appends only values
        /// whose HasVal is set, each followed by a space. Descriptions are left out. Values "Red"
        /// and "Large" give "Red Large" after the final Trim removes the trailing space.
        /// </summary>
        public string AttrString()
        {
            StringBuilder sb = new StringBuilder();

            ItemAttr att;
            // When the container has no children, GetFirst fails, the loop never runs, and the
            // result is an empty string.
            if (GetFirst(out att))
            {
                do
                {
                    if (att.HasVal)
                        sb.Append(att.Val + " ");
                } while (GetNext(ref att));
            }
            return sb.ToString().Trim();
        }
    }
    #endregion SearchResultAttrs XactDocContainer Class
}
