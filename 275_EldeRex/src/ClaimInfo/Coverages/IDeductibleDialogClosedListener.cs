/*
 * Receives a call with no arguments when the deductible dialog closes.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    public interface IDeductibleDialogClosedListener
    {
        void OnDeductibleDialogClosed();
    }
}
