/*
 * Declares the user's sketch settings as read-write properties: grid and snapping, wall and
 * ceiling defaults, stair, door and window defaults, display toggles, font and handle sizes, and
 * flooring-cut limits. Deserialize and SerializeToList move these settings to and from one string.
 * For a setting to survive a save and reload, an implementation has to carry it through both
 * methods.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
	public interface IUserPreferences {
		bool WindowDisplayGrid { get; set; }
		double GridSize { get; set; }
		bool SnapGrid { get; set; }
		double SnapGridSize { get; set; }
		bool MergeSnap { get; set; }
		double MergeSnapDist { get; set; }
		bool ManualUpdateAlgorithm { get; set; }

		double WallThickness { get; set; }
		double CeilingHeight { get; set; }

		bool ExtendSurfaceDown { get; set; }
		double ExtendSurfaceDownLength { get; set; }

		bool StartWithProposed { get; set; }

		bool RoofIntersectLevels { get; set; }

		int StairDefaultWallType { get; set; }

		double StairWidth { get; set; }

		double StairDesiredRiserHeight { get; set; }

		double StairDesiredTreadWidth { get; set; }

		int DoorAngle { get; set; }

		/// <summary>
		/// Window, WindowType and WindowShape are three separate int settings, and nothing here
		/// ties one to the others.
		/// </summary>
		int Window { get; set; }

		int WindowType { get; set; }

		int WindowShape { get; set; }

		int DoorType { get; set; }

		int DoorStyle { get; set; }

		double WindowWidth { get; set; }

		double WindowDistanceFromFloor { get; set; }

		bool WindowIgnoreOpening { get; set; }

		double DoorWidth { get; set; }

		double DoorDistanceFromFloor { get; set; }

		double DoorHeight { get; set; }

		bool DoorDouble { get; set; }

		bool DoorIgnoreOpening { get; set; }

		bool DoorLeftHandSwing { get; set; }
		double WindowDeductOpening { get; set; }
		double DoorDeductOpening { get; set; }
		double WindowHeight { get; set; }
		/// <summary>
		/// The parameter name describes the input as a name-value pair list; SerializeToList
		/// returns the string form that goes the other way.
		/// </summary>
		void Deserialize(string nameValuePairList);

		string SerializeToList();

		bool ShowAllMeasurements { get; set; }

		double RoofMsrRounding { get; set; }

		double MsrRounding { get; set; }

		bool CeilingSurfaces { get; set; }

		bool Underlay { get; set; }

		bool RoofAnnotation { get; set; }

		bool ShowLockSymbol { get; set; }

		bool Labels { get; set; }

		bool Legend { get; set; }

		bool Framing { get; set; }

		bool Flooring { get; set; }

		bool Footings { get; set; }

		int BaseFontSize { get; set; }

		int MsrFontSize { get; set; }

		int RotateMode { get; set; }

		bool TabletMode { get; set; }

		bool DistoIntegration { get; set; }

		int VoiceConfidence { get; set; }

		int EditHandleSize { get; set; }

		int RollLengthOverCut { get; set; }

		int MinFillCutWidth { get; set; }

		int MinFillCut { get; set; }

		int MaxFillPieces { get; set; }

		int SeamAllowanceOvercut { get; set; }

		bool UseScrap { get; set; }

		/// <summary>
		/// ViewDetail and SubroomLabels hold enum values, and the GetOptionTxt overloads below turn
		/// one value of either enum into its display text.
		/// </summary>
		ViewDetailOption ViewDetail { get; set; }

		SubroomLabelOption SubroomLabels { get; set; }

		string GetOptionTxt(ViewDetailOption viewDetailOption);

		string GetOptionTxt(SubroomLabelOption subRoomLabelOption);

		/// <summary>
		/// The returned options depend on both arguments: whether measurements are metric and
		/// whether rounding to the foot is allowed.
		/// </summary>
		List<RoundingOpt> GetMeasurementRoundingOpts(bool metric,bool allowRoundToFoot);
	}
}
