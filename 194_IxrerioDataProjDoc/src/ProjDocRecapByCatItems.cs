using Core.Sys;
using System;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('RECAPBYCAT_ITEMS') of 'fsprojdoc.xsd'<P/>
  /// XSD Documentation: Not used in PL code.<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  [SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDGRecapCat" )]
  public class
  RDGRecapCatItems : XactDoc
  {
    /// <summary>
    /// These attribute names match those on RDGRecapByCat. The same names are written on both
    /// levels.
    /// </summary>
    private static readonly XMLTag ATTR_SUBTOTAL_RCV = XMLTagStrings.GetTag( "subtotalRCV" );
    private static readonly XMLTag ATTR_SUB_PERCENT = XMLTagStrings.GetTag( "subtotalPercentage" );
    private static readonly XMLTag ATTR_SUBTOTAL_DEPREC = XMLTagStrings.GetTag( "subtotalDeprec" );
    private static readonly XMLTag ATTR_SUBTOTAL_ACV = XMLTagStrings.GetTag( "subtotalACV" );

    /// <summary>
    /// Takes the tag from the caller because one class serves both op_items and non_op_items.
    /// </summary>
    public RDGRecapCatItems( XMLTag tagName ) : base( tagName ) { /* EMPTY */ }
    public RDGRecapCatItems( RDGRecapCatItems peer ) : base( peer ) { /* EMPTY */ }
    /// <summary>
    /// Attaches under the given parent with the tag supplied. RDGRecapByCat passes OP_ITEMS or
    /// NON_OP_ITEMS.
    /// </summary>
    public RDGRecapCatItems( XactDoc parent , XMLTag tagName ) : base( parent , tagName ) { /* EMPTY */ }

    /// <summary>
    /// Appends in call order. Categories appear in the output in the order they are added, and
    /// nothing here checks for duplicates.
    /// </summary>
    public void AddCategory( RDGRecapCat doc ) { AppendChild( doc ); }

    /// <summary>
    /// $('RECAPBYCAT_ITEMS/@subtotalRCV') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Replacement Cost Value subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalRCV
    {
      // Optional attribute holding the replacement cost subtotal for this group of categories.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Replacement Cost Value subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_RCV ); }
      set { Write( ATTR_SUBTOTAL_RCV , value ); }
    }
    /// <summary>
    /// $('RECAPBYCAT_ITEMS/@subtotalPercentage') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Percentage subtotal represents of the total.<P/>
    /// </summary>
    public double
    SubtotalPercentage
    {
      // A stored value only. Nothing here derives it from the subtotal or limits its range.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Percentage subtotal represents of the total." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUB_PERCENT ); }
      set { Write( ATTR_SUB_PERCENT , value ); }
    }
    /// <summary>
    /// $('RECAPBYCAT_ITEMS/@subtotalDeprec') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Depreciation subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalDeprec
    {
      // Optional depreciation subtotal.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Depreciation subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_DEPREC ); }
      set { Write( ATTR_SUBTOTAL_DEPREC , value ); }
    }
    /// <summary>
    /// $('RECAPBYCAT_ITEMS/@subtotalACV') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Actual Cost Value subtotal for this section.<P/>
    /// </summary>
    public double
    SubtotalACV
    {
      // Optional actual cost subtotal. It is not checked against the RCV and depreciation values.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.optional , Documentation = "Actual Cost Value subtotal for this section." , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL_ACV ); }
      set { Write( ATTR_SUBTOTAL_ACV , value ); }
    }
  }
}
