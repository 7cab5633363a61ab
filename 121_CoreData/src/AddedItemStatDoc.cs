/*
 * Records one item chosen from a search result, together with the retired item it replaces, as an
 * XML element. Every property is an attribute read and written through the base XactDoc Read/Write
 * helpers. Values usually arrive as a block through CopyFromSearchResultItems, which fills the
 * item fields first and then the retired-item fields. The replaced-item fields, SearchedText and
 * Language are not touched by the copy methods and must be set directly.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
  public class AddedItemStatDoc : XactDoc, ISerializable
  {
    /// <summary>
    /// Some tag names differ from their property names: Vendor is stored under "store", City under
    /// "city", Manufacturer under "man" and Selector under "sel". Keep these strings unchanged,
    /// because reads look attributes up by exactly these names.
    /// </summary>
    private static readonly XMLTag TAG_ID                           = XMLTagStrings.GetTag("ADDED_ITEM_STAT");
    private static readonly XMLTag ATTR_ITEM_ID                     = XMLTagStrings.GetTag("item_id");
    private static readonly XMLTag ATTR_RETIRED_ITEM_ID             = XMLTagStrings.GetTag("retired_item_id");
    private static readonly XMLTag ATTR_LIFE_EXPECTANCY             = XMLTagStrings.GetTag("life_exp");
    private static readonly XMLTag ATTR_TYPE                        = XMLTagStrings.GetTag("type");
    private static readonly XMLTag ATTR_MANUFACTURER                = XMLTagStrings.GetTag("man");
    private static readonly XMLTag ATTR_STORE_NAME                  = XMLTagStrings.GetTag("store");
    private static readonly XMLTag ATTR_DESC                        = XMLTagStrings.GetTag("desc");
    private static readonly XMLTag ATTR_SKU                         = XMLTagStrings.GetTag("sku");
    private static readonly XMLTag ATTR_MODEL                       = XMLTagStrings.GetTag("model");
    private static readonly XMLTag ATTR_PRICE                       = XMLTagStrings.GetTag("price");
    private static readonly XMLTag ATTR_PRICE_DATE                  = XMLTagStrings.GetTag("price_date");
    private static readonly XMLTag ATTR_CATEGORY                    = XMLTagStrings.GetTag("category");
    private static readonly XMLTag ATTR_SELECTOR                    = XMLTagStrings.GetTag("sel");
    private static readonly XMLTag ATTR_IS_REPLACEMENT              = XMLTagStrings.GetTag("isRep");
    private static readonly XMLTag ATTR_URL                         = XMLTagStrings.GetTag("url");
    private static readonly XMLTag ATTR_STORE_CITY                  = XMLTagStrings.GetTag("city");
    private static readonly XMLTag ATTR_RETIRED_ITEM_MODEL          = XMLTagStrings.GetTag("retiredItemModel");
    private static readonly XMLTag ATTR_RETIRED_ITEM_MAN            = XMLTagStrings.GetTag("retiredItemMan");
    private static readonly XMLTag ATTR_RETIRED_ITEM_DESC           = XMLTagStrings.GetTag("retiredItemDesc");
    private static readonly XMLTag ATTR_SOURCE                      = XMLTagStrings.GetTag("source");
    private static readonly XMLTag ATTR_SEARCHED_TEXT               = XMLTagStrings.GetTag("searchedText");
    private static readonly XMLTag ATTR_REPLACED_ITEM_CAT           = XMLTagStrings.GetTag("replacedItemCat");
    private static readonly XMLTag ATTR_REPLACED_ITEM_DESC          = XMLTagStrings.GetTag("replacedItemDesc");
    private static readonly XMLTag ATTR_REPLACED_ITEM_PRICE         = XMLTagStrings.GetTag("replacedItemPrice");
    private static readonly XMLTag ATTR_REPLACED_ITEM_SOURCE        = XMLTagStrings.GetTag("replacedItemSource");
    private static readonly XMLTag ATTR_REPLACED_ITEM_SEL           = XMLTagStrings.GetTag("replacedItemSel");
    private static readonly XMLTag ATTR_LANGUAGE                    = XMLTagStrings.GetTag("language");
 
    /// <summary>
    /// Only this constructor stamps Language with Cultures.Current. The peer and parent
    /// constructors leave it as the base class provides it.
    /// </summary>
    public AddedItemStatDoc()
      : base(TAG_ID)
    {
      Language = Cultures.Current;
    }

    public AddedItemStatDoc(AddedItemStatDoc peer)
      : base(peer)
    {}

    public AddedItemStatDoc(XactDoc parent)
      : base(parent, TAG_ID)
    {}

    /// <summary>
    /// Explicit ISerializable implementation that adds nothing beyond the base data. This class has
    /// no instance fields, so all of its state lives in the base element.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    /// <summary>
    /// Left empty because this element caches no child documents.
    /// </summary>
    protected override void DestroySubElements()
    { }

    public void Assign(AddedItemStatDoc peer)
    {
      base.Assign(peer);
    }

    /// <summary>
    /// Copies item first, then overwrites only the four retired-item properties, using
    /// retiredItem's Replacement values and its DrillDownItemID. A null retiredItem leaves whatever
    /// retired data was already stored.
    /// </summary>
    public void CopyFromSearchResultItems(SearchResultItem item, SearchResultItem retiredItem)
    {
      CopyFromSearchResultItem(item);
      // Casting to object forces a reference null check and bypasses any == operator that
      // SearchResultItem may overload.
      if((object)retiredItem != null)
      {
        RetiredItemDescription = retiredItem.ReplacementDescription;
        RetiredItemManufacturer = retiredItem.ReplacementManufacturer;
        RetiredItemModel = retiredItem.ReplacementModel;
        RetiredItemID = retiredItem.DrillDownItemID;
      }
    }

    /// <summary>
    /// A null item returns without writing anything. Otherwise sixteen attributes are copied, and
    /// the retired, replaced, SearchedText and Language attributes are left untouched.
    /// </summary>
    public void CopyFromSearchResultItem(SearchResultItem item)
    {
      if ((object)item == null) return;

      Category = item.Category;
      IsReplacement = item.IsReplacement;
      Description = item.Description;
      ItemID = item.ItemID;
      Model = item.Model;
      Price = item.Price;
      Sku = item.Sku;
      LifeExpectancy = item.LifeExpectancy;
      Manufacturer = item.Manufacturer;
      PriceDate = item.PriceDate;
      Selector = item.Selector;
      Source = item.Source;
      City = item.City;
      Vendor = item.Vendor;
      Type = item.Type;
      URL = item.URL;
    }

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    public string Category
    {
      get { return ReadString(ATTR_CATEGORY); }
      set { Write(ATTR_CATEGORY, value); }
    }

    public bool IsReplacement
    {
      get { return ReadBool(ATTR_IS_REPLACEMENT); }
      set { Write(ATTR_IS_REPLACEMENT, value); }
    }

    public string Description
    {
      get { return ReadString(ATTR_DESC); }
      set { Write(ATTR_DESC, value); }
    }

    /// <summary>
    /// ItemID and RetiredItemID are both decimals. CopyFromSearchResultItems fills RetiredItemID
    /// from the retired item's DrillDownItemID, not from its ItemID.
    /// </summary>
    public decimal ItemID
    {
      get { return ReadDecimal(ATTR_ITEM_ID); }
      set { Write(ATTR_ITEM_ID, value); }
    }

    public string Model
    {
      get { return ReadString(ATTR_MODEL); }
      set { Write(ATTR_MODEL, value); }
    }

    /// <summary>
    /// Price is a double while ReplacedItemPrice is a decimal, so copying one into the other needs
    /// an explicit conversion.
    /// </summary>
    public double Price
    {
      get { return ReadDouble(ATTR_PRICE); }
      set { Write(ATTR_PRICE, value); }
    }

    public string Sku
    {
      get { return ReadString(ATTR_SKU); }
      set { Write(ATTR_SKU, value); }
    }

    public decimal LifeExpectancy
    {
      get { return ReadDecimal(ATTR_LIFE_EXPECTANCY); }
      set { Write(ATTR_LIFE_EXPECTANCY, value); }
    }

    public string Manufacturer
    {
      get { return ReadString(ATTR_MANUFACTURER); }
      set { Write(ATTR_MANUFACTURER, value); }
    }

    public XWDateTime PriceDate
    {
      get { return ReadDateTime(ATTR_PRICE_DATE); }
      set { Write(ATTR_PRICE_DATE, value); }
    }

    public string ReplacedItemCat
    {
      get { return ReadString(ATTR_REPLACED_ITEM_CAT); }
      set { Write(ATTR_REPLACED_ITEM_CAT, value); }
    }

    public string ReplacedItemDesc
    {
      get { return ReadString(ATTR_REPLACED_ITEM_DESC); }
      set { Write(ATTR_REPLACED_ITEM_DESC, value); }
    }

    public decimal ReplacedItemPrice
    {
      get { return ReadDecimal(ATTR_REPLACED_ITEM_PRICE); }
      set { Write(ATTR_REPLACED_ITEM_PRICE, value); }
    }

    /// <summary>
    /// Stored as the enum's int value. Reading casts it back without any check, so an int with no
    /// matching member comes back as that raw number.
    /// </summary>
    public SearchResultItem.SourceEnum ReplacedItemSource
    {
      get { return (SearchResultItem.SourceEnum)ReadInt(ATTR_REPLACED_ITEM_SOURCE); }
      set { Write(ATTR_REPLACED_ITEM_SOURCE, (int)value); }
    }

    public string ReplacedItemSel
    {
      get { return ReadString(ATTR_REPLACED_ITEM_SEL); }
      set { Write(ATTR_REPLACED_ITEM_SEL, value); }
    }

    public string RetiredItemDescription
    {
      get { return ReadString(ATTR_RETIRED_ITEM_DESC); }
      set { Write(ATTR_RETIRED_ITEM_DESC, value); }
    }

    public string RetiredItemManufacturer
    {
      get { return ReadString(ATTR_RETIRED_ITEM_MAN); }
      set { Write(ATTR_RETIRED_ITEM_MAN, value); }
    }

    public string RetiredItemModel
    {
      get { return ReadString(ATTR_RETIRED_ITEM_MODEL); }
      set { Write(ATTR_RETIRED_ITEM_MODEL, value); }
    }

    public string SearchedText
    {
      get { return ReadString(ATTR_SEARCHED_TEXT); }
      set { Write(ATTR_SEARCHED_TEXT, value); }
    }

    public decimal RetiredItemID
    {
      get { return ReadDecimal(ATTR_RETIRED_ITEM_ID); }
      set { Write(ATTR_RETIRED_ITEM_ID, value); }
    }

    public string Selector
    {
      get { return ReadString(ATTR_SELECTOR); }
      set { Write(ATTR_SELECTOR, value); }
    }

    public SearchResultItem.SourceEnum Source
    {
      get { return (SearchResultItem.SourceEnum)ReadInt(ATTR_SOURCE); }
      set { Write(ATTR_SOURCE, (int)value); }
    }

    public string City
    {
      get { return ReadString(ATTR_STORE_CITY); }
      set { Write(ATTR_STORE_CITY, value); }
    }

    public string Vendor
    {
      get { return ReadString(ATTR_STORE_NAME); }
      set { Write(ATTR_STORE_NAME, value); }
    }

	  public string Type
    {
      get { return ReadString(ATTR_TYPE); }
      set { Write(ATTR_TYPE, value); }
    }

    public string URL
    {
      get { return ReadString(ATTR_URL); }
      set { Write(ATTR_URL, value); }
    }

    /// <summary>
    /// Set from Cultures.Current only by the parameterless constructor, and the copy methods never
    /// change it.
    /// </summary>
    public string Language
    {
      get { return ReadString(ATTR_LANGUAGE); }
      set { Write(ATTR_LANGUAGE, value); }
    }
  }
}
