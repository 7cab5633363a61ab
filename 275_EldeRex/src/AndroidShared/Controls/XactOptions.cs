/*
 * Shows a single dropdown button that opens a popup menu of icon-and-text options and reports the
 * chosen option id to a listener. Options live in a dictionary keyed by id, and the menu is
 * rebuilt from it on each click, so Add and Clear take effect the next time it opens. Clicks reach
 * the listener only while the control is enabled and a listener is set.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.View.Menu;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ixdalor.Helpers;
using Java.Lang;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace EldeRex.AndroidShared.Controls
{
	public class XactOptions : XactControl, View.IOnClickListener, PopupMenu.IOnMenuItemClickListener
	{
		Dictionary<int, OptionData> _options;
		ImageButton _dropdownButton;
		VelroFenOptionsListener _listener;
		/// <summary>
		/// Backs the Enabled override and is mirrored onto the dropdown button.
		/// </summary>
		bool _enabled;

		public override bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
				Enable(_enabled);
			}
		}

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		public int OptionsCount => _options.Count;

		public IReadOnlyDictionary<int, OptionData> Options => _options;

		public XactOptions(Context context) : base(context) { }
		public XactOptions(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public XactOptions(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		/// <summary>
		/// The inflated layout must have an ImageButton as its first child; it becomes the dropdown
		/// button.
		/// </summary>
		protected override void Initialize(IAttributeSet attrs, int defStyle)
		{
			base.Initialize(attrs, defStyle);

			_enabled = true;
			_options = new Dictionary<int, OptionData>();

			var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.XactOptions, this, true);

			_dropdownButton = (ImageButton)GetChildAt(0);
			_dropdownButton.SetOnClickListener(this);
			_dropdownButton.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.ButtonColor)));
		}

		public void Add(int id, string text, int iconResId)
		{
			var option = new OptionData {
				Id = id,
				Text = text,
				IconResourceIdentifier = iconResId
			};

			Add(option);
		}

		/// <summary>
		/// An id already present is ignored, so the first option added with that id stays.
		/// </summary>
		public void Add(OptionData option)
		{
			if (false == _options.ContainsKey(option.Id))
			{
				_options.Add(option.Id, option);
			}
		}

		/// <summary>
		/// Stores the option id in the tag that OnClick reads back for views other than the
		/// dropdown button.
		/// </summary>
		static void SetButton(ImageView btn, OptionData option)
		{
			btn.SetTag(Resource.Id.od_xpm_tag_menu_item_id, option.Id);
			btn.SetImageResource(option.IconResourceIdentifier);
		}

		public void Clear()
		{
			_options.Clear();
		}

		private void Enable(bool value)
		{
			_dropdownButton.Enabled = value;
		}

		void ShowPopupMenu()
		{
			var popup = new PopupMenu(GetContext(), _dropdownButton);
			popup.SetOnMenuItemClickListener(this);

			FillPopupMenu(popup);

			// Shown through MenuPopupHelper with forced icons so the icons set in FillPopupMenu
			// appear in the menu.
			var helper = new MenuPopupHelper(Context, popup.Menu as MenuBuilder, _dropdownButton);
			helper.SetForceShowIcon(true);
			helper.Show();
		}

		/// <summary>
		/// Menu order follows dictionary enumeration; each drawable is mutated before tinting so
		/// the tint stays on this item's copy.
		/// </summary>
		public void FillPopupMenu(PopupMenu popup)
		{
			int menuOrder = 0;
			foreach (var option in _options)
			{
				popup.Menu.Add(0, option.Value.Id, menuOrder, option.Value.Text);
				var item = popup.Menu.FindItem(option.Value.Id);
				item.SetIcon(ContextCompat.GetDrawable(Context, option.Value.IconResourceIdentifier).Mutate());
				item.Icon?.SetTint(ContextCompat.GetColor(Context, Resource.Color.ButtonColor));
				menuOrder += 1;
			}
		}

		public void SetListener(VelroFenOptionsListener listener)
		{
			_listener = listener;
		}

		public void OnClick(View view)
		{
			if (Enabled && _listener != null)
			{
				if (view == _dropdownButton)
				{
					ShowPopupMenu();
				}
				else
				{
					var menuID = (int)view.GetTag(Resource.Id.od_xpm_tag_menu_item_id);
					_listener.OnClick(this, menuID);
				}
			}
		}

		/// <summary>
		/// Returns true, marking the click handled, even when disabled or without a listener.
		/// </summary>
		public bool OnMenuItemClick(IMenuItem item)
		{
			if (Enabled && _listener != null)
			{

				_listener.OnClick(this, item.ItemId);
			}
			return true;
		}
	}
}
