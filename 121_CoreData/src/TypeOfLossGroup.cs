/*
 * Translates loss groups to and from their localized display text. GroupToDisplay picks the
 * resource string for each listed group. GroupFromDisplay reverses it by calling GroupToDisplay on
 * every enum value and comparing, so the two stay consistent as long as each group's text is
 * distinct.
 */
using System;
using Core.Data.Res;

namespace Core.Data {
	public static class TypeOfLossGroup {
		public static string GroupToDisplay(TypeOfLossGroupEnum group) {
			switch (group) {
				case TypeOfLossGroupEnum.Collapse:
					return RS.TOL_GROUP_COLLAPSE;
				case TypeOfLossGroupEnum.DrainBackup:
					return RS.TOL_GROUP_DRAIN_BACKUP;
				case TypeOfLossGroupEnum.Earthquake:
					return RS.TOL_GROUP_EARTHQUAKE;
				case TypeOfLossGroupEnum.Fire:
					return RS.TOL_GROUP_FIRE;
				case TypeOfLossGroupEnum.Flood:
					return RS.TOL_GROUP_FLOOD;
				case TypeOfLossGroupEnum.Freeze:
					return RS.TOL_GROUP_FREEZE;
				case TypeOfLossGroupEnum.Hail:
					return RS.TOL_GROUP_HAIL;
				case TypeOfLossGroupEnum.Hurricane:
					return RS.TOL_GROUP_HURRICANE;
				case TypeOfLossGroupEnum.IceOrSnow:
					return RS.TOL_GROUP_ICE_OR_SNOW;
				case TypeOfLossGroupEnum.Lightning:
					return RS.TOL_GROUP_LIGHTNING;
				case TypeOfLossGroupEnum.Other:
					return RS.TOL_GROUP_OTHER;
				case TypeOfLossGroupEnum.Sewage:
					return RS.TOL_GROUP_SEWAGE;
				case TypeOfLossGroupEnum.Smoke:
					return RS.TOL_GROUP_SMOKE;
				case TypeOfLossGroupEnum.Theft:
					return RS.TOL_GROUP_THEFT;
				case TypeOfLossGroupEnum.Tornado:
					return RS.TOL_GROUP_TORNADO;
				case TypeOfLossGroupEnum.Vandalism:
					return RS.TOL_GROUP_VANDALISM;
				case TypeOfLossGroupEnum.Vehicle:
					return RS.TOL_GROUP_VEHICLE;
				case TypeOfLossGroupEnum.Water:
					return RS.TOL_GROUP_WATER;
				case TypeOfLossGroupEnum.Wind:
					return RS.TOL_GROUP_WIND;
				// Any group not listed above, including Unknown, gets an empty string.
				default:
					return "";
			}
		}

		public static TypeOfLossGroupEnum GroupFromDisplay(string display) {
			foreach (TypeOfLossGroupEnum iter in Enum.GetValues(typeof (TypeOfLossGroupEnum))) {
				// Exact, case-sensitive match where the first value in enum order wins; an empty
				// string therefore returns the first value that falls into the default branch.
				if (display == GroupToDisplay(iter)) {
					return iter;
				}
			}

			return TypeOfLossGroupEnum.Unknown;
		}
	}

}
