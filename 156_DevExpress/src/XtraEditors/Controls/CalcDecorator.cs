/*
 * Builds, lays out and paints the key set of a calculator popup. InitButtons creates 27 keys from
 * three parallel tables (caption, text color, ButtonType), so a key's array index equals its
 * numeric ButtonType, which DrawPushed uses to find a key. A separate btnMem key lives outside the
 * array. MapButtons sizes every key from one measured caption, places them in a grid plus a top
 * row, and resizes the control to fit. Doubles are converted to and from display text, with
 * GetRightStrDigit filtering typed text down to a parseable number.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Controls {

	public class CalcDecorator : PopupBaseControl {
		/// <summary>
		/// Must match the length of each table in InitButtons and the number of ButtonType values
		/// before None.
		/// </summary>
		private const int BUTTON_COUNT = 27;
		protected CalcButton[] buttons;
		protected CalcButton btnMem;
		public CalcDecorator(PopupBase parent) : base(parent) { }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			InitButtons();
		}

		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			XPaint.Graphics.BeginPaint(g);
			try {
				for(int i = 0; i < BUTTON_COUNT; i++) {
					buttons[i].OnDraw(g, Properties.Style.Font);
				}
				btnMem.OnDraw(g, Properties.Style.Font);
			} finally {
				XPaint.Graphics.EndPaint(g);
			}
		}

		#region Painters
		protected override void OnPaintBackground(PaintEventArgs pevent) {
			Graphics g = pevent.Graphics;
			XPaint.Graphics.BeginPaint(g);
			try {
				Rectangle r = DrawBorder(g);
				Region bounds = new Region(r);
				for(int i = 0; i < BUTTON_COUNT; i++) {
					bounds.Xor(buttons[i].place);
				}
				pevent.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, r);
			} finally {
				XPaint.Graphics.EndPaint(g);
			}
		}
		#endregion
		/// <summary>
		/// Null if the editor's properties are not a PersistentCalcEdit, because of the as cast.
		/// </summary>
		protected PersistentCalcEdit Properties { get { return editor.Properties as PersistentCalcEdit; } }
		private Size TextSize(string s) {
			Graphics g = null;
			Size res = Size.Empty;
			// A temporary Graphics is used for measuring and disposed right after.
			using(g = CreateGraphics()) {
				res = Properties.Style.CalcTextSize(g, s, 0).ToSize();
			}
			return res;
		}
		private void InitButtons() {
			// Entries run column by column, top to bottom, as MapButtons places index i*4+j in
			// column i: memory keys, then 7-4-1-0, 8-5-2-sign, 9-6-3-separator, the four
			// operators, square root-percent-reciprocal-equals, and finally Back, CE and C for the
			// top row.
			string[] btnTextItems = {
									   Localizer.Active.GetLocalizedString(StringId.CalcButtonMC), Localizer.Active.GetLocalizedString(StringId.CalcButtonMR),
									   Localizer.Active.GetLocalizedString(StringId.CalcButtonMS), Localizer.Active.GetLocalizedString(StringId.CalcButtonMx),
									   "7", "4", "1", "0", "8", "5", "2", "+/-", "9", "6", "3", CalcEdit.CharSeparator.ToString(),
									   "/", "*", "-", "+", Localizer.Active.GetLocalizedString(StringId.CalcButtonSqrt), "%", "1/x",
									   "=", Localizer.Active.GetLocalizedString(StringId.CalcButtonBack),
									   Localizer.Active.GetLocalizedString(StringId.CalcButtonCE),
									   Localizer.Active.GetLocalizedString(StringId.CalcButtonC),
								   };
			Color[] txtClrs ={
								Color.Red, Color.Red, Color.Red, Color.Red, Color.Blue,
								Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue,
								Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue,
								Color.Blue, Color.Red, Color.Red, Color.Red, Color.Red,
								Color.DarkRed, Color.DarkBlue, Color.DarkBlue, Color.Red,
								Color.DarkRed, Color.DarkRed, Color.DarkRed,
							 };

			ButtonType[] bt ={
								ButtonType.MC, ButtonType.MR, ButtonType.MS, ButtonType.MAdd, ButtonType.Seven, ButtonType.Four,
								ButtonType.One, ButtonType.Null, ButtonType.Eight, ButtonType.Five, ButtonType.Two, ButtonType.Sign,
								ButtonType.Nine, ButtonType.Six, ButtonType.Three, ButtonType.Decimal, ButtonType.Div, ButtonType.Mul,
								ButtonType.Sub, ButtonType.Add, ButtonType.Sqrt, ButtonType.Percent, ButtonType.Fract, ButtonType.Equal,
								ButtonType.Back, ButtonType.Cancel, ButtonType.Clear,
							 };
			buttons = new CalcButton[BUTTON_COUNT];
			btnMem = new CalcButton();
			for(int i = 0; i < BUTTON_COUNT; i++) {
				buttons[i] = new CalcButton();
				buttons[i].caption = btnTextItems[i];
				buttons[i].textColor = txtClrs[i];
				// The enum's position is stored so the type can be recovered from the key.
				buttons[i].userData = (int)bt[i];
			}
			btnMem.pressed = true;
			btnMem.focused = true;
			btnMem.textColor = SystemColors.ControlText;
			// Styles are applied only after every key exists, since both methods loop over the
			// whole array.
			ButtonStyleChanged(Properties.ButtonStyle);
			ButtonFrameChanged(Properties.ButtonFrame);
		}
		public enum ButtonType {
			MC, MR, MS, MAdd,
			Seven, Four, One, Null,
			Eight, Five, Two, Sign,
			Nine, Six, Three, Decimal,
			Div, Mul, Sub, Add,
			Sqrt, Percent, Fract, Equal,
			Back, Cancel, Clear,
			/// <summary>
			/// None equals BUTTON_COUNT, so it has no key and DrawPushed ignores it.
			/// </summary>
			None
		}

		protected void DrawPushed(ButtonType bt, bool Pushed) {
			if(bt != ButtonType.None) {
				int btCnt = (int)bt;
				buttons[btCnt].pressed = Pushed;
				Region r = new Region(buttons[btCnt].place);
				// Only that key's area is invalidated, and Update repaints it immediately instead
				// of waiting for the message queue.
				Invalidate(r);
				Update();
			}
		}

		protected void ButtonStyleChanged(CalcButtonStyle style) {
			int count;
			switch(style) {
				// Standard only clears flat and leaves focused as it was; values not listed leave
				// the keys unchanged.
				case CalcButtonStyle.Standard:
					count = 0;
					for(; count < BUTTON_COUNT; count++) {
						buttons[count].flat = false;
					}
					break;
				case CalcButtonStyle.Soft:
					count = 0;
					for(; count < BUTTON_COUNT; count++) {
						buttons[count].flat = true;
						buttons[count].focused = true;
					}
					break;
				case CalcButtonStyle.Flat:
					count = 0;
					for(; count < BUTTON_COUNT; count++) {
						buttons[count].flat = true;
						buttons[count].focused = false;
					}
					break;
			}
		}

		protected void ButtonFrameChanged(bool drawButtonFrame) {
			for(int i = 0; i < BUTTON_COUNT; i++) buttons[i].rndRect = drawButtonFrame;
		}

		protected void MapButtons() {
			// The square-root caption's measured size plus 12 pixels sets the size of every grid
			// key.
			Size btnSize = TextSize(buttons[20].caption);
			btnSize.Width += (12);
			btnSize.Height += (12);
			// Each top-row key spans a fifth of five widths plus gaps across three keys: width 30
			// gives (150+6)/3 = 52.
			int btnLongWidth = (5 * (btnSize.Width) + 3 * (2)) / 3;
			int top = (btnSize.Height) + 3 * (2) + BorderWidth;
			for(int i = 0; i < 6; i++) {
				// Column 0 starts at 3 and later columns at i*(w+3)+6, so the first gap is 6
				// pixels and the others 3. With width 30 and border 2, the columns start at 5, 41
				// and 74.
				int btnLeft = (i != 0 ? i * ((btnSize.Width) + 3 * (1)) + 3 * (2) : 3) + BorderWidth;
				for(int j = 0; j < 4; j++) {
					Rectangle r = new Rectangle(btnLeft, top + j * ((btnSize.Height) + 3 * (1)), btnSize.Width, btnSize.Height);
					buttons[i * 4 + j].place = r;
				}
			}
			// Same left edge as grid column 1, so the long keys line up with it.
			int newLeft = btnSize.Width + 3 * (1) + 3 * (2) + BorderWidth;
			for(int i = 0; i < 3; i++) {
				Rectangle rr = new Rectangle(newLeft + i * (btnLongWidth + 3 * (1)), 3 + BorderWidth, btnLongWidth, btnSize.Height);
				buttons[24 + i].place = rr;
			}
			btnMem.place = new Rectangle(3 + BorderWidth, 3 + BorderWidth, btnSize.Width, btnSize.Height);
			// The equals key is the bottom-right grid key, so its corner defines the control's
			// size.
			Rectangle clientRect = buttons[23].place;
			Size newSize = new Size(clientRect.Right + 3 * (1) + (BorderWidth), clientRect.Bottom + 3 * (1) + (BorderWidth));
			// Assigning only on change avoids a resize when the layout is unchanged.
			if(Size != newSize) Size = newSize;
		}
		
		protected string toString(double val) {
			// The format pads the number to Precision characters, left-aligned, and Trim drops the
			// padding. With Precision 6, 2.5 gives "2.5   " and then "2.5"; the width never
			// rounds.
			return string.Format("{0,-" + Properties.Precision.ToString("G") + ":G}", val).Trim();
		}
		protected double toDouble(string val) {
			if(val == null) return 0.0;
			try {
				// Any conversion failure falls back to the filtered text built by
				// GetRightStrDigit.
				return decimal.ToDouble((decimal)CalcEdit.DConverter.ConvertFromString(val));
			} catch {
				val = GetRightStrDigit(val);
			}
			if(val.Length == 0) return 0.0;
			// A trailing separator is dropped, so "12" followed by the separator parses as 12; an
			// empty string or a lone minus becomes 0.
			if(val[val.Length - 1] == CalcEdit.CharSeparator) {
				val = val.Remove(val.Length - 1, 1);
			}
			if(val.Length == 0 || val == "-") return 0.0;
			return decimal.ToDouble((decimal)CalcEdit.DConverter.ConvertFromString(val));
		}
		/// <summary>
		/// Keeps digits, a minus only while nothing has been kept yet, and the first '.' or ','
		/// rewritten as CalcEdit.CharSeparator; everything else is dropped. Example: "-1,2.3x"
		/// becomes "-1", the separator, then "23".
		/// </summary>
		internal static string GetRightStrDigit(string val) {
			string text = string.Empty;
			bool insert = false;
			int charSeparatorCount = 0;
			for(int i = 0; i < val.Length; i++) {
				insert = false;
				char ch = val[i];
				insert = char.IsDigit(ch);
				if(text.Length == 0 && ch == '-') insert = true;
				if(char.IsPunctuation(ch) && charSeparatorCount == 0) {
					if(ch == '.' || ch == ',') {
						ch = CalcEdit.CharSeparator;
						charSeparatorCount++;
						insert = true;
					}
				}
				if(insert) text += ch.ToString();
			}
			return text;
		}
	}
}
