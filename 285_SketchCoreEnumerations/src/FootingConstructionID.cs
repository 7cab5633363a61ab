/*
 * Footing construction choices, -1 to 1, each with a label resource id.
 */
namespace Sketch.CoreEnumerations
  {

  public enum FootingConstructionID 
    {
    [SketchResID("IRREGULAR")]
    FC_IRREGULAR = -1,
    [SketchResID("NONE")]
    FC_NONE = 0,
    [SketchResID("SKPROP_YESNO_YES")]
    FC_CONCRETE
    };
  }
