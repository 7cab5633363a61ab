/*
 * Wraps one causeOfLossDescription element, the child that ProofOfLossFloodDoc creates on first
 * read. Its text is set only through SetInnerText.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
  public class CauseOfLossDescriptionDoc : XactDoc
  {
    private static readonly XMLTag TagName = XMLTagStrings.GetTag("causeOfLossDescription");

    public CauseOfLossDescriptionDoc()
      : base(TagName)
    {}

    public CauseOfLossDescriptionDoc(CauseOfLossDescriptionDoc peer)
      : base(peer)
    {}

    public CauseOfLossDescriptionDoc(XactDoc parent)
      : base(parent, TagName)
    {}

    /// <summary>
    /// Goes through SetCDataValue rather than assigning Element.Value as the ID and coverage docs
    /// do, and the class has no matching getter.
    /// </summary>
    public void SetInnerText(string val)
    {
      Element.SetCDataValue(val);
    }

    protected override XMLTag EleTag { get { return TagName; } }

    public void Assign(CauseOfLossDescriptionDoc peer)
    {
      base.Assign(peer);
    }
  }
}
