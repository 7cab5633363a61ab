/*
 * A screen for entering an album name, either for a new album or for editing one, as the IsEditing
 * extra says. It reads the album id and starting name from the intent and keeps the typed name
 * across recreation. On save it returns the id, name and editing flag to the caller.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.Photos
{
	[Activity(Label = "PhotoNameActivity")]
	public class PhotoNameActivity : XactActivity
	{
		public const string AlbumIdTag = "AlbumId";
		public const string NameTag = "Name";
		public const string IsEditingTag = "IsEditing";

		private XactEditText _editTextName;
		private string _albumId;
		private bool _isEditing;


		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_edit_album_name);
			
			_isEditing = Intent.GetBooleanExtra(IsEditingTag, false);

			Toolbar toolBar = FindViewById<Toolbar>(Resource.Id.app_toolbar);
			toolBar.SetTitleTextAppearance(this, Resource.Style.PhotoSelectionToolbarTitleStyle);
			toolBar.NavigationIcon = Android.Support.V4.Content.ContextCompat.GetDrawable(this, Resource.Drawable.icon_back).Mutate();

			SetSupportActionBar(toolBar);
			SupportActionBar.SetHomeButtonEnabled(true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			// When editing, the bar shows the album-name title and the field's own title is left
			// empty; when adding, the field carries that title instead.
			SupportActionBar.Title = _isEditing ? RS.ALBUM_NAME : RS.ADD_ALBUM;

			_editTextName = FindViewById<XactEditText>(Resource.Id.activity_edit_album_name_edit_text);
			_editTextName.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagCapWords;
			_editTextName.Title = _isEditing ? string.Empty : RS.ALBUM_NAME;

			_albumId = Intent.GetStringExtra(AlbumIdTag);
			// A saved state takes precedence over the intent, so a rotation keeps what the user
			// typed.
			_editTextName.Text = (savedInstanceState == null) ? Intent.GetStringExtra(NameTag) : savedInstanceState.GetString(NameTag);
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutString(NameTag, _editTextName.Text);
			base.OnSaveInstanceState(outState);
		}

		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.dialog_save_activity_options_menu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			if (item.ItemId == Resource.Id.dialog_save_menu_save)
			{
				// Null or empty names are refused and the screen stays open; names made only of
				// whitespace pass.
				if (string.IsNullOrEmpty(_editTextName.Text))
				{
					_editTextName.ShowError(RS.NAME_FIELD_REQUIRED);
				}
				else
				{
					Android.Content.Intent resultIntent = new Android.Content.Intent();
					resultIntent.PutExtra(AlbumIdTag, _albumId);
					resultIntent.PutExtra(NameTag, _editTextName.Text);
					resultIntent.PutExtra(IsEditingTag, _isEditing);
					SetResult(Result.Ok, resultIntent);

					Finish();
				}
			}
			else
			{
				SetResult(Result.Canceled);
				Finish();
			}

			// Returns true in every branch, so the base class never handles an item.
			return true;
		}
	}
}
