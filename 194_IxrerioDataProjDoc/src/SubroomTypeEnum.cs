using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Values are explicit from 0 to 16, so a member can be added without shifting the others.
	/// Unknown = 0 is the default.
	/// </summary>
	public enum SubroomTypeEnum
	{
		Unknown = 0,
		BayWindow = 1,
		Box = 2,
		Circle = 3,
		Clerestory = 4,
		Dormer = 5,
		Elevation = 6,
		GableRoofBox = 7,
		HipRoofBox = 8,
		IntersectingCubes = 9,
		Peaked = 10,
		SlopedCeiling = 11,
		Stairway = 12,
		Trapezoid = 13,
		Tray = 14,
		Triangle = 15,
		LShaped = 16,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Gabled = 17,
		GabledWindow = 18,
		LSlopedCeiling = 19,
		NoDormer = 20,
		// Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
		CustomW = 21,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Fictitious = 22,
    }
}
