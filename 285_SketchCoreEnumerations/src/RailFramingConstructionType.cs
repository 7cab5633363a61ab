/*
 * Rail framing choices, Irregular -1, None 0, Framed 1, each with a label resource id.
 */
namespace Sketch.CoreEnumerations
{
  public enum RailFramingConstructionType
  {
    [SketchResID("IRREGULAR")]
    Irregular = -1,
    [SketchResID("NONE")]
    None = 0,
    [SketchResID("FRAMED")]
    Framed = 1
  }
}
