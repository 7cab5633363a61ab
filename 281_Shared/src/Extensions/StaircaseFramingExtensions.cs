/*
 * Turns a staircase framing construction type into a localized label; None and IsFramed have RS
 * strings, and any other value shows its enum name.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class StaircaseFramingExtensions
    {
        public static string DisplayString(this StaircaseFramingConstructionType type)
        {
            switch (type)
            {
                case StaircaseFramingConstructionType.None:
                    return RS.NONE;
                case StaircaseFramingConstructionType.IsFramed:
                    return RS.YES_FRAMED;
                default:
                    return type.ToString();
            }
        }
    }
}
