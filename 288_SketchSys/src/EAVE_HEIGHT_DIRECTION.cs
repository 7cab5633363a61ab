/*
 * Whether an eave height lies above or below a level; each value carries a UiName string key.
 */
namespace Sketch.Sys
{
  public enum EAVE_HEIGHT_DIRECTION
  {
    [Sketch.CoreEnumerations.UiName("ABOVE_LEVEL_ELEV")]
    ABOVE_LEVEL,
    [Sketch.CoreEnumerations.UiName("BELOW_LEVEL_ELEV")]
    BELOW_LEVEL,
  }
}
