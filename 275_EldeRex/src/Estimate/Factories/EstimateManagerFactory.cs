/*
 * Builds the estimate manager for the chosen view, pairing each manager with a navigator that
 * shares the same fragment manager and project model. The sketch view picks its navigator and
 * layout by screen size. The list view picks a drawer or plain variant by a tablet preference.
 */
using System;
using Android.Support.V4.App;
using Android.OS;
using EldeRex.Estimate.Interfaces;
using EldeRex.Estimate.Managers;
using EldeRex.Estimate.Navigators;
using EldeRex.AndroidShared;
using Shared.Project;
using Shared.Logging;

namespace EldeRex.Estimate.Factories
{
    public class EstimateManagerFactory : IEstimateManagerFactory
    {
        /// <summary>
        /// Kept from construction and passed to every navigator created here; the project model
        /// also goes to each manager.
        /// </summary>
        private IProjectModel _projectModel;
        private IMobileLogger _logger;
        public EstimateManagerFactory(IProjectModel projectModel, IMobileLogger logger)
        {
            _projectModel = projectModel;
            _logger = logger;
        }

        public IEstimateManager CreateEstimateManager(SelectedEstimateView type, Preferences prefs, FragmentManager fm, Bundle savedState)
        {
            switch (type)
            {
                case SelectedEstimateView.Sketch:
                    return CreatbrimeRelManager(prefs, fm, savedState);

                case SelectedEstimateView.ListView:
                    return CreateListView(prefs, fm, savedState);

                default:
                    // Any value other than Sketch or ListView, including an unset one, throws.
                    throw new InvalidOperationException("Selected Estimate View should be set");
            }
        }

        private IEstimateManager CreatbrimeRelManager(Preferences prefs, FragmentManager fm, Bundle savedState)
        {
            IEstimateManager manager;
            if (prefs.SmallScreen)
            {
                // Navigators always get a bundle, a new empty one when there is no saved state.
                // The manager receives savedState as given, which may be null.
                manager = new SketchManager(new SketchNavigator(fm, savedState ?? new Bundle(), _projectModel, _logger), Resource.Layout.sketch_layout, savedState, _projectModel);
            }
            else
            {
                manager = new SketchManager(new SketchWithItemDrawerNavigator(fm, savedState ?? new Bundle(), _projectModel, _logger), Resource.Layout.sketch_container, savedState, _projectModel);
            }
            return manager;
        }

        private IEstimateManager CreateListView(Preferences prefs, FragmentManager fm, Bundle savedState)
        {
            IEstimateManager manager;
            if (prefs.ListViewTablet)
            {
                // When ListViewTablet is true the drawer variant is used. The list managers take
                // no layout argument, unlike SketchManager.
                manager = new ListViewManagerWithDrawer(new ListViewWithDrawerNavigator(fm, savedState ?? new Bundle(), _projectModel, _logger), savedState, _projectModel);
            }
            else
            {
                manager = new ListViewManager(new ListViewNavigator(fm, savedState ?? new Bundle(), _projectModel, _logger), savedState, _projectModel);
            }
            return manager;
        }
    }
}
