/*
 * Shows the sketch preference options as a RecyclerView list with dividers. A PreferencesBehavior
 * built from a view behavior and an options behavior supplies the rows and handles every row click
 * and spinner choice. Setup depends on lifecycle order. OnAttach captures the host's
 * perspective-model provider, OnViewCreated builds the list and adapter, and OnActivityCreated
 * builds the behavior and fills the list. RefreshList needs both the adapter and the behavior, so
 * it only works after that last step.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Jalterel.SketchCam.Shared;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Android.Content;
using Android.Support.V7.Preferences;
using EldeRex.AndroidShared;
using Shared;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using Jalterel.Core.Project;

namespace EldeRex.Sketch.SelectionMenus
{
    public class PreferencesMenu : Fragment, IItemClickListener, ISpinnerUpdateListener, IPreferencesView
    {
        public const string FragmentTag = "EldeRex.Sketch.SelectionMenus.PreferencesMenu";

        /// <summary>
        /// Null when the host activity does not implement ISketchViewPerspectiveModelProvider. The
        /// behaviors then receive a null perspective model.
        /// </summary>
        ISketchViewPerspectiveModelProvider _sketchModelProvider;

        RecyclerView _recyclerView;
        PreferenceListAdapter _adapter;

        PreferencesBehavior _behavior;

        public static PreferencesMenu Create()
        {
            return new PreferencesMenu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.layout_sketch_dropdown_menu, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.list);
            // The fragment is passed twice, so the adapter's callbacks come back to OnItemClicked
            // and SpinnerOptionSelected here.
            _adapter = new PreferenceListAdapter(this, this);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _recyclerView.SetItemAnimator(new DefaultItemAnimator());
            _recyclerView.AddItemDecoration(new MenuDividerDecoration(view.Context));
            _recyclerView.SetAdapter(_adapter);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            this._sketchModelProvider = context as ISketchViewPerspectiveModelProvider;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            CreateViewBehavior();

            RefreshList();
        }

        /// <summary>
        /// Replaces the adapter's rows with a fresh list from the behavior. It throws if called
        /// before OnActivityCreated has created both objects.
        /// </summary>
        public void RefreshList()
        {
            _adapter.UpdateList(_behavior.GetSelectionItems());
        }

        /// <summary>
        /// Builds the behavior from the current project's WorkspaceController. ViewBehavior gets
        /// the sketch-symbols flag, and OptionsBehavior gets the controller's user preferences plus
        /// the default SharedPreferences. Both receive this fragment as their view.
        /// </summary>
        private void CreateViewBehavior()
        {
            global::Sketch.UI.Logic.WorkspaceController controller = ModelManager.CurrentProjectModel.WorkspaceController;

            var perspectiveModel = _sketchModelProvider?.ProvidePerspectiveModel();

            var viewBehavior = new ViewBehavior(controller, perspectiveModel, this, ShouldShowSketchSymbols());
            var prefs = global::Sketch.Sys.SysCore.GetUserPrefs(controller.StateVars);
            var prefModel = new SketchPreferenceModel(PreferenceManager.GetDefaultSharedPreferences(Context));
            var optionsBehavior = new OptionsBehavior(controller, prefs, prefModel, perspectiveModel, this);
            _behavior = new PreferencesBehavior(viewBehavior, optionsBehavior);
        }

        /// <summary>
        /// True only when the current project's Xm8State reports that the SketchSymbolsList entry
        /// is available.
        /// </summary>
        private bool ShouldShowSketchSymbols()
        {
            return ModelManager.CurrentProjectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SketchSymbolsList);
        }

        public void OnItemClicked(ISketchDropDownMenuData data)
        {
            _behavior.OnItemClicked(data);
        }

        #region ISpinnerUpdateListener

        /// <summary>
        /// Spinner choices go through the same behavior entry point as ordinary row clicks.
        /// </summary>
        public void SpinnerOptionSelected(SpinnerItemData itemData)
        {
            _behavior.OnItemClicked(itemData);
        }

        #endregion ISpinnerUpdateListener

    }
}
