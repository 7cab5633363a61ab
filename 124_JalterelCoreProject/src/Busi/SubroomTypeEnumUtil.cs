/*
 * Maps each subroom shape value to the text stored for it in the database and to a localized
 * display string, and converts in both directions. The table is built on first use. Both public
 * methods share that one instance through a lazily created list.
 */
namespace Jalterel.Core.Project.Busi
{
	using System;
	using Jalterel.Core.Collections;
	using Jalterel.Core.ResourceStrings.Data;

	public static class SubroomTypeEnumUtil
	{
		/// <summary>
		/// Lazy with its default mode creates the table once, on the first call to either method,
		/// and gives every later caller the same instance even under concurrent first access.
		/// </summary>
		private static readonly Lazy<EnumDbUIList<SubroomTypeEnum>> _list = new Lazy<EnumDbUIList<SubroomTypeEnum>>(CreateTypeList);

		public static SubroomTypeEnum GetEnumValue(string dbValue)
		{
			return _list.Value.GetEnumValue(dbValue);
		}

		public static string GetDbValue(SubroomTypeEnum subroomType)
		{
			return _list.Value.GetDbValue(subroomType);
		}

		private static EnumDbUIList<SubroomTypeEnum> CreateTypeList()
		{
			// SubroomTypeEnum.Unknown is handed to the list ahead of the table and has no row of
			// its own. Each row pairs a value with its database text and its resource string, so
			// the database text must stay unique per value for the two lookups to round-trip.
			return new EnumDbUIList<SubroomTypeEnum>(SubroomTypeEnum.Unknown, new[] {
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.BayWindow, "Bay Window", RS.DIM_BAY),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Box, "Box", RS.DIM_BOX),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Circle, "Circle", RS.DIM_CIRCLE),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Clerestory, "Clerestory", RS.DIM_CLER),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Dormer, "Dormer", RS.DIM_DORMER),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Elevation, "Elevation", RS.DIM_ELEVATION),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.GableRoofBox, "Gable Roof & Box", RS.DIM_G_ROOF),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.HipRoofBox, "Hip Roof & Box", RS.DIM_H_ROOF),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.IntersectingCubes, "Intersecting Cubes", RS.DIM_INT_CUBE),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Peaked, "Peaked", RS.DIM_PEAK),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.SlopedCeiling, "Sloped Ceiling", RS.DIM_SLOPE),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Stairway, "Stairway", RS.DIM_STAIR),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Trapezoid, "Trapezoid", RS.DIM_TRAP),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Tray, "Tray", Jalterel.Core.ResourceStrings.Data.RS.DIM_TRAY),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.Triangle, "Triangle", RS.DIM_TRI),
				new EnumDbUI<SubroomTypeEnum>(SubroomTypeEnum.LShaped, "L-Shaped", RS.DIM_L_SHAPED) });
		}
	}
}
