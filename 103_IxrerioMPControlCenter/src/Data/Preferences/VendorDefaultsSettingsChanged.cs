/*
 * A single flag saying whether vendor default settings have edits not yet saved.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences
{
    public class VendorDefaultsSettingsChanged : ChangeFlagsBase<VendorDefaultsSettingsChanged>
    {
        public bool VendorsHaveUnsavedChanges { get; set; }
    }

}
