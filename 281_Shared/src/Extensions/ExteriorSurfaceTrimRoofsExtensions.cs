/*
 * Maps each trim-roof relation value to its localized label, and any other value to the enum's own
 * ToString text.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class ExteriorSurfaceTrimRoofsExtensions
    {
        public static string DisplayString(this ExteriorSurfaceTrimRoofs id)
        {
            switch(id)
            {
                case ExteriorSurfaceTrimRoofs.Neither: return RS.NEITHER;
                case ExteriorSurfaceTrimRoofs.Above:   return RS.SKPROPDEF_RELATION_ABOVE;
                case ExteriorSurfaceTrimRoofs.Below:   return RS.SKPROPDEF_RELATION_BELOW;
                case ExteriorSurfaceTrimRoofs.Both:    return RS.BOTH;
                // An integer cast to the enum that matches no member prints as its number.
                default: return id.ToString();
            }
        }
    }
}
