/*
 * Contract for controls that can set error providers on their address fields.
 */
namespace XV.UI
{
    public interface IAddressFocusableControl
    {
        void SetAddressErrorProviders();
    }
}
