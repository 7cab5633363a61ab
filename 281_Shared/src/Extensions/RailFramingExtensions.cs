/*
 * Turns rail orientation and rail framing construction values into display labels taken from the
 * Res.RS resource text. Each DisplayString is a plain switch, and a value without its own case
 * falls back to the enum member's name from ToString. A newly added member therefore shows its raw
 * name rather than an empty string.
 */
using Sketch.CoreEnumerations;
using static Sketch.Interface.RailFramingExteriorEnums;

namespace Shared.Extensions
{
    public static class RailFramingExtensions
    {
        public static string DisplayString(this RailOrientation id)
        {
            switch (id)
            {
                case RailOrientation.VERT:
                    return Res.RS.RAIL_ORIENT_VERT;
                case RailOrientation.HORIZ:
                    return Res.RS.RAIL_ORIENT_HORIZ;
                default:
                    return id.ToString();
            }
        }

        public static string DisplayString(this RailFramingConstructionType type)
        {
            switch (type)
            {
                case RailFramingConstructionType.VARIOUS:
                    return Res.RS.XC_CM_MULT;
                case RailFramingConstructionType.NONE:
                    return Res.RS.NONE;
                case RailFramingConstructionType.FRAMED:
                    return Res.RS.YES_FRAMED;
                default:
                    return type.ToString();
            }
        }
    }
}
