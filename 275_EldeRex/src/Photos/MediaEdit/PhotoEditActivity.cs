/*
 * Hosts photo editing for one album, showing either a swipeable media pager or an annotation
 * screen in a single container and switching between them when the child fragments report back
 * through the listener interfaces. The current child is cached in _activeFragment and its name in
 * _activeFragmentTag. Only the tag is saved across recreation, and GetActiveFragment rebuilds the
 * reference from the fragment manager when it is needed. Title, navigation page, back presses and
 * album moves are all routed through that active child. Move results come back from the albums
 * view model and offer an undo through a snackbar.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Glide;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Com.Bumptech.Glide.Request;
using Shared.Logging;
using Shared.Res;
using ScreenLayout = Android.Content.Res.ScreenLayout;

namespace EldeRex.Photos.MediaEdit
{
    [Activity(Label = "PhotoEditActivity", WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustPan)]
    public sealed class PhotoEditActivity : MediaEditActivity, IPhotoAnnotationFragmentListener, ISetActionBarTitle, IPhotoEditListener, MoveToAlbumBottomSheetDialogFragment.IAlbumMoveListener
    {
        /// <summary>
        /// Intent extra that makes a fresh start open the annotation screen instead of the media
        /// pager.
        /// </summary>
        internal const string StartInAnnotationModeKey = "StartInAnnotationModeKey";

        private const string ActiveFragmentTag = "ActiveFragmentId";
        private const int PhotoEditRequestCode = 15;

        private IChildMediaFragment _activeFragment;
        private string _activeFragmentTag;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Only a fresh start adds a fragment. On recreation the fragment manager restores the
            // existing one, so just the tag is read back for GetActiveFragment to find it.
            if (savedInstanceState == null)
            {
                if (Intent.GetBooleanExtra(StartInAnnotationModeKey, false))
                {
                    ShowPhotoAnnotationFragment(_albumId, _mediaIndex);
                }
                else
                {
                    ShowMediaEditViewPagerFragment(_albumId, _mediaIndex);
                }
            }
            else
            {
                _activeFragmentTag = savedInstanceState.GetString(ActiveFragmentTag);
            }

            // Registered on every creation, including recreation, so move results keep arriving
            // under this activity's lifecycle.
            _albumsViewModel.MoveToAlbumCompleted.Observe(this, OnImageMoved);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString(ActiveFragmentTag, _activeFragmentTag);
        }

        public override void OnBackPressed()
        {
            // Base is not called, so back handling is entirely up to the child; with no active
            // child the press does nothing.
            GetActiveFragment()?.OnBackButton();
        }

        protected override void OnDestroy()
        {
            _activeFragment = null;

            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Keyed only on the request code, so the refresh happens whatever result code
            // crop/rotate returns with.
            if (requestCode == PhotoEditRequestCode)
            {
                // Needed to update thumbnails if user chose crop/rotate
                _albumsViewModel.RefreshViewModel();
            }
        }

        // Used to track which fragment is active for setting the title
        private void SetActiveFragment(IChildMediaFragment fragment)
        {
            _activeFragment = fragment;

            // A fragment of any other type leaves the previous tag in place, so GetNavigationPage
            // and recreation still refer to the last known child.
            if (_activeFragment is MediaEditViewPagerFragment)
            {
                _activeFragmentTag = nameof(MediaEditViewPagerFragment);
            }
            else if (_activeFragment is PhotoAnnotationFragment)
            {
                _activeFragmentTag = nameof(PhotoAnnotationFragment);
            }
        }

        private IChildMediaFragment GetActiveFragment()
        {
            // _activeFragment is null when activity is recreated, e.g. screen rotation
            if (_activeFragment == null)
            {
                // Looks the fragment up by the same name it was added with in ShowFragment; an
                // unknown or null tag leaves the result null.
                switch (_activeFragmentTag)
                {
                    case nameof(MediaEditViewPagerFragment):
                        _activeFragment = SupportFragmentManager.FindFragmentByTag(nameof(MediaEditViewPagerFragment)) as IChildMediaFragment;
                        break;

                    case nameof(PhotoAnnotationFragment):
                        _activeFragment = SupportFragmentManager.FindFragmentByTag(nameof(PhotoAnnotationFragment)) as IChildMediaFragment;
                        break;
                }
            }

            return _activeFragment;
        }

        private void ShowMediaEditViewPagerFragment(string photoAlbumId, int photoIndex)
        {
            _albumId = photoAlbumId;

            var fragment = MediaEditViewPagerFragment.NewInstance(photoAlbumId, photoIndex);

            ShowFragment(fragment, nameof(MediaEditViewPagerFragment));
        }

        private void ShowPhotoAnnotationFragment(string photoAlbumId, int photoIndex)
        {
            var fragment = PhotoAnnotationFragment.NewInstance(photoAlbumId, photoIndex);

            ShowFragment(fragment, nameof(PhotoAnnotationFragment));
        }

        private void ShowFragment(Android.Support.V4.App.Fragment fragment, string fragmentTag)
        {
            // The reference is cached before committing because Commit only schedules the
            // transaction, so FindFragmentByTag would not see the new fragment yet.
            SetActiveFragment(fragment as IChildMediaFragment);

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragmentContainer, fragment, fragmentTag)
                .SetCustomAnimations(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut)
                .Commit();
        }

        private void OnImageMoved(Photos.ViewModels.DisplayData.MoveToAlbumResult result)
        {
            var destAlbumId = result.DestinationAlbumId;

            // A move into the album being edited gets no snackbar. This also silences the undo
            // itself: undo moves from the destination back to _albumId, so its result's
            // destination equals _albumId.
            if (destAlbumId == _albumId)
            {
                return;
            }

            var movedImageGuids = result.MovedImageGuids;

            Action<View> onUndoAction = obj =>
            {
                // The captured destAlbumId and movedImageGuids reverse exactly the images of this
                // move, even if other moves happen before the undo is tapped.
                _albumsViewModel.MoveToAlbum(destAlbumId, _albumId, movedImageGuids.ToArray());
            };
            
            var stringResource = RS.PHOTOS_MOVED(result.DestinationAlbumName);
            UiDisplayUtil.ShowSnackBar(this, FindViewById<CoordinatorLayout>(Resource.Id.coordinatorLayout), RS.UNDO, onUndoAction, stringResource);
        }

        public void NotifyAnnotate(string photoAlbumId, int photoIndex)
        {
            ShowPhotoAnnotationFragment(photoAlbumId, photoIndex);
        }

        public void NotifyMoveToAlbum()
        {
            ShowMoveToAlbumBottomSheet();
        }

        /// <summary>
        /// Crop/rotate runs as a separate activity that is given the album id and current media
        /// index. Its return is caught in OnActivityResult by PhotoEditRequestCode.
        /// </summary>
        public void NotifyCropRotate()
        {
            var intent = new Intent(this, typeof(CropRotateActivity));
            intent.PutExtra("AlbumId", _albumId);
            intent.PutExtra("PhotoIndex", _mediaIndex);
            StartActivityForResult(intent, PhotoEditRequestCode);
        }

        public bool IsAnnotationShowing => GetActiveFragment() is PhotoAnnotationFragment;

        void IPhotoAnnotationFragmentListener.OnFinished(int photoIndex)
        {
            // On small and normal screens, any fixed orientation is released so the system chooses
            // it again. The activity then returns to the pager at the index the annotation screen
            // reports.
            if (UiDisplayUtil.IsDeviceSize(ScreenLayout.SizeSmall, ScreenLayout.SizeNormal))
            {
                RequestedOrientation = ScreenOrientation.Unspecified;
            }

            ShowMediaEditViewPagerFragment(_albumId, photoIndex);
        }

        void IPhotoAnnotationFragmentListener.SetBottomSheetBehaviorState(int state)
        {
            // In the two-pane layout the bottom sheet is not driven, so the request is ignored.
            if (!_hasTwoPanes)
            {
                _bottomSheetBehavior.State = state;
            }
        }

        public void OnAlbumMove(Photos.ViewModels.DisplayData.IAlbumDisplayData destAlbum)
        {
            // Moves only the active child's current media out of the current album. The result
            // returns through MoveToAlbumCompleted to OnImageMoved.
            if (GetActiveFragment() != null)
            {
                _albumsViewModel.MoveToAlbum(_albumId, destAlbum.Id, GetActiveFragment().CurrentMediaGuid());
            }
        }

        public override string GetTitle()
        {
            return GetActiveFragment()?.GetTitle();
        }

        public override NavigationPage GetNavigationPage()
        {
            // Any tag other than the pager's, including null, reports the annotation page.
            return _activeFragmentTag == nameof(MediaEditViewPagerFragment) ?
                NavigationPage.PhotoEdit :
                NavigationPage.PhotoAnnotation;
        }
    }
}
