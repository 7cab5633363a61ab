/*
 * Single flag marking a change to the sketch scrollbar option.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit
{
    public class ViewEditUserOptsChanged : ChangeFlagsBase<ViewEditUserOptsChanged>
    {
        public bool ShowScrollbarChanged { get; set; }
    }
}
