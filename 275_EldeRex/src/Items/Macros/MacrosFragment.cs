/*
 * Shows the current project's user and instance macros in a searchable list, opens a macro's
 * details on tap and applies a macro on swipe. Each load clears the adapter, filters both macro
 * sources on a background task and posts each header and row to the UI thread. One
 * CancellationTokenSource, replaced on every load, lets a new query, a pause or a reload discard
 * the posts of an older run. The search text lives in _query, is saved and restored with instance
 * state, and reopens the search view when the menu is prepared. Applying a macro runs off the UI
 * thread behind a progress dialog and then reports the returned status.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;

using Shared.Project.Macros;

using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.Estimate.Interfaces;

using Ixrerio.Interface.ITables;

using Shared.Logging;

using RS = Shared.Res.RS;
using M = EldeRex.AndroidShared.ModelManager;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace EldeRex.Items.Macros
{
    public class MacrosFragment : BaseEditProjectFragment,
        MacroViewHolder.IOnMacroClickListener,
        VelroFenBroadcastReceiverListener,
        SearchView.IOnQueryTextListener,
        IMenuItemOnActionExpandListener,
        SwipeMacroCallback.IOnMacroSwipedListener
    {
        const string MacroCodeKey = "MacroCodeBundleKey";
        const string MacroDialogFragmentTag = "MacroMessageDialogFragment";

        public const string FragmentTag = "EldeRex.fragments.MacrosFragment";

        const string SearchBundleKey = FragmentTag + "SearchKey";
        const string ProgressDialogTag = "ProgressDialog";

        RecyclerView _macrosList;
        TextView _emptyList;

        MacroListModel _model;
        XactBroadcastReceiver _receiver;

        MacroListAdapter _macroAdapter;

        CancellationTokenSource _tokenSource;

        /// <summary>
        /// Creates the list model and loads with the current query; LoadMacrosAsync uses
        /// _macroAdapter and _emptyList, so the view must already have been created.
        /// </summary>
        protected override void LoadData()
        {
            _model = M.CurrentProjectModel.ItemModelFactory.CreateMacroListModel();
            LoadMacrosAsync(_query);
        }

        public override void SaveData()
        {

        }

        public override string Title => RS.MACROS;
        public override int ContentDescriptionResId => Resource.String.macros_label_content_desc;
        public override string Tag => FragmentTag;

        #region Fragment Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater?.Inflate(Resource.Menu.macros, menu);
        }

        SearchView _searchView;

        /// <summary>
        /// Current search text; an empty string after OnActivityCreated when nothing was saved, and
        /// it decides whether the search view is reopened.
        /// </summary>
        string _query;

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            // Runs on every menu preparation; with a pending query the action view is expanded and
            // the text is restored without submitting, and OnQueryTextChange ignores that text
            // because it equals _query.
            var item = menu.FindItem(Resource.Id.menu_search);
            item.SetOnActionExpandListener(this);
            _searchView = item.ActionView as SearchView;
            if (_searchView != null)
            {
                _searchView.QueryHint = RS.SEARCH_MACROS;
                if (!string.IsNullOrEmpty(_query))
                {
                    item.ExpandActionView();
                    _searchView.SetQuery(_query, false);
                }
                _searchView.SetOnQueryTextListener(this);
            }
        }

        IEstimateProvider _provider;

        /// <summary>
        /// Throws InvalidCastException when the host doesn't implement IEstimateProvider; the
        /// provider serves navigation, the toolbar title and the snackbar root, and is cleared in
        /// OnDetach.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new System.InvalidCastException("Failed to get the manager provider: " + context);
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _provider = null;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Restores the text saved by OnSaveInstanceState, defaulting to an empty string.
            _query = savedInstanceState?.GetString(SearchBundleKey) ?? string.Empty;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Runs after OnCreateView, so _macrosList exists; the swipe helper gets the adapter
            // and this fragment as swipe listener, which routes swipes to ApplyMacroAsync.
            _macroAdapter = new MacroListAdapter(this);
            _macrosList.SetAdapter(_macroAdapter);

            var itemTouchHelper = new ItemTouchHelper(new SwipeMacroCallback(_macroAdapter, this));
            itemTouchHelper.AttachToRecyclerView(_macrosList);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = inflater.Inflate(Resource.Layout.fragment_list_macro, container, false);

            _macrosList = rootView.FindViewById<RecyclerView>(Resource.Id.macros_list);
            _macrosList.SetLayoutManager(new LinearLayoutManager(Activity));

            _emptyList = rootView.FindViewById<TextView>(Resource.Id.empty_list_text);
            _emptyList.Text = RS.LBL_MACRO_LIST_ITEMS_EMPTY;

            return rootView;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Macros);

            // Registered here and unregistered in OnStop, so undo-delete broadcasts from the
            // detail screen reload the list only while the fragment is started.
            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            var filter = new IntentFilter(MacroDetailFragment.DeleteMacroUndo);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);

        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Macros);
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
        }

        // Necessary to fix title after returning from MacroDetailFragment
        public override void OnResume()
        {
            base.OnResume();
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        public override void OnPause()
        {
            base.OnPause();

            // Cancel any existing token source if fragment is left
            _tokenSource?.Cancel();
            _tokenSource?.Dispose();
            // Nulling the field makes the next LoadMacrosAsync skip cancelling the disposed
            // source.
            _tokenSource = null;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // An empty query isn't saved, and OnActivityCreated turns the missing key back into an
            // empty string.
            if (!string.IsNullOrEmpty(_query))
            {
                outState.PutString(SearchBundleKey, _query);
            }
        }

        async void LoadMacrosAsync(string query = null)
        {
            // Cancelling the previous source stops its background loop, makes its queued UI posts
            // do nothing and makes its post-await check return early.
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();
            _macroAdapter.Clear();
            var token = _tokenSource.Token;

            _emptyList.Visibility = ViewStates.Gone;

            try
            {
                // Passing the token also lets Task.Run skip the work if cancellation comes before
                // it starts; the OperationCanceledException from either source is swallowed below.
                await Task.Run(() =>
                {
                    // User Macros
                    AddMacros(_model.GetUserMacros(), _model.TitleForHeader, Resource.String.lbl_macro_list_header_user, query, token);

                    // Instance Macros
                    var instanceName = AndroidShared.Preferences.Instance.InstanceName ?? RS.MACROS;
                    AddMacros(_model.GetInstanceMacros(), instanceName, Resource.String.lbl_macro_list_header_default, query, token);

                }, token);
            }
            catch (System.OperationCanceledException)
            {
                // do nothing when search task is cancelled.
            }

            // Returns if the fragment was removed or a newer load or a pause cancelled this one,
            // so only the latest run can show the empty message.
            if (!IsAdded || token.IsCancellationRequested)
            {
                return;
            }

            // Empty List View
            if (_macroAdapter.ItemCount == 0)
            {
                _emptyList.Visibility = ViewStates.Visible;
            }
        }

        void AddMacros(IEnumerable<MacroSelectionItem> macros, string headerTitle, int headerContentDesc, string query, CancellationToken token)
        {
            // A section gets its header only when at least one of its macros passes the filter, so
            // a search with no matches in a section shows no heading for it.
            var filteredMacros = macros.Where(macro => MatchesFilter(macro, query));
            if (!filteredMacros.Any())
            {
                return;
            }

            token.ThrowIfCancellationRequested();

            // Use RunOnUiThread in order to handle the most recent list appropriately.
            Activity?.RunOnUiThread(() =>
            {
                // Checked again on the UI thread because the token may be cancelled between
                // posting and running.
                if (!token.IsCancellationRequested)
                {
                    // The header text is upper-cased before AddHeader's duplicate check, which
                    // compares the exact text.
                    _macroAdapter?.AddHeader(headerTitle.ToUpper(), Resources.GetString(headerContentDesc));
                }
            });

            foreach (var macro in filteredMacros)
            {
                // Once the fragment is detached, the remaining macros are skipped instead of
                // posted.
                if (!IsAdded)
                {
                    continue;
                }

                // Throws out of Task.Run when a newer load has cancelled this one.
                token.ThrowIfCancellationRequested();

                // Use RunOnUiThread in order to handle the most recent list appropriately.
                Activity?.RunOnUiThread(() =>
                {
                    if (!token.IsCancellationRequested)
                    {
                        _macroAdapter?.AddMacro(macro);
                    }
                });
            }
        }

        bool MatchesFilter(MacroSelectionItem macroItem, string text)
        {
            if (string.IsNullOrWhiteSpace(text)) // ignore empty filter
            {
                return true;
            }

            // Matches Desc, or Name when Desc is blank, as an ordinal case-insensitive substring;
            // e.g. query "drywall" matches Desc "Remove DRYWALL". A macro with a blank Desc and a
            // null Name never matches a non-empty query.
            var val = string.IsNullOrWhiteSpace(macroItem.Desc) ? macroItem.Name : macroItem.Desc;
            return val != null && val.IndexOf(text, System.StringComparison.OrdinalIgnoreCase) != -1;
        }

        #endregion

        #region Macro Application

        async void ApplyMacroAsync(string macroCode, bool isUserMacro)
        {
            XactProgressDialogFragment progress = null;
            // Replaced by the background task's result before HandleMacroStatus reads it.
            MacroStatus status = MacroStatus.EWD2UpgradeItemsMissingCoverage;
            int[] addedItems = null;
            int itemCount = 0;
            List<int> groups = null;

            // The dialog is not cancelable, so the user can't dismiss it while the macro is being
            // applied.
            if (Activity != null)
            {
                progress = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.SAVING, 0, false);
                progress.Cancelable = false;

                progress.Show(Activity.SupportFragmentManager, ProgressDialogTag);
            }

            await Task.Run(() =>
            {
                var macroDoc = _model.GetMacroDoc(macroCode, isUserMacro);
                int[] added = null;

                var model = M.CurrentProjectModel.ItemModelFactory.CreateApplyMacroModel();
                // Fills itemCount and addedItems through out; the third array is not used
                // afterwards.
                status = model.ApplyCompleteMacro(macroDoc, out itemCount, out addedItems, out added);
                // Read after applying and passed to OnItemAdded as the group ids.
                groups = model.SelectedGroups;
            });

            if (Activity != null)
            {
                progress.Dismiss();
            }

            // The status, item count, added items and groups were set inside the task and are read
            // here after the await.
            HandleMacroStatus(status, itemCount, addedItems, macroCode, groups);
        }

        void HandleMacroStatus(MacroStatus status, int itemCount, int[] addedItems, string macroCode, List<int> groupIds)
        {
            // Nothing is shown once the fragment has lost its activity.
            if (Activity == null)
            {
                return;
            }

            string message;

            switch (status)
            {
                // Shows a snackbar with the added count and items, tells the activity which groups
                // changed and saves the estimate on a background task without waiting; returning
                // skips the error dialog below.
                case MacroStatus.Success:
                    ItemUtil.ShowItemSnackbar(ItemUtil.SnackbarMessageType.MacroAdded, itemCount, addedItems, Activity, _provider?.ProvideManager()?.View?.GetSnackbarRootView());
                    (Activity as IItemChangeListener)?.OnItemAdded(groupIds);
                    Task.Run(() => _model.SaveEstimate());
                    return;

                case MacroStatus.CantAddSketchMacros:
                    message = RS.MSG_CANT_ADD_SKETCH_MACROS;
                    break;

                case MacroStatus.NoItemsAdded:
                    message = RS.MSG_NO_ITEMS_ADDED(macroCode);
                    break;

                case MacroStatus.NoItemsAddedSketchMacro:
                    message = RS.MSG_NO_ITEMS_ADDED_SKETCH_MACRO(macroCode);
                    break;

                case MacroStatus.EWD2UpgradeItemsMissingCoverage:
                    message = RS.MSG_EWD2_UPGRADE_ITEMS_MISSING_COVERAGE;
                    break;

                // Any other status falls back to an unknown-error message in the same dialog.
                default:
                    message = RS.UNKNOWN;
                    break;
            }

            XactMessageDialogFragment.CreateDismissing(RS.TTL_MACRO_ERROR, message, RS.OK).Show(Activity.SupportFragmentManager, MacroDialogFragmentTag);
        }

        #endregion

        public void OnMacroClicked(string macroCode, string macroDescription, bool isUserMacro)
        {
            // A tap opens the detail screen, with the row's MacroName as the code.
            _provider?.ProvideManager()?.Navigator?.LaunchMacroDetails(macroCode, macroDescription, isUserMacro);
        }

        public void OnReceive(Context context, Intent intent)
        {
            // Reloads after an undone delete, passing no query filter.
            if (intent.Action == MacroDetailFragment.DeleteMacroUndo)
            {
                LoadMacrosAsync();
            }
        }

        public bool OnQueryTextChange(string newText)
        {
            // Only changed text reloads; returning false for unchanged text leaves the event to
            // the search view's default handling.
            if (newText != _query)
            {
                _query = newText;
                LoadMacrosAsync(newText);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Submitting adds nothing, since the list already follows each text change.
        /// </summary>
        public bool OnQueryTextSubmit(string query) => true;

        public bool OnMenuItemActionCollapse(IMenuItem item) => true;

        /// <summary>
        /// Focuses the search field on expansion; returning true lets the expansion go ahead.
        /// </summary>
        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            _searchView?.RequestFocus();
            return true;
        }

        /// <summary>
        /// A swipe applies the macro at once instead of opening its details.
        /// </summary>
        public void OnMacroSwiped(string macroCode, bool isUserMacro)
        {
            ApplyMacroAsync(macroCode, isUserMacro);
        }
    }
}
