using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Core.UI.Extended
{
	/// <summary>
	/// A Core.UI ButtonEditor whose button opens a drop-down (a Popup under the field). Written from its subclasses
	/// (DropDownDateEditor, DropDownListEditor, DropDownColorEditor, 081's GenericDropDownEditor): they create the popup
	/// (GetPopup), place it (GetAdjustedRect), fill it before it shows (PrepareDropDownForShowing) and hear it close
	/// (OnDropDownClosed); no part held it.
	/// </summary>
	public abstract class DropDownBaseEditor : ButtonEditor
	{
		/// <summary>The popup, made on the first ShowDropDown.</summary>
		protected Popup _dropDown;

		private ComboBoxState _state = ComboBoxState.Normal;

		protected DropDownBaseEditor()
			: base()
		{
		}

		/// <summary>Creates the popup the button opens.</summary>
		protected abstract Popup GetPopup();

		/// <summary>The field's rectangle, in client coordinates, that the popup opens under.</summary>
		protected virtual Rectangle GetAdjustedRect()
		{
			return new Rectangle(0, 0, Width, Height);
		}

		/// <summary>Called just before the popup shows.</summary>
		protected virtual void PrepareDropDownForShowing()
		{
		}

		/// <summary>Called when the popup has closed.</summary>
		protected virtual void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
		{
		}

		/// <summary>Opens the popup under the field.</summary>
		protected void ShowDropDown(EventArgs e)
		{
			if (_dropDown == null)
			{
				_dropDown = GetPopup();
				_dropDown.Closed += OnDropDownClosed;
			}
			PrepareDropDownForShowing();
			Rectangle rect = GetAdjustedRect();
			_dropDown.Show(this, new Point(rect.Left, rect.Bottom));
		}

		protected override void OnButtonClick(EventArgs e)
		{
			base.OnButtonClick(e);
			ShowDropDown(e);
		}

		protected override Size ButtonSize
		{
			get { return new Size(SystemInformation.VerticalScrollBarWidth, Math.Max(0, ClientSize.Height)); }
		}

		protected override CommonButtonState ButtonState
		{
			get
			{
				switch (_state)
				{
					case ComboBoxState.Disabled:
						return CommonButtonState.Disabled;
					case ComboBoxState.Hot:
						return CommonButtonState.Hot;
					case ComboBoxState.Pressed:
						return CommonButtonState.Pressed;
					default:
						return CommonButtonState.Normal;
				}
			}
			set
			{
				switch (value)
				{
					case CommonButtonState.Disabled:
						_state = ComboBoxState.Disabled;
						break;
					case CommonButtonState.Hot:
						_state = ComboBoxState.Hot;
						break;
					case CommonButtonState.Pressed:
						_state = ComboBoxState.Pressed;
						break;
					default:
						_state = ComboBoxState.Normal;
						break;
				}
			}
		}

		protected override void DrawThemedButton(Graphics g, Rectangle buttonRect)
		{
			ComboBoxRenderer.DrawDropDownButton(g, buttonRect, _state);
		}

		protected override void DrawNonThemedButton(Graphics g, Rectangle buttonRect)
		{
			System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;
			if (_state == ComboBoxState.Disabled)
				state = System.Windows.Forms.ButtonState.Inactive;
			else if (_state == ComboBoxState.Pressed)
				state = System.Windows.Forms.ButtonState.Pushed;
			ControlPaint.DrawComboButton(g, buttonRect, state);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _dropDown != null)
			{
				_dropDown.Closed -= OnDropDownClosed;
				_dropDown.Dispose();
				_dropDown = null;
			}
			base.Dispose(disposing);
		}
	}
}
