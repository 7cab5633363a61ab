/*
 * Lists the data entry modes for controls and the control size options, where Default equals zero.
 */
namespace EldeRex.AndroidShared.Controls
{
    public enum DataEntryType
    {
        None,
        Touch,
        Keyboard,
        Compound,
    }

    public enum ControlSize
    {
        Default = 0,
        Small,
        Medium,
        Large
    }
}
