/*
 * Defines XML-backed document types for line items, line item detail, fees and taxes, each derived
 * from XactDoc and bound to one element tag through its EleTag override. Scalar properties keep no
 * fields: each getter and setter goes through a static XMLTag for its attribute, so the values
 * live in the underlying element. Child documents on VenLineItemDoc and VenLIDDoc are created on
 * first access with the owner as parent, and cached until DestroySubElements clears them. The
 * VenLineItemsDoc, VenFeesDoc and VenTaxesDoc containers add children with Append, report them
 * with Count and copy whole peers through the base Assign.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using static Core.Sys.XMLTagStrings;

namespace Ixrerio.Data
{
  // Represents an item in the Line Item table, and its detailed equivalent
  [ClassCertified(NoMonetaryCalculations = true)]
  public class VenLineItemDoc : XactDoc
  {
    /// <summary>
    /// Tags are resolved once per type by GetTag, and each property's getter and setter share one
    /// tag, so the string passed here is the single key that both reads and writes use.
    /// </summary>
    private static readonly XMLTag TAG_NAME = GetTag("LineItem");
    private static readonly XMLTag ATTR_STRUCTURE = GetTag("structure");
    private static readonly XMLTag ATTR_LEVEL = GetTag("level");
    private static readonly XMLTag ATTR_ROOM = GetTag("room");
    /// <summary>
    /// The tag strings differ from the property names ("number" for LineNumber, "cat" for Category,
    /// "sel" for Selector), so match XML to properties by tag, not by name.
    /// </summary>
    private static readonly XMLTag ATTR_LINE_NUM = GetTag("number");
    private static readonly XMLTag ATTR_ID = GetTag("id");
    private static readonly XMLTag ATTR_CAT = GetTag("cat");
    private static readonly XMLTag ATTR_SEL = GetTag("sel");
    private static readonly XMLTag ATTR_ACT = GetTag("act");
    private static readonly XMLTag ATTR_DESC = GetTag("desc");
    private static readonly XMLTag ATTR_CALC = GetTag("calc");
    private static readonly XMLTag ATTR_QTY = GetTag("quantity");
    private static readonly XMLTag ATTR_UNIT = GetTag("unit");
    private static readonly XMLTag ATTR_UNIT_PRICE = GetTag("unitPrice");
    private static readonly XMLTag ATTR_O_AND_P = GetTag("oAndP");
    private static readonly XMLTag ATTR_REMOVE = GetTag("removeCost");
    private static readonly XMLTag ATTR_REPLACE = GetTag("replaceCost");
    private static readonly XMLTag ATTR_TOTAL = GetTag("total");
    private static readonly XMLTag ATTR_LABOR_TOTAL = GetTag("laborTotal");
    private static readonly XMLTag ATTR_LABOR_BASE = GetTag("laborBase");
    private static readonly XMLTag ATTR_LABOR_BURDEN = GetTag("laborBurden");
    private static readonly XMLTag ATTR_LABOR_MARKUP = GetTag("laborMarkup");
    private static readonly XMLTag ATTR_LABOR_HOURS = GetTag("laborHours");
    private static readonly XMLTag ATTR_MATERIAL = GetTag("materialTotal");
    private static readonly XMLTag ATTR_EQUIPMENT = GetTag("equipmentTotal");
    private static readonly XMLTag ATTR_MARKET_COND = GetTag("marketConditions");
    /// <summary>
    /// Cached child documents. Each stays null until its property getter first runs, and
    /// DestroySubElements resets all three to null.
    /// </summary>
    private VenAttNotesDoc _attachedNotes;
    private VenLineItemAssembliesDoc _assemblies;
    private VenLineItemTaxesDoc _taxes;
    /// <summary>
    /// Builds a standalone element with no parent under the LineItem tag. GetLast in
    /// VenLineItemsDoc uses this form for the object it hands to GetLastChild.
    /// </summary>
    public VenLineItemDoc()
      : base(TAG_NAME)
    {
    }
    /// <summary>
    /// Copy constructor that passes the peer to the base. The cached child fields start null in the
    /// new object, so the copy's children are built fresh on first access.
    /// </summary>
    public VenLineItemDoc(VenLineItemDoc peer)
      : base(peer)
    {
    }
    /// <summary>
    /// Creates the element under a given parent. The child-document getters below use this same
    /// form, passing this as the parent.
    /// </summary>
    public VenLineItemDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }
    /// <summary>
    /// Gives the base class the element tag for this type. Every type here returns its own static
    /// TAG_NAME.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// The first read builds a VenAttNotesDoc parented to this item and caches it. The setter calls
    /// the getter first, so the child exists before Assign runs. The field then keeps that same
    /// instance and never stores the passed object's reference.
    /// </summary>
    public VenAttNotesDoc AttachedNotes
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
      get => _attachedNotes ?? (_attachedNotes = new VenAttNotesDoc(this));
      set => AttachedNotes.Assign(value);
    }

    /// <summary>
    /// Same create-on-read-then-Assign pattern as AttachedNotes. Setting Assemblies never swaps the
    /// cached instance, so a reference taken earlier from the getter is still the object this item
    /// holds.
    /// </summary>
    public VenLineItemAssembliesDoc Assemblies
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
      get => _assemblies ?? (_assemblies = new VenLineItemAssembliesDoc(this));
      set => Assemblies.Assign(value);
    }

    /// <summary>
    /// Holds a VenLineItemTaxesDoc, which is a different type from the VenTaxesDoc container later
    /// in this file. It follows the same cached pattern.
    /// </summary>
    public VenLineItemTaxesDoc Taxes
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
      get => _taxes ?? (_taxes = new VenLineItemTaxesDoc(this));
      set => Taxes.Assign(value);
    }

    /// <summary>
    /// Structure, Level and Room declare no length or pattern in their schema metadata; only the
    /// required use is declared.
    /// </summary>
    public string Structure
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        Documentation = "Which structure the item is in.", Use = SchemaUsage.required)]
      get => ReadString(ATTR_STRUCTURE);
      set => Write(ATTR_STRUCTURE, value);
    }

    public string Level
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        Documentation = "Which level the item is in.", Use = SchemaUsage.required)]
      get => ReadString(ATTR_LEVEL);
      set => Write(ATTR_LEVEL, value);
    }

    public string Room
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        Documentation = "Which room the item is in.", Use = SchemaUsage.required)]
      get => ReadString(ATTR_ROOM);
      set => Write(ATTR_ROOM, value);
    }

    /// <summary>
    /// Read through ReadInt. The schema marks it required with no declared range.
    /// </summary>
    public int LineNumber
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, RequiresReview = true,
        Documentation = "The item's line number", Use = SchemaUsage.required)]
      get => ReadInt(ATTR_LINE_NUM);
      set => Write(ATTR_LINE_NUM, value);
    }

    public int ID
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, RequiresReview = true,
        Documentation = "The item's ID", Use = SchemaUsage.required)]
      get => ReadInt(ATTR_ID);
      set => Write(ATTR_ID, value);
    }

    /// <summary>
    /// Schema metadata allows at most 3 characters, and the pattern [^a-z\s]* excludes lowercase
    /// letters and whitespace: "DRY" fits, while "dry" or "D Y" do not. The setter writes the value
    /// as given, with no check in this code.
    /// </summary>
    public string Category
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 3, Documentation = "Category code for the item.", Pattern = "[^a-z\\s]*", Use = SchemaUsage.required)
      ]
      get => ReadString(ATTR_CAT);
      set => Write(ATTR_CAT, value);
    }

    /// <summary>
    /// Allows up to 10 characters. Unlike Category, the pattern [^a-z]* bars only lowercase
    /// letters, so the schema accepts an embedded space, as in "AB 1".
    /// </summary>
    public string Selector
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 10, Documentation = "Selector code for the item.", Pattern = "[^a-z]*", Use = SchemaUsage.required)
      ]
      get => ReadString(ATTR_SEL);
      set => Write(ATTR_SEL, value);
    }

    /// <summary>
    /// MaxLength 1 with the pattern [^\s]* means one non-whitespace character. Unlike Category and
    /// Selector, lowercase is allowed here.
    /// </summary>
    public string Activity
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 1, Documentation = "Activity code for the item.", Pattern = "[^\\s]*", Use = SchemaUsage.required)]
      get => ReadString(ATTR_ACT);
      set => Write(ATTR_ACT, value);
    }

    /// <summary>
    /// Schema cap is 1024 characters, with no pattern.
    /// </summary>
    public string Description
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 1024, Documentation = "Description for the item.", Use = SchemaUsage.required)]
      get => ReadString(ATTR_DESC);
      set => Write(ATTR_DESC, value);
    }

    public string Calculation
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        Documentation =
 "Calculation for the item. " +
 "The limit for the calculation in the line item ui is 256, " +
 "but it can be much more when sketch builds the string, " +
 "so this string is not given a maximum length.", Use = SchemaUsage.required)]
      get => ReadString(ATTR_CALC);
      set => Write(ATTR_CALC, value);
    }

    /// <summary>
    /// Doubles are read with ReadDoubleLocalized and written with WriteLocalizedEmptyIsSig on the
    /// same tag. The schema limits are a maximum of 999999999.99, two fraction digits and negatives
    /// allowed, so 12.5 and -3.25 fit while 12.345 exceeds the fraction limit.
    /// </summary>
    public double Quantity
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true, 
        Documentation = "Quantity of the item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_QTY);
      set => WriteLocalizedEmptyIsSig(ATTR_QTY, value);
    }

    public string Unit
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 2, Documentation = "Units for the item.", Pattern = "[^a-z\\s]*", Use = SchemaUsage.required)]
      get => ReadString(ATTR_UNIT);
      set => Write(ATTR_UNIT, value);
    }

    /// <summary>
    /// Same numeric schema limits as Quantity.
    /// </summary>
    public double UnitPrice
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2,AllowNeg = true, Documentation = "Unit price of the item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_UNIT_PRICE);
      set => WriteLocalizedEmptyIsSig(ATTR_UNIT_PRICE, value);
    }

    /// <summary>
    /// Unlike Quantity and UnitPrice, OandP declares no MaxInclusive or FractionDigits, only
    /// AllowNeg, so its schema range is open.
    /// </summary>
    public double OandP
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        AllowNeg = true,
        Documentation = "The overhead and profit of the item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_O_AND_P);
      set => WriteLocalizedEmptyIsSig(ATTR_O_AND_P, value);
    }

    /// <summary>
    /// Remove and Replace share the 999999999.99 cap and the two fraction digits, and both allow
    /// negatives.
    /// </summary>
    public double Remove
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true,
        Documentation = "Cost for removal of the item, the \"-\" activity.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_REMOVE);
      set => WriteLocalizedEmptyIsSig(ATTR_REMOVE, value);
    }

    public double Replace
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true,
        Documentation =
          "Unit price for the replace (all activities that are not \" - \") portion of this item.",
        Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_REPLACE);
      set => WriteLocalizedEmptyIsSig(ATTR_REPLACE, value);
    }

    /// <summary>
    /// Total is stored exactly as written. Nothing in this class sums Quantity, UnitPrice, Remove
    /// or Replace into it, which matches the NoMonetaryCalculations flag on the class.
    /// </summary>
    public double Total
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true, Documentation = "Total amount for the item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_TOTAL);
      set => WriteLocalizedEmptyIsSig(ATTR_TOTAL, value);
    }

    /// <summary>
    /// The labor, material, equipment and market-condition values carry no MaxInclusive or
    /// FractionDigits and do not set AllowNeg, so their schema metadata is looser than the price
    /// fields above.
    /// </summary>
    public double LaborTotal
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Total labor amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_LABOR_TOTAL);
      set => WriteLocalizedEmptyIsSig(ATTR_LABOR_TOTAL, value);
    }

    public double LaborBase
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Labor base wage amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_LABOR_BASE);
      set => WriteLocalizedEmptyIsSig(ATTR_LABOR_BASE, value);
    }

    public double LaborMarkup
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Labor markup amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_LABOR_MARKUP);
      set => WriteLocalizedEmptyIsSig(ATTR_LABOR_MARKUP, value);
    }

    public double LaborBurden
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Labor burden amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_LABOR_BURDEN);
      set => WriteLocalizedEmptyIsSig(ATTR_LABOR_BURDEN, value);
    }

    public double LaborHours
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Total labor hours for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_LABOR_HOURS);
      set => WriteLocalizedEmptyIsSig(ATTR_LABOR_HOURS, value);
    }

    public double Material
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Material amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_MATERIAL);
      set => WriteLocalizedEmptyIsSig(ATTR_MATERIAL, value);
    }

    public double Equipment
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Equipment amount for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_EQUIPMENT);
      set => WriteLocalizedEmptyIsSig(ATTR_EQUIPMENT, value);
    }

    public double MarketCond
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        Documentation = "Market Conditions for this item.", Use = SchemaUsage.required)]
      get => ReadDoubleLocalized(ATTR_MARKET_COND);
      set => WriteLocalizedEmptyIsSig(ATTR_MARKET_COND, value);
    }

    /// <summary>
    /// Drops the three cached children, so the next getter call builds new ones parented to this
    /// item. Any new sub-element field added to this class belongs here too, or its old wrapper
    /// would survive the reset.
    /// </summary>
    protected override void DestroySubElements()
    {
      _attachedNotes = null;
      _assemblies = null;
      _taxes = null;
    }
  }

  // Container for LineItemDoc
  [ClassCertified(NoMonetaryCalculations = true)]
  [SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenLineItemDoc")]
  public class VenLineItemsDoc : XactDoc
  {
    /// <summary>
    /// Container element tag. The SchemaElement mapping above pairs this container with
    /// VenLineItemDoc.
    /// </summary>
    private static readonly XMLTag TAG_NAME = GetTag("LineItems");

    public VenLineItemsDoc()
      : base(TAG_NAME)
    {
    }
    public VenLineItemsDoc(VenLineItemsDoc peer)
      : base(peer)
    {
    }
    public VenLineItemsDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Counts children through GetChildCount. It has no setter and is excluded from the schema, so
    /// it is not part of the element's declared shape.
    /// </summary>
    public int Count
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get => GetChildCount();
    }

    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Passes the item straight to AppendChild. No null or duplicate check is made here.
    /// </summary>
    public void Append(VenLineItemDoc lineItem)
    {
      AppendChild(lineItem);
    }

    /// <summary>
    /// The cast selects the base Assign(XactDoc) overload. Without it, overload resolution would
    /// pick this same method and recurse until the stack overflows.
    /// </summary>
    public void Assign(VenLineItemsDoc peer)
    {
      Assign((XactDoc)peer);
    }

    /// <summary>
    /// Builds an empty, parentless line item and hands it to GetLastChild. When GetLastChild
    /// reports false the method returns null, so callers must check for null before use.
    /// </summary>
    public VenLineItemDoc GetLast()
    {
      var item = new VenLineItemDoc();
      return GetLastChild(item) ? item : null;
    }
  }

  // Represents a detailed item
  [ClassCertified(NoMonetaryCalculations = true)]
  public class VenLIDDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = GetTag("LineItemDetail");
    /// <summary>
    /// Cached children for LineItems and DetachedNotes. Each is null until its getter is first read
    /// and is reset by DestroySubElements.
    /// </summary>
    private VenLineItemsDoc _venLineItems;
    private VenDetNotesDoc _venDetNotes;

    public VenLIDDoc()
      : base(TAG_NAME)
    {
    }
    public VenLIDDoc(VenLIDDoc peer)
      : base(peer)
    {
    }
    public VenLIDDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    /// <summary>
    /// Clearing both caches means the next LineItems or DetachedNotes read creates a new child
    /// under this detail element.
    /// </summary>
    protected override void DestroySubElements()
    {
      _venLineItems = null;
      _venDetNotes = null;
    }

    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Builds the VenLineItemsDoc container under this detail on first read. Setting it copies
    /// through the container's own Assign(VenLineItemsDoc), which forwards to the base Assign.
    /// </summary>
    public VenLineItemsDoc LineItems
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
      get => _venLineItems ?? (_venLineItems = new VenLineItemsDoc(this));
      set => LineItems.Assign(value);
    }

    /// <summary>
    /// Backed by VenDetNotesDoc, while VenLineItemDoc.AttachedNotes uses VenAttNotesDoc. It follows
    /// the same create-on-read pattern.
    /// </summary>
    public VenDetNotesDoc DetachedNotes
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
      get => _venDetNotes ?? (_venDetNotes = new VenDetNotesDoc(this));
      set => DetachedNotes.Assign(value);
    }
  }
  
  // Represents a fee for a Vendor Estimate
  [ClassCertified(NoMonetaryCalculations = true)]
  public class VenFeeDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = GetTag("Fee");
    private static readonly XMLTag ATTR_NAME = GetTag("feeName");
    private static readonly XMLTag ATTR_AMOUNT = GetTag("feeAmount");
    /// <summary>
    /// This tag is internal rather than private, so other types in the assembly can reach it
    /// directly, unlike the other attribute tags in this file.
    /// </summary>
    internal static readonly XMLTag ATTR_OANDP_APPLIES = GetTag("oAndPApplies");

    public VenFeeDoc()
      : base(TAG_NAME)
    {
    }

    public VenFeeDoc(VenFeeDoc peer)
      : base(peer)
    {
    }

    public VenFeeDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Every fee attribute is optional in the schema, unlike the required line item attributes.
    /// </summary>
    public string Name
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 1024, Documentation = "Name of the fee.", Use = SchemaUsage.optional)]
      get => ReadString(ATTR_NAME);
      set => Write(ATTR_NAME, value);
    }

    public double Amount
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true, Documentation = "Amount of the fee.", Use = SchemaUsage.optional)]
      get => ReadDoubleLocalized(ATTR_AMOUNT);
      set => WriteLocalizedEmptyIsSig(ATTR_AMOUNT, value);
    }

    /// <summary>
    /// Read with ReadBool and written with the bool Write overload. The schema type is type_xbool.
    /// </summary>
    public bool OAndPApplies
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, RequiresReview = true,
        Use = SchemaUsage.optional)]
      get => ReadBool(ATTR_OANDP_APPLIES);
      set => Write(ATTR_OANDP_APPLIES, value);
    }
  }

  // Container for FeeDoc
  [ClassCertified(NoMonetaryCalculations = true)]
  [SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenFeeDoc")]
  public class VenFeesDoc : XactDoc
  {
    /// <summary>
    /// Fees container. Unlike VenLineItemsDoc, it offers no GetLast.
    /// </summary>
    private static readonly XMLTag TAG_NAME = GetTag("Fees");

    public VenFeesDoc()
      : base(TAG_NAME)
    {
    }
    public VenFeesDoc(VenFeesDoc peer)
      : base(peer)
    {
    }
    public VenFeesDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    public int Count
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get => GetChildCount();
    }

    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Appends without null or duplicate checks, as VenLineItemsDoc.Append does.
    /// </summary>
    public void Append(VenFeeDoc feeItem)
    {
      AppendChild(feeItem);
    }

    /// <summary>
    /// The cast to XactDoc avoids recursing into this overload, as in VenLineItemsDoc.Assign.
    /// </summary>
    public void Assign(VenFeesDoc peer)
    {
      Assign((XactDoc)peer);
    }
  }

  // Represents a tax uniquely attached to a Vendor Estimate
  [ClassCertified(NoMonetaryCalculations = true)]
  public class VenTaxDoc : XactDoc
  {
    /// <summary>
    /// Tag for one tax element. Its type, amount and rate attributes are all optional in the
    /// schema.
    /// </summary>
    private static readonly XMLTag TAG_NAME = GetTag("Tax");
    private static readonly XMLTag ATTR_TYPE = GetTag("taxType");
    private static readonly XMLTag ATTR_AMOUNT = GetTag("taxAmount");
    private static readonly XMLTag ATTR_RATE = GetTag("taxRate");

    public VenTaxDoc()
      : base(TAG_NAME)
    {
    }

    public VenTaxDoc(VenTaxDoc peer)
      : base(peer)
    {
    }

    public VenTaxDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    protected override XMLTag EleTag => TAG_NAME;

    public string Type
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true,
        MaxLength = 1024, Documentation = "Type of the Tax.", Use = SchemaUsage.optional)]
      get => ReadString(ATTR_TYPE);
      set => Write(ATTR_TYPE, value);
    }

    public double Amount
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true, Documentation = "Amount of the Tax.", Use = SchemaUsage.optional)]  
      get => ReadDoubleLocalized(ATTR_AMOUNT);
      set => WriteLocalizedEmptyIsSig(ATTR_AMOUNT, value);
    }

    /// <summary>
    /// Rate shares Amount's schema limits, so a rate must also fit two fraction digits: 8.25 fits
    /// and 8.375 does not.
    /// </summary>
    public double Rate
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, RequiresReview = true,
        MaxInclusive = 999999999.99, FractionDigits = 2, AllowNeg = true, Documentation = "Rate of the Tax.", Use = SchemaUsage.optional)]  
      get => ReadDoubleLocalized(ATTR_RATE);
      set => WriteLocalizedEmptyIsSig(ATTR_RATE, value);
    }
  }

  // Container for TaxDoc
  [ClassCertified(NoMonetaryCalculations = true)]
  [SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.VenTaxDoc")]
  public class VenTaxesDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = GetTag("Taxes");

    public VenTaxesDoc()
      : base(TAG_NAME)
    {
    }

    public VenTaxesDoc(VenTaxesDoc peer)
      : base(peer)
    {
    }

    public VenTaxesDoc(XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    public int Count
    {
      [SchemaMethod(ExcludeFromSchema = true)]
      get => GetChildCount();
    }

    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Appends the tax without checks, as the other containers do.
    /// </summary>
    public void Append(VenTaxDoc taxItem)
    {
      AppendChild(taxItem);
    }

    /// <summary>
    /// Casts to XactDoc so the call reaches the base Assign rather than this method.
    /// </summary>
    public void Assign(VenTaxesDoc peer)
    {
      Assign((XactDoc)peer);
    }
  }
}
