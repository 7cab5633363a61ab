/*
 * Hosts the media grid for one album, taken from the intent extras, together with a details panel
 * that may sit in a sliding bottom sheet. The list fragment drives selection and calls back
 * through IDetailsDrawerHandler to show, hide or save the details panel. The details fragment
 * calls back through IMediaDetailsFragmentListener for peek taps and for the move-to-album sheet.
 * Both paths write edits through the activity-scoped AlbumsViewModel. Permission results are
 * rebroadcast locally so fragment receivers get them, and the sheet state is kept across
 * recreation.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.SlidingBottomSheet;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos.MediaList
{
    [Activity(Label = "MediaListActivity")]
    public class MediaListActivity : XactActivity, IPermissionHost,
        MoveToAlbumBottomSheetDialogFragment.IAlbumMoveListener, IMediaDetailsFragmentListener, IDetailsDrawerHandler
    {
        /// <summary>
        /// Prefix for the intent extra and saved-state keys, so they don't clash with keys of other
        /// screens.
        /// </summary>
        internal const string ActivityName = "MediaListActivity";
        internal const string TitleKey = ActivityName + ".title";
        internal const string AlbumIdKey = ActivityName + ".AlbumId";

        /// <summary>
        /// Bundle key for the bottom sheet state, written in OnSaveInstanceState and read back in
        /// OnCreate.
        /// </summary>
        private const string DetailsDrawerStateTag = ActivityName + ".DetailsDrawerState";

        private Toolbar _toolbar;
        private SlidingBottomSheetBehavior _bottomSheetBehavior;
        private View _photoDetails;
        private View _detailsDrawerFiller;
        private string _albumId;
        /// <summary>
        /// Set to the list fragment in OnCreate and used to read the current selection when saving
        /// details or moving media.
        /// </summary>
        private ISelectionStateHandlerProvider _selectionStateHandlerProvider;
        private AlbumsViewModel _albumsViewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When the statics are not ready, the saved bundle is dropped before base.OnCreate, so
            // Android restores no fragments, and the activity then finishes at once.
            savedInstanceState = InitializationHelper.AreStaticsReady() ? savedInstanceState : null;
            base.OnCreate(savedInstanceState);

            if (!InitializationHelper.AreStaticsReady())
            {
                Finish();
                return;
            }

            // May be null when the extra is absent; it is passed on to the list fragment, the view
            // model and the move sheet as is.
            _albumId = Intent.GetStringExtra(AlbumIdKey);
            SetContentView(Resource.Layout.activity_media_list);

            _toolbar = FindViewById<Toolbar>(Resource.Id.MediaToolbar);
            SetSupportActionBar(_toolbar);

            // The bottom sheet and the details panel are the same view, clink_to_pic. The sliding
            // behavior is attached only when the layout has that view, and the rest of the class
            // uses a null _bottomSheetBehavior to take the non-sheet path.
            var bottomSheet = FindViewById(Resource.Id.clink_to_pic);
            if (bottomSheet != null)
            {
                _bottomSheetBehavior = SlidingBottomSheetBehavior.From(bottomSheet);
                _bottomSheetBehavior.SetSlidingSheetCallback(
                    new XactBottomSheetCallback(OnSlideBottomSheet, OnStateChangedBottomSheet));
            }

            _photoDetails = FindViewById(Resource.Id.clink_to_pic);
            _detailsDrawerFiller = FindViewById(Resource.Id.details_drawer_filler);

            var mediaDetailsFragment = MediaDetailsFragment.NewInstance();
            // On recreation the saved sheet state is applied first, so the state passed in the
            // fragment arguments is the restored one.
            if (savedInstanceState != null && _bottomSheetBehavior != null)
            {
                UpdateBottomSheetBehaviorState(savedInstanceState.GetInt(DetailsDrawerStateTag));
                mediaDetailsFragment.Arguments.PutInt("BottomSheetState", _bottomSheetBehavior.State);
            }

            mediaDetailsFragment.SetFragmentListener(this);

            var listFragment = SupportFragmentManager.FindFragmentByTag(MediaListFragment.FragmentTag) as MediaListFragment;
            // Both fragments are added only when no list fragment is found by tag. On recreation
            // the fragment manager restores both, and the details instance created above is not
            // added.
            if (listFragment == null)
            {
                listFragment = MediaListFragment.NewInstance(_albumId, Intent.GetStringExtra(TitleKey));
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Add(Resource.Id.clink_to_pic, mediaDetailsFragment, MediaDetailsFragment.FragmentTag);
                transaction.Add(Resource.Id.media_list_container, listFragment, MediaListFragment.FragmentTag);
                transaction.Commit();
            }

            // The list fragment hands out its adapter as the selection handler.
            _selectionStateHandlerProvider = listFragment;
            _albumsViewModel = this.GetViewModel<AlbumsViewModel>();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            // Looks up the toolbar again and sets it as the action bar before base.OnPostCreate.
            _toolbar = FindViewById<Toolbar>(Resource.Id.MediaToolbar);
            SetSupportActionBar(_toolbar);
            base.OnPostCreate(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Writes 0 when there is no sheet. OnCreate only reads the value back when a behavior
            // exists.
            outState.PutInt(DetailsDrawerStateTag, _bottomSheetBehavior?.State ?? 0);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Sends the result to the same local broadcast path that PermissionsResult uses.
            PermissionsResult(requestCode, permissions, grantResults);
        }

        private void ShowMoveToAlbumBottomSheet()
        {
            var bottomSheetDialogFragment = MoveToAlbumBottomSheetDialogFragment.Create(_albumId);
            bottomSheetDialogFragment.Show(SupportFragmentManager, "bottom_sheet");
        }

        private void BroadcastResults(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            var intent = new XactPermissionResults(requestCode, permissions, grantResults).ToIntent();
            // Local broadcast, so only receivers registered in this app, such as the list
            // fragment's receiver between OnStart and OnStop, get the result.
            LocalBroadcastManager.GetInstance(this).SendBroadcast(intent);
        }

        /// <summary>
        /// Reports the details panel's view visibility, not the sheet state, so a collapsed but
        /// visible sheet still counts as visible.
        /// </summary>
        public bool IsDetailsDrawerVisible => _photoDetails.Visibility == ViewStates.Visible;

        public void UpdateBottomSheetBehaviorState(int behaviorState)
        {
            // Does nothing when there is no sheet.
            if (_bottomSheetBehavior != null)
            {
                _bottomSheetBehavior.State = behaviorState;
            }
        }

        public void SaveMediaDetails(int[] selectedMedia)
        {
            // Reads the current edits from the details fragment and stores them on the given media
            // indexes of this album.
            var mediaDetailsFragment = SupportFragmentManager.FindFragmentByTag(MediaDetailsFragment.FragmentTag) as MediaDetailsFragment;
            _albumsViewModel.SaveMediaDetailsToSelectedMedia(selectedMedia, mediaDetailsFragment.GetData(), _albumId);
        }

        public void HideMediaDetails()
        {
            // Returns early when already hidden, so repeated calls from the list fragment do
            // nothing.
            if (_photoDetails.Visibility == ViewStates.Gone)
            {
                return;
            }

            _photoDetails.Visibility = ViewStates.Gone;

            // Without a sheet the panel is shifted right by its own width. With a sheet only the
            // filler view beside it is hidden.
            if (_bottomSheetBehavior == null)
            {
                _photoDetails.TranslationX = 0;
                _photoDetails.Animate().TranslationXBy(_photoDetails.Width);
            }
            else
            {
                _detailsDrawerFiller.Visibility = ViewStates.Gone;
            }
        }

        public void ShowMediaDetails()
        {
            // Returns early when already visible, so repeated calls from ShowMediaToolbar do
            // nothing.
            if (_photoDetails.Visibility == ViewStates.Visible)
            {
                return;
            }
                
            _photoDetails.Visibility = ViewStates.Visible;

            if (_bottomSheetBehavior == null)
            {
                // Slides the panel in from the right. For a width of 400 it starts at TranslationX
                // 400 and moves by -400 to 0.
                _photoDetails.TranslationX = _photoDetails.Width;
                _photoDetails.Animate().TranslationXBy(-_photoDetails.Width);
            }
            else
            {
                _detailsDrawerFiller.Visibility = ViewStates.Visible;
            }
        }

        public void OnFinish()
        {
            // Reports Ok to the caller before closing.
            SetResult(Result.Ok);
            Finish();
        }

        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            var results = new XactPermissionResults(requestCode, permissions, grantResults);
            // Sends the results on through the local broadcast.
            BroadcastResults(requestCode, permissions, grantResults);
        }

        public void OnAlbumMove(IAlbumDisplayData destAlbum)
        {
            var selected = _selectionStateHandlerProvider?.GetSelectionStateHandler();
            // When no selection handler is available, an empty id array is sent to the view model.
            _albumsViewModel.MoveToAlbum(_albumId, destAlbum.Id, selected?.SelectedPhotoIds ?? new string[0]);
        }

        //GESTURE HANDLERS
        private void OnSlideBottomSheet(View bottomSheet, float slideOffset)
        {
            // Closes the soft keyboard once the slide offset drops below 0.01, so it does not stay
            // open over a sheet that is nearly closed.
            if (slideOffset < 0.01f)
            {
                UiDisplayUtil.CloseSoftKeyboard(this, bottomSheet);
            }
        }

        private void OnStateChangedBottomSheet(View bottomSheet, int newState)
        {
            (SupportFragmentManager.FindFragmentByTag(MediaDetailsFragment.FragmentTag) as MediaDetailsFragment)?
                .ChangeStateBottomSheetBehavior(newState);
        }

        //MediaDetailsFragmentListener
        int IMediaDetailsFragmentListener.BottomSheetState => _bottomSheetBehavior.State;

        void IMediaDetailsFragmentListener.OnClickPeek()
        {
            // A peek tap toggles the sheet. Collapsed goes to expanded, while expanded or half
            // expanded goes back to collapsed. Any other state, such as dragging, is ignored.
            if (_bottomSheetBehavior.State == SlidingBottomSheetBehavior.StateCollapsed)
            {
                UpdateBottomSheetBehaviorState(SlidingBottomSheetBehavior.StateExpanded);
            }
            else if (_bottomSheetBehavior.State == SlidingBottomSheetBehavior.StateExpanded
                     || _bottomSheetBehavior.State == SlidingBottomSheetBehavior.StateHalfExpanded)
            {
                var itemEditBar = FindViewById(Resource.Id.clink_to_pic);
                // On collapse the keyboard is closed and the panel's edits are saved to the
                // current selection, so changes are not lost when the panel is put away.
                UiDisplayUtil.CloseSoftKeyboard(this, itemEditBar);

                UpdateBottomSheetBehaviorState(SlidingBottomSheetBehavior.StateCollapsed);
                var selectionStateHandler = _selectionStateHandlerProvider?.GetSelectionStateHandler();
                if (selectionStateHandler != null)
                {
                    SaveMediaDetails(selectionStateHandler.SelectedIndexes);
                }
            }
        }

        void IMediaDetailsFragmentListener.OnDetailsDataUpdated(MediaDetailsData data)
        {
        }

        void IMediaDetailsFragmentListener.ShowMoveToAlbum()
        {
            var selectionStateHandler = _selectionStateHandlerProvider?.GetSelectionStateHandler();
            if (selectionStateHandler != null)
            {
                // Saves pending details edits before the move sheet opens, so they are stored for
                // the selection before it is moved.
                SaveMediaDetails(selectionStateHandler.SelectedIndexes);
            }

            ShowMoveToAlbumBottomSheet();
        }
    }
}
