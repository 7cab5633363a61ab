/*
 * Wraps the FLOOD_COVERAGE_DEFAULTS element, which owns exactly one flood-coverages child and one
 * combined-coverages child. Each child is built on first get and cached. Setters copy the given
 * value into the cached child through Assign rather than replacing the reference.
 * DestroySubElements drops both caches, so later access builds fresh children under this element.
 */
#nullable disable

using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc {
public class FloodCoverageDefaultsDoc :
  XactDoc
{
  private FloodCoveragesDoc _floodCoveragesDoc;
  private CombinedCoveragesDoc _combinedCoveragesDoc;

  // constructors
  public FloodCoverageDefaultsDoc() :
    base(TAG_NAME)
  {
  }

  public FloodCoverageDefaultsDoc([NotNull] FloodCoverageDefaultsDoc peer) :
    base(peer)
  {
  }

  public FloodCoverageDefaultsDoc([NotNull] XactDoc parent) :
    base(parent, TAG_NAME)
  {
  }

  /// <summary>
  /// Both fields must be cleared so the next getter call builds a new child wrapper instead of
  /// returning an old one.
  /// </summary>
  protected override void DestroySubElements()
  {
    _floodCoveragesDoc = null;
    _combinedCoveragesDoc = null;
  }

  protected override XMLTag EleTag
  {
    get { return TAG_NAME; }
  }

  [NotNull]
  public FloodCoveragesDoc FloodCoverages
  {
    [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true, Documentation= "ADDED: 9 May 2013; jdoe; XMD-130" )]
    get { return _floodCoveragesDoc ?? (_floodCoveragesDoc = new FloodCoveragesDoc(this)); }
    // Goes through the getter so the child exists before Assign copies value into it; the passed
    // reference is not kept.
    set { FloodCoverages.Assign(value); }
  }

  [NotNull]
  public CombinedCoveragesDoc CombinedCoverages
  {
    [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true, Documentation = "ADDED: 9 May 2013; jdoe; XMD-130")]
    get { return _combinedCoveragesDoc ?? (_combinedCoveragesDoc = new CombinedCoveragesDoc(this)); }
    set { CombinedCoverages.Assign(value); }
  }

  internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FLOOD_COVERAGE_DEFAULTS");
}


}
