/*
 * Lists the names of one coverage's sublimits and routes the user to the edit screen or back to
 * the coverage editor through the host's CoverageNavigator. OnCreate loads the coverage by the id
 * in Arguments. OnCreateView reads that coverage's read-only flag to decide whether the add
 * button, list click and swipe-to-delete are enabled. LoadData fills a new adapter with the
 * current names. A left swipe removes a sublimit from the model and the list at once, and a
 * Snackbar offers undo, which saves a rebuilt model and puts the row back at its old position.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using Ixrerio.Data.ProjDoc;
using Shared.Project;
using Shared.Res;
using Shared.Logging;

namespace EldeRex.ClaimInfo.Coverages
{

    public class SublimitFragment : BaseEditProjectFragment, 
                                    View.IOnClickListener, 
                                    IBackButtonListener,
                                    IOnSublimitItemClickListener
    {
        public const string FragmentTag = "EldeRex.CoverageLoss.SublimitFragment";
        /// <summary>
        /// MissingCoverageIdValue is the default when the coverage id argument is absent.
        /// </summary>
        const string CoverageIdKey = "CoverageIdKey";
        const string NewCoverageTag = "NewCoverage";
        const int MissingCoverageIdValue = -1;

        RecyclerView _recycler;
        SublimitAdapter _adapter;
        CoverageModel _coverageModel;
        TextView _emptyView;
        CoverageNavigator _coverageNavigator;

        /// <summary>
        /// Passed on every navigation call so the flag carries across screens.
        /// </summary>
        bool IsNewCoverage
        {
            get { return Arguments.GetBoolean(NewCoverageTag); }
        }

        public static SublimitFragment NewInstance(int coverageId, bool isNewCoverage)
        {
            var fragment = new SublimitFragment();
            var args = new Bundle();
            args.PutInt(CoverageIdKey, coverageId);
            args.PutBoolean(NewCoverageTag, isNewCoverage);
            fragment.Arguments = args;
            return fragment;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The host must supply the navigator, or attaching throws.
            ICoverageNavigatorProvider navigatorProvider = context as ICoverageNavigatorProvider;

            if (navigatorProvider == null)
                throw new System.Exception("Host activity must implement ICoverageNavigatorProvider");

            _coverageNavigator = navigatorProvider.CoverageNavigator;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The coverage is loaded here so it is ready when OnCreateView reads IsReadOnly.
            LoadCoverageModel();

        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // For a read-only coverage the add button is hidden, and no list click or swipe
            // handling is attached.
            var showActionButtons = !_coverageModel.IsReadOnly;
            var mainView = inflater.Inflate(Resource.Layout.fragment_sublimit, container, false);

            var fab = mainView.FindViewById<FloatingActionButton>(Resource.Id.fab);
            fab.SetOnClickListener(this);
            fab.SetVisibility(showActionButtons);

            _recycler = mainView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // Post runs the call later on the UI thread, after the views are attached, so the
            // adjustment uses the laid-out recycler.
            _recycler.Post(() => fab.DontCoverBottomOfView(_recycler));

            // The click listener and swipe-delete are attached only for editable coverages.
            if (showActionButtons)
            {
                // A click on the list itself goes to OnClick, which opens the create screen just
                // like the add button.
                _recycler.SetOnClickListener(this);
                var swipeCallback = new SublimitSwipeCallback
                {
                    OnSwipe = OnSwipe
                };
                new ItemTouchHelper(swipeCallback).AttachToRecyclerView(_recycler);
            }

            _emptyView = mainView.FindViewById<TextView>(Resource.Id.empty_view);
            _emptyView.Text = RS.PRESS_PLUS_TO_ADD;

            return mainView;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            _recycler.SetLayoutManager(new LinearLayoutManager(Activity));
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Sublimits);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Sublimits);
        }

        public override int ContentDescriptionResId
        {
            get
            {
                return Resource.String.sublimits;
            }
        }

        public override string Tag
        {
            get
            {
                return FragmentTag;
            }
        }

        public override string Title
        {
            get
            {
                return RS.SUBLIMITS;
            }
        }

        /// <summary>
        /// Left empty: changes are stored by the swipe, undo and edit-screen model calls.
        /// </summary>
        public override void SaveData()
        {
        }

        protected override void LoadData()
        {
            UpdateList();
        }

        void OnSwipe(SublimitAdapter.SublimitViewHolder viewHolder)
        {
            // The position is captured before removal so undo can put the row back in the same
            // place.
            var positionBeforeDeletion = viewHolder.AdapterPosition;

            SubLimitModel sublimit = _coverageModel.SubLimits.Find(x => x.Name == viewHolder.Text); // Copy of model in memory
            // The model is updated before the adapter, and the empty hint is refreshed afterwards.
            _coverageModel.RemoveSublimit(sublimit);
            _adapter.Remove(viewHolder.AdapterPosition);
            UpdateEmptyState();

            Snackbar
                .Make(View, RS.DELETED_MSG(sublimit.Name) , Snackbar.LengthLong)
                .SetAction(RS.UNDO, v => 
                {
                    var coverageId = Arguments.GetInt(CoverageIdKey, MissingCoverageIdValue);
                    // The removed model is replaced by a new one built from a SubLimitDoc made
                    // from the removed document. The lambdas below capture the variable, so they
                    // use the new model.
                    sublimit = new SubLimitModel(coverageId, new SubLimitDoc(sublimit.SubLimitDoc), AndroidShared.ModelManager.CurrentProjectModel.EstimateData);
                    // The row is reinserted only after the save completes. For example, rows [A,
                    // B, C] with B swiped at 1 become [A, C], and undo inserts B at 1 to give [A,
                    // B, C] again.
                    sublimit.OnSaveComplete = success =>
                    {
                        _coverageModel.AddOrUpdateSublimit(sublimit);
                        _adapter.Insert(sublimit.Name, positionBeforeDeletion);
                        UpdateEmptyState();
                    };
                    sublimit.Save();
                })
                .Show();
        }

        void EditSublimit(int coverageId, int sublimitId)
        {
            _coverageNavigator.ShowEditSublimit(coverageId, sublimitId, IsNewCoverage);
        }

        /// <summary>
        /// Each call builds a new adapter from a fresh list of names, so earlier adapter changes
        /// are discarded.
        /// </summary>
        void UpdateList()
        {
            var names = _coverageModel.SubLimits.Select(sublimit => sublimit.Name);
            _adapter = new SublimitAdapter(names.ToList());
            _adapter.OnSublimitItemClickListener = this;
            _recycler.SetAdapter(_adapter);
            UpdateEmptyState();
        }

        void LoadCoverageModel()
        {
            var coverageId = Arguments.GetInt(CoverageIdKey, MissingCoverageIdValue);
            var projectModel = (AndroidShared.ModelManager.CurrentProjectModel).Coverage;
            // Found by id among the current project's coverages. A missing argument searches for
            // -1.
            _coverageModel = projectModel.Coverages.Find(coverage => coverage.ID == coverageId);
        }

        void UpdateEmptyState()
        {
            // The "press plus" hint shows only when the list is empty and the coverage is
            // editable. Both 3 rows and read-only hide it.
            _emptyView.Visibility = _adapter.ItemCount > 0 || _coverageModel.IsReadOnly ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Used by both the add button and the list itself. Either way it opens the editor with
        /// CreateNew.
        /// </summary>
        public void OnClick(View v)
        {
            var coverageId = Arguments.GetInt(CoverageIdKey, MissingCoverageIdValue);
            EditSublimit(coverageId, SublimitEditFragment.CreateNew);
        }

        public bool OnBackButton()
        {
            int coverageId = Arguments.GetInt(CoverageIdKey, MissingCoverageIdValue);
            _coverageNavigator.ReturnToEditCoverage(coverageId, IsNewCoverage);
            return true;
        }

        /// <summary>
        /// Rows report names, so the sublimit is found by name. List.Find returns the first match.
        /// </summary>
        void IOnSublimitItemClickListener.OnClick(string sublimit)
        {
            var sublimitModel = _coverageModel.SubLimits.Find(x => x.Name == sublimit);
            var coverageId = Arguments.GetInt(CoverageIdKey, MissingCoverageIdValue);
            EditSublimit(coverageId, sublimitModel.Id);
        }

    }
}
