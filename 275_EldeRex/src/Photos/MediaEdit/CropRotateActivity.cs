/*
 * Shows one album photo in a crop view, lets the user rotate it in 90-degree steps and adjust a
 * crop rectangle, then asks the albums view model to crop and save it. The album id and photo
 * index arrive as intent extras. The album's media live data supplies the list, and the photo at
 * that index is decoded into the crop view. Save shows a progress dialog under a tag and calls
 * CropImage. The view model's completion signal dismisses that dialog and returns the photo's
 * thumbnail guid as the result, and its error signal shows a toast. OnCropCompleted depends on
 * OnPhotoChanged having stored a photo first.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Theartofdev.Edmodo.Cropper;
using Shared.Res;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.ViewModels;
using EldeRex.Photos.ViewModels.DisplayData;

namespace EldeRex.Photos.MediaEdit
{
    [Activity(Label = "CropRotateActivity")]
    public class CropRotateActivity : AppCompatActivity, View.IOnClickListener
    {
        /// <summary>
        /// Callers pass the album id and photo index under these keys; ThumbnailGuidKey is used
        /// only on the result intent.
        /// </summary>
        public const string AlbumIdKey = "AlbumId";
        public const string PhotoIndexKey = "PhotoIndex";
        public const string ThumbnailGuidKey = "ThumbnailGuid";

        /// <summary>
        /// Each tap adds this value to the crop view's rotation, so from 0 the first tap asks for
        /// -90 degrees.
        /// </summary>
        private const int RotationIncrement = -90;
        /// <summary>
        /// Save shows the dialog and OnCropCompleted finds it again under this same tag, so both
        /// must use the same value.
        /// </summary>
        private const string ProgressDialogTag = "ProgressDialog";

        private CropImageView _cropImageView;
        private IPhotoDisplayData _photoDisplayData;
        private TextView _rotateButton;
        private AlbumsViewModel _albumsViewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // When the shared statics are not ready, the activity closes before inflating its
            // layout, and the return keeps the rest of OnCreate from running.
            if (!InitializationHelper.AreStaticsReady())
            {
                Finish();
                return;
            }

            SetContentView(Resource.Layout.CropImageActivity);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.activityCropImageToolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTextStyle);
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = RS.CROP;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close_white_36dp);

            _cropImageView = FindViewById<CropImageView>(Resource.Id.fragmentCropRotateCropView);
            _cropImageView.SetGuidelines(CropImageView.Guidelines.On);

            _rotateButton = FindViewById<TextView>(Resource.Id.fragmentCropRotateRotateButton);
            _rotateButton.SetOnClickListener(this);
            _rotateButton.Text = RS.ROTATE;

            // This key chooses which album's live data is observed below, and Save reads it again.
            var mediaAlbumKey = Intent.GetStringExtra(AlbumIdKey);
            
            _albumsViewModel = this.GetViewModel<AlbumsViewModel>();
            // All three observers are bound to this activity's lifecycle. OnPhotoChanged can run
            // each time the list changes, and each run reloads the bitmap and resets the crop
            // rectangle.
            _albumsViewModel.GetMediaLiveData(mediaAlbumKey).Observe(this, OnPhotoChanged);
            _albumsViewModel.CropCompleted.Observe(this, OnCropCompleted);
            _albumsViewModel.CropError.Observe(this, OnCropError);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.save_action_menu, menu);
            menu.FindItem(Resource.Id.saveActionItem).SetTitle(RS.SAVE);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The up button, shown as a close icon, acts like back and sets no result here.
                case global::Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
                case Resource.Id.saveActionItem:
                    Save();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void Save()
        {
            XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.SAVING).Show(SupportFragmentManager, ProgressDialogTag);

            // Rotation and crop rectangle are read from the view at the moment of saving. The
            // photo index falls back to -1 when the extra is absent.
            _albumsViewModel.CropImage(_cropImageView.RotatedDegrees, _cropImageView.CropRect, Intent.GetStringExtra(AlbumIdKey), Intent.GetIntExtra(PhotoIndexKey, -1));
        }

        public void OnClick(View v)
        {
            // The rotate button is the only view that registers this listener.
            if (v == _rotateButton)
            {
                _cropImageView.RotatedDegrees += RotationIncrement;
            }
        }

        private void OnPhotoChanged(System.Collections.Generic.IList<IMediaDisplayData> media)
        {
            // The photo is chosen by its position in the delivered list, not by identity.
            var index = Intent.GetIntExtra(PhotoIndexKey, -1);

            // If the item at that position is not a photo, the view and _photoDisplayData are left
            // as they were.
            if(!(media[index] is IPhotoDisplayData photoData))
            {
                return;
            }
            else
            {
                _photoDisplayData = photoData;
            }

            // When HasAvailableAnnotation is true the annotation file is loaded instead of the
            // original photo file.
            var bytes = photoData.HasAvailableAnnotation ? 
                _albumsViewModel.GetPhotoBytesForFilePath(photoData.AnnotationPath) : 
                _albumsViewModel.GetPhotoBytesForFilePath(photoData.PhotoPath);

            // Null bytes leave the previously shown image in place.
            if (bytes != null)
            {
                var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                _cropImageView.SetImageBitmap(bitmap);
                // The crop selection is reset to the whole image, so saving without dragging keeps
                // the full picture.
                _cropImageView.CropRect = _cropImageView.WholeImageRect;
            }
        }

        private void OnCropCompleted()
        {
            (SupportFragmentManager.FindFragmentByTag(ProgressDialogTag) as XactProgressDialogFragment)?.Dismiss();

            // This is the photo most recently stored by OnPhotoChanged.
            var thumbnailGuid = _photoDisplayData.ThumbnailGuid;

            var intent = new Intent().PutExtra(ThumbnailGuidKey, thumbnailGuid);
            
            // The caller reads the thumbnail guid under ThumbnailGuidKey from this result.
            SetResult(Result.Ok, intent);
            Finish();
        }

        private void OnCropError(string errorMessage)
        {
            // The message is shown as a long centered toast, and the activity stays open.
            UiDisplayUtil.MakeCenteredToast(this, errorMessage, ToastLength.Long).Show();
        }
    }
}
