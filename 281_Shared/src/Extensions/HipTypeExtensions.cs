/*
 * Translates the automatic, corner and valley hip types into labels taken from numbered resource
 * keys, and uses the enum's ToString text for any other value.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class HipTypeExtensions
    {
        public static string DisplayString(this HIP_TYPE type)
        {
            switch(type)
            {
                case HIP_TYPE.AUTOMATIC: return RS.HIP_TYPE_UI_NAMES_0;
                case HIP_TYPE.CORNER:    return RS.HIP_TYPE_UI_NAMES_1;
                case HIP_TYPE.VALLEY:    return RS.HIP_TYPE_UI_NAMES_2;
                default: return type.ToString();
            }
        }
    }
}
