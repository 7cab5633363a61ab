/*
 * Shows a list of items that can be selected and added to the estimate, with the items themselves
 * supplied by the subclass through GetTransferItems. OnCreateView inflates the layout and finds
 * the list and spinner. LoadData uses both, so it must run after OnCreateView; it builds a new
 * add-item model and adapter, awaits the items, then attaches the adapter and swipe handling.
 * Toolbar clicks go to the base class's add, select-all and add-to-macro actions, but only once
 * loading has finished.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;

using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Res;

using Ixrerio.Busi.Transfer;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate;
using EldeRex.Items.ItemDetails.ViewModels;

namespace EldeRex.Items
{
    /// <summary>
    /// This fragment is used to represent the different list of items in the contents section
    /// </summary>
    public abstract class ItemsListFragment : ItemSelectionFragment
    {
        private const string FragmentTagOnBackKey = "ItemsListFragment.FragmentTagOnBackKey";

        /// <summary>
        /// The adapter holds a single section, and this fixed id lets LoadData remove the old
        /// section and add the new one under the same key.
        /// </summary>
        private const int ItemListSectionId = 0;

        protected ItemListAdapter _itemsAdapter;

        private AddItemModel _addItemModel;

        private RecyclerView _itemsList;
        private ProgressBar _progressSpinner;


        #region ### Initiatilization  ###

        public ItemsListFragment()
        {
            IsSubFragment = true;
        }
        /// <summary>
        /// Creates the fragment's view
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_items_list, container, false);

            _itemsList = view.FindViewById<RecyclerView>(Resource.Id.itemsList);
            _itemsList.SetLayoutManager(new LinearLayoutManager(Activity));
            _itemsList.AddItemDecoration(new TransferItemListDivider(Activity));

            _progressSpinner = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // HasOptionsMenu must be true to show actionbar menu items
            HasOptionsMenu = true;

            return view;
        }

        protected override async void LoadData()
        {
            _progressSpinner.Visibility = ViewStates.Visible;

            _addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();

            // On a reload, the section is removed from the previous adapter before that adapter is
            // replaced.
            _itemsAdapter?.RemoveSection(ItemListSectionId);
            // The AddItemModel property returns _addItemModel, so the assignment just above must
            // come first; otherwise the adapter would get the previous model, or null on the first
            // load.
            _itemsAdapter = new ItemListAdapter(AddItemModel, this, this);

            var itemSection = new ItemListSection { Id = ItemListSectionId, Items = await GetTransferItems() };
            _itemsAdapter.AddOrUpdateSection(itemSection);

            _itemsList.SetAdapter(_itemsAdapter);
            // A new ItemTouchHelper is attached on every LoadData call. Left and right swipes are
            // enabled and dragging is not, with swipe events going to this fragment.
            new ItemTouchHelper(new SwipeItemCallback(this, this, _itemsAdapter, isLeftSwipeEnabled: true, isRightSwipeEnabled: true, isDragEnabled: false)).AttachToRecyclerView(_itemsList);
            _progressSpinner.Visibility = ViewStates.Gone;
        }
        #endregion

        #region ### Life cycle methods ###

        public override void SaveData()
        {
            //Doens't have any editable data
        }

        /// <summary>
        /// Intializes the action menu vectors if the resource ids are not null
        /// </summary>
        /// <param name="item">The MenuItem to initializae</param>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuActionbarItemAdd:
                    item.SetTitle(RS.ADD_ITEMS);
                    break;
                case Resource.Id.menuActionItemSelectAll:
                    item.SetTitle(RS.SELECT_ALL);
                    break;
                case Resource.Id.menuActionbarItemAddMacro:
                    item.SetTitle(RS.ADD_TO_MACRO);
                    break;
            }
        }

        public override bool OnMenuItemClick(IMenuItem item)
        {
            // The spinner's visibility is the loading flag. It is visible from the start of
            // LoadData until the adapter has its items, so add or select-all actions are not run
            // against an empty list.
            var isLoading = _progressSpinner.Visibility == ViewStates.Visible;

            if (isLoading)
            {
                UiDisplayUtil.MakeCenteredToast(Activity, RS.MOBILE_PROCESSING, ToastLength.Short).Show();

                return OnOptionsItemSelected(item);
            }

            switch (item.ItemId)
            {
                case Resource.Id.menuActionbarItemAdd:
                    AddSelectedItemsAsync();
                    return true;
                case Resource.Id.menuActionItemSelectAll:
                    SelectAll();
                    return true;
                case Resource.Id.menuActionbarItemAddMacro:
                    AddSelectedToMacro();
                    return true;
            }

            // Unknown ids return false so other handlers can process the click.
            return false;
        }

        #endregion

        /// <summary>
        /// This is null until the first LoadData, which is why the base class reaches it through
        /// null checks.
        /// </summary>
        protected override IItemSelectionAdapter ItemAdapter => _itemsAdapter;

        protected override int? ActionBarResourceId => Resource.Menu.addItemActiontbarMenu;

        protected override int? SelectedActionBarResourceId => Resource.Menu.addItemActiontbarSelectedMenu;

        /// <summary>
        /// A fixed true value, so the base class's EditSelectedItems always opens the selected
        /// items in add mode.
        /// </summary>
        protected override bool AddMode => true;

        protected override AddItemModel AddItemModel => _addItemModel;

        protected abstract Task<List<TransferItemDoc>> GetTransferItems();
    }
}
