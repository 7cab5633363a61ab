/*
 * A bottom sheet that lists albums in a grid so the user can pick a destination for moving photos.
 * Create puts the source album id in the arguments. OnAlbumsChanged reads it back and hands it to
 * the adapter with each album list from the view model. SetupDialog builds that adapter and the
 * grid. Picking an album tells the host, logs the move and closes the sheet.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Widget;
using Shared.Logging;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;
using Android.Views;
using Shared.Res;

namespace EldeRex.Photos
{
	public class MoveToAlbumBottomSheetDialogFragment : BottomSheetDialogFragment, AlbumAdapter.IAlbumClickListener,
		View.IOnClickListener
	{
		private const string SrcAlbumIdKey = "SrcAlbumIdKey";

		private RelativeLayout _moveToAlbumTitleBar;
		private RecyclerView _recyclerView;
		private AlbumAdapter _adapter;

		/// <summary>
		/// The host activity when it implements IAlbumMoveListener, otherwise null; it is cleared
		/// on detach.
		/// </summary>
		private IAlbumMoveListener _listener;
		private AlbumsViewModel _albumsViewModel;

		public static MoveToAlbumBottomSheetDialogFragment Create(string srcAlbumId)
		{
			Bundle args = new Bundle();
			args.PutString(SrcAlbumIdKey, srcAlbumId);
			return new MoveToAlbumBottomSheetDialogFragment
			{
				Arguments = args
			};
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			_albumsViewModel = this.GetViewModel<AlbumsViewModel>();
			_albumsViewModel.AlbumsWithMovableContent.Observe(this, OnAlbumsChanged);
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			_listener = context as IAlbumMoveListener;
		}
		
		public override void OnDetach()
		{
			_listener = null;
			base.OnDetach();
		}

		private void OnAlbumsChanged(IList<IAlbumDisplayData> albums)
		{
			// Re-read on each update so every list the view model emits is paired with the same
			// source album.
			string srcAlbumId = Arguments.GetString(SrcAlbumIdKey);
			_adapter.SetSections(srcAlbumId, albums.ToArray());
		}


		public override void SetupDialog(Dialog dialog, int style)
		{
			base.SetupDialog(dialog, style);
			int numColumns = Resources.GetInteger(Resource.Integer.number_of_columns);
			// Each cell gets an equal share of the screen width; for example, 1080 px over 3
			// columns gives 360 px.
			int childWidth = UiDisplayUtil.GetScreenWidth() / numColumns;
			int itemSpacing = Resources.GetDimensionPixelSize(Resource.Dimension.item_margin);
			_adapter = new AlbumAdapter(childWidth)
			{
				AlbumClickListener = this
			};

			// Inflated with no parent, then set as the dialog's whole content at the end.
			View view = View.Inflate(Context, Resource.Layout.view_move_to_album_title_bar, null);

			_moveToAlbumTitleBar = view.FindViewById<RelativeLayout>(Resource.Id.view_move_to_album_title_bar_move_to_album);
			_moveToAlbumTitleBar.SetOnClickListener(this);

			TextView moveToAlbum = view.FindViewById<TextView>(Resource.Id.view_move_to_album_title_bar_move_to_album_text_view);
			moveToAlbum.Text = RS.MOVE_TO_ALBUM;

			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.dialog_move_to_album_recycler_view);
			_recyclerView.HasFixedSize = true;
			_recyclerView.SetLayoutManager(new GridLayoutManager(Context, numColumns));
			_recyclerView.SetAdapter(_adapter);
			_recyclerView.AddItemDecoration(new GridListSpacesItemDecoration(itemSpacing, numColumns));

			dialog.SetContentView(view);
		}

		public void OnAlbumClick(IAlbumDisplayData destAlbum)
		{
			// The listener is told first, then the move is logged by whether the target is the
			// unassigned-photos album, and then the sheet closes.
			_listener?.OnAlbumMove(destAlbum);
			MediaLogger.PhotosMovedToAlbum(destAlbum.IsUnassignedPhotos);
			this.Dismiss();
		}

		public void OnEditAlbumClick(IAlbumDisplayData album)
		{
			// Not Applicable
		}

		public void OnDeleteAlbumClick(IAlbumDisplayData album)
		{
			// Not Applicable
		}

		public void OnAddCustomAlbumClick()
		{
			// Not Applicable
		}
		
		public void OnClick(View v)
		{
			// Tapping the title bar closes the sheet without moving anything.
			if (v == _moveToAlbumTitleBar)
			{
				this.Dismiss();
			}
		}

		public interface IAlbumMoveListener
		{
			void OnAlbumMove(IAlbumDisplayData destAlbum);
		}
	}
}
