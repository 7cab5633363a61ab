/*
 * Splits view/edit changes into project-default, user-preference and user-option groups, and
 * overrides AnyChanged and ResetFlags to pass straight through to those three children, holding no
 * flags of its own.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit
{
    public class ViewEditChanged : ChangeFlagsBase<ViewEditChanged>
    {
        /// <summary>
        /// The three child properties have public setters; the summary properties below call into
        /// them, so each must stay non-null.
        /// </summary>
        public ViewEditProjDefsChanged ProjDefs { get; set; }

        public ViewEditUserPrefsChanged UserPrefs { get; set; }

        public ViewEditUserOptsChanged UserOpts { get; set; }
        public bool ProjDefsChanged
        {
            get { return ProjDefs.AnyChanged(); }
        }
        public bool UserPrefsChanged
        {
            get { return UserPrefs.AnyChanged(); }
        }
        public bool UserOptsChanged
        {
            get { return UserOpts.AnyChanged(); }
        }

        public ViewEditChanged()
        {
            ProjDefs = new ViewEditProjDefsChanged();
            UserPrefs = new ViewEditUserPrefsChanged();
            UserOpts = new ViewEditUserOptsChanged();
        }

        public override bool AnyChanged()
        {
            return ProjDefsChanged || UserPrefsChanged || UserOptsChanged;
        }

        /// <summary>
        /// Resets every child, not just the first one that reported a change.
        /// </summary>
        public override void ResetFlags()
        {
            ProjDefs.ResetFlags();
            UserPrefs.ResetFlags();
            UserOpts.ResetFlags();
        }
    }
}
