/*
 * Declares a single call that moves to a given EWDestination.
 */
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.EW
{
    public interface IEstimateNavigate
    {
        void NavigateToDestination( EWDestination ewDestination );
    }
}
