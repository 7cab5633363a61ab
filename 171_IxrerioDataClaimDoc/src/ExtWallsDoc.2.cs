/*
 * Reads the exterior walls element as read-only flags for siding and finish types, among them
 * vinyl, metal, wood, stucco, stone or brick veneer and unfinished, along with a text description.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class ExtWallsDoc : XactDoc
  {
    /// <summary>
    /// The desc and other attribute names also appear on the exterior structure element, so the
    /// same names hold different data depending on the element.
    /// </summary>
    static ExtWallsDoc()
    {
      TAG_NAME = XMLTagStrings.GetTag("EXTWALLS");
      ATTR_DESC = XMLTagStrings.GetTag("desc");
      ATTR_METAL = XMLTagStrings.GetTag("metal");
      ATTR_OTHER = XMLTagStrings.GetTag("other");
      ATTR_STONE = XMLTagStrings.GetTag("stoneBrick");
      ATTR_STUCCO = XMLTagStrings.GetTag("stucco");
      ATTR_UNFIN = XMLTagStrings.GetTag("unfinished");
      ATTR_VINYL = XMLTagStrings.GetTag("vinyl");
      ATTR_WOOD = XMLTagStrings.GetTag("wood");
    }
    public ExtWallsDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }
    /// <summary>
    /// Several flags can be true together, because each getter reads only its own attribute.
    /// </summary>
    public string Description { get { return ReadString(ATTR_DESC); } }
    public bool MetalSiding { get { return ReadBool(ATTR_METAL); } }
    public bool Other { get { return ReadBool(ATTR_OTHER); } }
    public bool StoneBrickVeneer { get { return ReadBool(ATTR_STONE); } }
    public bool Stucco { get { return ReadBool(ATTR_STUCCO); } }
    public bool Unfinished { get { return ReadBool(ATTR_UNFIN); } }
    public bool VinylSiding { get { return ReadBool(ATTR_VINYL); } }
    public bool WoodSiding { get { return ReadBool(ATTR_WOOD); } }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
