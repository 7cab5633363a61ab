/*
 * Two-button bar that inflates its layout into itself, handles clicks on its confirm and cancel
 * buttons, and forwards them to a single listener set through SetListener.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex;

namespace EldeRex.AndroidShared.Controls
{
	public class XactBottomButtonBar : FrameLayout, View.IOnClickListener, IDataEntryType
	{
		private TextView _confirmButton;
		private TextView _cancelButton;
		private VelroFenBottomButtonBarListener _listener;

		/// <summary>
		/// These setters are write-only and go straight to the inner buttons, which exist only
		/// after Initialize has run; every constructor calls it.
		/// </summary>
		public string ConfirmText { set { _confirmButton.Text = value; } }
		public string CancelText { set { _cancelButton.Text = value; } }
		public bool ConfirmEnabled { get { return _confirmButton.Enabled; } set { _confirmButton.Enabled = value; } }
		public bool CancelEnabled { get { return _cancelButton.Enabled; } set { _cancelButton.Enabled = value; } }
		public DataEntryType DataEntryType => DataEntryType.Touch;

		public XactBottomButtonBar(Context context) : base(context)
		{
			Initialize(context);
		}

		public XactBottomButtonBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public XactBottomButtonBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		private void Initialize(Context context)
		{
            View parent = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.view_bottom_hoverbutton, this, true);

			_confirmButton = parent.FindViewById<TextView>(Resource.Id.btn_confirm);
			_confirmButton.SetOnClickListener(this);

			_cancelButton = parent.FindViewById<TextView>(Resource.Id.btn_cancel);
			_cancelButton.SetOnClickListener(this);
		}

		/// <summary>
		/// Clicks that arrive before SetListener are dropped. The clicked view is matched by
		/// reference against the two buttons, so any other view does nothing.
		/// </summary>
		public void OnClick(View v)
		{
			if (_listener == null)
				return;

			if (v == _confirmButton)
			{
				_listener.OnConfirmButtonClicked();
			}
			else if (v == _cancelButton)
			{
				_listener.OnCancelButtonClicked();
			}
		}

		public void SetListener(VelroFenBottomButtonBarListener listener)
		{
			_listener = listener;
		}

		/// <summary>
		/// Hosts implement this to receive confirm and cancel taps; only one listener is held, and
		/// a later SetListener replaces it.
		/// </summary>
		public interface VelroFenBottomButtonBarListener
		{
			void OnConfirmButtonClicked();
			void OnCancelButtonClicked();
		}
	}
}
