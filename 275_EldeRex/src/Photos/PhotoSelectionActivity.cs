/*
 * Lets the user pick photos from a grid, either the device's MediaStore images or the current
 * project's images, and returns the chosen ids. OnCreate builds the grid and a PhotoAdapter
 * already in selection mode, then restores earlier selections. It also starts a background loader
 * whose result fills the adapter. Each selection change retitles the bar and rebuilds the menu.
 * The add item appears once something is selected and returns the ids under SelectedImagesKey.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Cryptography;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.MediaList;
using EldeRex.Photos.ViewModels.DisplayData;

namespace EldeRex.Photos
{
	[Activity(Label = "PhotoSelectionActivity", Theme = "@style/PhotoSelectionTheme")]
	public class PhotoSelectionActivity : XactActivity, Android.Support.V4.App.LoaderManager.ILoaderCallbacks, PhotoAdapter.IPhotoClickListener
	{
		/// <summary>
		/// Both flags come from the launching intent: multi-select defaults to on, and project
		/// photos default to off, which means device photos are shown.
		/// </summary>
		private bool MultiSelect => Intent.GetBooleanExtra(AllowMultiSelectKey, true);
		private bool ShowEstimatePhotos => Intent.GetBooleanExtra(ShowEstimatePhotosKey, false);

		private const string SelectedPhotosKey = "selected_photos";
		private const int LoaderId = 77;

		internal const string AllowMultiSelectKey = "allow_multi_select";
		internal const string SelectedImagesKey = "selected_images";
		internal const string ShowEstimatePhotosKey = "ShowEstimatePhotos";

		private RecyclerView _recyclerView;
		private PhotoAdapter _adapter;

		protected override void OnCreate(Bundle savedInstanceState)
		{

			// When the app's statics are not ready, the saved state is dropped and the activity
			// closes at once, before any view is built.
			base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
			if (!InitializationHelper.AreStaticsReady())
			{
				Finish();
				return;
			}

			SetContentView(Resource.Layout.gallery_selection);

			Toolbar toolBar = FindViewById<Toolbar>(Resource.Id.app_toolbar);
			toolBar.SetTitleTextAppearance(this, Resource.Style.PhotoSelectionToolbarTitleStyle);
			toolBar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.white));

			SetSupportActionBar(toolBar);
			SupportActionBar.SetHomeButtonEnabled(true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.Title = RS.SELECT;

			this._recyclerView = FindViewById<RecyclerView>(Resource.Id.activity_gallery_selection_recyclerview);
			this._recyclerView.HasFixedSize = true;
			this._recyclerView.SetLayoutManager(new GridLayoutManager(this, Resources.GetInteger(Resource.Integer.number_of_columns)));
			this._recyclerView.SetItemAnimator(new PhotoSelectionItemAnimator()); // Stops jut of initial animation

			// Cells share the screen width equally; for example, 1080 px over 3 columns gives 360
			// px each.
			int numColumns = Resources.GetInteger(Resource.Integer.number_of_columns);
			int childWidth = UiDisplayUtil.GetScreenWidth() / numColumns;

			_adapter = new PhotoAdapter(this, childWidth)
			{
				AllowClickOnLoadingOrFailedImage = false
			};
			_adapter.EnterSelectionMode(multiSelect: MultiSelect, autoExit: false);

			// Restores the ids saved by OnSaveInstanceState, after selection mode is entered and
			// before the adapter is attached.
			if (savedInstanceState != null)
			{
				_adapter.SelectedPhotoIds = savedInstanceState.GetStringArray(SelectedPhotosKey);
			}

			this._recyclerView.SetAdapter(_adapter);
			// Starts or reconnects GalleryPhotoLoader, whose result arrives in OnLoadFinished.
			this.SupportLoaderManager.InitLoader(LoaderId, null, this);
		}

		protected override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.PhotoLibrary);
		}

		protected override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.PhotoLibrary);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.photo_selection_menu, menu);
			SupportActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.accent))));

			var addMenuItem = menu.FindItem(Resource.Id.add_photo);
			// OnSelectionsUpdated sets the title to RS.SELECT only when nothing is selected, so
			// the add item shows once at least one photo is picked.
			addMenuItem.SetVisible(SupportActionBar.Title != RS.SELECT);

			Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.white));
			var icon = addMenuItem.Icon;
			icon.Mutate();
			// Mutate lets the white tint apply to this icon without changing other users of the
			// same drawable.
			icon.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcIn);

			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
                    Finish();
                    _adapter.ExitSelectionMode();
                    return true;
				case Resource.Id.add_photo:
					// Returns the selected ids to the caller; the home button path above closes
					// without setting a result.
					SetResult(Result.Ok, GetResultIntent());

					Finish();
					_adapter.ExitSelectionMode();
					return true;

				default:
					break;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutStringArray(SelectedPhotosKey, _adapter.SelectedPhotoIds);
		}

		public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
		{
			return new GalleryPhotoLoader(this, ShowEstimatePhotos);
		}

		public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
		{
			// A result that is not the expected wrapper yields null, which is passed to the
			// adapter as is.
			var photoList = (data as JavaObject<List<IThumbnailDisplayData>>)?.Value;
			this._adapter.SetData(photoList);
		}

		public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
		{

		}

		private Intent GetResultIntent()
		{
			var selectedPhotos = _adapter.SelectedPhotoIds;
			var resultIntent = new Intent();
			resultIntent.PutExtra(SelectedImagesKey, selectedPhotos);
			return resultIntent;
		}

		/// <summary>
		/// AsyncTaskLoader practically created for this Activity only.
		/// </summary>
		private class GalleryPhotoLoader : Android.Support.V4.Content.AsyncTaskLoader
		{
			private readonly bool _loadEstimatePhotos;

			public GalleryPhotoLoader(Context context, bool loadEstimatePhotos) : base(context)
			{
				_loadEstimatePhotos = loadEstimatePhotos;
			}

			protected override void OnStartLoading()
			{
				// Loads each time the loader starts, without reusing an earlier result.
				this.ForceLoad();
			}

			public override Java.Lang.Object LoadInBackground()
			{
				return new JavaObject<List<IThumbnailDisplayData>>( _loadEstimatePhotos ? LoadEstimatePhotos() : LoadDevicePhotos());
			}

			private List<IThumbnailDisplayData> LoadEstimatePhotos()
			{
				// Walks the project's all-images album by index and converts each media item into
				// thumbnail data.
				var builder = MediaAlbumBuilderUtil.CreateBuilder(ModelManager.CurrentProjectModel, new CryptoFileSystem());

				var images = new List<IThumbnailDisplayData>();
				for (int i = 0; i < builder.AllImagesAlbum.MediaCount; i++)
				{
					images.Add(MediaDisplayDataFactory.CreateThumbnailDisplayDataFromMediaModel(builder.AllImagesAlbum.GetMediaAtIndex(i)));
				}

				return images;
			}

			private List<IThumbnailDisplayData> LoadDevicePhotos()
			{
				var images = new List<IThumbnailDisplayData>();
				// Only the id column is read, newest first by date taken.
				var cursor = Context.ContentResolver.Query(
					MediaStore.Images.Media.ExternalContentUri,
					new string[] { MediaStore.Images.Media.InterfaceConsts.Id},
					null,
					null,
					MediaStore.Images.ImageColumns.DateTaken + " DESC");

				// A null cursor or an empty result leaves the list empty.
				if (cursor != null && (cursor.MoveToFirst()))
				{
					int columnIndex = cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id);

					do
					{
						string id = cursor.GetInt(columnIndex).ToString();
						// Each id becomes a content URI; for example, id 42 gives the external
						// images URI followed by /42.
						images.Add(new UriAdapterData(Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, id)));
					} while (cursor.MoveToNext());

				}

				if (cursor != null)
				{
					// The cursor is closed after reading whenever it is not null.
					cursor.Close();
				}
				return images;
			}
		}

		public void OnPhotoTapped(string imageId)
		{

		}

		public void OnPhotoLongPress(string imageId)
		{

		}

		public void OnSelectionsUpdated(int[] prevSelections, int[] currentSelection, int count)
		{
			// Zero selections show the plain select title, and any other count shows a count
			// title. The menu is then rebuilt so OnCreateOptionsMenu checks the add item again.
			SupportActionBar.Title = count == 0 ? RS.SELECT : RS.X_PHOTOS(count);
			InvalidateOptionsMenu();
		}
	}
}
