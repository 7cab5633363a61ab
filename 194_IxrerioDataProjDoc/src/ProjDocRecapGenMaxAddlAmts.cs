/*
 * Models the MAX_ADDL_AMTS element: eight numeric figures stored as attributes, plus one
 * sales-taxes child. Each figure's getter and setter pass straight through ReadDouble and Write
 * with its own attribute tag, and no value here is computed from another. The sales-taxes child is
 * built on first read with the SALES_TAXES tag and cached in salesTaxes. DestroySubElements clears
 * that cache before running the base teardown.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('MAX_ADDL_AMTS') of 'fsprojdoc.xsd'<P/>
  /// </summary>
  public class
  RDGenMaxAddlAmountsDoc : XactDoc
  {
    /// <summary>
    /// Element tag, used by the parameterless and parent constructors.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MAX_ADDL_AMTS");
    /// <summary>
    /// Passed to the RDSalesTaxesDoc constructor so the child is tagged SALES_TAXES under this
    /// element.
    /// </summary>
    private static readonly XMLTag TAG_SALES_TAXES = XMLTagStrings.GetTag("SALES_TAXES");
    /// <summary>
    /// Attribute names, one per double property below; each property uses only its own tag.
    /// </summary>
    private static readonly XMLTag ATTR_LINE_ITEM_TOTAL = XMLTagStrings.GetTag("lineItemTotal");
    private static readonly XMLTag ATTR_BSC_ADJUSTMENT = XMLTagStrings.GetTag("bscAdjustment");
    private static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag("subtotal");
    private static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag("overhead");
    private static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag("profit");
    private static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
    private static readonly XMLTag ATTR_AMOUNT_OVER_LIMIT = XMLTagStrings.GetTag("amountOverLimit");
    private static readonly XMLTag ATTR_MAX_ADDL_AMT = XMLTagStrings.GetTag("maxAddlAmount");

    /// <summary>
    /// Null until SalesTaxes is first read, and again after DestroySubElements.
    /// </summary>
    private RDSalesTaxesDoc salesTaxes;

    /// <summary>
    /// The peer constructor passes only the peer to the base; the other two tag the element
    /// MAX_ADDL_AMTS.
    /// </summary>
    public RDGenMaxAddlAmountsDoc() : base(TAG_NAME) {/* EMPTY */}
    public RDGenMaxAddlAmountsDoc(RDGenMaxAddlAmountsDoc peer) : base(peer) {/* EMPTY */}
    public RDGenMaxAddlAmountsDoc(XactDoc parent) : base(parent, TAG_NAME) {/* EMPTY */}

    /// <summary>
    /// $('MAX_ADDL_AMTS/SALES_TAXES') of 'fsprojdoc.xsd'<P/>
    /// ADDED:10-10-12 <P/>
    /// Add recap of tax, OP to generic rough draft xml.<P/>
    /// Add max additional amounts if incurred section to generic rough draft xml.<P/>
    /// Xml version should now match the PDF version.<P/>
    /// </summary>
    public RDSalesTaxesDoc SalesTaxes
    {
      // The Documentation text in this attribute is schema metadata only; it plays no part in
      // building the child.
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true,
      Documentation=
        "ADDED:10-10-12 rev#jdoe "+
        "Add recap of tax, OP to generic rough draft xml. "+
        "Add max additional amounts if incurred section to generic rough draft xml. "+
        "Xml version should now match the PDF version." )]
      get { return salesTaxes ?? (salesTaxes = new RDSalesTaxesDoc(this, TAG_SALES_TAXES) ); }
      // Going through the SalesTaxes getter means the ?? above creates the child on first use, so
      // Assign always runs on a non-null instance.
      set { SalesTaxes.Assign(value); }
    }

    /// <summary>
    /// $('MAX_ADDL_AMTS/@lineItemTotal') of 'fsprojdoc.xsd'<BR/>
    /// ADDED:10-10-12 <P/>
    /// Add recap of tax, OP to generic rough draft xml.<P/>
    /// Add max additional amounts if incurred section to generic rough draft xml.<P/>
    /// Xml version should now match the PDF version.<P/>
    /// </summary>
    public double LineItemTotal
    {
      // Every attribute here shares the same constraints: required, negative values allowed, two
      // fraction digits, and an upper bound of 9.9999999999E+08, which is 999,999,999.99.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true,MaxInclusive=9.9999999999E+08,
      Documentation=
        "ADDED:10-10-12 rev#jdoe "+
        "Add recap of tax, OP to generic rough draft xml. "+
        "Add max additional amounts if incurred section to generic rough draft xml. "+
        "Xml version should now match the PDF version." )]
      get { return ReadDouble(ATTR_LINE_ITEM_TOTAL); }
      // This setter passes the value straight to Write; the two-digit and maximum limits are
      // schema metadata in the attribute and are not checked in the setter itself.
      set { Write(ATTR_LINE_ITEM_TOTAL, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@subtotal') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double Subtotal
    {
      // Subtotal is kept as an independent attribute; nothing here derives it from LineItemTotal
      // or BSCAdjustment, so any consistency between the figures is up to the code that sets them.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_SUBTOTAL); }
      set { Write(ATTR_SUBTOTAL, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@bscAdjustment') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double BSCAdjustment
    {
      // BSCAdjustment may be negative, as AllowNeg permits for every figure here.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_BSC_ADJUSTMENT); }
      set { Write(ATTR_BSC_ADJUSTMENT, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@overhead') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double Overhead
    {
      // Overhead and Profit here are plain doubles, unlike RDGRecapByCat, where overhead and
      // profit are child documents.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_OVERHEAD); }
      set { Write(ATTR_OVERHEAD, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@profit') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double Profit
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_PROFIT); }
      set { Write(ATTR_PROFIT, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@rcv') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double RCV
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_RCV); }
      set { Write(ATTR_RCV, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@amountOverLimit') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double AmountOverLimit
    {
      // AmountOverLimit and MaxAddlAmount are stored independently; no relation between them is
      // enforced in this class.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_AMOUNT_OVER_LIMIT); }
      set { Write(ATTR_AMOUNT_OVER_LIMIT, value); }
    }
    /// <summary>
    /// $('MAX_ADDL_AMTS/@maxAddlAmount') of 'fsprojdoc.xsd'<BR/>
    /// </summary>
    public double MaxAddlAmount
    {
      // Required like every other attribute here, so a document missing maxAddlAmount would not
      // satisfy the schema this metadata describes.
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, AllowNeg = true, FractionDigits = 2, Use = SchemaUsage.required, RequiresReview = true, MaxInclusive = 9.9999999999E+08,
      Documentation =
        "ADDED:10-10-12 rev#jdoe " +
        "Add recap of tax, OP to generic rough draft xml. " +
        "Add max additional amounts if incurred section to generic rough draft xml. " +
        "Xml version should now match the PDF version.")]
      get { return ReadDouble(ATTR_MAX_ADDL_AMT); }
      // Each setter overwrites the single attribute it names; setting one figure never changes
      // another.
      set { Write(ATTR_MAX_ADDL_AMT, value); }
    }

    /// <summary>
    /// Clears the cached child first so the next SalesTaxes read builds a new one rather than
    /// returning a node from destroyed content.
    /// </summary>
    protected override void DestroySubElements()
    {
      salesTaxes = null;
      base.DestroySubElements();
    }
  }
}
