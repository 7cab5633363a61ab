/*
 * Enumerates the sketch modes, the nine 3D view directions and the summary modes, each numbered
 * from zero.
 */
namespace Ixrerio.MP.EW.Presenter
{
	internal enum Sketch3dViewType
	{
		Top = 0,
		Front = 1,
		Back = 2,
		Left = 3,
		Right = 4,
		FrontLeft = 5,
		FrontRight = 6,
		BackLeft = 7,
		BackRight = 8,
	}

	internal enum SketchViewType
	{
		Plan = 0,
		Elevation = 1,
		ThreeDimensional = 2,
	}

	internal enum SummaryViewType
	{
		Standard = 0,
		LowResolution = 1,
		XactContents = 2,
	}
}
