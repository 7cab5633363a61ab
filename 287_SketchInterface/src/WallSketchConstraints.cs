using System;
using System.ComponentModel;
using Sketch.CoreEnumerations;

namespace Sketch.Interface {

#if false // repeat of Sketch.CoreInterface.AttachTo, which builds; see Sketch.Interface.csproj
  /// <summary>Represents an object that is attached to a sketch object (by way of a constraint).</summary>
  public struct AttachTo {
    /// <summary>Object definition name for an object in a sketch, usually a wall, header, etc.</summary>
    public string ObjDefName;
    /// <summary>Variable name being attached (defined as possibly user-measurement) by an object in a sketch.</summary>
    /// <remarks>For example, "W," "X," "H," etc.</remarks>
    public string @var;
  };
#endif

#if false // repeat of Sketch.CoreEnumerations.CollarTiePosition, which builds; see Sketch.Interface.csproj
  /// <summary> Collar Tie Constraint Position Options.</summary>
  public enum CollarTiePosition : int {
    /// <summary>None</summary>
    [SketchResID( "NONE" )]
      None,
    /// <summary>Bottom</summary>
    [SketchResID( "BOTTOM" )]
      Bottom,
    /// <summary>Quarter</summary>
    [SketchResID( "QUARTER" )]
      Quarter,
    /// <summary>Half</summary>
    [SketchResID( "HALF" )]
      Half,
    /// <summary>Three Quarters</summary>
    [SketchResID( "THREE_QUARTER" )]
      ThreeQuarters,
    /// <summary>Count, not to be used for binding.</summary>
    [Browsable( false )]
      Count
  };
#endif

  /// <summary> Constraint ID for exterior surface's parapet configuration.</summary>
  public enum ExteriorSurfaceParapetTypeID {
    /// <summary>FLAT_TOP</summary>
    [SketchResID( "EXTERIOR_SURFACE_PARAPET_FLAT_TOP" )]
      FLAT_TOP,
    /// <summary>ROOF_CONTOUR</summary>
    [SketchResID( "EXTERIOR_SURFACE_PARAPET_ROOF_CONTOUR" )]
      ROOF_CONTOUR
  }

  /// <summary>
  /// Constraint enumeration for exterior surface's bottom configuration.
  /// </summary>
  public enum ExteriorSurfaceWallBottomConfigID {
    /// <summary> MANUAL. </summary>
    [SketchResID( "EXTERIOR_SURFACE_MANUAL" )]
      MANUAL,
    /// <summary> TRIM_TO_ROOF. </summary>
    [SketchResID( "EXTERIOR_SURFACE_TRIM_TO_ROOF" )]
      TRIM_TO_ROOF
  }

  /// <summary>
  /// Constraint enumeration for exterior surface's top configuration.
  /// </summary>
  public enum ExteriorSurfaceWallTopConfigID {
    /// <summary> MANUAL. </summary>
    [SketchResID( "EXTERIOR_SURFACE_MANUAL" )]
      MANUAL,
    /// <summary> TRIM_TO_ROOF. </summary>
    [SketchResID( "EXTERIOR_SURFACE_TRIM_TO_ROOF" )]
      TRIM_TO_ROOF,
    /// <summary> PARAPET. </summary>
    [SketchResID( "EXTERIOR_SURFACE_PARAPET" )]
      PARAPET,
  }

#if false // repeat of Sketch.CoreEnumerations.FenceConstructionID, which builds; see Sketch.Interface.csproj
  /// <summary> Fence construction options. </summary>
  public enum FenceConstructionID {
    /// <summary>WC_IRREGULAR</summary>
    [SketchResID( "XC_CM_MULT" )]
    [Browsable( false )]
      WC_IRREGULAR = -1,
    /// <summary>WC_NONE</summary>
    [SketchResID( "NONE" )]
      WC_NONE = 0,
    /// <summary>WC_FRAMED</summary>
    [SketchResID( "YES_CONSTRUCTED" )]
      WC_FRAMED = 1,
    /// <summary>WC_CHAINLINK</summary>
    [SketchResID( "YES_CHAINLINK" )]
      WC_CHAINLINK = 2
  }
#endif
}
