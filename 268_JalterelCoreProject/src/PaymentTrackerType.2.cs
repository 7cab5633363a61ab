/*
 * Payment tracker grouping: ByCategory is zero, ByRoom one.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum PaymentTrackerType
    {
        ByCategory,
        ByRoom,
    }
}
