/*
 * Wraps one search or price-list result as an XML element, and almost every property reads or
 * writes one attribute through the base Read and Write helpers, keyed by the tag constants at the
 * end of the class. LifeExpectancy falls back to a value derived from DepreciationFactor when its
 * own attribute is absent. Vendor and IsInStock share one attribute: it is parsed into two cached
 * fields on every access and written back as one value. ToString flattens a fixed subset of the
 * fields into one DELIM-separated line, and the static helpers map a SourceEnum to display text
 * and a country to a contents group id. The nested ItemAttrs document is built on first access and
 * released by DestroySubElements.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using System.Text;
namespace Core.Data
{
    /// <summary>
    /// Interfaces methods and properties for working with the SearchResultItem
    /// class.
    /// </summary>
    [Serializable]
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SearchResultItem : XactDocContained, ISerializable, ISearchResultItem
    {
        /// <summary>
        /// Separator used to break apart the string.
        /// </summary>
        public static readonly char DELIM = Convert.ToChar(253);

        /// <summary>
        /// Literal
        /// </summary>
        //convert the given enum Source into a literal string
        public static string SourceEnumToDescription(SourceEnum e)
        {
            // Maps each listed member to fixed display text, returned as written and not looked up
            // through the resource strings, so the label is the same in every culture.
            switch (e)
            {
                // Invalid yields an empty string rather than a label, so a caller that displays
                // the result shows nothing for an unset source.
                case SourceEnum.Invalid: return "";
                case SourceEnum.VendorItems: return "Vendor Items";
                case SourceEnum.GeneralQuoteItems: return "General Quote Items";
                case SourceEnum.Amazon: return "Amazon";
                case SourceEnum.Ebay: return "Ebay";
                case SourceEnum.Google: return "Google";
                case SourceEnum.Fendanex: return "Online XactContents";
                case SourceEnum.External: return "External Item Source";
                case SourceEnum.ExcelImport: return "Excel Import";
                case SourceEnum.ContentsCollaboration: return "Contents Collaboration";
                case SourceEnum.ERS: return "ERS";
                case SourceEnum.ContentsScope: return "Contents Scope";
                case SourceEnum.ContentsMobile: return "Contents Mobile";
                case SourceEnum.ContentsTrack: return "Contents Track";
                case SourceEnum.XactContentsImport: return "XactContents Import";
                case SourceEnum.BrowserTool: return "Browser Tool";
                // Any member without a case, including members added to SourceEnum later, falls
                // back to its declared name through Enum.GetName; a numeric value that matches no
                // member makes GetName return null.
                default: return System.Enum.GetName(typeof(SourceEnum), e);
            }
        }
        /// <summary>
        /// MIL Group id for Structural work type. Invariant
        /// </summary>
        public const decimal MIL_GROUP_STRUCTURAL = 2866;

        /// <summary>
        /// Get the ContentsGroup Id based on the current locale(US or CAN)
        /// </summary>
        /// <param name="countryType"></param>
        /// <returns></returns>
        public static decimal GetContentsGroupId(CountryType countryType)
        {
            // Only Canada and UnitedStates get their own group id; every other CountryType value,
            // including values added later, takes the default branch.
            switch(countryType)
            {
                case CountryType.Canada:
                    return 7184;
                case CountryType.UnitedStates:
                    return 10551;
                default:
                    return 2865;
            }
        }

        /*
         When passing a string through AIDL on Android the apostrophy and single quote get converted to different characters this the 
         main reason the delimiter(<FD>) last for a long time. If we can get strings to cross AIDL without being converute we can return to
         the comma as the delimiter.
        */

        public SearchResultItem() : base(TAG_ID) { }

        /// <summary>
        /// The base class receives the peer and decides what is carried over; the cached _attrsDoc,
        /// _vendorName and _isInStock start empty here, so Attributes is rebuilt lazily and the
        /// vendor fields are re-parsed on first access.
        /// </summary>
        public SearchResultItem(SearchResultItem peer) : base(peer) { }

        #region Methods

        void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Adds nothing of its own because every property value lives in the base element's
            // attributes.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Destroys this object, releasing all memory.
        /// </summary>
        protected override void DestroySubElements()
        {
            // Releases the lazily built ItemAttrs; a later read of Attributes does not fail but
            // creates a new instance through its getter.
            _attrsDoc = null;
        }
     
        /// <summary>convert the search result item to a string</summary>
        public override string ToString()
        {
            // Builds a flat record of 23 fields in a fixed order, separated by DELIM (the
            // character with code 253), with no delimiter after the last field; a reader that
            // splits this text must use the same order, and a field value that itself contains
            // DELIM would shift every later field.
            StringBuilder buff = new StringBuilder();

            // AppendFormat without a format provider uses the current culture, so decimals and
            // doubles such as Price are written with that culture's number format, and a reader
            // must parse them with the same culture.
            buff.AppendFormat("{0}{1}", ItemID, DELIM);
            buff.AppendFormat("{0}{1}", DrillDownItemID, DELIM);
            buff.AppendFormat("{0}{1}", VendorID, DELIM);
            buff.AppendFormat("{0}{1}", GroupID, DELIM);
            buff.AppendFormat("{0}{1}", DepartmentName, DELIM);
            buff.AppendFormat("{0}{1}", DepreciationCap, DELIM);
            buff.AppendFormat("{0}{1}", DepreciationFactor, DELIM);
            buff.AppendFormat("{0}{1}", Type, DELIM);
            buff.AppendFormat("{0}{1}", Manufacturer, DELIM);
            // Vendor returns the parsed name without the last-known-price suffix, so the in-stock
            // state is not part of this record.
            buff.AppendFormat("{0}{1}", Vendor, DELIM);
            buff.AppendFormat("{0}{1}", Description, DELIM);
            buff.AppendFormat("{0}{1}", Sku, DELIM);
            buff.AppendFormat("{0}{1}", Model, DELIM);
            buff.AppendFormat("{0}{1}", Price, DELIM);
            buff.AppendFormat("{0}{1}", PriceHigh, DELIM);
            // PriceDate is written as its Ticks number rather than as formatted text, so this
            // field carries no date format.
            buff.AppendFormat("{0}{1}", PriceDate.Ticks, DELIM);
            buff.AppendFormat("{0}{1}", Category, DELIM);
            buff.AppendFormat("{0}{1}", Selector, DELIM);
            // A bool is written as True or False.
            buff.AppendFormat("{0}{1}", IsReplacement, DELIM);
            buff.AppendFormat("{0}{1}", ComponentCode, DELIM);
            buff.AppendFormat("{0}{1}", URL, DELIM);
            buff.AppendFormat("{0}{1}", City, DELIM);   
            // Last field, with no trailing DELIM; reading Attributes here creates the ItemAttrs
            // document if it does not exist yet, and its text comes from its own ToString.
            buff.AppendFormat("{0}", Attributes);
            return buff.ToString();
        }
        #endregion

        #region ISearchResultItem Members

        /// <summary>
        /// Interface view of PriceDate as a plain DateTime; the setter wraps the value in an
        /// XWDateTime with SaveFormat.DateTime before storing it.
        /// </summary>
        DateTime ISearchResultItem.PriceDate
        {
            get
            {
                return PriceDate.DateTime;
            }
            set
            {
                PriceDate = new XWDateTime(value, SaveFormat.DateTime);
            }
        }

        /// <summary>
        /// Goes through the lazy getter, so reading it through ISearchResultItem also creates the
        /// ItemAttrs on first use.
        /// </summary>
        IItemAttrs ISearchResultItem.Attributes
        {
            get
            {
                return this.Attributes;
            }
        }
        #endregion

        /// <summary>
        /// Pass-through to the item_id attribute; what a read returns when the attribute is absent
        /// is decided by the base ReadDecimal, as for the other plain properties.
        /// </summary>
        public decimal ItemID
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_ITEM_ID); }
            set { Write(ATTR_ITEM_ID, value); }
        }

        /// <summary>is this a price list item?</summary>
        public bool IsPLItem
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_PL); }
            set { Write(ATTR_IS_PL, value); }
        }

        /// <summary>is this a pre - mil item? i.e. was the item converted from prelim to mil?</summary>
        public bool IsMILItemInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_MIL_ITEM); }
            set { Write(ATTR_IS_MIL_ITEM, value); }
        }

        //THIS IS NOT THE ATTRIBUTE IS_DD

        /// <summary>drill down enum</summary>
        public DrillDownEnum DrillDownType
        {
            // Stored as the enum's int value under dd_type; the getter casts back without a check,
            // so an int that matches no DrillDownEnum member comes back as an undefined enum
            // value.
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Int, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return (DrillDownEnum)ReadInt(ATTR_DRILL_DOWN_TYPE); }
            set { Write(ATTR_DRILL_DOWN_TYPE, (int)value); }
        }

        /// <summary>set the replacement item id</summary>
        public decimal DrillDownItemID
        {
            // Stored under r_item_id; ToString writes it as the second field, right after ItemID.
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DILL_DOWN_ITEM_ID); }
            set { Write(ATTR_DILL_DOWN_ITEM_ID, value); }
        }

        /// <summary>vendor id (vendor.id in the price list DB)</summary>
        public decimal VendorID
        {
            // Read from store_id, a different attribute from the store text that Vendor parses.
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_VENDOR_ID); }
            set { Write(ATTR_VENDOR_ID, value); }
        }

        /// <summary>price list group id</summary>
        public decimal GroupID
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }

        /// <summary>department for editing</summary>
        public string DepartmentName
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_DEPT); }
            set { Write(ATTR_DEPT, value); }
        }

        /// <summary>depreciation cap</summary>
        public decimal DepreciationCap
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DEPR_CAP); }
            set { Write(ATTR_DEPR_CAP, value); }
        }

        /// <summary>Depreciation factor</summary>
        public decimal DepreciationFactor
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDecimal(ATTR_DEPR_FACTOR); }
            set { Write(ATTR_DEPR_FACTOR, value); }
        }

        /// <summary>Life expectancy</summary>
        public decimal LifeExpectancy
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get
            {
                // A stored life_exp value always wins; the value is derived from
                // DepreciationFactor only when that attribute is absent, so once a value is
                // written it no longer follows later changes to the factor.
                if (!AttributeExists(ATTR_LIFE_EXPECTANCY))
                {
                    decimal depreciationFactor = this.DepreciationFactor;
                    // The reciprocal of the factor is computed in double and rounded to an integer
                    // by SysMath.RoundDoubleToInt: factor 0.25 gives 1 / 0.25 = 4 and factor 0.1
                    // gives 10; a zero factor returns 0 instead of dividing by zero.
                    return depreciationFactor == 0 ? 0 : (decimal)SysMath.RoundDoubleToInt(1d / (double)depreciationFactor);
                }
                else
                {
                    return ReadDecimal(ATTR_LIFE_EXPECTANCY);
                }
            }
            // Writing stores the value as its own attribute, which turns off the derivation above
            // for this item.
            set { Write(ATTR_LIFE_EXPECTANCY, value); }
        }

        /// <summary>item unit type: ea in default</summary>
        public string Type
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        /// <summary>Manufacturer: empty in default</summary>
        public string Manufacturer
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_MANUFACTURER); }
            set { Write(ATTR_MANUFACTURER, value); }
        }

        /// <summary>
        /// store store
        /// Note: we keep this as a vendor name to avoid querying the sql for
        /// every new new price list item
        /// </summary>
        public string Vendor
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get 
            { 
                // The store attribute holds the vendor name plus an optional stock suffix; each
                // read re-parses it into _vendorName and _isInStock, so the returned value always
                // reflects the current attribute.
                GetVendorAndStockAttribute(ReadString(ATTR_VENDOR));
                return _vendorName; 
            }
            set 
            { 
                // Parses first so that _isInStock holds the current stock state; the write below
                // keeps that state and replaces only the name.
                GetVendorAndStockAttribute(ReadString(ATTR_VENDOR));
                _vendorName = value;
                SetVendorAndStockAttribute();
            }
        }

        /// <summary>is in stock?</summary>
        public bool IsInStock
        {
            // Left out of the schema because it has no attribute of its own: it is encoded as a
            // suffix on the store attribute that it shares with Vendor.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                GetVendorAndStockAttribute(ReadString(ATTR_VENDOR));
                return _isInStock;
            }
            set
            {
                // Parses before changing the flag so the current name is kept; for example,
                // setting false on store text 'Store A' rewrites it as 'Store A - last known
                // price'.
                GetVendorAndStockAttribute(ReadString(ATTR_VENDOR));
                _isInStock = value;
                SetVendorAndStockAttribute();
            }
        }
        /// <summary>
        /// Scratch copies of the two halves of the store attribute; every Vendor or IsInStock
        /// access overwrites them, and they are meaningful only right after
        /// GetVendorAndStockAttribute runs.
        /// </summary>
        private bool _isInStock;

        private string _vendorName;

        /// <summary>
        /// Splits the stored text at the suffix: 'Store A - last known price' yields the name
        /// 'Store A' and not in stock, while text without the suffix is all name and counts as in
        /// stock, so an empty store text gives an empty name that is in stock.
        /// </summary>
        private void GetVendorAndStockAttribute(string attribute)
        {
            const string lastKnownPriceExt = " - last known price";
            // LastIndexOf makes only the final occurrence the marker; anything before it, even
            // another copy of the suffix, stays in the name.
            int idx = attribute.LastIndexOf(lastKnownPriceExt);
            if (idx != -1)
            {
                // Trim strips whitespace left on either side of the name after the suffix is cut
                // off.
                _vendorName = attribute.Substring(0, idx).Trim();
                _isInStock = false;
            }
            else
            {
                _vendorName = attribute.Trim();
                _isInStock = true;
            }
        }


        /// <summary>
        /// Rebuilds the store attribute from the two fields; its callers run
        /// GetVendorAndStockAttribute first, so the half they did not change is preserved.
        /// </summary>
        private void SetVendorAndStockAttribute()
        {
            const string lastKnownPriceExt = " - last known price";
            // An in-stock item gets no suffix, so its stored text is only the name; this suffix
            // must stay identical to the one in GetVendorAndStockAttribute, or parsing would no
            // longer recognise it.
            var vendor = string.Format("{0}{1}", _vendorName, this._isInStock ? string.Empty : lastKnownPriceExt);
            Write(ATTR_VENDOR, vendor);
        }

        public string Description
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>store sku</summary>
        public string Sku
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_SKU); }
            set { Write(ATTR_SKU, value); }
        }

        /// <summary>Model: empty in default</summary>
        public string Model
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_MODEL); }
            set { Write(ATTR_MODEL, value); }
        }

        public bool IsLowestPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_LOW_PRICE); }
            set { Write(ATTR_IS_LOW_PRICE, value); }
        }

        public bool IsMedianPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_MEDIAN_PRICE); }
            set { Write(ATTR_IS_MEDIAN_PRICE, value); }
        }

        /// <summary>item unit cost</summary>
        public double Price
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_PRICE); }
            set { Write(ATTR_PRICE, value); }
        }

        /// <summary>unit cost range: high</summary>
        public double PriceHigh
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_PRICE_HIGH); }
            set { Write(ATTR_PRICE_HIGH, value); }
        }

        /// <summary>unit cost modified date</summary>
        public XWDateTime PriceDate
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Date, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_PRICE_DATE); }
            set { Write(ATTR_PRICE_DATE, value); }
        }

        /// <summary>Get Shipping Rate</summary>
        public double ShippingRate
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_SHIPPING_RATE); }
            set { Write(ATTR_SHIPPING_RATE, value); }
        }

        /// <summary>Has Shipping Rate</summary>
        public bool HasShippingRate
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_HAS_SHIPPING_RATE); }
            set { Write(ATTR_HAS_SHIPPING_RATE, value); }
        }

        /// <summary>Include Shipping rate in price</summary>
        public bool IncludeShippingInPrice
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INCLUDE_SHIPPING_RATE_IN_PRICE); }
            set { Write(ATTR_INCLUDE_SHIPPING_RATE_IN_PRICE, value); }
        }

        public string Category
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_CATEGORY); }
            set { Write(ATTR_CATEGORY, value); }
        }

        public string Selector
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_SELECTOR); }
            set { Write(ATTR_SELECTOR, value); }
        }

        /// <summary>is this a replacement item? </summary>
        public bool IsReplacement
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_REPLACEMENT); }
            set { Write(ATTR_IS_REPLACEMENT, value); }
        }

        /// <summary>
        /// Empty in default, e.g.  "G02~08.0~x.0~W66SB660",
        /// Returns the replacement item item_code
        /// </summary>
        public string ComponentCode
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_COMPONENT_CODE); }
            set { Write(ATTR_COMPONENT_CODE, value); }
        }
        /// <summary>
        /// Empty in default. E.g. a search page address. Can be opened online 
        /// </summary>
        public string URL
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_URL); }
            set { Write(ATTR_URL, value); }
        }

        /// <summary>The city name that the source come from</summary>
        public string City
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_CITY); }
            set { Write(ATTR_CITY, value); }
        }

        /// <summary>replacement item model</summary>
        public string ReplacementModel
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_REP_MODEL); }
            set { Write(ATTR_REP_MODEL, value); }
        }

        /// <summary>replacement item manufacturer</summary>
        public string ReplacementManufacturer
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_REP_MAN); }
            set { Write(ATTR_REP_MAN, value); }
        }

        /// <summary>replacement item description</summary>
        public string ReplacementDescription
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_REP_DESC); }
            set { Write(ATTR_REP_DESC, value); }
        }

        /// <summary>Amazon; Ebay; Google; Fendanex; MIL</summary>
        public SourceEnum Source
        {
            // Stored as the int value of SourceEnum under source; the getter casts without
            // validation, and SourceEnumToDescription turns the result into display text.
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.Int, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return (SourceEnum)ReadInt(ATTR_SOURCE); }
            set { Write(ATTR_SOURCE, (int)value); }
        }

        protected override XMLTag EleTag
        {
            // The same tag the default constructor passes to the base, so this element is
            // identified by MIL_ITEM_INFO.
            get { return TAG_ID; }
        }

        /// <summary>optional set of String Attributes to model a MIL material without base item support in SQL</summary>
        public ItemAttrs Attributes
        {
            [SchemaMethod(SchemaType = SchemaType.Document, Recurrance = Recurrance.ZeroOrOne, RequiresReview = true)]
            get
            {
                // Created on first access and cached; DestroySubElements resets the cache to null,
                // and the next access builds a new ItemAttrs bound to this item.
                if (_attrsDoc == null)
                {
                    _attrsDoc = new ItemAttrs(this);
                }
                return _attrsDoc;
            }
        }
        private ItemAttrs _attrsDoc = null;

        //Note, the SourceURL in the price list item is not used, use ImageThumbnailURL to find a image instead.
        /// <summary>Image URL</summary>
        public string ImageURL
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_IMAGE_URL); }
            set { Write(ATTR_IMAGE_URL, value); }
        }

        /// <summary>Image thumbnail URL</summary>
        public string ImageThumbnailURL
        {
            [SchemaMethod(SchemaType = SchemaType.Xml, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_IMAGE_THUMB_URL); }
            set { Write(ATTR_IMAGE_THUMB_URL, value); }
        }

        #region XML Strings
        /// <summary>
        /// Each string is the attribute name stored in the XML, so renaming one means existing
        /// documents no longer map to the property; note store versus store_id for Vendor and
        /// VendorID, and r_item_id for DrillDownItemID.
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
        /// <summary>
        /// LifeExpectancy checks whether this attribute exists to choose between the stored value
        /// and the derived one.
        /// </summary>
        private static readonly XMLTag ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("life_exp");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_MANUFACTURER = XMLTagStrings.GetTag("man");
        /// <summary>
        /// Shared by Vendor and IsInStock: it holds the name plus the optional last-known-price
        /// suffix.
        /// </summary>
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
        #endregion
    }
}
