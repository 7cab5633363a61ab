/*
 * Manages the list-based estimate screen, whose master list and details share one layout, so
 * ShowingDetails reports true. On connect it re-applies the saved perspective. SetupDefault
 * prepares the sketch workspace when a sketch is loaded and then launches the default screen. A
 * back press goes to the navigator's primary stack, then to its secondary stack, and the view
 * leaves the details only when both are exhausted.
 */
using Android.OS;
using Shared.Data;
using Shared.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using EldeRex.Sketch;
using EldeRex.Sketch.SketchWorkspace;
using Ixrerio.Busi.Transfer;
using RS = Shared.Res.RS;
using System.Collections.Generic;
using System.Linq;
using Sketch.UI.Logic;

namespace EldeRex.Estimate.Managers
{
    public class ListViewManager : BaseEstimateManager, IListViewManager
    {
        public override int ContentHolderResId => Resource.Id.fragment_container;
        public override int LayoutResId => Resource.Layout.act_master_detail;
        public virtual bool ShowingDetails => true;
        protected override bool HasInventoryViewAvailable => false;

        public ListViewManager(IEstimateNavigator navigator,
                               Bundle bundle,
                               IProjectModel projectModel)
            : base(navigator, bundle, projectModel)
        {
        }

        public override void OnConnect(IEstimateView view, IRetainTransferItemStorage itemStorage)
        {
            base.OnConnect(view, itemStorage);
            // Runs after the base call so that View is already attached when the restored
            // perspective is applied.
            SetPerspective(_perspective);
        }

        public override void OnBackButton()
        {
            // Navigator is used without a null check here, so this manager needs one for back
            // handling. Navigation is hidden before the secondary stack is tried.
            if (!Navigator.OnBackButton())
            {
                SetPerspective(ItemPerspective.NavigationNone);

                if (!Navigator.OnSecondaryBackButton())
                    View?.OnLeaveDetails();
            }
        }

        public override void OnSecondaryBackButton()
        { }

        public override void SetupDefault()
        {
            SetPerspective(ItemPerspective.NavigationNone);
            SetupWorkspace();

            Navigator?.LaunchDefaultScreen();
        }

        public override void ToggleDetails()
        {
            // The navigation tag is cleared, so after the default details screen opens, no
            // navigation item is marked as selected.
            _navTag = null;
            Navigator?.LaunchDefaultDetailsScreen();
            View?.SetNavItemByTag(_navTag);
            SetPerspective(ItemPerspective.Main);
            View?.OnOpenDetails();
        }

        protected override List<(string title, string tag, int id)> GetEditItemPerspective()
        {
            // The tags match those handled by OnSubViewChanged; the short "ItemDetailsFragment"
            // tag is the one remapped for bulk items.
            List<(string title, string tag, int id)> captions = new List<(string title, string tag, int id)>
            {
                (RS.DETAILS, "ItemDetailsFragment", Resource.String.co_Details),
                (RS.NOTES, "com.fendanex.jalterel.EditItemDetails.ItemNotesFragment", Resource.String.co_Notes),
                (RS.PRICING, "com.fendanex.jalterel.fragments.ItemPricingFragment", Resource.String.co_Pricing)
            };
            return captions;
        }

        public void EnterMasterSelectionMode()
        {
            View?.SetMasterToolbarUpNavigation(true);
            ((Navigator?.CurrentMasterFragment as IActionBarLoader))?.LoadItemSelectedActionBar();
            View?.InvalidateToolbars();
        }

        public void ExitMasterSelectionMode()
        {
            // Up navigation stays on only while the master back stack holds at least one tag. A
            // null navigator or null tag list makes the comparison false, so it turns off.
            View?.SetMasterToolbarUpNavigation(Navigator?.MasterBackNavigationFragmentTags?.Count() > 0);
            ((Navigator?.CurrentMasterFragment as IActionBarLoader))?.LoadActionBar();
            View?.InvalidateToolbars();
        }

        public virtual void EnterGroupMultiSelectMode(int groupId, bool inOverview)
        {
            ((Navigator as IListViewNavigator))?.LaunchGroupMultiSelectScreen(groupId, inOverview);
            View?.SetMasterToolbarUpNavigation(true);
        }

        public void EnterSubFoldersScreen()
        {
            View?.SetMasterToolbarUpNavigation(true);
        }

        public virtual void ShowQuickReference()
        {
            // Here quick reference only blanks the view through the Empty perspective; the drawer
            // subclass also launches the matching screens.
            SetPerspective(ItemPerspective.Empty);
        }

        public virtual void ShowSelectMultipleQuickReference()
        {
            SetPerspective(ItemPerspective.Empty);
        }

        private void SetupWorkspace()
        {
            // Without a loaded sketch there is no workspace to prepare.
            if (!CurrentProjectModel.IsSketchLoaded)
                return;

            // The call is made for its effect on the project's sketch grouping.
            CurrentProjectModel.VerifySketchDocsAreInGrouping(true);

            WorkspaceModel model = CurrentProjectModel.WorkspaceModel;
            WorkspaceController workspaceController = CurrentProjectModel.WorkspaceController;
            AndroidWorkspace workspace = new AndroidWorkspace(workspaceController);

            // The new Android workspace is attached to the model before the engine is set up.
            model.Workspace = workspace;

            // The rendering engine is assigned between PreEngineInit and PostEngineInit, and this
            // order is kept.
            workspaceController.PreEngineInit(0);
            workspaceController.Engine = new RenderDroid(XactApplication.Instance, new Android.Util.DisplayMetrics());
            workspaceController.PostEngineInit();
            
            CurrentProjectModel.SketchOperations.SetSketchWindowActive(false);

            // ToggleExistingProposed is called only when the current structure is not the existing
            // one.
            if (!workspaceController.CurrentStructureIsExisting)
                workspaceController.ToggleExistingProposed();
        }
    }
}
