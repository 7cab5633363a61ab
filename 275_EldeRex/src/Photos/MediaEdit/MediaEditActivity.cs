/*
 * Hosts the media edit screen, which pairs a view pager fragment (looked up by its tag) with a
 * details panel that becomes a sliding bottom sheet on single-pane layouts. OnCreate works out the
 * album id and the media index from the intent or from saved state. It then registers that media
 * with the shared AlbumsViewModel and observes its display data to set the toolbar title. Details
 * edited in the details fragment are written back through SaveMediaModel when the user leaves the
 * item: on pause, when the sheet closes, on selecting another item, before moving to another album
 * and on finishing. Deletion goes through a confirmation dialog whose handler is reattached on
 * every resume. Subclasses supply the title and the page used for navigation logging.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Support.V7.App;
using Shared.Logging;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.SlidingBottomSheet;
using EldeRex.Photos.ViewModels;
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos.MediaEdit
{
   [Activity(Label = "MediaEditActivity")]
   public abstract class MediaEditActivity : XactActivity, IMediaDetailsFragmentListener, IMediaEditListener, ISetActionBarTitle
   {
      /// <summary>
      /// Keys shared by the starting intent and the saved-state bundle; from the intent, a
      /// non-empty thumbnail id wins over an index.
      /// </summary>
      internal const string MediaThumbnailGuid = "MediaThumbnailGuid";
      internal const string MediaIndexKey = "MediaIndexKey";
      internal const string MediaAlbumKey = "MediaAlbumKey";

      private const string DetailsDrawerStateTag = "DetailsDrawerState";
      private const string ActionBarTitleTag = "ActionBarTitle";
      private const string MoveToAlbumTag = "MoveToAlbum";
      private const string ConfirmDeleteMediaDlg = "ConfirmDeleteMediaDlg";

      /// <summary>
      /// State values compared with _bottomSheetBehavior.State in OnClickPeek, which toggles
      /// collapsed to expanded and expanded or half-expanded back to collapsed.
      /// </summary>
      private const int BottomSheetStateExpanded = 3;
      private const int BottomSheetStateCollapsed = 4;
      private const int BottomSheetStateHalfExpanded = 6;

      /// <summary>
      /// On two-pane layouts, holds the drawer state read from saved state when it isn't applied to
      /// a behavior, and is written back on save in portrait.
      /// </summary>
      private int _bottomSheetStateCachedInLandscape;

      /// <summary>
      /// Assigned only when the TwoPanes resource is false; otherwise it stays null.
      /// </summary>
      protected SlidingBottomSheetBehavior _bottomSheetBehavior;
      protected bool _hasTwoPanes;
      /// <summary>
      /// Position of the current item in the album; -1 when the intent carries neither a thumbnail
      /// id nor an index.
      /// </summary>
      protected int _mediaIndex;
      protected string _albumId;
      protected AlbumsViewModel _albumsViewModel;
      
      public abstract string GetTitle();
      public abstract NavigationPage GetNavigationPage();

      /// <summary>
      /// Looked up on each access instead of cached, so it is null until a fragment with that tag
      /// is in the manager.
      /// </summary>
      protected MediaEditViewPagerFragment _viewPagerFragment => SupportFragmentManager?.FindFragmentByTag(MediaEditViewPagerFragment.FragmentTag) as MediaEditViewPagerFragment;

      protected override void OnCreate(Bundle savedInstanceState)
      {
         // Saved state is withheld from the base when statics aren't ready, so nothing is restored
         // before the activity finishes just below.
         base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
         if (!InitializationHelper.AreStaticsReady())
         {
            Finish();
            return;
         }

         _albumsViewModel = ViewModelExtensions.GetViewModel<AlbumsViewModel>(this);
         
         SetContentView(Resource.Layout.MediaEditActivity);

         var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
         toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarText);
         SetSupportActionBar(toolbar);
         SupportActionBar.SetDisplayHomeAsUpEnabled(true);
         SupportActionBar.SetHomeButtonEnabled(true);

         _hasTwoPanes = Resources.GetBoolean((Resource.Boolean.TwoPanes));
         if (!_hasTwoPanes)
         {
            // The callback routes slide offsets to OnSlideBottomSheet and state changes to
            // OnStateChangedBottomSheet.
            _bottomSheetBehavior = SlidingBottomSheetBehavior.From(FindViewById(Resource.Id.details_drawer));
            _bottomSheetBehavior.SetSlidingSheetCallback(new XactBottomSheetCallback(OnSlideBottomSheet, OnStateChangedBottomSheet));
         }

         // On a fresh start everything comes from the intent and the details fragment is added; on
         // recreation the fragment manager has already restored it, so later code only finds it by
         // tag.
         if (savedInstanceState == null)
         {
            _albumId = Intent.GetStringExtra(MediaAlbumKey);
            var thumbnailId = Intent.GetStringExtra(MediaThumbnailGuid);
            if (!string.IsNullOrEmpty(thumbnailId))
            {
               // The thumbnail id is turned into its current position, so the right item is shown
               // even if the album order differs from when the intent was built.
               _mediaIndex = _albumsViewModel.GetMediaPositionInAlbumFromThumbnailId(_albumId, thumbnailId);
            }
            else
            {
               _mediaIndex = Intent.GetIntExtra(MediaIndexKey, -1);
            }
            

            // The details fragment is only added when the layout has a details_drawer container.
            if (FindViewById(Resource.Id.details_drawer) != null)
            {
               var fragment = MediaDetailsFragment.NewInstance();
               SupportFragmentManager.BeginTransaction().Add(Resource.Id.details_drawer, fragment, "MediaDetailsFragment").Commit();
            }
         }
         else
         {
            _albumId = savedInstanceState.GetString(MediaAlbumKey);
            // The index is rebuilt from the saved thumbnail id, not saved as a number, so an item
            // that changed position is still the one shown.
            _mediaIndex = _albumsViewModel.GetMediaPositionInAlbumFromThumbnailId(_albumId, savedInstanceState.GetString(MediaThumbnailGuid));

            if (_hasTwoPanes)
            {
               if (Resources.Configuration.Orientation == Orientation.Portrait && _bottomSheetBehavior != null)
               {
                  _bottomSheetBehavior.State = savedInstanceState.GetInt(DetailsDrawerStateTag);
               }
               else
               {
                  _bottomSheetStateCachedInLandscape = savedInstanceState.GetInt(DetailsDrawerStateTag);
               }
            }
            else
            {
               // The restored state is also written into the details fragment's arguments under
               // BottomSheetState, so both agree on the sheet state.
               _bottomSheetBehavior.State = savedInstanceState.GetInt(DetailsDrawerStateTag);
               (SupportFragmentManager.FindFragmentByTag("MediaDetailsFragment") as MediaDetailsFragment)?.Arguments.PutInt("BottomSheetState", _bottomSheetBehavior.State);
            }

            SupportActionBar.Title = savedInstanceState.GetString(ActionBarTitleTag);
         }
         
         // OnDestroy removes whatever album/index pair _albumId and _mediaIndex hold at that time.
         _albumsViewModel.AddMediaDetailsToObserved(_albumId, _mediaIndex);
         // Tied to this activity's lifecycle; each update resets the title through OnMediaChanged.
         _albumsViewModel.MediaDisplayData.Observe(this, OnMediaChanged);
      }
      
      protected override void OnDestroy()
      {
         base.OnDestroy();
         // The null check covers the case where OnCreate finished before the view model was
         // assigned.
         _albumsViewModel?.RemoveMediaDetailsFromObserved(_albumId, _mediaIndex);
      }

      protected override void OnSaveInstanceState(Bundle outState)
      {
         base.OnSaveInstanceState(outState);

         outState.PutString(ActionBarTitleTag, SupportActionBar.Title);
         // The thumbnail id is stored instead of the index; OnCreate turns it back into a
         // position.
         outState.PutString(MediaThumbnailGuid, _albumsViewModel.GetThumbnailId(_albumId, _mediaIndex));
         outState.PutString(MediaAlbumKey, _albumId);
         if (_hasTwoPanes)
         {
            if (Resources.Configuration.Orientation == Orientation.Portrait)
            {
               outState.PutInt(DetailsDrawerStateTag, _bottomSheetStateCachedInLandscape);
            }
            else
            {
               // Writes 0 when there is no sheet behavior.
               outState.PutInt(DetailsDrawerStateTag, _bottomSheetBehavior?.State ?? 0);
            }
         }
         else
         {
            outState.PutInt(DetailsDrawerStateTag, _bottomSheetBehavior.State);
         }
      }

      protected override void OnStart()
      {
         base.OnStart();
         // Paired with LeftPage in OnStop, so each visible period is logged once in and once out.
         NavigationLogger.EnteredPage(GetNavigationPage());
      }

      protected override void OnStop()
      {
         base.OnStop();
         NavigationLogger.LeftPage(GetNavigationPage());
      }

      protected override void OnResume()
      {
         base.OnResume();
         // A dialog restored after recreation has lost its delegate, since delegates aren't kept
         // in a Bundle, so DeleteMedia is attached again here.
         RestoreDialogEventListeners();
         InvalidateOptionsMenu();
      }

      protected override void OnPause()
      {
         base.OnPause();
         // Pausing persists any pending details edits.
         SaveMediaModel();
      }
      
      protected void ShowMoveToAlbumBottomSheet()
      {
         var sheetState = MoveToAlbumBottomSheetDialogFragment.Create(_albumId);
         sheetState.Show(SupportFragmentManager, MoveToAlbumTag);
      }

      private void SaveMediaModel()
      {
         // When no details fragment exists, data is null and the save call still runs with it.
         var data = (SupportFragmentManager.FindFragmentByTag("MediaDetailsFragment") as MediaDetailsFragment)?.GetData();
         _albumsViewModel.SaveMediaDetailsToSelectedMedia(new[] { _mediaIndex }, data, _albumId);
      }

      private void OnMediaChanged(IMediaDetailsData mediaDetailsData)
      {
         // The subclass title wins; the media name is used only when GetTitle returns null.
         SetActionBarTitle(GetTitle() ?? mediaDetailsData.Name);
      }

      private void HandleMediaDeletion(int mediaIndex)
      {

         // The index travels in the dialog's bundle, so DeleteMedia gets it back even from a
         // dialog restored in a new activity instance.
         var bundle = new Bundle();
         bundle.PutInt(MediaIndexKey, mediaIndex);
         var dialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.CONFIRM_DELETE_SELECTED_MEDIA,
            Shared.Res.RS.YES, Shared.Res.RS.CANCEL, bundle);
         dialog.Show(SupportFragmentManager, ConfirmDeleteMediaDlg);
         // Set after Show; RestoreDialogEventListeners sets it again after recreation.
         dialog.OnPositiveButton = DeleteMedia;
      }

      private void DeleteMedia(Bundle bundle)
      {
         var selectedIndex = bundle.GetInt(MediaIndexKey);
         bundle.Remove(MediaIndexKey);
         // The item stops being observed before it is deleted.
         _albumsViewModel.RemoveMediaDetailsFromObserved(_albumId, selectedIndex);

         _albumsViewModel.DeleteMediaAtIndexes(new[] { selectedIndex }, _albumId);
      }

      private void RestoreDialogEventListeners()
      {
         if (SupportFragmentManager.FindFragmentByTag(ConfirmDeleteMediaDlg) is XactMessageDialogFragment dlg)
         {
            dlg.OnPositiveButton = DeleteMedia;
         }
         
      }

      private void OnSlideBottomSheet(View bottomSheet, float slideOffset)
      {
         // A near-zero offset counts as closed, so the keyboard is hidden and details are saved.
         // For example, 0.005 qualifies and 0.02 doesn't.
         if (slideOffset < 0.01f)
         {
            UiDisplayUtil.CloseSoftKeyboard(this, bottomSheet);
            SaveMediaModel();
         }

         if (slideOffset >= 1.0f)
         {
            MediaLogger.DetailsOpened(GetNavigationPage());
         }
      }

      /// <summary>
      /// Passes every new sheet state on to the details fragment, if one exists.
      /// </summary>
      private void OnStateChangedBottomSheet(View bottomSheet, int newState)
      {
         (SupportFragmentManager.FindFragmentByTag("MediaDetailsFragment") as MediaDetailsFragment)?.ChangeStateBottomSheetBehavior(newState);
      }

      #region IMediaDetailsFragmentListener

      int IMediaDetailsFragmentListener.BottomSheetState => _bottomSheetBehavior.State;

      void IMediaDetailsFragmentListener.OnClickPeek()
      {
         // Tapping the peek area opens a collapsed sheet and closes an open or half-open one;
         // other states are left alone.
         if (_bottomSheetBehavior.State == BottomSheetStateCollapsed)
         {
            _bottomSheetBehavior.State = BottomSheetStateExpanded;
         }
         else if (_bottomSheetBehavior.State == BottomSheetStateExpanded || _bottomSheetBehavior.State == BottomSheetStateHalfExpanded)
         {
            var rootView = FindViewById(Resource.Id.root_photodetails_detail);
            // The keyboard is hidden and the details saved before collapsing, the same as when
            // sliding the sheet shut.
            UiDisplayUtil.CloseSoftKeyboard(this, rootView);
            _bottomSheetBehavior.State = BottomSheetStateCollapsed;
            SaveMediaModel();
         }
      }

      void IMediaDetailsFragmentListener.OnDetailsDataUpdated(MediaDetailsData data)
      {
         // Updates that arrive after the activity is destroyed are ignored.
         if (IsDestroyed)
         {
            return;
         }

         SaveMediaModel();
      }

      void IMediaDetailsFragmentListener.ShowMoveToAlbum()
      {
         // Saves the current details before the move sheet opens.
         SaveMediaModel();
         ShowMoveToAlbumBottomSheet();
      }

      #endregion

      #region IMediaEditListener

      public void NotifyMediaSelected(int mediaIndex)
      {
         // Saves only when the selection really changes, and before _mediaIndex is overwritten,
         // because SaveMediaModel writes to the item at _mediaIndex.
         if (_mediaIndex != mediaIndex)
         {
            SaveMediaModel();
         }
         _mediaIndex = mediaIndex;
         // Makes the new item the only observed one.
         _albumsViewModel.AddMediaDetailsAsOnlyObserved(_albumId, _mediaIndex);
      }

      /// <summary>
      /// For the same item reaching a new position: nothing is saved, and only the index and the
      /// observation move.
      /// </summary>
      public void NotifySelectedMediaChangedIndex(int newIndex)
      {
         _mediaIndex = newIndex;
         _albumsViewModel.AddMediaDetailsAsOnlyObserved(_albumId, _mediaIndex);
      }

      public void SetActionBarTitle(string title)
      {
         SupportActionBar.Title = title;
      }
      
      public void OnFinished(int mediaIndex)
      {
         // Saves before closing, so edits on the current item aren't lost.
         SaveMediaModel();
         Finish();
      }

      public void NotifyDelete(int mediaIndex)
      {
         HandleMediaDeletion(mediaIndex);
      }
      #endregion
   }
}
