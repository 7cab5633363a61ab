/*
 * Reads the exterior structure element of a building as independent read-only flags for
 * construction types, such as wood stud, concrete block, brick or stone, and steel and glass, plus
 * a text description.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class ExtStructDoc : XactDoc
  {
    static ExtStructDoc()
    {
      TAG_NAME = XMLTagStrings.GetTag("EXTSTRUCT");
      ATTR_BLOCK = XMLTagStrings.GetTag("concBlock");
      ATTR_BRICK = XMLTagStrings.GetTag("brickStone");
      ATTR_RCONC = XMLTagStrings.GetTag("reinfConc");
      ATTR_DESC = XMLTagStrings.GetTag("desc");
      ATTR_OTHER = XMLTagStrings.GetTag("other");
      ATTR_STEEL = XMLTagStrings.GetTag("steelGlass");
      ATTR_WOOD = XMLTagStrings.GetTag("woodStud");
    }
    public ExtStructDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }
    /// <summary>
    /// Each getter reads its attribute again on every call and keeps no copy, so the values match
    /// the element at the moment of the call.
    /// </summary>
    public bool BrickOrStone { get { return ReadBool(ATTR_BRICK); } }
    public bool ConcreteBlock { get { return ReadBool(ATTR_BLOCK); } }
    /// <summary>
    /// Description is the only string value here; every other getter returns a bool.
    /// </summary>
    public string Description { get { return ReadString(ATTR_DESC); } }
    public bool Other { get { return ReadBool(ATTR_OTHER); } }
    public bool ReinforcedConcrete { get { return ReadBool(ATTR_RCONC); } }
    public bool SteelAndGlass { get { return ReadBool(ATTR_STEEL); } }
    public bool WoodStud { get { return ReadBool(ATTR_WOOD); } }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
