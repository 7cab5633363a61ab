/*
 * Models one recap element that holds a single coverage-info child, built on first read of
 * CoverageInfo and cached in _covInfo; after DestroySubElements clears that cache, the next read
 * builds a fresh child.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// $('recap_bsc_item') of 'fsprojdoc.xsd'<P/>
  /// </summary>
  [ClassCertified( NoMonetaryCalculations = true )]
  public class
  RDGRecapBSCDoc : RDGRecapItem
  {
    /// <summary>
    /// $('recap_bsc_item>coverage_info') of 'fsprojdoc.xsd'<P/>
    /// XSD Documentation: Coverage Info for an object<P/>
    /// </summary>
    public RDCovInfoDoc
    CoverageInfo
    {
      [SchemaMethod( SchemaType = SchemaType.Element , Recurrance = Recurrance.One , RequiresReview = true )]
      get
      {
        if ( null == _covInfo ) _covInfo = new RDCovInfoDoc( this );
        return _covInfo;
      }
      // The setter reads CoverageInfo first, so Assign always runs on an existing child.
      set { CoverageInfo.Assign(value); }
    }
    protected override void DestroySubElements()
    {
      // Drops the cached child before the base teardown so later reads cannot return a stale node.
      _covInfo = null;
      base.DestroySubElements();
    }

    public RDGRecapBSCDoc() : base( TAG_NAME ){
    }
    public RDGRecapBSCDoc( RDGRecapBSCDoc peer ) : base( peer ){
    }
    public RDGRecapBSCDoc( XactDoc parent ) : base( parent , TAG_NAME ){
    }

    private RDCovInfoDoc _covInfo;
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "RECAP_BSC_TOTAL" );
  }
}
