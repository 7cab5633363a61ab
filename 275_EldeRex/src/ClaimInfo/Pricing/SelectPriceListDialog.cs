/*
 * Lists the price lists on the device and lets the user pick one, delete one or ask for a new one,
 * then reports the choice to a listener. Each time the dialog resumes, a thread pool worker
 * refreshes the price lists and collects the keys still in use, both by the current project and by
 * the price list codes of the filtered local projects. The UI thread then builds the adapter so
 * that lists in use cannot be deleted. Taps arrive through IAdapterComponentListener with a
 * component id from SelectPriceListItemAdapter: a delete runs on a worker and reloads the list on
 * success, while the request row and ordinary rows end through Finished. A progress spinner
 * replaces the list during loading and deleting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Models;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Interface.ITables;
using Res = Shared.Res.RS;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace EldeRex.ClaimInfo.Pricing
{
    public class SelectPriceListDialog : DialogFragment, IAdapterComponentListener
    {
        public const string TitleKey = "Title";
        public const string IsCheckPointKey = "IsCheckPoint";
        private const string SelectPriceListContentTag = "SelectPriceList";
        private const string DeletePriceListErrorDialogTag = "DeletePriceListErrorDialog";
        private ListView _listView;
        private ProgressBar _progressBar;

        /// <summary>
        /// Prevents queuing a second load. It is set on the worker when loading starts and cleared
        /// when loading finishes, on the UI thread if an activity is attached.
        /// </summary>
        private bool _loadingReferencedPriceLists;
        private bool _isCheckPoint;

        /// <summary>
        /// Tells the listener whether a price list was picked, passed along with its key, or the
        /// request row was tapped, passed with no key.
        /// </summary>
        public enum SelectionResult
        {
            SelectedPriceList,
            RequestedPriceList
        }


        private ISelectPriceListDialogListener _listener;

        /// <summary>
        /// The title is stored in Arguments, but OnCreateDialog replaces it with the checkpoint
        /// title when isCheckPoint is true.
        /// </summary>
        public static SelectPriceListDialog Create(string title, bool isCheckPoint = false)
        {
            var frag = new SelectPriceListDialog();
            var args = new Bundle();
            args.PutString(TitleKey, title);
            args.PutBoolean(IsCheckPointKey, isCheckPoint);
            frag.Arguments = args;

            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var args = Arguments;

            var builder = new AlertDialog.Builder(Activity);
            var title = args.GetString(TitleKey);
            _isCheckPoint = args.GetBoolean(IsCheckPointKey);
            title = _isCheckPoint ? Res.CHECKPOINT_PRICE_LISTS : title;

            builder.SetTitle(title);
            builder.SetCancelable(true);

            // Inflated without a parent because the AlertDialog hosts the view; the list and
            // progress bar are kept so the show and hide helpers can toggle them.
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.SelectPriceList, null);
            _listView = view.FindViewById<ListView>(Resource.Id.list_view);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.indefinite_spinner);

            builder.SetView(view);
            return builder.Create();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance, and its fields, across configuration changes.
            RetainInstance = true;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloads every time the dialog resumes, so the list reflects the current price lists
            // each time it becomes active.
            LoadReferencedPriceLists();
        }

        public override void OnDestroyView()
        {
            // Clearing the dismiss message stops the dialog's dismissal during view teardown from
            // being reported to this retained fragment as a user dismissal.
            if (Dialog != null && RetainInstance)
            {
                Dialog.SetDismissMessage(null);
            }

            base.OnDestroyView();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Paired with LeftPage in OnStop, so every visible period is logged as one visit to
            // the price list page.
            NavigationLogger.EnteredPage(NavigationPage.PriceList);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.PriceList);
        }

        public void SetListener(ISelectPriceListDialogListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Keys are returned as strings so CreateListAdapter can match them against
        /// PriceListKey.ToString(). Estimates with an empty PriceListCode are skipped, and the set
        /// keeps one entry per distinct key, so three estimates with the same code and culture add
        /// just one entry.
        /// </summary>
        public static System.Collections.Generic.HashSet<string> ReferencedPriceLists()
        {
            var projectList = GetProjectList();
            var result = new System.Collections.Generic.HashSet<string>();

            // add the current price list
            var key = ModelManager.CurrentProjectModel.Pricing.PLKeyObj.GetKey();
            if (key != null)
            {
                result.Add(key.ToString());
            }

            // add price lists referenced by estimates

            var instance = Shared.Data.GlobalXm8StateWrapper.Xm8State.Instance;

            foreach (var item in projectList)
            {
                if (!string.IsNullOrEmpty(item.PriceListCode))
                {
                    // Built from the global state instance plus code and culture, then turned into
                    // the same string form used for matching.
                    var plKey = new PriceListKey(instance, item.PriceListCode, item.PriceListCulture).ToString();
                    if (!result.Contains(plKey))
                    {
                        result.Add(plKey);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing without a listener; the checkpoint flag read from Arguments is always
        /// passed along.
        /// </summary>
        private void Finished(SelectionResult action, PriceListKey plKey = null)
        {
            if (_listener != null)
            {
                _listener.Finished(this, action, plKey, _isCheckPoint);
            }
        }

        /// <summary>
        /// Moves the work to a thread pool worker so refreshing and scanning projects happen off
        /// the UI thread; the flag skips queuing while a load is marked as running.
        /// </summary>
        private void LoadReferencedPriceLists()
        {
            if (!_loadingReferencedPriceLists)
            {
                System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                {
                    LoadReferencedPriceLists(LoadReferencedPriceListsStart, LoadReferencedPriceListsFinished);
                });
            }
        }

        /// <summary>
        /// The start callback runs before RefreshPriceLists, and the finish callback gets the
        /// referenced set computed after the refresh.
        /// </summary>
        private static void LoadReferencedPriceLists(Action onLoadReferencedPriceListsStart, Action<System.Collections.Generic.HashSet<string>> onLoadReferencedPriceListsFinished)
        {
            onLoadReferencedPriceListsStart.Invoke();
            ModelManager.CurrentProjectModel.Pricing.RefreshPriceLists();
            var referencedPriceLists = ReferencedPriceLists();
            onLoadReferencedPriceListsFinished.Invoke(referencedPriceLists);
        }

        private static System.Collections.Generic.List<ProjectListItem> GetProjectList()
        {
            // Each filtered item is cast to EstimateProjectListDisplayItem to read its
            // EstimateItem.
            return new System.Collections.Generic.List<ProjectListItem>(ModelManager.LocalProjectListModel.FilteredItems.Select(info => (info as EstimateProjectListDisplayItem).EstimateItem));
        }

        private void LoadReferencedPriceListsStart()
        {
            _loadingReferencedPriceLists = true;
            // With no attached activity the spinner is not shown, but the loading flag is still
            // set.
            if (Activity != null)
            {
                Activity.RunOnUiThread(ShowIndefiniteSpinner);
            }
        }

        /// <summary>
        /// Without an activity only the flag is reset, so the next OnResume can start a new load.
        /// </summary>
        private void LoadReferencedPriceListsFinished(System.Collections.Generic.HashSet<string> referencedPriceLists)
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                        _loadingReferencedPriceLists = false;
                        _listView.Adapter = CreateListAdapter(referencedPriceLists);
                        ShowList();
                });
            }
            else
            {
                _loadingReferencedPriceLists = false;
            }
        }

        /// <summary>
        /// Shows the spinner, awaits the delete, and reloads the list only on success before
        /// reporting the result; on failure the finish callback shows an error dialog.
        /// </summary>
        private async void DeletePriceListAsync(PriceListKey plKey, Action onDeletePriceListStart, Action<bool> onDeletePriceListFinished)
        {
            onDeletePriceListStart.Invoke();
            var success = await PriceListModel.DeletePriceList(Shared.Data.GlobalXm8StateWrapper.Xm8State, plKey);
            if (success)
            {
                LoadReferencedPriceLists();
            }
            onDeletePriceListFinished.Invoke(success);
        }

        private void DeletePriceListStart()
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(ShowIndefiniteSpinner);
            }
        }

        private void DeletePriceListFinished(bool success)
        {
            if (!success && Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    XactMessageDialogFragment.CreateDismissing(null, Res.ERROR_DELETE_PRICE_LIST_FAILED, Res.OK).Show(FragmentManager, DeletePriceListErrorDialogTag);
                });
            }
        }

        private IListAdapter CreateListAdapter(System.Collections.Generic.HashSet<string> referencedPriceLists)
        {
            var list = new System.Collections.Generic.List<SelectPriceListItem>();

            var priceLists = ModelManager.CurrentProjectModel.Pricing.PriceListsKeys;
            for (var i = 0; i < priceLists.Count; i++)
            {
                // A list can be deleted only when more than one exists and it is not in the
                // referenced set. Example: with lists A and B and A used by the current project,
                // only B gets a delete button; a single list never gets one.
                var deletable = priceLists.Count > 1 && !referencedPriceLists.Contains(priceLists[i].ToString());
                list.Add(CreateItem(priceLists[i], deletable, SelectPriceListContentTag + i));
            }

            if (UserRightsUtil.CanRequestDataFromXNet)
            {

                // The request entry is a made-up key named REQUEST_PRICE_LIST, added last. Content
                // descriptions are SelectPriceList plus the index, so with two lists the rows are
                // SelectPriceList0 and SelectPriceList1, and the request row is SelectPriceList2.
                list.Add(CreateItem(new PriceListKey(0, Res.REQUEST_PRICE_LIST, null), false, SelectPriceListContentTag + priceLists.Count));
            }

            var adapter = new SelectPriceListItemAdapter(Activity, list);
            adapter.SetComponentListener(this);

            return adapter;
        }

        private static SelectPriceListItem CreateItem(PriceListKey plKey, bool deletable, string contentDescription)
        {
            return new SelectPriceListItem(plKey, deletable, contentDescription);
        }

        private void ShowList()
        {
            _progressBar.Visibility = ViewStates.Gone;
            _listView.Visibility = ViewStates.Visible;
        }

        private void ShowIndefiniteSpinner()
        {
            _progressBar.Visibility = ViewStates.Visible;
            _listView.Visibility = ViewStates.Gone;
        }

        void IAdapterComponentListener.OnClick(BaseAdapter adapter, int componentId, int position)
        {
            if (adapter is SelectPriceListItemAdapter)
            {
                switch (componentId)
                {
                    case SelectPriceListItemAdapter.ButtonDelete:
                        // GetItem returns a copy made by the adapter, and the delete uses that
                        // copy's key.
                        SelectPriceListItem itemToDelete = (SelectPriceListItem)(_listView.Adapter as SelectPriceListItemAdapter).GetItem(position);
                        // The delete starts on a worker; the progress and error UI get back to the
                        // UI thread through RunOnUiThread.
                        System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                        {
                            DeletePriceListAsync(itemToDelete.PLKey, DeletePriceListStart, DeletePriceListFinished);
                        });
                        break;
                    case SelectPriceListItemAdapter.RequestPriceList:
                        // The request row sends no key.
                        Finished(SelectionResult.RequestedPriceList);
                        break;
                    default:
                        SelectPriceListItem itemToSelect = (SelectPriceListItem)(_listView.Adapter as SelectPriceListItemAdapter).GetItem(position);
                        // An ordinary row hands its copied key to the listener together with the
                        // checkpoint flag.
                        Finished(SelectionResult.SelectedPriceList, itemToSelect.PLKey);
                        break;
                }
            }
        }
    }
}
