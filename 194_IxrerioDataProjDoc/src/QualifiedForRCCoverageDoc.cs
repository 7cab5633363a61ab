/*
 * Wraps one qualifiedForRCCoverage element whose text is read and set directly through
 * ElementValue. It has the same three constructors as the other single-element docs.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
  public class QualifiedForRcCoverageDoc : XactDoc
  {
    private static readonly XMLTag TagName = XMLTagStrings.GetTag("qualifiedForRCCoverage");

    public QualifiedForRcCoverageDoc()
      : base(TagName)
    {}

    public QualifiedForRcCoverageDoc(QualifiedForRcCoverageDoc peer)
      : base(peer)
    {}

    public QualifiedForRcCoverageDoc(XactDoc parent)
      : base(parent, TagName)
    {}

    public string ElementValue
    {
      get { return Element.Value; }
      set { Element.Value = value; }
    }
    
    protected override XMLTag EleTag { get { return TagName; } }

    /// <summary>
    /// Typed overload that only hands the peer to base.Assign.
    /// </summary>
    public void Assign(QualifiedForRcCoverageDoc peer)
    {
      base.Assign(peer);
    }
  }
}
