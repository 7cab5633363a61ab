/*
 * Wraps a review-state XML element whose one child is a smart-list document, created lazily on
 * first access and cleared when sub-elements are destroyed.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class CatSelReviewStateDoc : XactDoc
  {
    //=====================================================
    //
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CatSelReviewState");

    //
    //=====================================================
    //
    public CatSelReviewStateDoc() :
      base(TAG_NAME)
    { }

    public CatSelReviewStateDoc(CatSelReviewStateDoc peer)
      : base(peer)
    { }

    public CatSelReviewStateDoc(XactDoc parent)
      : base (parent, TAG_NAME)
    { }

    protected override Core.Sys.XMLTag EleTag
    {
      get
      {
        return TAG_NAME;
      }
    }

    /// <summary>
    /// Cached child; it stays null until SLDoc is first read and is reset by DestroySubElements.
    /// </summary>
    private SmartListDoc _smartListDoc = null;

    public SmartListDoc SLDoc
    {
      [SchemaMethod(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true)]
      get
      {
        // Passes this as the parent so the new child belongs to this element.
        if (_smartListDoc == null)
          _smartListDoc = new SmartListDoc(this);

        return _smartListDoc;
      }
      set
      {
        // Goes through the getter, so the child is created if needed. The value is then handed to
        // its Assign instead of replacing the cached instance.
        SLDoc.Assign(value);
      }
    }

    /// <summary>
    /// Wipes out all sub-XactDocs.
    /// </summary>
    protected override void DestroySubElements()
    {
      // Only the cache is dropped here; the next SLDoc read builds a fresh child.
      _smartListDoc = null;
    }

  }

}
