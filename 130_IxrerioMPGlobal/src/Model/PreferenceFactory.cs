/*
 * Supplies DeviceSettings.Instance as the IPreferences implementation on every Create call.
 */
using Shared.Interfaces;

namespace Ixrerio.MP.Global.Model
{
    public class PreferenceFactory : IPreferenceFactory
    {
        public IPreferences Create()
        {
            return DeviceSettings.Instance;
        }
    }
}
