/*
 * Exposes one parameterless method, PriceListResetWifiBypassOnStop, which returns no result.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IOnPriceListWifiBypassActive
    {
        void PriceListResetWifiBypassOnStop();
    }
}
