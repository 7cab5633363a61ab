/*
 * Receives the loaded PriceListKey and a flag that tells whether it is a checkpoint price list.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Interfaces
{
    public interface IPriceListLoadListener
    {
        void PriceListLoaded(PriceListKey plKey, bool isCheckPoint);
    }
}
