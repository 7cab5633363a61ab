/*
 * Shows a titled signature image above a line. Tapping the image opens a SignatureDialog, and a
 * signature saved there is decoded into the image and then passed on through OnSignatureChanged.
 * The error state only recolours the title and the line, and the original colours, captured at
 * startup, are restored by HideError.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.AndroidShared.Controls
{
	public class XactSignature : XactControl, View.IOnClickListener, IErrorView
	{
		private TextView _title;
		private ImageView _image;
		private View _line;
		private Color _lineColor;
		private Color _titleColor;
		private Color _violationColor;

		public string Title
		{
			get => _title.Text;
			set => _title.Text = value;
		}

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		/// <summary>
		/// Gets or sets whether the control is enabled or not.
		/// </summary>
		public override bool Enabled
		{
			get => base.Enabled;
			// The value also goes to the title and the image, so a disabled control greys them and
			// the image stops taking taps.
			set
			{
				base.Enabled = value;
				_title.Enabled = value;
				_image.Enabled = value;
			}
		}

		/// <summary>
		/// Called with the control and the raw image bytes after the image has been updated; the
		/// bytes may be null, which clears the image.
		/// </summary>
		public Action<XactSignature, byte[]> OnSignatureChanged;

		public XactSignature(Context context) : base(context)
		{
			Initialize(context, null);
		}

		public XactSignature(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs);
		}

		public XactSignature(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs);
		}

		public void OnSaveSignature(byte[] bytes)
		{
			SetSignatureImage(bytes);
			OnSignatureChanged?.Invoke(this, bytes);
		}

		public void SetSignatureImage(byte[] bytes)
		{
			// Frees the pixel memory of the bitmap on show before it is replaced or cleared.
			if (_image != null)
			{
				(_image.Drawable as BitmapDrawable)?.Bitmap?.Recycle();
				if (bytes != null)
				{
					var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
					_image.SetImageBitmap(bitmap);
				}
				else
				{
					_image.SetImageDrawable(null);
				}
			}
		}

		private void Initialize(Context context, IAttributeSet attrs)
		{
			Orientation = Orientation.Vertical;

			var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.xact_signaturel_layout, this, true);

			_violationColor = new Color(ContextCompat.GetColor(Context, Resource.Color.xactRed));

			// Children are taken by position from xact_signaturel_layout in the order title,
			// image, line, so that layout's child order must stay the same.
			_title = (TextView)GetChildAt(0);
			// Kept so HideError can restore the layout's own title colour.
			_titleColor = new Color(_title.CurrentTextColor);

			_image = (ImageView)GetChildAt(1);
			_image.SetOnClickListener(this);

			_lineColor = new Color(ContextCompat.GetColor(context, Resource.Color.xactBlack));
			_line = GetChildAt(2);
			_line.SetBackgroundColor(_lineColor);

			// A dialog already registered under the same tag that OnClick uses is given this
			// control's OnSaveSignature, so a save from that dialog still reaches this control.
			var dialog = FragmentManager?.FindFragmentByTag("com.fendanex.jalterel.SignatureDialog") as SignatureDialog;
			if (dialog != null)
			{
				dialog.OnSaveSignature = OnSaveSignature;
			}
		}

		public void OnClick(View v)
		{
			var fm = FragmentManager;
			if (fm != null)
			{
				var frag = SignatureDialog.Create(Title);
				frag.OnSaveSignature = OnSaveSignature;
				frag.Show(fm, "com.fendanex.jalterel.SignatureDialog");
			}
		}

		public void ShowError(string msg)
		{
			// The message is not shown; only the colours change.
			_title.SetTextColor(_violationColor);
			_line.SetBackgroundColor(_violationColor);
		}

		public void HideError()
		{
			_title.SetTextColor(_titleColor);
			_line.SetBackgroundColor(_lineColor);
		}
	}
}
