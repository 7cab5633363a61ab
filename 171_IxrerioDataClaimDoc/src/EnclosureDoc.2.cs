/*
 * Represents a named ENCLOSURE element as a contained document, created without a parent and
 * identified only by its element tag.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class EnclosureDoc : XactDocContained
  {
    static EnclosureDoc()
    {
      TAG_NAME = XMLTagStrings.GetTag("ENCLOSURE");
      ATTR_NAME = XMLTagStrings.GetTag("name");
    }
    public EnclosureDoc() : base(TAG_NAME) { }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }
  }
}
