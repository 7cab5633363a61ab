/*
 * Exposes Preferences.Instance to shared code through the IPreferenceFactory interface.
 */
using Shared.Interfaces;

namespace EldeRex.AndroidShared
{
    public class PreferenceFactory : IPreferenceFactory
    {
        public IPreferences Create()
        {
            return Preferences.Instance;
        }
    }
}
