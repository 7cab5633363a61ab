/*
 * Maps a center beam size choice to its localized label. Each of the seven sizes and None has its
 * own resource string, and other values fall back to ToString.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FramingCenterBeamIDExtensions
    {
        public static string DisplayString(this FramingCenterBeamID id)
        {
            switch (id)
            {
                // None shares the NONE text used by the other option lists.
                case FramingCenterBeamID.None: return RS.NONE;
                case FramingCenterBeamID.Eight: return RS.FBC_EIGHT;
                case FramingCenterBeamID.Ten: return RS.FBC_TEN;
                case FramingCenterBeamID.Twelve: return RS.FBC_TWELVE;
                case FramingCenterBeamID.Fourteen: return RS.FBC_FOURTEEN;
                case FramingCenterBeamID.Sixteen: return RS.FBC_SIXTEEN;
                case FramingCenterBeamID.Eighteen: return RS.FBC_EIGHTEEN;
                case FramingCenterBeamID.Twenty: return RS.FBC_TWENTY;
                default: return id.ToString();
            }
        }
    }
}
