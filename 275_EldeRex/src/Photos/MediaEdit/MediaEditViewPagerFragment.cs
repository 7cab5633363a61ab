/*
 * Pages through the media of one album with one child edit fragment per item, and relays the
 * pager, the bottom toolbar and the options menu to whichever child is active. The album's media
 * list from AlbumsViewModel drives the adapter. Each update is diffed against the current list and
 * the pager follows the same item by its guid. The hosting activity is told through
 * IMediaEditListener which index is now selected, and an empty list finishes the activity. The
 * toolbar is disabled while photos download or when the view model doesn't allow editing the
 * active item, and its move tool also needs the album to allow moves. The active index and album
 * id are kept across recreation through the saved-state bundle.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.View;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using Android.Views;
using System.Linq;
using Android.Support.V7.Util;
using Android.Support.V4.App;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.MediaEdit
{
   public class MediaEditViewPagerFragment : Android.Support.V4.App.Fragment, ViewPager.IOnPageChangeListener, IChildMediaFragment, IBackButtonListener, IMediaEditToolbarListener
   {
      public const string FragmentTag = "MediaEditViewPagerFragment";
      private const string MediaAlbumKey = "MediaEditViewPagerFragment.MediaAlbumKey";
      private const string MediaIndexKey = "MediaEditViewPagerFragment.MediaIndexKey";

      private ViewPager _viewPager;
      private MediaEditToolbar _bottomToolbar;
      private AlbumsViewModel _albumsViewModel;
      /// <summary>
      /// Index of the page shown; updated in OnPageSelected and OnMediaChanged and used for every
      /// call into the active child.
      /// </summary>
      private int _activeMediaIndex;
      private IMediaEditListener _listener;
      private string _albumId;
      private MediaEditPagerAdapter _pagerAdapter;
      private bool _isDownloading;

      /// <summary>
      /// On a FragmentStatePagerAdapter, InstantiateItem returns the fragment already held for that
      /// position or creates it; the cast gives null when the page isn't an IMediaEditFragment.
      /// </summary>
      private Func<IMediaEditFragment> GetActiveFragment => () =>
      {
         return _pagerAdapter.InstantiateItem(_viewPager, _activeMediaIndex) as IMediaEditFragment;
      };

      public static MediaEditViewPagerFragment NewInstance(string albumId, int mediaIndex)
      {
         var fragment = new MediaEditViewPagerFragment();
         var bundle = new Bundle();
         bundle.PutString(MediaAlbumKey, albumId);
         bundle.PutInt(MediaIndexKey, mediaIndex);
         fragment.Arguments = bundle;

         return fragment;
      }

      public override void OnCreate(Bundle savedInstanceState)
      {
         base.OnCreate(savedInstanceState);

         HasOptionsMenu = true;

         // Arguments are used only on first creation; afterwards the saved index keeps whatever
         // page the user swiped to.
         if (savedInstanceState == null)
         {
            _activeMediaIndex = Arguments.GetInt(MediaIndexKey);
            _albumId = Arguments.GetString(MediaAlbumKey);
         }
         else
         {
            _activeMediaIndex = savedInstanceState.GetInt(MediaIndexKey);
            _albumId = savedInstanceState.GetString(MediaAlbumKey);
         }

         _albumsViewModel = Activity.GetViewModel<AlbumsViewModel>();

         // LiveData delivers only once the fragment is started, which is after OnCreateView has
         // created the adapter, pager and toolbar that both handlers use.
         _albumsViewModel.GetMediaLiveData(_albumId).Observe(this, OnMediaChanged);
         _albumsViewModel.IsDownloadingPhotos.Observe(
            this,
            (bool isDownloading) =>
            {
               _isDownloading = isDownloading;
               SetToolbarEnabledState();
            });
      }

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         var view = inflater.Inflate(Resource.Layout.MediaEditViewPagerFragment, container, false);

         // Uses ChildFragmentManager so the page fragments belong to this fragment.
         _pagerAdapter = new MediaEditPagerAdapter(ChildFragmentManager, _albumId);

         _viewPager = view.FindViewById<ViewPager>(Resource.Id.media_view_pager);
         // Keeps two pages on each side of the current one alive.
         _viewPager.OffscreenPageLimit = 2;
         _viewPager.AddOnPageChangeListener(this);
         _viewPager.Adapter = _pagerAdapter;

         _bottomToolbar = view.FindViewById<MediaEditToolbar>(Resource.Id.tools_bottom);
         _bottomToolbar.SetListener(this);
         SetToolbarEnabledState();
         
         return view;
      }

      public override void OnAttach(Context context)
      {
         base.OnAttach(context);

         // Null when the host doesn't implement the interface, which is why every call goes
         // through ?.
         _listener = context as IMediaEditListener;
      }

      public override void OnDetach()
      {
         base.OnDetach();

         _listener = null;
      }

      public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
      {
         inflater.Inflate(Resource.Menu.menu_media_edit_with_stash, menu);
      }

      public override void OnPrepareOptionsMenu(IMenu menu)
      {
         // When the active page isn't instantiated yet, the menu update is posted to the view's
         // queue so it runs after pending work.
         if (GetActiveFragment?.Invoke() == null)
         {
            View?.Post(() =>
                  {
                     UpdateToolbars(menu);
                  });
         }
         else
         {
            UpdateToolbars(menu);
         }
      }

      public override bool OnOptionsItemSelected(IMenuItem item)
      {
         // Forwards the item to the active child; false when there is none.
         return (GetActiveFragment?.Invoke() as Android.Support.V4.App.Fragment)?.OnOptionsItemSelected(item) ?? false;
      }

      public override void OnSaveInstanceState(Bundle outState)
      {
         base.OnSaveInstanceState(outState);

         outState.PutInt(MediaIndexKey, _activeMediaIndex);
         outState.PutString(MediaAlbumKey, _albumId);
      }

      private void OnMediaChanged(IList<IMediaDisplayData> media)
      {
         // An album with no media left ends the screen.
         if (!media.Any())
         {
            Activity.Finish();
            return;
         }
         // The guid is read before SetMedia replaces the list, because CurrentMediaGuid reads from
         // the adapter.
         var currentGuid = CurrentMediaGuid();
         var newSelectedIndex = media.ToList().FindIndex(m => m.MediaGuid == currentGuid);

         _pagerAdapter.SetMedia(media);

         // If the previous item is gone, or there was none, the same index is kept and reported as
         // a new selection. For example, showing index 2 of [a,b,c,d] when c is deleted gives
         // [a,b,d]; c isn't found, so the pager stays at 2, which is now d.
         if (currentGuid == null || newSelectedIndex == -1)
         {
            if (media.Any())
            {
               _viewPager.SetCurrentItem(_activeMediaIndex, false);
               _listener?.NotifyMediaSelected(_activeMediaIndex);
            }
         }
         else if (newSelectedIndex != -1 && newSelectedIndex != _activeMediaIndex)
         {
            // When the same item has moved, the pager follows it. For example, if c was at 2 and
            // an item before it is removed, c is at 1, so the pager goes to 1 and
            // NotifySelectedMediaChangedIndex(1) is sent.
            _viewPager.SetCurrentItem(newSelectedIndex, false);
            _activeMediaIndex = newSelectedIndex;
            _listener?.NotifySelectedMediaChangedIndex(_activeMediaIndex);
         }

         Activity?.InvalidateOptionsMenu();
      }

      private void SetToolbarEnabledState()
      {
         var enable = !_isDownloading;
         // Editing permission is checked for the active index only, so this is rerun on every page
         // change.
         var isEditEnabled = _albumsViewModel.IsEditEnabled(_albumId, new[] { _activeMediaIndex });
         _bottomToolbar.Enabled = enable && isEditEnabled;
         _bottomToolbar.SetToolEnabledState(Resource.Id.tool_move_to, enable && isEditEnabled && _albumsViewModel.CanAlbumMoveMedia(_albumId));
      }

      private void UpdateToolbars(IMenu menu)
      {
         (GetActiveFragment?.Invoke() as Android.Support.V4.App.Fragment)?.OnPrepareOptionsMenu(menu);
         // Lets the active child configure the shared bottom toolbar for its own tools.
         GetActiveFragment?.Invoke()?.SetupBottomToolbar(_bottomToolbar);
      }

      #region IChildMediaFragment

      public string GetTitle()
      {
         return null;
      }

      public bool OnBackButton()
      {
         _listener?.OnFinished(_activeMediaIndex);

         return true;
      }

      #endregion

      public string CurrentMediaGuid()
      {
         // Null when the index is outside the adapter's list, for example before the first update.
         return _pagerAdapter.GetMediaAt(_activeMediaIndex)?.MediaGuid;
      }

      #region IOnPageChangeListener

      public void OnPageScrollStateChanged(int state)
      {
         // Selection is reported only once scrolling settles, not on each page change.
         if (state == ViewPager.ScrollStateIdle)
         {
            _listener?.NotifyMediaSelected(_activeMediaIndex);
         }
      }

      public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
      {
      }

      public void OnPageSelected(int position)
      {
         // Page events arriving without a view are ignored.
         if (View == null)
         {
            return;
         }
         _activeMediaIndex = position;

         Activity?.InvalidateOptionsMenu();
         SetToolbarEnabledState();
      }

      #endregion

      #region IMediaEditToolbarListener

      void IMediaEditToolbarListener.OnClickTool(int toolId)
      {
         GetActiveFragment?.Invoke()?.OnToolClicked(toolId);
      }
      
      #endregion

      /// <summary>
      /// Every GetItemPosition call returns PositionNone, so each NotifyDataSetChanged rebuilds all
      /// pages and keeps them matched to items after inserts, moves or removes.
      /// </summary>
      protected class MediaEditPagerAdapter : FragmentStatePagerAdapter, IListUpdateCallback
      {
         private readonly string _albumId;
         private readonly List<IMediaDisplayData> _mediaData = new List<IMediaDisplayData>();

         public MediaEditPagerAdapter(FragmentManager fragmentManager, string albumId) : base(fragmentManager)
         {
            _albumId = albumId;
         }

         public override int Count => _mediaData.Count;

         public override Android.Support.V4.App.Fragment GetItem(int position)
         {
            // Video entries get a video editor and everything else a photo editor, each keyed by
            // album and media guid.
            if (_mediaData[position] is IVideoDisplayData)
            {
               return VideoEditFragment.NewInstance(_albumId, _mediaData[position].MediaGuid);
            }
            return PhotoEditFragment.NewInstance(_albumId, _mediaData[position].MediaGuid);
         }

         public override int GetItemPosition(Java.Lang.Object @object)
         {
            return PositionNone;
         }

         public void SetMedia(IList<IMediaDisplayData> mediaData)
         {
            // Null entries are dropped, and a null list becomes an empty one.
            var list = mediaData?.Where(data => data != null).ToList() ?? new List<IMediaDisplayData>();

            // The diff is computed against the old list before it is cleared.
            var mediaDiffResult = DiffUtil.CalculateDiff(new ListDiffUtil<IMediaDisplayData>(_mediaData, list));
            _mediaData.Clear();

            if (list.Count > 0)
            {
               _mediaData.AddRange(list);
            }

            // Dispatched after the list is replaced, so the callbacks see the new Count.
            mediaDiffResult.DispatchUpdatesTo(this);
         }

         public IMediaDisplayData GetMediaAt(int index)
         {
            if (index < 0 || index >= _mediaData.Count)
            {
               return null;
            }
            return _mediaData[index];
         }

         /// <summary>
         /// Content-only changes don't refresh pages; only inserts, moves and removes do.
         /// </summary>
         public void OnChanged(int position, int count, Java.Lang.Object payload)
         {
         }

         public void OnInserted(int position, int count)
         {
            NotifyDataSetChanged();
         }

         public void OnMoved(int fromPosition, int toPosition)
         {
            NotifyDataSetChanged();
         }

         public void OnRemoved(int position, int count)
         {
            NotifyDataSetChanged();
         }
      }
   }
}
