/*
 * Shows and edits a photo's details (name, taken by, date taken, description and album) in a
 * bottom sheet or a side pane. It observes the albums view model's media display data and copies
 * each update into its fields. User actions go out through an IMediaDetailsFragmentListener:
 * leaving the name field sends the new name, tapping the album asks for a move, and tapping the
 * title bar asks the host to toggle the sheet. The chevron's rotation follows the bottom sheet
 * state. It is set from the arguments when the view is built and animated on later state changes
 * or taps.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Core.Sys;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.Photos.ViewModels;
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos
{
	public class MediaDetailsFragment
		: Fragment, View.IOnClickListener, VelroFenEditTextFocusListener
	{
		private XactEditText _editTextName;
		private XactEditText _editTextTakenBy;
		private XactDate _dateDateTaken;
		private XactEditText _editTextDescription;
		private XactTextView _albumName;
		private ImageView _imageViewExpand;
		private Drawable _drawableExpandUp;
		private View _detailsTitleBar;
		/// <summary>
		/// Host callback. OnAttach sets it when the context implements the interface,
		/// SetFragmentListener can also set it, and it is cleared on detach.
		/// </summary>
		private IMediaDetailsFragmentListener _listener;
		/// <summary>
		/// Read from resources in OnCreateView, and it must be set before SetExpandIcon runs there.
		/// </summary>
		private bool _hasTwoPanes;


		public const string FragmentTag = "MediaDetailsFragment";
		public const string BottomSheetStateKey = "BottomSheetState";

		/// <summary>
		/// Chevron rotations in degrees: 0 while collapsed, and 180 once the sheet is expanded or
		/// half expanded.
		/// </summary>
		private const int CollapsedRotation = 0;
		private const int NotCollapsedRotation = 180;


		public int ContentDescriptionResId
		{
			get { return Resource.String.photo_details_expanded; }
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Listeners
			Activity.GetViewModel<AlbumsViewModel>().MediaDisplayData.Observe(this, OnDetailsChanged);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.fragment_media_details, container, false);

			_hasTwoPanes = Resources.GetBoolean(Resource.Boolean.two_panes_in_view);

			//Details labels
			view.FindViewById<TextView>(Resource.Id.fragment_details_details_label).Text = RS.DETAILS;

			_editTextName = view.FindViewById<XactEditText>(Resource.Id.fragment_media_details_edit_text_name);
			_editTextName.SetFocusListener(this);
			_editTextName.Title = RS.NAME;

			_editTextTakenBy = view.FindViewById<XactEditText>(Resource.Id.fragment_media_details_edit_text_taken_by);
			_editTextTakenBy.Title = RS.TAKEN_BY;

			_dateDateTaken = view.FindViewById<XactDate>(Resource.Id.fragment_media_details_xactdate_date_taken);
			_dateDateTaken.Title = RS.LBL_PHOTO_DATE;
			_dateDateTaken.OnDateTimeSaved = OnDateTimeSaved;
			_dateDateTaken.ShowTime = false;

			_editTextDescription = view.FindViewById<XactEditText>(Resource.Id.fragment_media_details_edit_text_description);
			_editTextDescription.Title = RS.DESCRIPTION;

			_albumName = view.FindViewById<XactTextView>(Resource.Id.fragment_media_details_textview_album_name);
			_albumName.Title = RS.ALBUM;
			_albumName.SetOnClickListener(this);

			_imageViewExpand = view.FindViewById<ImageView>(Resource.Id.fragment_details_expand_imageview);
			_drawableExpandUp = Activity.GetDrawable(Resource.Drawable.icon_chevron_up);
			SetExpandIcon(_drawableExpandUp);

			// NewInstance supplies an empty bundle, so without a stored state this falls back to
			// collapsed and the chevron stays at 0. Dragging, settling or other states match
			// neither branch and keep the view's existing rotation.
			int state = Arguments.GetInt(BottomSheetStateKey, BottomSheetBehavior.StateCollapsed);
			if (state == BottomSheetBehavior.StateExpanded || state == BottomSheetBehavior.StateHalfExpanded)
			{
				_imageViewExpand.Rotation = NotCollapsedRotation;
			}
			else if (state == BottomSheetBehavior.StateCollapsed)
			{
				_imageViewExpand.Rotation = CollapsedRotation;
			}

			_detailsTitleBar = view.FindViewById(Resource.Id.fragment_details_titlebar_relative_layout);
			// In single-pane layouts the title bar toggles the sheet and the separator under it is
			// removed.
			if (!_hasTwoPanes)
			{
				_detailsTitleBar.SetOnClickListener(this);
				view.FindViewById(Resource.Id.fragment_details_details_separator).Visibility = ViewStates.Gone;
			}

			view.FindViewById(Resource.Id.fragment_media_details_status_image_button).SetOnClickListener(this);
			return view;
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// Keeps a listener given through SetFragmentListener when the host context does not
			// implement the interface.
			_listener = context as IMediaDetailsFragmentListener ?? _listener;
		}

		public override void OnDetach()
		{
			_listener = null;
			base.OnDetach();
		}

		public static MediaDetailsFragment NewInstance()
		{
			var frag = new MediaDetailsFragment();
			var args = new Bundle();
			frag.Arguments = args;
			return frag;
		}

		/// <summary>
		/// A snapshot of what the views show now, including edits not yet reported, rather than the
		/// last observed data.
		/// </summary>
		public MediaDetailsData GetData()
		{
			return new MediaDetailsData
			{
				Name = _editTextName.Text,
				TakenBy = _editTextTakenBy.Text,
				DateTaken = _dateDateTaken.Date,
				Description = _editTextDescription.Text,
				AlbumName = _albumName.Text,
				AlbumEnabled = _albumName.Enabled
			};
		}

		private void OnDetailsChanged(IMediaDetailsData details)
		{
			_editTextName.Text = details.Name;
			_editTextTakenBy.Text = details.TakenBy;
			_dateDateTaken.Date = details.DateTaken;
			_editTextDescription.Text = details.Description;
			_albumName.Text = details.AlbumName;
			_albumName.Enabled = details.AlbumEnabled;

			// Set after Date so the multiple label is the last text written to the date control.
			if (details.IsMultipleDate)
			{
				_dateDateTaken.Text = RS.MULTIPLE;
			}
		}

		/// <summary>
		/// Called by the host as the sheet state changes, and animates toward the same rotations
		/// that OnCreateView sets without animation.
		/// </summary>
		public void ChangeStateBottomSheetBehavior(int newState)
		{
			if (newState == BottomSheetBehavior.StateExpanded || newState == BottomSheetBehavior.StateHalfExpanded)
			{
				_imageViewExpand.Animate().Rotation(NotCollapsedRotation).Start();
			}
			else if (newState == BottomSheetBehavior.StateCollapsed)
			{
				_imageViewExpand.Animate().Rotation(CollapsedRotation).Start();
			}
		}

		public void SetFragmentListener(IMediaDetailsFragmentListener listener)
		{
			_listener = listener;
		}

		//MARK: - View.IOnClickListener

		public void OnClick(View v)
		{
			if (v == _detailsTitleBar)
			{
				// The tap is about to toggle the sheet, so the chevron animates to the opposite of
				// the current state; for example, expanded goes to 0. With no listener every
				// comparison is false, so nothing rotates and nothing is sent.
				if (_listener?.BottomSheetState == BottomSheetBehavior.StateExpanded ||
				    _listener?.BottomSheetState == BottomSheetBehavior.StateHalfExpanded)
				{
					_imageViewExpand.Animate().Rotation(CollapsedRotation).Start();
				}
				else if (_listener?.BottomSheetState == BottomSheetBehavior.StateCollapsed)
				{
					_imageViewExpand.Animate().Rotation(NotCollapsedRotation).Start();
				}

				_listener?.OnClickPeek();
			}
			else if (v == _albumName)
			{
				_listener?.ShowMoveToAlbum();
			}
		}


		//MARK: - Utilities

		private void SetExpandIcon(Drawable iconExpand)
		{
			// Two panes have no sheet to expand, so the icon is cleared.
			_imageViewExpand.SetImageDrawable(_hasTwoPanes ? null : iconExpand);
		}

		private void OnDateTimeSaved(XactDate xactDate, XWDateTime dateTime)
		{
			// Writes the picked value back into the control; nothing is sent to the listener here.
			_dateDateTaken.Date = dateTime;
		}

		// MARK: - VelroFenEditTextFocusListener

		void VelroFenEditTextFocusListener.OnFocusChange(XactEditText sender, bool hasFocus)
		{
			// Only leaving the name field reports a change, and the data sent carries the name
			// alone.
			if (sender == _editTextName && !hasFocus)
			{
				MediaDetailsData data = new MediaDetailsData();
				data.Name = _editTextName.Text;
				_listener?.OnDetailsDataUpdated(data);
			}
		}

	}
}
