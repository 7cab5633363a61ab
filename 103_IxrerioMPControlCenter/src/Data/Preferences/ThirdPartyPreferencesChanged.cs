/*
 * Flags for third-party integration settings, one per setting, such as export paths and the
 * selected roof provider code; each starts false until set.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences
{
    public class ThirdPartyPreferencesChanged : ChangeFlagsBase<ThirdPartyPreferencesChanged>
    {
        public bool QuickBooksCompanyChanged { get; set; }
        public bool MSProjectPathChanged { get; set; }
        public bool MSCrewSizeChanged { get; set; }
        public bool PSAExportPathChanged { get; set; }
        public bool SketchExportPathChanged { get; set; }
        public bool SelectedRoofProviderCodeChanged { get; set; }
    }
}
