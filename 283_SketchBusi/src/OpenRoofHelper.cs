using System;

namespace Sketch.Busi;

public enum AutoRoofState {
	/// <summary>
	/// None is 0, so a new state value starts here. The listed order appears to be the sequence the
	/// auto-roof steps run in.
	/// </summary>
	None,
	SeparateVisors,
	PullOutTieIns,
	CreateSections,
	SolveSections,
	SolveChildren,
	Cleanup,
	MergeChildren,
	Complete
}
public enum AutoRoofType {
	Normal,
	Visor,
	Bay,
	SingleDiagonal,
	EdgeTieIn
}
/// <summary>
/// The names match the tie-in members of AutoRoofType, but the numeric values differ, so convert by
/// name rather than by casting.
/// </summary>
public enum AutoRoofTieInType {
	Bay,
	SingleDiagonal,
	EdgeTieIn
}

public enum AutoRoofSectionType {
	Hip,
	/// <summary>
	/// Gable0 and Gable1 are two separate gable variants.
	/// </summary>
	Gable0,
	Gable1,
	Shed
}

// Enum to describe the corner type of a cell.
public enum CellCornerType {
	NotACorner,
	Concave,
	Convex
}

// Enum to decide the type of shape we are adding.
public enum AutoAddShape {
	/// <summary>
	/// Members are implicit, so inserting one renumbers every later value. That matters for
	/// anything that stores these as numbers.
	/// </summary>
	Flat, Sloped, Peaked,
	Tray, Attic, Angled,
	LShaped, Stair, StairWithLanding,
	LShapeStair, TShapeStair, UShapeStair,
	Gable, Hip, Unknown
}

// Enum to describe a value for auto add shapes.
public enum AutoAddValue {
	/// <summary>
	/// Adding a member in the middle renumbers the later values, just as with the shape enum.
	/// </summary>
	Length, Width, Height, TallWallHeight,
	PeakHeight, DistanceToPeak,
	OpeningHeight, DistanceToOpening, DistanceToRecess,
	LengthA, LengthB, LengthC, LengthD,
	Slope,
	AtticHeight, AtticWidth, DistanceToAttic,
	LowerRiserCount, UpperRiserCount, RiserHeight,
	TreadDepth, TreadOverhang,
	LandingLength, LandingWidth
}
// Enum for state mechanics when placing stairs.
[Serializable]
public enum StairPlaceStage {
	Init,			// nothing yet.
	Placing,		// using mouse down/up for everything.
	DraggingStairs,	// use ViewGhost() for drag image.
	DraggingLanding,// use ViewGhost() for drag image.
}
// Helper type for passing enumerated id values.
enum SplitOrientation {
	Horizontal,
	Vertical
}

#region ASV2 Enumerations

// Order is important (it is also the output sent to the variable output window from initial function calls)
public enum ASV2VertexType {
	/// <summary>
	/// Invalid is -1 so that Unknown can stay 0, the default value.
	/// </summary>
	Invalid = -1,
	Unknown = 0,
	DutchHip,
	GableCorner,
	ValleyInsetCorner,
	GableCornerInside,
	GableTop,
	GableValleyCorner,
	HipCorner,
	HipTop,
	PerimeterCorner,
	ValleyCorner,
	ValleyInsetTop,
	ValleyTopHipBottom,
	HipUnderPerimeter,
	BayPerimeter,
	BayHip,
	/// <summary>
	/// Explicit 17 leaves 16 unused. FourHips becomes 18.
	/// </summary>
	ValleyHipTop = 17,
	FourHips,

	/// <summary>
	/// Explicit 20 leaves 19 unused. TwoGables becomes 21.
	/// </summary>
	OneAndAHalfGables = 20,
	TwoGables,
}
public enum ASV2EdgeType {
	/// <summary>
	/// Invalid is 0 here, unlike the vertex enum where it is -1, so a default edge value reads as
	/// Invalid.
	/// </summary>
	Invalid = 0,
	Unknown = 1,
	Perimeter,
	FlatRidge,
	HipRidge,
	Valley,
}
public enum ASV2CornersDetectorType {
	Susan,
	Moravec,
	Troy,
}
public enum ASV2Angle {
	Zero,
	OneEighty,
	FortyFive,
	Ninety,
	OneThirtyFive,
}
public enum ASV2Slope {
	E_W,
	N_S,
	NW_SE,
	SW_NE,
}
#endregion

/// <summary>
/// Enumeration to hold off damaged shape operational states. We need to hold 
///  states for a while and although our OpStates were using similar
///  idea, it was for the model not back scenes.
/// </summary>
public enum ShapeOpState {
	/// <summary>
	/// Has the same members and values as DamagedShapeOpState, but the two are separate types and
	/// need a cast to convert.
	/// </summary>
	Unset,
	Initial,
	Rectangle,
	Polygon,
	Finished,
}
