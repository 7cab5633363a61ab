/*
 * Maps the four listed WindowStyleID values, FIXED, HUNG, HORIZ_SLIDING and CASEMENT, to their
 * localized SKT_WT_ resource texts for display. Any other value shows its enum name through
 * ToString.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class WindowStyleIDExtensions
    {
        public static string DisplayString(this WindowStyleID id) {
            switch (id) {
                case WindowStyleID.FIXED:
                    return RS.SKT_WT_FIXED;
                case WindowStyleID.HUNG:
                    return RS.SKT_WT_HUNG;
                case WindowStyleID.HORIZ_SLIDING:
                    return RS.SKT_WT_HORIZ_SLIDING;
                case WindowStyleID.CASEMENT:
                    return RS.SKT_WT_CASEMENT;
                default:
                    return id.ToString();
            }
        }
    }
}
