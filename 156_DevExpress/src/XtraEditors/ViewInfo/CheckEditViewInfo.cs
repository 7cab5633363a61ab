/*
 * Lays out a check box editor and tracks which areas must repaint. CalcCore lets the base compute
 * bounds, reads the check state from the edit value, and places the glyph and caption by the
 * alignment setting. It then sets the hot or pushed state from the mouse and derives the focus
 * rectangle. CalcNullState turns the check state and null style into the flags that draw the
 * glyph, and Compare adds only the changed glyph and text areas to UpdateRegion.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;

	public class CheckEditViewInfo : BaseEditViewInfo {
		#region Fields
		public ButtonState NullState;
		public ButtonStates State;
		CheckState checkState;
		public bool CheckPushed;
		public bool UseImage;
		/// <summary>
		/// Fallback glyph side in pixels when no image size is given; it is also the fixed size of
		/// CheckRectNoStretch.
		/// </summary>
		private int defaultSize = 13;
		#endregion

		#region CheckRects

		public Rectangle CheckRect = Rectangle.Empty;
		public Rectangle CheckRectNoStretch = Rectangle.Empty;
		public Rectangle TextRect = Rectangle.Empty;

		#endregion

		/// <summary>
		/// Moves the three layout rectangles by the same amount as the base bounds, keeping them in
		/// step.
		/// </summary>
		protected override void OffsetCore(int x, int y) {
			base.OffsetCore(x, y);
			CheckRect.Offset(x, y);
			CheckRectNoStretch.Offset(x, y);
			TextRect.Offset(x, y);
		}

		#region Nested CheckState
		public CheckEditViewInfo(PersistentBaseEdit persist) : base(persist) {
		}


		/// <summary>
		/// Null and DBNull count as indeterminate whatever CheckState holds, and indeterminate then
		/// maps through NullStyle. For example, InactiveChecked gives Checked|Inactive. Pushed and
		/// Flat are then added on top of the chosen state.
		/// </summary>
		ButtonState CalcNullState() {
			ButtonState st = ButtonState.Normal;
			CheckState state = CheckState;
			if(EditValue == null || EditValue == DBNull.Value) 
				state = CheckState.Indeterminate;

			switch(state) {
				case CheckState.Checked:
					st = ButtonState.Checked;
					break;
				case CheckState.Unchecked:
					st = ButtonState.Normal;
					break;
				case CheckState.Indeterminate:
					switch(((PersistentCheckEdit)Persistent).NullStyle) {
						case StyleIndeterminate.Inactive:
							st = ButtonState.Inactive;
							break;
						case StyleIndeterminate.Unchecked:
							st = ButtonState.Normal;
							break;
						case StyleIndeterminate.InactiveChecked:
							st = ButtonState.Checked | ButtonState.Inactive;
							break;
					}
					break;
			}
			if(CheckPushed)
				st |= ButtonState.Pushed;
			if(!((PersistentCheckEdit)Persistent).Border3D)
				st |= ButtonState.Flat;
			return st;
		}
		#endregion
		#region Props

		public System.Windows.Forms.CheckState CheckState {
			get { return checkState;}
			set
			{
				checkState = value;
			}
		}
		
		#endregion
		#region Comparators
		public override void Assign(BaseEditViewInfo viewInfo) {
			CheckEditViewInfo info = viewInfo as CheckEditViewInfo;
			base.Assign(viewInfo);
			if(viewInfo is CheckEditViewInfo) {
				CheckState = info.CheckState;
				CheckPushed = info.CheckPushed;
				CheckRect = info.CheckRect;
				TextRect = info.TextRect;
				CheckRectNoStretch = info.CheckRectNoStretch;
				State = info.State;
				NullState = info.NullState;
			}
		}
		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare(viewInfo);
			CheckEditViewInfo info = viewInfo as CheckEditViewInfo;
			if(info != null) {
				// Any change to the glyph's state, position or value repaints the check rectangle,
				// grown by one pixel on each side.
				if(NullState != info.NullState || State != info.State || CheckState != info.CheckState  || CheckPushed != info.CheckPushed 
					|| CheckRect != info.CheckRect || EditValue != info.EditValue) {
					if(UpdateRegion != null) {
						Rectangle irect = CheckRect;
						irect.Inflate(1, 1);
						UpdateRegion.Union(irect);
					}
					result = false;
				}
				// Both the old and the new text areas are added, so the old spot is cleared and
				// the new one drawn.
				if(TextRect != info.TextRect) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.TextRect);
						UpdateRegion.Union(TextRect);
					}
					result = false;
				}
				if(CheckRectNoStretch != info.CheckRectNoStretch) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.CheckRectNoStretch);
						UpdateRegion.Union(CheckRectNoStretch);
					}
					result = false;
				}
			}
			return result;
		}
		#endregion
		protected override void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore (buttons, mousePosition, bounds, calcBrushes);
			// Recomputed from the edit value on each layout pass.
			CheckState = ((PersistentCheckEdit)Persistent).GetCheckState(EditValue);// check the edit val
			PersistentCheckEdit info = Persistent as PersistentCheckEdit;
			bool useImage = true;
			Rectangle rect = Persistent.BorderStyleTranslated.ClientRectangle(Bounds);
			int imageWidth = info.MaxImageWidth;
			int imageHeight = info.MaxImageHeight;
			// A size of -1 in either dimension means no image: the 13-pixel default glyph is used
			// and UseImage is cleared.
			if(imageWidth == -1 || imageHeight == -1) {
				imageWidth = defaultSize;
				imageHeight = defaultSize;
				useImage = false;
       		}

			UseImage = useImage;
			int imageX, textX;
			int textWidth;
			// NoText centres the glyph and leaves no text area. LeftText puts the glyph at the
			// right edge with the text before it. Any other value puts the glyph at the left with
			// the text after it.
			switch(info.CheckAlign) {
				case CheckAlignStyles.NoText:
					imageX = rect.X + (rect.Width - imageWidth) / 2;
					textX = -1;
					textWidth = 0;
					break;
				case CheckAlignStyles.LeftText:
					imageX = rect.Right - Persistent.BorderStyleTranslated.RectIndent - imageWidth;
					textX = rect.X + Persistent.BorderStyleTranslated.RectIndent + 1;
					textWidth = imageX - Persistent.BorderStyleTranslated.RectIndent * 2 - 2;
					break;
				default: 
					imageX = rect.X + Persistent.BorderStyleTranslated.RectIndent;
					textX = imageX + imageWidth + Persistent.BorderStyleTranslated.RectIndent;
					textWidth = rect.Right - textX - Persistent.BorderStyleTranslated.RectIndent;
					break;
			}
			// Vertical centring adds the odd remainder, pushing the glyph one pixel down: a client
			// height of 20 with a 13-pixel glyph gives a Y offset of 3 + 1 = 4.
			CheckRect = new Rectangle(imageX, (rect.Height - imageHeight)/ 2 + rect.Y + (rect.Height - imageHeight) % 2, imageWidth, imageHeight);
			// Hovering over the glyph gives Hottrack; pressing the left button over it gives Push.
			if(CheckRect.Contains(mousePosition)) {
				if(buttons == MouseButtons.Left)
					State = ButtonStates.Push;
				else State = ButtonStates.Hottrack;
			}
			else State = ButtonStates.None;

			NullState = CalcNullState();
			if(Persistent.AllowFocused) {
				TextRect = new Rectangle(textX, rect.Y + Persistent.BorderStyleTranslated.RectIndent, textWidth, rect.Height - Persistent.BorderStyleTranslated.RectIndent * 2);
			} else {
				TextRect = new Rectangle(textX, rect.Y, textWidth, rect.Height);
			}
			// A default-size box centred inside the image-width slot and the client height,
			// whatever the image size.
			CheckRectNoStretch = new Rectangle(imageX + (imageWidth - defaultSize) / 2, (rect.Height - defaultSize)/ 2 + rect.Y, defaultSize, defaultSize);
			int captionWidth = TextRect.Width + 1;
			focusRect = new Rectangle(TextRect.X - 1, TextRect.Y, captionWidth, TextRect.Height);
			// Without FullFocusRect, the focus frame shrinks to the caption width and, unless word
			// wrap is on, to one font line centred in the text area. With FullFocusRect set,
			// UltraFlat borders pull the frame in by one pixel.
			if(!info.FullFocusRect) {
				captionWidth = Math.Min(info.CaptionWidth, captionWidth);
				if(!Style.WordWrap) {
					focusRect.Y = (TextRect.Height - Style.Font.Height) / 2 + TextRect.Y;
					focusRect.Height = Style.Font.Height;
				}
				focusRect.Width = captionWidth;
			}
			else if(Persistent.BorderStyle == BorderStyles.UltraFlat)
				focusRect.Inflate(-1, -1);
			// Far alignment moves the narrowed frame to the right end of the text area.
			if(Style.HAlignment == DevExpress.Utils.HorzAlignment.Far) 
				focusRect.X += (TextRect.Width - captionWidth);
		}
		protected override Size CalcBestFitCore(Graphics g) {
			Size size = base.CalcBestFitCore(g);
			int mih = ((PersistentCheckEdit)this.Persistent).MaxImageHeight;
            // User-defined check styles get two extra pixels on top of the image height.
            if (((PersistentCheckEdit)Persistent).CheckStyle == CheckStyles.UserDefined)
                mih += 2;
			size.Height = Math.Max(size.Height, mih);
			return size;
		}
	}
}
