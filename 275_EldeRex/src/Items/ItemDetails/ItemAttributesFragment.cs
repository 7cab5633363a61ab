/*
 * Shows item attributes as a vertical list. OnCreateView builds a RecyclerView backed by a
 * StateAdapter, and OnStart connects it to the attributes view model held by the activity-wide
 * EditItemViewModel. Each attribute list that is emitted replaces the adapter's states. Each
 * top-ranked item id that is emitted makes the edit view model reload the item details with that
 * id. Entering and leaving the page are logged in OnStart and OnStop.
 */
using System.Collections.Generic;

using Android.OS;
using Android.Support.V4.App;
using Android.Views;

using Shared.Logging;

using Ixdalor.Helpers.States;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.Items.ItemDetails.ViewModels;

namespace EldeRex.Items.ItemDetails
{
    public class ItemAttributesFragment : Fragment, IFieldStateEventListener
    {
        public const string FragmentTag = "com.fendanex.jalterelItemAttributesFragment";

        private EditItemViewModel _editViewModel;
        private ItemAttributesViewModel _attributesViewModel;
        private StateAdapter _attributesAdapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var recyclerView = new Android.Support.V7.Widget.RecyclerView(Context);
            // Only the bottom padding is changed, taken from a dimension resource; the other
            // paddings are kept.
            recyclerView.SetPadding(recyclerView.PaddingLeft, recyclerView.PaddingTop, recyclerView.PaddingRight,
                (int) Resources.GetDimension(Resource.Dimension.edit_item_fields_margin_bottom));
            // The adapter starts empty and is filled by OnAttributesLoaded once the view model
            // emits.
            _attributesAdapter = new StateAdapter(new StateViewHolderFactory(this), new StateSaverFactory());
            var layoutManager = new Android.Support.V7.Widget.LinearLayoutManager(Context, Android.Support.V7.Widget.LinearLayoutManager.Vertical, false);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.SetAdapter(_attributesAdapter);

            return recyclerView;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Attributes);

            // Fetched from the activity, so this is the same EditItemViewModel instance that
            // EditItemFragment uses.
            _editViewModel = Activity.GetViewModel<EditItemViewModel>();
            _attributesViewModel = _editViewModel.AttributesViewModel;

            _attributesViewModel.ItemAtttibutes.Observe(this, OnAttributesLoaded);
            _attributesViewModel.TopRankedItemIdChanged.Observe(this, OnTopRankedItemIdLoaded);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Attributes);
        }

        private void OnAttributesLoaded(IList<IState> attributes)
        {
            _attributesAdapter.SetStates(attributes);
        }

        private void OnTopRankedItemIdLoaded(string itemId)
        {
            // The reload goes through the shared edit view model, passing true together with the
            // new id.
            _editViewModel.LoadItemDetailModelWithItemId(true, itemId);
        }

        /// <summary>
        /// Required by IFieldStateEventListener; field clicks and focus changes are ignored here.
        /// </summary>
        public void OnFieldClicked(IFieldState fieldState, Bundle data)
        {
        }

        public void OnFieldFocusChanged(IFieldState fieldState, bool hasFocus)
        {
        }
    }
}
