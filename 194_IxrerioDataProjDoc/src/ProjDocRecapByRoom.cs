using Core.Sys;
using System;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('recap_by_room') of 'fsprojdoc.xsd'<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  public class
  RDGRecapByRoom : XactDoc
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "RECAP_BY_ROOM" );
    /// <summary>
    /// Internal so other recap classes in this assembly can reuse the same total attribute name.
    /// </summary>
    internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag( "total" );

    public RDGRecapByRoom() : base( TAG_NAME ){}
    public RDGRecapByRoom( RDGRecapByRoom peer ) : base( peer ){}
    /// <summary>
    /// Attaches a new recap_by_room element under the given parent.
    /// </summary>
    public RDGRecapByRoom( XactDoc parent ) : base( parent, TAG_NAME ){}

    /// <summary>
    /// $('recap_by_room>bsc') of 'fsprojdoc.xsd'<P/>
    /// XSD Documentation: Building service charge totals<P/>
    /// </summary>
    public RDGRecapBSCDoc
    BSC
    {
      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview=true )]
      get
      {
        // The first read creates the building service charge child under this room recap.
        if ( null == _bscDoc ) _bscDoc = new RDGRecapBSCDoc( this );
        return _bscDoc;
      }
      set { BSC.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_room>root_group') of 'fsprojdoc.xsd'<P/>
    /// </summary>
    public RDGRecapGroupDoc
    RootGroup
    {
      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview=true )]
      get
      {
        // The first read creates the root group. Subgroups hang off it through Groups.
        if ( null == _groupDoc ) _groupDoc = new RDGRecapGroupDoc( this );
        return _groupDoc;
      }
      set { RootGroup.Assign(value); }
    }

    /// <summary>
    /// $('recap_by_room/@total') of 'fsprojdoc.xsd'<BR/>
    /// XSD Documentation: Total amount (100%) for Recap By Room section. (Line Items and BSCs)<P/>
    /// </summary>
    public double
    Total
    {
      // Required attribute meant as the 100% base for the percentages in the groups below. It is
      // stored only and never recomputed here.
      [SchemaMethod( SchemaType = SchemaType.Attribute , TypeOfData = TypeOfData.type_double , Use = SchemaUsage.required , Documentation = "Total amount (100%) for Recap By Room section. (Line Items and BSCs)" , RequiresReview=true)]
      get { return ReadDouble( ATTR_TOTAL ); }
      set { Write( ATTR_TOTAL , value ); }
    }

    /// <summary>
    /// Element name used for this document.
    /// </summary>
    protected override XMLTag
    EleTag { get { return TAG_NAME; } }
    protected override void
    DestroySubElements(){
      // Clears cached children so they are rebuilt from the current XML.
      _groupDoc = null;
      _bscDoc = null;
    }
    /// <summary>
    /// Moves the group first, then the building service charges ahead of it. The root group ends up
    /// before the BSC section, and uncreated sections are not moved.
    /// </summary>
    public void OrderElements()
    {
      // Move to show in order in PDF
      if ( null != _bscDoc ) _bscDoc.MoveToFront();
      // Runs after the BSC move so the root group ends up as the first child.
      if ( null != _groupDoc ) _groupDoc.MoveToFront();
    }

    private RDGRecapGroupDoc _groupDoc;
    private RDGRecapBSCDoc _bscDoc;
  }
}
