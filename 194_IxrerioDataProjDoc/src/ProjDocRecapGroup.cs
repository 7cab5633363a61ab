using Core.Sys;
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('recap_group') of 'fsprojdoc.xsd'<P/>
  /// XSD Documentation: Multi-level hierarchical group of line items<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  [SchemaElement( RecursiveDefinition = true )]
  public class
  RDGRecapGroupDoc : XactDoc
  {
    // The prefix used for generating IDs for FS Recap Groups.
    public const string ID_PREFIX = "FS_RECAP_GRP";

    /// <summary>
    /// $('recap_group>subgroups') of 'fsprojdoc.xsd'<P/>
    /// XSD Documentation: List of children groups<P/>
    /// </summary>
    public RDGRecapGroupsDoc
    Groups
    {
      // The subgroup list is created on first read. This type nests recursively through it.
      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview=true )]
      get
      {
        if ( null == _groupsDoc ) _groupsDoc = new RDGRecapGroupsDoc( this );
        return _groupsDoc;
      }
      set { Groups.Assign(value); }
    }

    /// <summary>
    /// Clears all three cached children, then lets the base class clear its own.
    /// </summary>
    protected override void DestroySubElements()
    {
      _groupsDoc = null;
      _subtotalCovDoc = null;
      _itemsCovDoc = null;
      base.DestroySubElements();
    }

    public RDGRecapGroupDoc() : base( TAG_NAME ){}
    public RDGRecapGroupDoc( RDGRecapGroupDoc peer ) : base( peer ){}
    /// <summary>
    /// Attaches a new recap group under the given parent.
    /// </summary>
    public RDGRecapGroupDoc( XactDoc parent ) : base( parent, TAG_NAME ){ /* EMPTY */ }

    protected override XMLTag
    EleTag { get { return TAG_NAME; } }

    /// <summary>
    /// $('recap_room>subtotal_coverage/@subtotal') of 'fsprojdoc.xsd'<P/>
    /// XSD Definition: Totals for this grouping entry and the rooms below <P/>
    /// </summary>
    public RDCovInfoDoc
    SubtotalCovDoc
    {
      // Coverage for this group plus everything below it. It shares RDCovInfoDoc with ItemsCovDoc
      // and differs only by tag.
      [SchemaMethod( SchemaType = SchemaType.Element , Documentation = "Totals for this grouping entry and the rooms below" , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        // Uses the SUBTOTAL_COV_INFO tag. Swapping it with ITEMS_COV_INFO would write each figure
        // under the other element.
        if ( null == _subtotalCovDoc ) _subtotalCovDoc = new RDCovInfoDoc( this , TAG_SUBTOTAL_COV );
        return _subtotalCovDoc;
      }
      set { SubtotalCovDoc.Assign( value ); }
    }

    /// <summary>
    /// $('recap_room>items_coverage') of 'fsprojdoc.xsd'<P/>
    /// XSD Definition: Totals for just the line items in this grouping entry. <P/>
    /// </summary>
    public RDCovInfoDoc
    ItemsCovDoc
    {
      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        // Coverage for this group's own line items only, under the ITEMS_COV_INFO tag.
        if ( null == _itemsCovDoc ) _itemsCovDoc = new RDCovInfoDoc( this , TAG_ITEMS_COV );
        return _itemsCovDoc;
      }
      set { ItemsCovDoc.Assign( value ); }
    }

    /// <summary>
    /// $('recap_group/@subtotal') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Subtotal of all line items for this area. (Includes this group's items and amounts from child groups).<P/>
    /// </summary>
    public double
    Subtotal
    {
      // Includes child groups. For example, own items of 200 and child subtotals of 300 and 500
      // give a subtotal of 1000. The value is stored, not summed here.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Documentation = "Subtotal of all line items for this area. (Includes this group's items and amounts from child groups)." , Use = SchemaUsage.required , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUBTOTAL ); }
      set { Write( ATTR_SUBTOTAL , value ); }
    }
    /// <summary>
    /// $('recap_group/@subtotalPercentage') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Percentage subtotal represents of the total.<P/>
    /// </summary>
    public double
    SubtotalPercentage
    {
      // Two fraction digits in the schema. For example, a subtotal of 1000 against a room recap
      // total of 4000 is 25.00.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Documentation = "Percentage subtotal represents of the total." , Use = SchemaUsage.required , FractionDigits=2 , RequiresReview=true)]
      get { return ReadDouble( ATTR_SUB_PERCENT ); }
      set { Write( ATTR_SUB_PERCENT , value ); }
    }
    /// <summary>
    /// $('recap_group/@items') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Amount of line items in this group (Does not include line item amounts of child groups).<P/>
    /// </summary>
    public double
    Items
    {
      // Excludes child groups, so Items never includes amounts already counted in subgroup
      // subtotals.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Documentation = "Amount of line items in this group (Does not include line item amounts of child groups)." , Use = SchemaUsage.required , RequiresReview=true)]
      get { return ReadDouble( ATTR_ITEMS ); }
      set { Write( ATTR_ITEMS , value ); }
    }
    /// <summary>
    /// $('recap_group/@itemsPercentage') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Percentage the items amount represents of the total.<P/>
    /// </summary>
    public double
    ItemsPercentage
    {
      // Same base as SubtotalPercentage. For example, 200 of 4000 is 5.00.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Documentation = "Percentage the items amount represents of the total." , Use = SchemaUsage.required , FractionDigits=2 , RequiresReview=true)]
      get { return ReadDouble( ATTR_ITEMS_PERCENT ); }
      set { Write( ATTR_ITEMS_PERCENT , value ); }
    }
    /// <summary>
    /// $('recap_group/@desc') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Group name/description.<P/>
    /// </summary>
    public string
    Desc
    {
      // Required string with a maximum length of 1024 in the schema.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_string , MaxLength = 1024 , Documentation = "Group name/description." , Use = SchemaUsage.required , RequiresReview=true)]
      get { return ReadString( ATTR_DESC ); }
      set { Write( ATTR_DESC , value ); }
    }

    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "RECAP_GROUP" );
    private static readonly XMLTag TAG_ITEMS_COV = XMLTagStrings.GetTag( "ITEMS_COV_INFO" );
    private static readonly XMLTag TAG_SUBTOTAL_COV = XMLTagStrings.GetTag( "SUBTOTAL_COV_INFO" );

    private static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag( "subtotal" );
    private static readonly XMLTag ATTR_SUB_PERCENT = XMLTagStrings.GetTag( "subtotalPercentage" );
    private static readonly XMLTag ATTR_ITEMS = XMLTagStrings.GetTag( "items" );
    private static readonly XMLTag ATTR_ITEMS_PERCENT = XMLTagStrings.GetTag( "itemsPercentage" );
    private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );

    private RDGRecapGroupsDoc _groupsDoc;
    private RDCovInfoDoc _subtotalCovDoc;
    private RDCovInfoDoc _itemsCovDoc;
  }
}
