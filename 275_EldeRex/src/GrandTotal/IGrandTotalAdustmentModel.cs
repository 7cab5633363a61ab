/*
 * Exposes a read-only GrandTotalAdjustmentModel through the GTAModel property.
 */
using Shared.Project;

namespace EldeRex.GrandTotal
{
    public interface IGrandTotalAdustmentModel
    {
        GrandTotalAdjustmentModel GTAModel { get; }
    }
}
