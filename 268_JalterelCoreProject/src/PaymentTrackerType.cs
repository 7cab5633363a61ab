/*
 * Payment tracker payment kinds with explicit values, and column view modes.
 */
namespace Jalterel.Core.Project
{
    public enum PTPaymentType
    {
        Advanced = 0,
        ACV_RCDeferred = 1,
        LossOfUse = 2
    }

    public enum PTColumnViewType
    {
        Default,
        HideAlways
    }
}
