/*
 * Resets the estimate UI state to its defaults: a new maximized WindowInfo for the writer window,
 * with the total bar and the status bar both switched on.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class EstimateUIDocExtensions
    {
        public static void SetDefaults(this IEstimateUIDoc source)
        {
            var writerState = new WindowInfo(
                0, 0, 1024, 768, WindowInfoState.Maximized);

            source.WriterWinInfo = writerState;
            source.IsTotalBarOn = true;
            source.IsStatusBarOn = true;
        }
    }
}
