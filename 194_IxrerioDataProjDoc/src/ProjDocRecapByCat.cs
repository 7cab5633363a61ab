/*
 * Models the recap-by-category element. Seven child sections are each built on first read of their
 * property, with this document as parent, and kept in private fields. Three subtotals live as
 * attributes, read and written through ReadDouble and Write. Setters route through the getters, so
 * a missing child is created before Assign gets the value. OrderElements moves only children
 * already cached, and DestroySubElements empties every cache so later reads build new children.
 */
using Core.Sys;
using System;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('recap_by_category') of 'fsprojdoc.xsd'<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  public class
  RDGRecapByCat : XactDoc
  {
    /// <summary>
    /// The parameterless and parent constructors both tag the element RECAP_BY_CATEGORY; the peer
    /// constructor passes only the peer to the base.
    /// </summary>
    public RDGRecapByCat() : base( TAG_NAME ){ /* EMPTY */ }
    public RDGRecapByCat( RDGRecapByCat peer ) : base( peer ){ /* EMPTY */ }
    public RDGRecapByCat( XactDoc parent ) : base( parent,TAG_NAME ){ /* EMPTY */ }

    /// <summary>
    /// $('recap_by_category>op_items') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapCatItems
    OPItems
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        // OPItems and NonOPItems share the RDGRecapCatItems type, so the tag passed here is the
        // only thing that tells the two sections apart; swapping TAG_OP_ITEMS and TAG_NON_OP_ITEMS
        // would swap them in output.
        if ( null == _opItemsDoc ) _opItemsDoc = new RDGRecapCatItems( this , TAG_OP_ITEMS );
        return _opItemsDoc;
      }
      // Reading OPItems first guarantees Assign is called on an existing child, never on a null
      // field.
      set { OPItems.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>non_op_items') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapCatItems
    NonOPItems
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _nonOPItemsDoc ) _nonOPItemsDoc = new RDGRecapCatItems( this , TAG_NON_OP_ITEMS );
        return _nonOPItemsDoc;
      }
      set { NonOPItems.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>bsc') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapBSCDoc
    BSCs
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        // Built through the parent constructor, which gives the child the RECAP_BSC_TOTAL tag.
        if ( null == _bscDoc ) _bscDoc = new RDGRecapBSCDoc( this );
        return _bscDoc;
      }
      set { BSCs.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>permit') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapPermitDoc
    Permit
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _permitDoc ) _permitDoc = new RDGRecapPermitDoc( this );
        return _permitDoc;
      }
      set { Permit.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>overhead') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapOverheadDoc
    Overhead
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _overHeadDoc ) _overHeadDoc = new RDGRecapOverheadDoc( this );
        return _overHeadDoc;
      }
      set { Overhead.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>profit') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapProfitDoc
    Profit
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _profitDoc ) _profitDoc = new RDGRecapProfitDoc( this );
        return _profitDoc;
      }
      set { Profit.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category>itemSalesTaxes') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapSalesTaxesDoc
    SalesTaxes
    {

      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _salesTaxes ) _salesTaxes = new RDGRecapSalesTaxesDoc( this );
        return _salesTaxes;
      }
      set { SalesTaxes.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_category/@subtotalRCV') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Replacement Cost Value subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalRCV
    {
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Replacement Cost Value subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_RCV ); }
      set { Write( ATTR_SUBTOTAL_RCV , value ); }
    }
    /// <summary>
    /// $('recap_by_category/@subtotalACV') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Actual Cost Value subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalACV
    {
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Actual Cost Value subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_ACV ); }
      set { Write( ATTR_SUBTOTAL_ACV , value ); }
    }
    /// <summary>
    /// $('recap_by_category/@subtotalDeprec') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Depreciation subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalDeprec
    {
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Depreciation subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_DEPREC ); }
      set { Write( ATTR_SUBTOTAL_DEPREC , value ); }
    }

    /// <summary>
    /// Supplies RECAP_BY_CATEGORY as this element's tag, the same tag the constructors use.
    /// </summary>
    protected override XMLTag
    EleTag { get { return TAG_NAME; } }
    protected override void
    DestroySubElements(){
      // Clearing every field means the next property read constructs a new child instead of
      // returning one tied to the destroyed content.
      _opItemsDoc = null;
      _nonOPItemsDoc = null;
      _bscDoc = null;
      _permitDoc = null;
      _overHeadDoc = null;
      _profitDoc = null;
      _salesTaxes = null;
    }

    /// <summary>
    /// Each MoveToFront puts its child ahead of those already moved, so calling them from sales
    /// taxes back to OP items leaves the final order OP items, non-OP items, BSC, permit, overhead,
    /// profit, sales taxes. For example, with only _profitDoc and _opItemsDoc cached, profit moves
    /// first, then OP items lands before it. Children never read are skipped, not created.
    /// </summary>
    public void OrderElements()
    {
      // Move to show in order in PDF
      if ( null != _salesTaxes ) _salesTaxes.MoveToFront();
      if ( null != _profitDoc ) _profitDoc.MoveToFront();
      if ( null != _overHeadDoc ) _overHeadDoc.MoveToFront();
      if ( null != _permitDoc ) _permitDoc.MoveToFront();
      if ( null != _bscDoc ) _bscDoc.MoveToFront();
      if ( null != _nonOPItemsDoc ) _nonOPItemsDoc.MoveToFront();
      if ( null != _opItemsDoc ) _opItemsDoc.MoveToFront();
    }

    /// <summary>
    /// Caches for the lazily built children; null means the section has not been read since
    /// construction or the last DestroySubElements.
    /// </summary>
    private RDGRecapCatItems _opItemsDoc;
    private RDGRecapCatItems _nonOPItemsDoc;
    private RDGRecapBSCDoc _bscDoc;
    private RDGRecapPermitDoc _permitDoc;
    private RDGRecapOverheadDoc _overHeadDoc;
    private RDGRecapProfitDoc _profitDoc;
    private RDGRecapSalesTaxesDoc _salesTaxes;
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECAP_BY_CATEGORY");
    /// <summary>
    /// Tags for the two RDGRecapCatItems sections, which are otherwise identical.
    /// </summary>
    private static readonly XMLTag TAG_OP_ITEMS = XMLTagStrings.GetTag("OP_ITEMS");
    private static readonly XMLTag TAG_NON_OP_ITEMS = XMLTagStrings.GetTag("NON_OP_ITEMS");
    /// <summary>
    /// Attribute names for the three subtotals; RDGRecapCatItems declares attributes with the same
    /// names.
    /// </summary>
    private static readonly XMLTag ATTR_SUBTOTAL_RCV = XMLTagStrings.GetTag("subtotalRCV");
    private static readonly XMLTag ATTR_SUBTOTAL_ACV = XMLTagStrings.GetTag("subtotalACV");
    private static readonly XMLTag ATTR_SUBTOTAL_DEPREC = XMLTagStrings.GetTag("subtotalDeprec");

  }
}
