/*
 * Models a container element tagged RECAP_GROUPS whose only added behavior is appending group
 * documents as children through AddRecapRoom.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('recap_groups') of 'fsprojdoc.xsd'<P/>
  /// XSD Documentation: Recap rooms.<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  [SchemaElement( AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDGRecapGroupDoc" )]
  public class
  RDGRecapGroupsDoc : XactDoc
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "RECAP_GROUPS" );

    public RDGRecapGroupsDoc() : base( TAG_NAME ){}
    public RDGRecapGroupsDoc( RDGRecapGroupsDoc peer ) : base( peer ){}
    public RDGRecapGroupsDoc( XactDoc parent ) : base( parent, TAG_NAME ){ /* EMPTY */ }

    /// <summary>
    /// Appends in call order, so groups appear in the order they are added; this method itself does
    /// no duplicate check.
    /// </summary>
    public void
    AddRecapRoom( RDGRecapGroupDoc doc ){ AppendChild( doc ); }

    protected override XMLTag
    EleTag { get { return TAG_NAME; } }
  }
}
