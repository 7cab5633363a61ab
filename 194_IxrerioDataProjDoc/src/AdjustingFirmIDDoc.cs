/*
 * Wraps one adjustingFirmID element whose text is read and set straight through ElementValue. It
 * can be built standalone, from a peer of the same type, or under a parent XactDoc.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
  public class AdjustingFirmIdDoc : XactDoc
  {
    private static readonly XMLTag TagName = XMLTagStrings.GetTag("adjustingFirmID");

    public AdjustingFirmIdDoc()
      : base(TagName)
    {}

    public AdjustingFirmIdDoc(AdjustingFirmIdDoc peer)
      : base(peer)
    {}

    public AdjustingFirmIdDoc(XactDoc parent)
      : base(parent, TagName)
    {}

    /// <summary>
    /// Reads and writes Element.Value itself, with no tag lookup and no type conversion.
    /// </summary>
    public string ElementValue
    {
      get { return Element.Value; }
      set { Element.Value = value; }
    }
    
    protected override XMLTag EleTag { get { return TagName; } }

    public void Assign(AdjustingFirmIdDoc peer)
    {
      base.Assign(peer);
    }
  }
}
