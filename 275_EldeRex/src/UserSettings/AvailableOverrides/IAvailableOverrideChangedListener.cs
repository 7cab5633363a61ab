/*
 * Callback with an AvailableEnum and a nullable bool, so the value can be null.
 */
using Jalterel.Core.Project;

namespace EldeRex.UserSettings.AvailableOverrides
{
    public interface IAvailableOverrideChangedListener
    {
        void OnAvailableOverrideChanged(AvailableEnum availableEnum, bool? val);
    }
}
