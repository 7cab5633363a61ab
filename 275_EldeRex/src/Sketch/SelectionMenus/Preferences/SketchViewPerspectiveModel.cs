/*
 * Holds the sketch's current view perspective (2D, 3D, carpet and so on) and notifies the
 * estimate's current master fragment whenever it is set. SaveState and RestoreState carry the
 * value through an Android Bundle as an int.
 */
using Android.OS;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public class SketchViewPerspectiveModel
    {
        const string SketchViewPerspectiveModelBundleKey = "SketchViewPerspectiveModel.BundleKey";
        IEstimateNavigator _estimateNavigator;
        Perspective _currentPerspective;
        public Perspective CurrentPerspective
        {
            get
            {
                return _currentPerspective;
            }
            set
            {
                _currentPerspective = value;

                // Only a fragment that implements IPerspectiveChangeListener is notified; any
                // other fragment, or none, is skipped.
                var estimateFragment = _estimateNavigator.CurrentMasterFragment as IPerspectiveChangeListener;
                estimateFragment?.OnPerspectiveChanged(_currentPerspective);
            }
        }

        public SketchViewPerspectiveModel(IEstimateNavigator navigator)
        {
            _estimateNavigator = navigator;
        }

        public void SaveState(Bundle bundle)
        {
            bundle.PutInt(SketchViewPerspectiveModelBundleKey, (int)_currentPerspective);
        }

        public void RestoreState(Bundle bundle)
        {
            // Restore writes the field directly, so listeners are not notified. A null bundle or a
            // missing key falls back to 2D.
            _currentPerspective = bundle != null && bundle.ContainsKey(SketchViewPerspectiveModelBundleKey) ? (Perspective)bundle.GetInt(SketchViewPerspectiveModelBundleKey) : Perspective.Perspective2d;
        }
    }
}
