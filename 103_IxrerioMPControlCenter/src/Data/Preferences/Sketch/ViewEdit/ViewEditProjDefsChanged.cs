/*
 * Two flags, one per aerial-related project default in the view/edit sketch preferences, each
 * starting false.
 */
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.Sketch.ViewEdit
{
    public class ViewEditProjDefsChanged : ChangeFlagsBase<ViewEditProjDefsChanged>
    {
        public bool GeoCodeDownloadAerialImagesChanged { get; set; }

        public bool ShowAerialSketchHelpChanged { get; set; }
    }
}
