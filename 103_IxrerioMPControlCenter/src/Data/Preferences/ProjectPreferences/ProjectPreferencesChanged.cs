/*
 * Groups project preference changes into two child flag objects, created once in the constructor,
 * and exposes one summary bool for each that reads that child's AnyChanged.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences
{
    public class ProjectPreferencesChanged : ChangeFlagsBase<ProjectPreferencesChanged>
    {
        public ProjPrefProjDefChanged ProjDefaults { get; }
        public ProjPrefSysDefChanged SysDefaults { get; }

        public bool ProjDefsChanged
        {
            get { return ProjDefaults.AnyChanged(); }
            // True marks only CatCodeChanged on the project defaults; false calls ResetFlags,
            // clearing that whole child.
            set
            {
                if (value)
                {
                    ProjDefaults.CatCodeChanged = true;
                }
                else
                {
                    ProjDefaults.ResetFlags();
                }
            } 
        }

        public bool SysDefsChanged
        {
            get { return SysDefaults.AnyChanged(); }
            // Likewise, true marks only ResequenceOnCompleteChanged, and false resets the whole
            // system defaults child.
            set
            {
                if (value)
                {
                    SysDefaults.ResequenceOnCompleteChanged = true;
                }
                else
                {
                    SysDefaults.ResetFlags();
                }
            }
        }

        public ProjectPreferencesChanged() : base()
        {
            ProjDefaults = new ProjPrefProjDefChanged();
            SysDefaults = new ProjPrefSysDefChanged();
        }
    }
}
