/*
 * Gives the display text for each listed PROP_GROUP_ID. Almost every label comes from RS in
 * Shared.Res under a PROPGROUPID_ name. OTHER and TOTALS are the two exceptions.
 */
using Shared.Res;
using Sketch.CoreEnumerations;

namespace Shared.Extensions
{
    public static class PropGroupIDExtensions
    {
        /// <summary>
        /// Cases are in alphabetical order of member name. Each returns immediately, so the order
        /// has no effect on the result.
        /// </summary>
        public static string DisplayString(this PROP_GROUP_ID id)
        {
            switch (id)
            {

                case PROP_GROUP_ID.ARC:           return RS.PROPGROUPID_ARC;
                case PROP_GROUP_ID.BEAM_BLOCK:    return RS.PROPGROUPID_BEAM_BLOCK;
                case PROP_GROUP_ID.BEHAVIOR:      return RS.PROPGROUPID_BEHAVIOR;
                case PROP_GROUP_ID.CARPET_VINYL:  return RS.PROPGROUPID_CARPET_VINYL;
                case PROP_GROUP_ID.CAVITY_WALL:   return RS.PROPGROUPID_CAVITY_WALL;
                case PROP_GROUP_ID.CEILING:       return RS.PROPGROUPID_CEILING;
                case PROP_GROUP_ID.CONCRETE:      return RS.PROPGROUPID_CONCRETE;
                case PROP_GROUP_ID.CONSTRUCTION:  return RS.PROPGROUPID_CONSTRUCTION;
                case PROP_GROUP_ID.DEBUG:         return RS.PROPGROUPID_DEBUG;
                case PROP_GROUP_ID.DIMENSIONS:    return RS.PROPGROUPID_DIMENSIONS;
                case PROP_GROUP_ID.DISPLAY:       return RS.PROPGROUPID_DISPLAY;
                case PROP_GROUP_ID.FENCE:         return RS.PROPGROUPID_FENCE;
                case PROP_GROUP_ID.FLOORING:      return RS.PROPGROUPID_FLOORING;
                case PROP_GROUP_ID.FOOTINGS:      return RS.PROPGROUPID_FOOTINGS;
                case PROP_GROUP_ID.FRAMING:       return RS.PROPGROUPID_FRAMING;
                case PROP_GROUP_ID.GENERAL:       return RS.PROPGROUPID_GENERAL;
                // OTHER is the only case resolved through the fully qualified Sketch.Data.Res.RS.
                // The full name keeps the lookup from binding to the imported Shared.Res RS.
                case PROP_GROUP_ID.OTHER:         return Sketch.Data.Res.RS.OTHER_VARIABLES;
                case PROP_GROUP_ID.PARAPET:       return RS.PROPGROUPID_PARAPET;
                case PROP_GROUP_ID.RAILING:       return RS.PROPGROUPID_RAILING;
                case PROP_GROUP_ID.STAIRCASE:     return RS.PROPGROUPID_STAIRCASE;
                // TOTALS uses the general RS.TOTALS string instead of a PROPGROUPID_ entry.
                case PROP_GROUP_ID.TOTALS:        return RS.TOTALS;
                case PROP_GROUP_ID.TYPE_AND_STYLE:return RS.PROPGROUPID_TYPE_AND_STYLE;
                case PROP_GROUP_ID.VARIABLES:     return RS.PROPGROUPID_VARIABLES;
            }
            
            // Any value without a case, whether an unlisted member or a cast integer, returns
            // ToString. That gives the member name, or the number when the value has no name.
            return id.ToString();
        }
    }
}
