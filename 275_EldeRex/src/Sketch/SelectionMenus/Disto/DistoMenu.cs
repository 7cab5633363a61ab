// Gap (no part held it): the laser meter drop-down that SelectionMenuFragmentFactory creates under the tag the
// sketch navigators and SketchFragment show ("EldeRex.sketchdroid.distomenu"). Written from those callers and
// the existing IDistoMenu, DistoBehavior and DistoMenuItemViewHolder: a header row and one row a device.
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch.SelectionMenus.Disto
{
    /// <summary>
    /// Laser meter drop-down: shows a header and one row per device as DistoBehavior supplies them,
    /// forwards row and cancel clicks to it, and turns its connect, disconnect and failure
    /// callbacks into toasts. Its event bus connection is held only from OnResume to OnPause.
    /// </summary>
    public class DistoMenu : Android.Support.V4.App.Fragment, IDistoMenu, IDistoClickListener
    {
        public const string FragmentTag = "EldeRex.sketchdroid.distomenu";

        private IDistoBehavior _distoBehavior;
        private RecyclerView _recyclerView;
        private DistoListAdapter _adapter;

        public static DistoMenu Create()
        {
            return new DistoMenu();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The behaviour is built once per fragment instance, before any view exists, and calls
            // back into this fragment through IDistoMenu.
            _distoBehavior = new DistoBehavior(this, DistoUtils.DistoManager.Instance);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is not attached here; the fragment manager adds it to the container itself.
            return inflater.Inflate(Jalterel.Resource.Layout.f_recyclerview, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _recyclerView = view.FindViewById<RecyclerView>(Jalterel.Resource.Id.recyclerView);
            _adapter = new DistoListAdapter(this);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(view.Context));
            _recyclerView.AddItemDecoration(new MenuDividerDecoration(view.Context));
            _recyclerView.SetAdapter(_adapter);
            // First fill, so the list is not empty before OnResume refreshes it again.
            RefreshList();
        }

        public override void OnResume()
        {
            base.OnResume();
            // DistoBehavior asks for the event bus connection to follow the view's life, in pairs.
            _distoBehavior.ConnectToEventBus();
            // Refreshing after reconnecting shows device changes whose events were missed while
            // paused.
            RefreshList();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Pairs with the connect in OnResume, so no bus events reach the behaviour while the
            // fragment is paused.
            _distoBehavior.DisconnectToEventBus();
        }

        /// <summary>
        /// Does nothing when the fragment is detached (no Activity) or its view is not yet made (no
        /// adapter). The items are fetched inside the posted runnable, on the UI thread.
        /// </summary>
        public void RefreshList()
        {
            // Disto events arrive through the event bus, so the list is updated on the UI thread.
            Activity?.RunOnUiThread(() => _adapter?.UpdateList(_distoBehavior.GetSelectionItems()));
        }

        public void DistoConnected() => ShowToast(RS.DISTO_CONNECTED);

        public void DistoDisconnected() => ShowToast(RS.DISTO_DISCONNECTED);

        public void DistoFailedToConnect() => ShowToast(RS.DISTO_FAILED_TO_CONNECT);

        /// <summary>
        /// Only a device row currently laid out on screen gets its spinner; for an off-screen
        /// position or a header row the lookup or cast gives null and nothing happens.
        /// </summary>
        public void ShowDistoConnecting(int pos)
        {
            (_recyclerView?.FindViewHolderForAdapterPosition(pos) as DistoMenuItemViewHolder)?.SetProgressBarVisibility(true);
        }

        /// <summary>
        /// The fragment keeps no click logic of its own; both the row click and the cancel click go
        /// straight to the behaviour.
        /// </summary>
        public void OnDistoClicked(ISketchDropDownMenuData data, int pos) => _distoBehavior.OnItemClicked(data, pos);

        public void OnDistoCancelClicked(ISketchDropDownMenuData data) => _distoBehavior.OnItemCancelClicked(data);

        private void ShowToast(string text)
        {
            // The activity is captured once, so the toast is made with the same activity the
            // runnable was posted to, even if the fragment detaches meanwhile.
            var activity = Activity;
            activity?.RunOnUiThread(() => Toast.MakeText(activity, text, ToastLength.Long).Show());
        }

        /// <summary>
        /// Header and device rows; the rows are swapped in with the same diff as the other sketch menus.
        /// </summary>
        private class DistoListAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// The view type is the only thing that picks between the two row layouts in
            /// OnCreateViewHolder.
            /// </summary>
            private const int HeaderType = 0, DeviceType = 1;
            private readonly List<ISketchDropDownMenuData> _items = new List<ISketchDropDownMenuData>();
            private readonly IDistoClickListener _listener;

            public DistoListAdapter(IDistoClickListener listener)
            {
                _listener = listener;
            }

            public override int ItemCount => _items.Count;

            /// <summary>
            /// Any item that is not a HeaderItemData gets the device type.
            /// </summary>
            public override int GetItemViewType(int position) => _items[position] is HeaderItemData ? HeaderType : DeviceType;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var inflater = LayoutInflater.From(parent.Context);
                if (viewType == HeaderType)
                    return new HeaderItemViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_header_item, parent, false));
                // Device rows get the listener so their click and cancel buttons reach the
                // fragment.
                return new DistoMenuItemViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_disto_item, parent, false), _listener);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // An item that is neither a header nor a DistoMenuItemData binds nothing, and a
                // holder of the wrong kind is skipped by the null-conditional call.
                switch (_items[position])
                {
                    case HeaderItemData header:
                        (holder as HeaderItemViewHolder)?.BindData(header);
                        break;
                    case DistoMenuItemData device:
                        (holder as DistoMenuItemViewHolder)?.BindData(device);
                        break;
                }
            }

            public void UpdateList(List<ISketchDropDownMenuData> updateList)
            {
                // The diff must be computed against the old items before they are cleared.
                // Dispatching afterwards applies the computed inserts, removals and changes to the
                // rows. AddRange copies the entries, so later changes to the caller's list do not
                // reach the adapter.
                var diff = Android.Support.V7.Util.DiffUtil.CalculateDiff(new MenuDiffCallback(_items, updateList));
                _items.Clear();
                _items.AddRange(updateList);
                diff.DispatchUpdatesTo(this);
            }
        }
    }
}
