/*
 * Turns a HIP_TYPE into display text. NONE, TRAD and GABLE map to the numbered RS entries 0 to 2.
 * Any other value falls back to its enum name.
 */
using Sketch.Busi;
using Shared.Res;

namespace Shared.Extensions
{
    public static class HipTypeExtensions
    {
        public static string DisplayString(this HIP_TYPE type)
        {
            switch (type)
            {
                case HIP_TYPE.NONE:     return RS.HIP_TYPE_UI_NAMES_0;
                case HIP_TYPE.TRAD:     return RS.HIP_TYPE_UI_NAMES_1;
                case HIP_TYPE.GABLE:    return RS.HIP_TYPE_UI_NAMES_2;
            }

            return type.ToString();
        }
    }
}
