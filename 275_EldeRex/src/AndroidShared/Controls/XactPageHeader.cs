/*
 * Shows a page title and an instruction line inflated from a layout, with initial values read from
 * XML attributes through XactUiTextUtil. The title line doubles as an error line: ShowError writes
 * a message in red, and setting Title restores white.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Controls
{
	public class XactPageHeader : FrameLayout, IDataEntryType
	{
		TextView _title;
		TextView _instruction;

		public string Title
		{
			set
			{
				_title.Text = value;
				SetTitleTextColor(false);
			}
		}

		public string Instruction
		{
			set
			{
				_instruction.Text = value;
			}
		}

		public DataEntryType DataEntryType => DataEntryType.None;

		public XactPageHeader(Context context) : base(context)
		{
			Initialize(context, null);
		}

		public XactPageHeader(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs);
		}

		public XactPageHeader(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs);
		}

		private void Initialize(Context context, IAttributeSet attrs)
		{
			var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			var view = inflater.Inflate(Resource.Layout.XactPageHeader, this, true);

			var icon = view.FindViewById<ImageView>(Resource.Id.xph_icon);
			icon.SetColorFilter(Color.White);
			_title = view.FindViewById<TextView>(Resource.Id.xph_title);
			_instruction = view.FindViewById<TextView>(Resource.Id.xph_instruction);

			string title, instruction;
			XactUiTextUtil.GetXactStrings(context, attrs, out title, out instruction);
			Title = title;
			Instruction = instruction;
		}

		/// <summary>
		/// Overwrites the title; the previous title is not kept and must be set again through
		/// Title.
		/// </summary>
		public void ShowError(string message)
		{
			_title.Text = message;
			SetTitleTextColor(true);
		}

		public void HideError()
		{
			// Only clears the text; the color stays red until Title is next set.
			_title.Text = null;
		}

		private void SetTitleTextColor(bool isErrorText)
		{
			var styleableID = isErrorText ? Resource.Color.SelectedItemRed : Android.Resource.Color.White;
			_title.SetTextColor(new Color(ContextCompat.GetColor(Context, styleableID)));
		}
	}
}
