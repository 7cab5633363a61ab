/*
 * Turns each property-group enum value into its display text by looking up a resource string, and
 * falls back to the enum's own name for any value without a listed case.
 */
using Shared.Res;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Shared.Extensions
{
	public static class PropGroupIDExtensions
	{
		/// <summary>
		/// Extension method, so callers write id.DisplayString(); each listed case returns a
		/// resource string directly, with no caching or formatting.
		/// </summary>
		public static string DisplayString( this PROP_GROUP_ID id )
		{
			// Match the enum values back to the shared resource strings
			switch ( id )
			{
				case PROP_GROUP_ID.ARC:				return RS.PROPGROUPID_ARC;
				case PROP_GROUP_ID.BEAM_BLOCK:				return RS.PROPGROUPID_BEAM_BLOCK;
				case PROP_GROUP_ID.BEHAVIOR:				return RS.PROPGROUPID_BEHAVIOR;
				case PROP_GROUP_ID.CARPET_VINYL_PROPERTY:			return RS.PROPGROUPID_CARPET_VINYL;
				// Resource keys do not always mirror the enum names (CAVITY maps to CAVITY_WALL,
				// SOLID_WALL to WALL_CMU), so each pair must be checked by hand when either side
				// is renamed.
				case PROP_GROUP_ID.CAVITY:				return RS.PROPGROUPID_CAVITY_WALL;
				case PROP_GROUP_ID.CEILING:					return RS.PROPGROUPID_CEILING;
				case PROP_GROUP_ID.CONCRETE:				return RS.PROPGROUPID_CONCRETE;
				case PROP_GROUP_ID.CONCRETE_FLOOR:			return RS.PROPGROUPID_FLOOR_CONCRETE;
				case PROP_GROUP_ID.CONCRETE_WALL:			return RS.PROPGROUPID_WALL_CONCRETE;
				case PROP_GROUP_ID.CONSTRUCTION:			return RS.PROPGROUPID_CONSTRUCTION;
				case PROP_GROUP_ID.DEBUG_GRP:					return RS.PROPGROUPID_DEBUG;
				case PROP_GROUP_ID.DIMENSIONS:				return RS.PROPGROUPID_DIMENSIONS;
				case PROP_GROUP_ID.DISPLAY:					return RS.PROPGROUPID_DISPLAY;
				case PROP_GROUP_ID.FENCE:					return RS.PROPGROUPID_FENCE;
				case PROP_GROUP_ID.FLOOR_FRAMING:			return RS.PROPGROUPID_FLOOR_FRAMING;
				case PROP_GROUP_ID.FLOORING:				return RS.PROPGROUPID_FLOORING;
				case PROP_GROUP_ID.FOOTINGS:				return RS.PROPGROUPID_FOOTINGS;
				case PROP_GROUP_ID.FRAMING:					return RS.PROPGROUPID_FRAMING;
				case PROP_GROUP_ID.GENERAL:					return RS.PROPGROUPID_GENERAL;
				// Fully qualified because this string comes from a different RS class than the
				// Shared.Res one imported above.
				case PROP_GROUP_ID.OTHER_VARIABLES:			return global::Sketch.Data.Res.RS.OTHER_VARIABLES;
				case PROP_GROUP_ID.PARAPET:					return RS.PROPGROUPID_PARAPET;
				case PROP_GROUP_ID.RAILING:					return RS.PROPGROUPID_RAILING;
				case PROP_GROUP_ID.SOLID_WALL:				return RS.PROPGROUPID_WALL_CMU;
				case PROP_GROUP_ID.STAIRCASE:				return RS.PROPGROUPID_STAIRCASE;
				case PROP_GROUP_ID.TOTALS:					return RS.TOTALS;
				case PROP_GROUP_ID.TYPE_AND_STYLE:			return RS.PROPGROUPID_TYPE_AND_STYLE;
				case PROP_GROUP_ID.VARIABLES:				return RS.PROPGROUPID_VARIABLES;
				case PROP_GROUP_ID.WALL_FRAMING:			return RS.PROPGROUPID_WALL_FRAMING;
				case PROP_GROUP_ID.MITIGATION:				return RS.PROPGROUPID_MITIGATION;
				// An unlisted member returns its identifier text; a number with no named member
				// returns its digits, e.g. "999".
				default: return id.ToString();
			}
		}
	}
}
