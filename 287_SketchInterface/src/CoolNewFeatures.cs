using System.Xml.Serialization;
using System.Xml.Schema;
using Sketch.Utils;

namespace Sketch.Interface
{
	/// <summary>
	/// These are used for testing. Once we decide to really ship one of these features, its enum will be removed after
	/// finding all uses of it and removing the checks, leaving the feature fully enabled.
	/// </summary>
	public static class CoolNewFeatures
	{
		/// <summary>
		/// Unlisted features always read as off, so adding an enum member without a branch here
		/// leaves it disabled.
		/// </summary>
		public static bool IsOn(CoolNewFeature feature)
		{
			if (feature == CoolNewFeature.Filament) return Filament;
			if (feature == CoolNewFeature.CustomGroupingMode) return ShowCustomGroupingMode;
			if (feature == CoolNewFeature.RefShapes) return ShowRefShapes;
			if (feature == CoolNewFeature.MaterialShapeTrim) return ShowMaterialShapeTrim;
			if (feature == CoolNewFeature.VerticalSectorEditing) return VerticalSectorEditing;
			if (feature == CoolNewFeature.ElevationView3D) return ElevationView3D;
			if (feature == CoolNewFeature.PointClouds) return PointClouds;
			if (feature == CoolNewFeature.ObjFiles) return ObjFiles;
			return false;
		}

		/// <summary>
		/// A null cache means not yet read; after the first read the value stays fixed for the
		/// session.
		/// </summary>
		static bool? _filament = null;

		/// <summary>
		/// Once the flag for the Filament feature is read it can't change because
		/// the thinking is this is only something that's needed when some dev or QA explicity wants to test it, and
		/// switching modes back and forth in the same session doesn't make sense.
		/// </summary>
		static bool Filament => (_filament ??= (GetRegisterValue("Filament") is "1"));

		/// <summary>
		/// Each flag below follows the same read-once rule as Filament: only the exact string "1"
		/// turns it on.
		/// </summary>
		static bool? _elevationView3D = null;

		static bool ElevationView3D => (_elevationView3D ??= (GetRegisterValue("ElevationView3D") is "1"));

		static bool? _verticalSectorEditing = null;

		static bool VerticalSectorEditing => (_verticalSectorEditing ??= (GetRegisterValue("VerticalSectorEditing") is "1"));

		static bool? _showMaterialShapeTrim = null;

		static bool ShowMaterialShapeTrim => (_showMaterialShapeTrim ??= (GetRegisterValue("ShowMaterialShapeTrim") is "1"));

		static bool? _showCustomGroupingMode = null;

		static bool ShowCustomGroupingMode => (_showCustomGroupingMode ??= (GetRegisterValue("ShowCustomGroupingMode") is "1"));

		static bool? _showRefShapes = null;

		static bool ShowRefShapes => (_showRefShapes ??= (GetRegisterValue("ShowRefShapes") is "1"));

		static bool? _pointClouds = null;

		static bool PointClouds => (_pointClouds ??= (GetRegisterValue("PointClouds") is "1"));

		static bool? _objFiles = null;

		static bool ObjFiles => (_objFiles ??= (GetRegisterValue("ObjFiles") is "1"));

		/// <summary>
		/// Currently always returns null, so every flag above resolves to false and is then cached
		/// as false.
		/// </summary>
		public static object GetRegisterValue(string registerName)
		{
			return null;
		}
	}
}
