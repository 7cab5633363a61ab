/*
 * Records counts of supporting documents under a DOCUMENTS element; only the photograph count has
 * an accessor here, and it is write-only.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class DocumentsDoc : XactDoc
  {
    static DocumentsDoc()
    {
      TAG_NAME = XMLTagStrings.GetTag("DOCUMENTS");
      ATTR_BLDGWKS = XMLTagStrings.GetTag("bldgWks");
      ATTR_CNTSWKS = XMLTagStrings.GetTag("cntsWks");
      ATTR_NARRS = XMLTagStrings.GetTag("narratives");
      ATTR_OTHER1 = XMLTagStrings.GetTag("other1");
      ATTR_OTHER2 = XMLTagStrings.GetTag("other2");
      ATTR_PHOTOS = XMLTagStrings.GetTag("photos");
      ATTR_PROOF = XMLTagStrings.GetTag("proof");
      ATTR_RCPROOF = XMLTagStrings.GetTag("rcProof");
    }
    public DocumentsDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }
    /// <summary>
    /// There is only a setter: the integer goes straight to the photos attribute through Write, so
    /// this class cannot read it back.
    /// </summary>
    public int Photographs { set { Write(ATTR_PHOTOS, value); } }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
