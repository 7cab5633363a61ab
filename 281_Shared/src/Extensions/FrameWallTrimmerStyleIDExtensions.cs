/*
 * Gives the localized single or double label for a trimmer style, and the enum name for any other
 * value.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FrameWallTrimmerStyleIDExtensions
    {
        public static string DisplayString(this FrameWallTrimmerStyleID id)
        {
            switch(id)
            {
                case FrameWallTrimmerStyleID.Single:   return RS.SINGLE;
                case FrameWallTrimmerStyleID.Double:   return RS.DOUBLE;
                default: return id.ToString();
            }
        }
    }
}
