/*
 * Lets the user pick photos from the current project's all-images album for a form, and returns
 * the choice to the caller. OnCreate builds a staggered grid sized to the screen width. It seeds
 * the checked state from the saved instance state or, failing that, the launching intent's list,
 * and hands the PhotoDetails to the nested adapter. Each cell's toggle reports changes back to the
 * adapter, which keeps the checked flags on its PhotoDetails list. That list is the single source
 * both for saving instance state and for the result returned when any menu item is selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;
using Core.Sys.NoRes;
using Java.IO;
using Shared.Cryptography;
using Shared.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos;
using Object = Java.Lang.Object;
using Shared.Res;

namespace EldeRex.Forms
{
    [Activity(Label = "FormPhotoSelectionActivity")]
    public class FormPhotoSelectionActivity : XactActivity
    {
        /// <summary>
        /// Public key under which the selected file names are returned in the result intent;
        /// ActivityPackage is a const, so it is already set when this static initializer runs.
        /// </summary>
        public static readonly string PhotoIdsKey = $"{ActivityPackage}PhotoIdsKey";
        private const string ActivityPackage = "com.fendanex.jalterel.FormPhotoSelectionActivity";
        /// <summary>
        /// Key for the selection kept across recreation in the instance state bundle.
        /// </summary>
        private const string PhotoIdsSelectedKey = ActivityPackage + "PhotoIdsSelectedKey";

        private RecyclerView _recyclerView;
        private PhotosAdapter _adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When the statics are not ready, the saved state is withheld from the base class and
            // the activity finishes at once, before any view or model access.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (!InitializationHelper.AreStaticsReady())
            {
                Finish();
                return;
            }

            SetContentView(Resource.Layout.activity_form_photo_selection);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.ViewFormPhotosToolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.TitlesTextAppearanceLarge);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.FORM_PHOTOS;

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.FormPhotosRecyclerView);
            _recyclerView.HasFixedSize = false;
            _recyclerView.NestedScrollingEnabled = false;

            var displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            // One column per 256 pixels of width, by integer division: a 1080-pixel-wide screen
            // gives 4 columns.
            var numberOfColumns = displayMetrics.WidthPixels / 256; //1 album/column. Width is the largest.
            // The 1 selects vertical orientation.
            var layoutManager = new StaggeredGridLayoutManager(numberOfColumns, 1) { GapStrategy = StaggeredGridLayoutManager.GapHandlingNone }; //GapHandlingNone prevents layout overlapping
            _recyclerView.SetLayoutManager(layoutManager);

            var photoAlbumBuilder = MediaAlbumBuilderUtil.CreateBuilder(ModelManager.CurrentProjectModel, new CryptoFileSystem());
            // A restored selection takes precedence over the intent's initial list.
            var selectedPhotos = savedInstanceState != null ? savedInstanceState.GetStringArrayList(PhotoIdsSelectedKey) : Intent.GetStringArrayListExtra(FormDetailFragment.BundleSelectedPhotosListKey);
            _adapter = new PhotosAdapter(GetPhotoDetails(photoAlbumBuilder.AllImagesAlbum, selectedPhotos));
            _recyclerView.SetAdapter(_adapter);
            
            // Shows the information banner only while incompatible albums are hidden from the
            // list.
            // The built album builder (Shared.Project's, 145's copy) makes no form albums, so it hides none.
            FindViewById(Resource.Id.FormPhotosInformationLayout).SetVisibility(false);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Persists the current checks so a recreated activity restores them.
            outState.PutStringArrayList(PhotoIdsSelectedKey, _adapter.GetSelected());
            base.OnSaveInstanceState(outState);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, including the Up button, finishes with the current selection as a
            // successful result.
            UserDoneSelectingPhotos(_adapter.GetSelected());
            return true;
        }

        private List<PhotoDetails> GetPhotoDetails(IPhotoAlbumModel estimatePhotoAlbum, IList<string> selected)
        {
            // Pre-sized to the album count; checked(...) makes an overflowing index throw rather
            // than wrap.
            var photoDetailsList = new List<PhotoDetails>(estimatePhotoAlbum.MediaCount);
            for (var i = 0; i < estimatePhotoAlbum.MediaCount; i = checked(i + 1))
            {
                var media = estimatePhotoAlbum.GetMediaAtIndex(i);
                var photoDetails = new PhotoDetails(media.ID, media.FileName, media.ThumbnailPath);
                // Matches on XssFilename, the same value GetSelected returns, so a selection
                // passed back in re-checks the same photos.
                photoDetails.Checked = selected.Contains(photoDetails.XssFilename);
                photoDetailsList.Add(photoDetails);
            }
            return photoDetailsList;
        }

        private void UserDoneSelectingPhotos(List<string> selectedPhotos)
        {
            var intent = new Intent();
            // Copies the launching intent's extras into the result, so the caller gets back what
            // it sent plus the selection.
            intent.PutExtras(Intent);
            intent.PutStringArrayListExtra(PhotoIdsKey, selectedPhotos);
            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Owns the PhotoDetails list; the view holders only report toggles by position.
        /// </summary>
        private class PhotosAdapter : RecyclerView.Adapter, IPhotoSelectedListener
        {
            private readonly List<PhotoDetails> _photos;

            public PhotosAdapter([NotNull] List<PhotoDetails> photos)
            {
                _photos = photos;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var itemView = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.view_form_photo_selection_photo_cell, parent, false);
                return new PhotosViewHolder(itemView, this);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if (holder is PhotosViewHolder photosViewHolder)
                {
                    var photoDetails = _photos[position];
                    // Pos is set before Checked because changing Checked fires OnCheckedChanged,
                    // and a recycled holder's old Pos would otherwise receive the new item's
                    // value.
                    photosViewHolder.Pos = position;
                    photosViewHolder.Highlight.Checked = photoDetails.Checked;
                    var path = photoDetails.ThumbnailPath;
                    // A thumbnail load starts only when the path is non-empty and the file exists.
                    if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                    {
                        var photoFile = new Java.IO.File(path);
                        var requestOptions = new RequestOptions();
                        // Decodes at 256x256, matching the per-column width the grid uses.
                        requestOptions = requestOptions.Override(256, 256);
                        Glide.With(photosViewHolder.ImageView.Context)
                            .Load(photoFile)
                            .Apply(requestOptions)
                            .Into(photosViewHolder.ImageView);
                    }
                }
            }

            public override int ItemCount => _photos.Count;

            /// <summary>
            /// Called by the holders through IPhotoSelectedListener with their bound position.
            /// </summary>
            public void OnPhotoTapped(int position, bool isSelected)
            {
                _photos[position].Checked = isSelected;
            }

            public List<string> GetSelected()
            {
                // File names of checked photos, in album order.
                return _photos.Where(p => p.Checked).Select(p => p.XssFilename).ToList();
            }

            private class PhotosViewHolder : RecyclerView.ViewHolder, CompoundButton.IOnCheckedChangeListener
            {
                private readonly IPhotoSelectedListener _listener;
                public ToggleButton Highlight { get; }
                public ImageView ImageView { get; }
                /// <summary>
                /// Set at each bind; the toggle listener reports this position.
                /// </summary>
                public int Pos { private get; set; }

                public PhotosViewHolder(View itemView, IPhotoSelectedListener listener) : base(itemView)
                {
                    _listener = listener;
                    ImageView = itemView.FindViewById<ImageView>(Resource.Id.FormPhotoSelectionCellImageView);
                    Highlight = itemView.FindViewById<ToggleButton>(Resource.Id.FormPhotoSelectionCellToggleButton);
                    // Empty on and off text, so the toggle shows only its checked state.
                    Highlight.TextOff = string.Empty;
                    Highlight.TextOn = string.Empty;
                    Highlight.SetOnCheckedChangeListener(this);
                }

                public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
                {
                    _listener?.OnPhotoTapped(Pos, isChecked);
                }
            }
        }
    }
}
