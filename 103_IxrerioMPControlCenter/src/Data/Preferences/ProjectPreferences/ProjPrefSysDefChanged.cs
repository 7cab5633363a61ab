/*
 * Flags for the two resequence system defaults, one for resequencing on complete and one for
 * resequencing on print.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences
{
    public class ProjPrefSysDefChanged : ChangeFlagsBase<ProjPrefSysDefChanged>
    {
        public bool ResequenceOnCompleteChanged { get; set; }
        public bool ResequenceOnPrintChanged { get; set; }
    }
}
