/*
 * Runs the photo list screen on top of MediaListFragment, using its inherited view model, adapter,
 * album id and permission helper. The camera and gallery buttons first ask for storage permission.
 * The grant arrives as a broadcast in OnReceive, which then opens the camera or the picker.
 * OnActivityResult routes each returning activity by request code to import, move-into-album or
 * refresh. Annotate and crop/rotate first make sure the full image is present through
 * CheckForFullImageDownload. It stores a callback that the download observer later invokes.
 */
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Utilities;

using Core.Interface.ITables;

using Shared.Logging;

using EldeRex.Photos.MediaEdit;
using EldeRex.Photos.ViewModels.DisplayData;

using ImportProgressDialogFragment = EldeRex.AndroidShared.Dialogs.XactProgressDialogFragment;
using Res = Shared.Res;

namespace EldeRex.Photos.MediaList
{
	public sealed class PhotoListFragment : MediaListFragment
	{
		internal const string PhotoImportedAction = "photo_imported";
		internal const string PhotoImportedKeyThumbnailPath = "photo_imported_thumbnail_path";
		internal const string PhotoAlbumIdKey = "PhotoAlbumId";

		/// <summary>
		/// The same permission is asked for with two codes so HandlePermissionResult knows whether
		/// to open the camera or the gallery after a grant.
		/// </summary>
		const int StoragePermissionRequestCodeGallery = 100;
		const int StoragePermissionRequestCodeCamera = 101;

		/// <summary>
		/// Each request code must be distinct because OnActivityResult picks its handler from it
		/// alone.
		/// </summary>
		const int PickImagesRequestCode = 41;
		const int MoveFromAllPhotosRequest = 44;
		const int CaptureImagesRequestCode = 45;
		const int PhotoEditRequestCode = 42;

		const string PhotosMovedKey = "photos_moved";
		const string DetailsDrawerStateTag = "DetailsDrawerState";

		const string ImportPhotosDialogTag = "ImportPhotosDialogTag";

		/// <summary>
		/// Only the most recent request's callback is kept; a newer CheckForFullImageDownload
		/// replaces a pending one.
		/// </summary>
		System.Action<bool, int> _onDownloadFullImageComplete;


		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch (requestCode)
			{
				case PickImagesRequestCode:
					HandlePickImagesResult((Result)resultCode, data);
					break;
				case MoveFromAllPhotosRequest:
					HandleMoveFromAllPhotosResult((Result)resultCode, data);
					break;
				case CaptureImagesRequestCode:
					// Whatever the camera returns, the gallery picker opens next so captured
					// images can be chosen for import.
					ShowPhotoGalleryActivity();
					break;
				case PhotoEditRequestCode:
					//edition has been made, so refresh the thumbnails
					_albumsViewModel.RefreshViewModel();
					break;
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_albumsViewModel.PhotoImportCompleted.Observe(this, OnImportCompleted);
			_albumsViewModel.MoveToAlbumCompleted.Observe(this, OnImageMoved);
			// Download results are observed for this fragment's album only.
			_albumsViewModel.GetPhotoDownloadLiveData(_albumId).Observe(this, OnImageDownloadComplete);
		}

		public override void OnClick(View view)
		{
			var id = view.Id;
			switch (id)
			{
				case Resource.Id.fabTakePhoto:
					// The camera opens only after the grant comes back through OnReceive.
					_permissionGranter.RequestPermission("android.permission.READ_EXTERNAL_STORAGE", StoragePermissionRequestCodeCamera);
					break;
				case Resource.Id.fabEstimatePhotos:
					// The multi-select picker's result is handled as a move into the current
					// album.
					var intent = new Intent(Context, typeof(PhotoSelectionActivity));
					intent.PutExtra("allow_multi_select", true);
					intent.PutExtra("ShowEstimatePhotos", true);
					StartActivityForResult(intent, MoveFromAllPhotosRequest);
					break;
				case Resource.Id.fabImageLibrary:
					_permissionGranter.RequestPermission("android.permission.READ_EXTERNAL_STORAGE", StoragePermissionRequestCodeGallery);
					break;
			}
		}

		public override void OnClickTool(int toolId)
		{
			switch (toolId)
			{
				case Resource.Id.action_mediaEdit:
					HandleAnnotateButtonClicked();
					break;
				case Resource.Id.action_mediaMoveAlbum:
					ShowMoveToAlbumBottomSheet();
					break;
				case Resource.Id.action_cropRotate:
					HandleCropRotateButtonClicked();
					break;
				case Resource.Id.action_mediaDelete:
					HandleMediaDeletion(_adapter.SelectedIndexes);
					break;
			}
		}

		public override void SetupFloatingActionMenu(XactFloatingActionMenu fam)
		{
			var takePhoto = fam.FindViewById<XactFloatingActionButton>(Resource.Id.fabTakePhoto);
			takePhoto.SetOnClickListener(this);
			takePhoto.Text = Res.RS.CAMERA;

			var estimatePhotos = fam.FindViewById<XactFloatingActionButton>(Resource.Id.fabEstimatePhotos);
			// The estimate-photos button is shown only when an album id is set.
			if (_albumId != null)
			{
				estimatePhotos.Visibility = ViewStates.Visible;
				estimatePhotos.SetOnClickListener(this);
				estimatePhotos.Text = Res.RS.ESTIMATE_PHOTOS;
			}

			var imageLibrary = fam.FindViewById<XactFloatingActionButton>(Resource.Id.fabImageLibrary);
			imageLibrary.SetOnClickListener(this);
			imageLibrary.Text = Res.RS.IMAGE_LIBRARY;

			fam.FindViewById<XactFloatingActionButton>(Resource.Id.fabSketchCam).Visibility = ViewStates.Gone;

			//Setup Modify Photo estimate button vis
			var enableModifyEstimate = _albumsViewModel.IsEditEnabled(_albumId, _adapter.SelectedIndexes);
			// The whole menu is hidden when editing is not enabled for this album and the current
			// selection.
			fam.Visibility = enableModifyEstimate ? ViewStates.Visible : ViewStates.Gone;
		}

		public override void SetupBottomToolbar(MediaEditToolbar bottomToolbar)
		{
			bottomToolbar.SetToolVisibleState(Resource.Id.action_mediaEdit, true);
			bottomToolbar.SetToolVisibleState(Resource.Id.action_mediaDelete, true);
			bottomToolbar.SetToolVisibleState(Resource.Id.action_mediaMoveAlbum, true);
			bottomToolbar.SetToolVisibleState(Resource.Id.action_cropRotate, true);
		}

		public override void UpdateToolbarToolsEnabledSates(MediaEditToolbar bottomToolbar, int numSelected)
		{
			// If editing is not allowed, the toolbar is disabled as a whole. Otherwise edit and
			// crop need exactly one selection, delete needs any, and move also needs the album to
			// permit moving. With two selected, only delete and possibly move are enabled.
			var enableModifyEstimate = _albumsViewModel.IsEditEnabled(_albumId, _adapter.SelectedIndexes);
			if (!enableModifyEstimate)
			{
				bottomToolbar.Enabled = false;
				return;
			}
			bottomToolbar.Enabled = true;

			bottomToolbar.SetToolEnabledState(Resource.Id.action_mediaEdit, numSelected == 1);
			bottomToolbar.SetToolEnabledState(Resource.Id.action_mediaDelete, numSelected > 0);
			bottomToolbar.SetToolEnabledState(Resource.Id.action_mediaMoveAlbum, numSelected > 0 && _albumsViewModel.CanAlbumMoveMedia(_albumId));
			bottomToolbar.SetToolEnabledState(Resource.Id.action_cropRotate, numSelected == 1);
		}

		public override NavigationPage GetNavigationPage()
		{
			// A null id means all photos and "-1" means unassigned photos; any other value is a
			// specific album.
			return _albumId switch
			{
				null => NavigationPage.AllPhotos,
				"-1" => NavigationPage.UnassignedPhotos,
				_ => NavigationPage.AlbumPhotos,
			};
		}

		public override void OnReceive(Context context, Intent intent)
		{
			switch (intent.Action)
			{
				case "PermissionResultAction":
					// The permission outcome arrives as a parcelable extra on the broadcast.
					var results = (AndroidShared.Permissions.XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
					HandlePermissionResult(results);
					break;
			}
		}

		public override void OnMediaEdit(string thumbnailId)
		{
			var intent = new Intent(Context, typeof(PhotoEditActivity));
			intent.PutExtra("MediaThumbnailGuid", thumbnailId);
			intent.PutExtra("MediaAlbumKey", _albumId);
			StartActivityForResult(intent, PhotoEditRequestCode);
		}

		public override string GetEmptyMediaListMessage() => Res.RS.LBL_PHOTOS_EMPTY;

		public override string GetNumberOfMediaSelectedMessage(int countSelected) => Res.RS.X_PHOTOS(countSelected);

		void ShowMoveToAlbumBottomSheet()
		{
			MoveToAlbumBottomSheetDialogFragment.Create(_albumId).Show(FragmentManager, "bottom_sheet");
		}

		void HandlePermissionResult(AndroidShared.Permissions.XactPermissionResults results)
		{
			// The result is ignored unless read-storage was granted.
			if (!results.Any(result => result.Permission == "android.permission.READ_EXTERNAL_STORAGE" && result.IsPermissionGranted))
				return;


			if (results.RequestCode == StoragePermissionRequestCodeCamera)
			{
				ShowExternalCameraForImageCapture();
			}
			else if (results.RequestCode == StoragePermissionRequestCodeGallery)
			{
				ShowPhotoGalleryActivity();
			}
		}

		void HandleMoveFromAllPhotosResult(Result result, Intent data)
		{
			// A cancelled result or a missing id list stops here. Otherwise the images move from a
			// null source album into this one.
			var ids = data?.GetStringArrayExtra("selected_images");
			if (result != Result.Ok || ids == null)
				return;

			_albumsViewModel.MoveToAlbum(null, _albumId, ids);
		}

		void HandlePickImagesResult(Result result, Intent data)
		{
			if (result != Result.Ok)
				return;

			var ids = data?.GetStringArrayExtra("selected_images");
			// An empty selection triggers no import.
			if (ids != null && ids.Any())
				ImportPhotos(ids);
		}

		void OnImageDownloadComplete(PhotoDownloadResult photoDownloadResult)
		{
			// A failed photo or annotation download shows a toast. The callback receives only the
			// photo success flag, so an annotation failure alone still lets the action go ahead.
			if (!photoDownloadResult.PhotoSuccess || !photoDownloadResult.AnnotationSuccess)
			{
				UiDisplayUtil.MakeCenteredToast(Activity, Res.RS.ERROR_DOWNLOADING_FULL_IMAGE, ToastLength.Short).Show();
			}

			_onDownloadFullImageComplete?.Invoke(photoDownloadResult.PhotoSuccess, photoDownloadResult.PhotoIndex);
		}

		void OnImageMoved(MoveToAlbumResult result)
		{
			string destAlbumId = result.DestinationAlbumId;
			// A move into the album being shown leaves the list unchanged.
			if (destAlbumId == _albumId)
			{
				return;
			}

			var movedImageGuids = result.MovedImageGuids;
			RemoveImagesFromCurrentAlbum(movedImageGuids);

			// Undo moves the same images back from the destination to this album.
			void undoMove(View obj) => _albumsViewModel.MoveToAlbum(destAlbumId, _albumId, movedImageGuids.ToArray());
			string message = Res.RS.PHOTOS_MOVED(result.DestinationAlbumName);
			ShowSnackBarMessage(Res.RS.UNDO, undoMove, message);
		}

		void HandleAnnotateButtonClicked()
		{
			// FirstOrDefault gives 0 when nothing is selected; the toolbar enables this tool only
			// with exactly one selection.
			int position = _adapter.SelectedIndexes.FirstOrDefault();
			CheckForFullImageDownload(position, (success, pos) =>
			{
				if (success)
				{
					OpenPhotoAnnotation(pos);
				}
				else
				{
					UiDisplayUtil.MakeCenteredToast(Context, Res.RS.ERROR_DOWNLOADING_FULL_IMAGE, ToastLength.Short).Show();
				}
			});
		}

		void HandleCropRotateButtonClicked()
		{
			int position = _adapter.SelectedIndexes.FirstOrDefault();
			CheckForFullImageDownload(position, (success, pos) =>
			{
				if (success)
				{
					ShowCropRotateActivity(pos);
				}
				else
				{
					UiDisplayUtil.MakeCenteredToast(Context, Res.RS.ERROR_DOWNLOADING_FULL_IMAGE, ToastLength.Short).Show();
				}
			});
		}

		void RemoveImagesFromCurrentAlbum(string[] imageGuids)
		{
			// Only album views drop moved images from the list; with a null album id the list is
			// kept and only selection mode ends.
			if (_albumId != null)
			{
				RemoveMediaFromAdapter(imageGuids);
			}
			ExitSelectionMode();
		}

		void ImportPhotos(string[] imageIds)
		{
			// The dialog is shown under a known tag so OnImportCompleted can find and dismiss it
			// when the view model reports completion.
			var progDlg = ImportProgressDialogFragment.Create(
				ImportProgressDialogFragment.ProgressStyle.IndeterminateWheel,
				Res.RS.IMPORTING_PHOTOS_MSG, 0, false);
			progDlg.Show(FragmentManager, ImportPhotosDialogTag);

			_albumsViewModel.ImportPhotos(imageIds, _albumId);
		}

		void OnImportCompleted()
		{
			// If the dialog is not found, nothing is dismissed.
			if (FragmentManager.FindFragmentByTag(ImportPhotosDialogTag) is ImportProgressDialogFragment progDlg)
			{
				progDlg.Dismiss();
			}
		}

		void ShowExternalCameraForImageCapture()
		{
			// The still-image camera result carries no image here; its request code leads to the
			// gallery picker instead.
			var intent = new Intent("android.media.action.STILL_IMAGE_CAMERA");
			intent.AddCategory("android.intent.category.DEFAULT");
			StartActivityForResult(intent, CaptureImagesRequestCode);

			MediaLogger.CameraOpened(GetNavigationPage());
		}

		void CheckForFullImageDownload(int position, System.Action<bool, int> onDownloadComplete)
		{
			// The callback is stored before branching so the immediate path and the asynchronous
			// download observer invoke the same one.
			_onDownloadFullImageComplete = onDownloadComplete;
			if (_albumsViewModel.HasFullImages(_albumId, position))
			{
				_onDownloadFullImageComplete?.Invoke(true, position);
			}
			else
			{
				_albumsViewModel.DownloadFullImages(_albumId, position);
			}
		}

		void OpenPhotoAnnotation(int imagePosition)
		{
			// Selection mode ends before the editor opens. The editor's result code later triggers
			// a thumbnail refresh.
			ExitSelectionMode();
			var intent = new Intent(Context, typeof(PhotoEditActivity));
			intent.PutExtra("StartInAnnotationModeKey", true);
			intent.PutExtra("MediaIndexKey", imagePosition);
			intent.PutExtra("MediaAlbumKey", _albumId);
			StartActivityForResult(intent, PhotoEditRequestCode);
		}

		void ShowCropRotateActivity(int photoIndex)
		{
			ExitSelectionMode();
			var intent = new Intent(Context, typeof(CropRotateActivity));
			intent.PutExtra("AlbumId", _albumId);
			intent.PutExtra("PhotoIndex", photoIndex);
			StartActivityForResult(intent, PhotoEditRequestCode);
		}

		void ShowPhotoGalleryActivity()
		{
			var intent = new Intent(Context, typeof(PhotoSelectionActivity));
			// The picker's result is handled as an import into this album.
			intent.PutExtra("allow_multi_select", true);
			StartActivityForResult(intent, PickImagesRequestCode);
		}
	}
}
