/*
 * Gives the localized window style label from RS, falling back to the enum name.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WindowStyleIDExtensions
    {
        public static string DisplayString(this WindowStyleID id)
        {
            switch (id)
            {
                // Undefined is displayed using RS.SKT_WT_FIXED rather than an undefined label.
                case WindowStyleID.Undefined: return RS.SKT_WT_FIXED;
                case WindowStyleID.Hung: return RS.SKT_WT_HUNG;
                case WindowStyleID.HorizSliding: return RS.SKT_WT_HORIZ_SLIDING;
                case WindowStyleID.Casement: return RS.SKT_WT_CASEMENT;
                default: return id.ToString();
            }
        }
    }
}
