using System;
using System.Linq;
using System.ComponentModel;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    /// <summary>
    /// Surface an effect applies to.
    /// </summary>
    public enum AffectedAreaType
    {
        Floor,
        Wall,
        Ceiling
    };

    /// <summary>
    /// FLUSH and DROPPED set the floor's position relative to the beams.
    /// </summary>
    public enum BEAM_POSITION // beam and block: how to attach floor to beams			         
    {
        FLUSH,
        DROPPED,
    }

    /// <summary>
    /// Which line type is favored. BS_NONE means neither.
    /// </summary>
    public enum BIAS
    {
        BS_NONE,
        BS_RIDGE,
        BS_VALLEY
	
    }
	
	public enum BusiNotifyID
	{
		RESIZE_IMPORTED_UNDERLAY_IMAGE,
	};
	
	/// <summary>
	/// Callback the business layer uses to notify the UI. The type of data depends on msgID.
	/// </summary>
	public delegate void BusiToUINotifyDelegate(BusiNotifyID msgID, Object data);
	
	/// <summary>
	/// Wall framing member kinds.
	/// </summary>
	public enum CUT_TYPE
    {
        STUD,
        KING_STUD,
        TRIMMER,
        LOWER_CRIPPLE,
        UPPER_CRIPPLE,
        HEADER,
        SILL_PLATE,
        TOP_PLATE,
        BOTTOM_PLATE,
    }

    // Camera ConstraintManager restricts the camera movement by selection
    public enum CameraConstraint
    {
        /// <summary>
        /// Values from TowardCameraLookRay onward measure relative to the look ray rather than the
        /// camera position.
        /// </summary>
        None,               // no constraint
        TowardCamera,      // face toward Camera
        AwayCamera,        // face away from Camera
        LeftCamera,        // stay along left side of camera
        RightCamera,       // stay along right side of camera

        TowardCameraLookRay,      // face toward Camera (relative to look ray)
        AwayCameraLookRay,        // face away from Camera (relative to look ray)
        LeftCameraLookRay,        // stay along left side of camera (relative to look ray)
        RightCameraLookRay        // stay along right side of camera (relative to look ray)
    };

    /// <summary>
    /// Constraint shape. Radius, MaintainArcCenter and Concave apply only when IsArc is true.
    /// </summary>
    public struct ConstraintInfo
    {
        /// <summary>
        /// Endpoints and arc center in plan.
        /// </summary>
        public Sketch.Sys.PointD Pt0, Pt1, Center;     // plan included
        public double Radius;
        public bool IsArc;            // false means segment
        public bool MaintainArcCenter;
        public bool Concave;
    }

    /// <summary>
    /// Both covers perimeter and slope-setting correspondence.
    /// </summary>
    public enum CorrespondenceType
    {
        None,
        Perimeter,
        SlopeSetting,
        Alignment,
        Both
    }

    /// <summary>
    /// Start point and direction of a covering layout.
    /// </summary>
    [Serializable]
    public struct CoveringStartPoint
    {
        public Sketch.Sys.PointD Pt;
        public Sketch.Sys.PointD Vec;
        /// <summary>
        /// When true, the direction opposite to Vec is used.
        /// </summary>
        public bool NegVec;
    }

    public enum DRAWING_PROPS  //Framing Wizard
    {    
        NO_CHANGE, 
        DRAW_HEADER,  
        DRAW_RAIL,  
    };        

    public enum DamageTypes
    {
        NONE,
        WIND,
        HAIL,
        DAMAGED_ANNOTATION,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // DamagedAreaPrim: the damage is drawn on a roof face / on an exterior surface.
        ROOF,
        EXTERIOR,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        FLOOD_LINE,
        CONTAINMENT,
    }

    /// <summary>
    /// Bit flags. DDF_AUTO_STRETCH is 0, so it is the absence of other bits and cannot be tested
    /// with a bitwise AND.
    /// </summary>
    public enum DoodadFlags
    {
        DDF_AUTO_STRETCH = 0,
        DDF_LOOP = 1 << 3,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // The value is assigned here: the tree holds it nowhere.
        IS_GUIDELINE_FLAG = 1 << 4,
    }

    public enum DrawOpeningType
    {
    	Standard,
    	Door,
    	Window
    }

    public enum END_TYPE
    {  // end type of a wall
        /// <summary>
        /// -1 marks an invalid end, so valid values start at 0.
        /// </summary>
        INVALID_END = -1,
        EDGE_TO_ADJACENT_WALL_SURFACE,
        EDGE_TO_EXTERIOR_WALL_SURFACE,
        EDGE_TO_VERTEX,
        EDGE_TO_COLINEAR_WALLS,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // The framing end types FrameWall (END, SIDE, INTERSECT) and FrameRail (OUTSIDE_CORNER) set.
        END,
        SIDE,
        INTERSECT,
        OUTSIDE_CORNER,
    };

    public enum FENCE_PART
    {  
        MATERIAL,
    };

    public enum FRAME_RAIL_LUMBER_SIZE
    {
        FRLS_TWO_X_TWO,
        FRLS_TWO_X_FOUR,
        FRLS_TWO_X_SIX,
        FRLS_FOUR_X_FOUR,
        FRLS_PRECAST,
    }

    public enum FRAMING_FOOTING_ID
    {
        FRAMINGID_4X4,
        FRAMINGID_6X6,
    };

    public enum FRAMING_TYPE
    {
        FRAMINGTYPE_NONE,
        FRAMINGTYPE_WALL_PRECUT,
        FRAMINGTYPE_WALL_NO_PRECUT,
        FRAMINGTYPE_ROOF,
        FRAMINGTYPE_FLOOR_JOIST,
        FRAMINGTYPE_FLOOR_RIMBOARD,
        FRAMINGTYPE_WALL_HEADERS,
        FRAMINGTYPE_FLOOR_BEAM,
        FRAMINGTYPE_DECK_JOIST,
        FRAMINGTYPE_DECK_PLANK,
        FRAMINGTYPE_DECK_FACING_BOARD,
        FRAMINGTYPE_DECK_POST,
        FRAMINGTYPE_DECK_RAIL_CAP,
        FRAMINGTYPE_DECK_RAIL_BALUSTER,
        FRAMINGTYPE_DECK_RAIL_POST,
        FRAMINGTYPE_DECK_RAIL_HAND_RAIL,
        FRAMINGTYPE_DECK_FOOTING,
    }

    public enum FaceErrorType
    {
        None,
        MultiLinesBetweenFaces,
        NonParrallelRidges,
        Other
    }

    public enum FramerType {
        Wall,
        FoundationMason,
        Floor,
        Staircase,
        Railing,
        StickRoof,
        TrussRoof,
        Fence,
        BeamBlock,	
        CavityWall, 
        Deck,
        Rail,  
        WallLining,
    };

    public enum GeomDoorFlags
    {
        GSID_DOOR_FRAME,
        GSID_DOOR_EDGES_LOW,
        GSID_DOOR_EDGES_HIGH,
        GSID_DOOR_FACE_LOW,
        GSID_DOOR_FACE_HIGH,

        GSID_DOOR_PANEL,
        GSID_DOOR_LOUVERS,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        SURFACE,
        CROSSBAR,
        GRID,
        EDGES
    }

    public enum GeomEdgeFlags
    {
        GSID_EDGES,
    }

    public enum GeomSetFlags
    {
        GSID_FLOOR,
        GSID_CEILING,
        GSID_FLOOR_SLAB_BOTTOM,

        GSID_STAIRCASE_TREAD,
        GSID_STAIRCASE_RISER,
        GSID_STAIRCASE_FRAMING
    }

    public enum GeomWindowFlags
    {
        GSID_WINDOW_EDGES,
        GSID_WINDOW_FRAME,
        GSID_WINDOW_GRID
    }

    public enum HIP_TYPE
	{

        /// <summary>
        /// UI names come from the resource keys in the attributes.
        /// </summary>
        [CoreEnumerations.UiNameAttribute("HIP_TYPE_UI_NAMES_0")]
        HIP_BOTH = 0,               /**  (WF_LN_HIP ) Hip has no top cut on either end. */

        [CoreEnumerations.UiNameAttribute("HIP_TYPE_UI_NAMES_1")]
        HP_END_A,                   /**  (WF_LN_EAVE_END_A ) Hip has a top cut at end A. */

        [CoreEnumerations.UiNameAttribute("HIP_TYPE_UI_NAMES_2")]
        HP_END_B,                   /**  (WF_LN_EAVE_END_B ) Hip has a top cut at end B.  */

        /// <summary>
        /// Count sentinel, hidden from property grids. It must stay last.
        /// </summary>
        [Browsable(false)]
        NUM_HIP_TYPES,
	};

    /// <summary>
    /// Values run from 1, not 0, so zero is not a valid quality.
    /// </summary>
    public enum ItemQualities
    {
        // the following should be 1-6 - Standard-Premium QUALITIES should be in this order from lowest to highest
        QLTY_UNFINISHED = 1,
        QLTY_STANDARD,
        QLTY_AVERAGE,
        QLTY_HIGH,
        QLTY_PREMIUM,
        QLTY_DELUXE,
        /// <summary>
        /// Separate value placed outside the 1 to 6 quality range.
        /// </summary>
        QLTY_MOBILE_HOME = 99
    };

    public enum LENGTH_STATE 
    {   // indicates length state of wall ... may indicate orientation
        UNKNOWN,
        ZERO,
        NONZERO
    };

    public enum LUMBER 
    {
        JOIST,
        PLANK,
        BEAM,
        POST,
        FACING_BOARD,
        FOOTING,
        /// <summary>
        /// Count sentinel. It must stay last.
        /// </summary>
        COUNT
    };

    /// <summary>
    /// None is 0, the default value of the enum.
    /// </summary>
    public enum LockOptions
    {
        None = 0,
        Unlocked = 1,
        Locked = 2
    };
    
    public enum MOVE_TYPES
    {
        MOVE_TYPE_UNDEF,
        MOVE_TYPE_END0,
        MOVE_TYPE_END1,
        MOVE_TYPE_ALL,
        MOVE_TYPE_SIDE0,
        MOVE_TYPE_SIDE1,
        MOVE_TYPE_SIDE2,
        MOVE_TYPE_SIDE3,
        /// <summary>
        /// Moves the whole object in elevation.
        /// </summary>
        MOVE_TYPE_ALL_ELEV
    };
}
