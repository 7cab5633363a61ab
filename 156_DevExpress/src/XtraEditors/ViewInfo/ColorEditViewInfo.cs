/*
 * Lays out a colour editor that can draw a swatch box. After the base layout, CalcCore places
 * ColorBoxBounds when ShowColorBox is set, picks a brush from the edit value and builds
 * ColorBoxFrame, the area around the box minus the box itself. Integer values take the middle half
 * of the edit area and clear the text area. Other values take a 20-pixel box at the left and move
 * the text to the right.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;

	public class ColorEditViewInfo : PopupViewInfo {
		public Brush ColorBoxBrush;
		public Rectangle ColorBoxBounds;
		public Region ColorBoxFrame;

		protected override void OffsetCore(int x, int y) {
			base.OffsetCore(x, y);
			ColorBoxBounds.Offset(x, y);
			// The frame is a Region, so it is translated rather than offset, and it is null when
			// no box was built.
			if(ColorBoxFrame != null)
				ColorBoxFrame.Translate(x, y);
		}

		public ColorEditViewInfo(PersistentBaseEdit pers) : base(pers) {
		}

		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare(viewInfo);
			ColorEditViewInfo info = viewInfo as ColorEditViewInfo;
			if(info != null) {
				// A new value or a new box position repaints both the old and the new box areas.
				if(EditValue != info.EditValue || ColorBoxBounds != info.ColorBoxBounds) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.ColorBoxBounds);
						UpdateRegion.Union(ColorBoxBounds);
					}
					result = false;
				}
			}
			return result;
		}
		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign(viewInfo);
			if(viewInfo is ColorEditViewInfo) {
				ColorBoxBounds = ((ColorEditViewInfo)viewInfo).ColorBoxBounds;
				ColorBoxBrush = ((ColorEditViewInfo)viewInfo).ColorBoxBrush;
			}
		}
		protected override void CalcCore(MouseButtons pressedButtons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore (pressedButtons, mousePosition, bounds, calcBrushes);
			// Other persistent types keep only the base layout.
			if(!(Persistent is PersistentColorEdit)) return;
			PersistentColorEdit In = (PersistentColorEdit)Persistent;
			Rectangle r = EditRect;
			ColorBoxBounds = Rectangle.Empty;
			ColorBoxFrame = null;
			if(In.IsIntValue) {
				if(In.ShowColorBox) {
					Color val = Color.Empty;
					// For example, an edit area 100 wide and 20 high gives a box at X+25, Y+3,
					// sized 50 by 14.
					ColorBoxBounds = new Rectangle(r.X + r.Width / 4, r.Y + 3, r.Width / 2, r.Height - 6);
					if(EditValue != null && EditValue != DBNull.Value) {
						try {
							// The value is read as a packed ARGB integer. If the cast fails, the
							// colour stays Color.Empty and the background brush is used.
							val = Color.FromArgb((int)EditValue);
						}
						catch {
							val = Color.Empty;
						}
					}
					if(val != Color.Empty) {
						ColorBoxBrush = DevExpress.XtraEditors.Controls.BrushSetCollection.GetItem(val).Normal.Brush;
					}
					else {
						ColorBoxBrush = Style.BackBrush;
					}
					// With an integer value the swatch replaces the text, so the text area is
					// emptied.
					EditRect = Rectangle.Empty;
					ColorBoxFrame = new Region(Rectangle.FromLTRB(
						r.X, r.Y, r.Right + 1, r.Bottom));
					ColorBoxFrame.Exclude(ColorBoxBounds);
				}
			}
			else {
				if(In.ShowColorBox) {
					ColorBoxBounds = new Rectangle(r.X + 3, r.Y + 3, 20, r.Height - 6);
					if(EditValue is Color && ((Color)EditValue) != Color.Empty) {
						ColorBoxBrush = DevExpress.XtraEditors.Controls.BrushSetCollection.GetItem(((Color)EditValue)).Normal. 
							Brush;
					}
					else
						if(EditValue is string) {
						try {
							ColorBoxBrush = DevExpress.XtraEditors.Controls.BrushSetCollection.GetItem(GetColorFromColorString((string)EditValue)).Normal.Brush;
						}
						catch {
							ColorBoxBrush = Style.BackBrush;
						}
					}
					else ColorBoxBrush = Style.BackBrush;

					// The 3-pixel inset, the 20-pixel box and a 1-pixel gap make up the 24 pixels
					// taken from the text area.
					EditRect.Width -= 24; EditRect.X += 24;
					ColorBoxFrame = new Region(Rectangle.FromLTRB(r.X, r.Y, EditRect.X, r.Bottom));
					ColorBoxFrame.Exclude(ColorBoxBounds);
				}
				
			}
		}


		/// <summary>
		/// Parses text in the form of the example below, reading the A=, R=, G= and B= fields. If
		/// any step throws, including FromArgb on a component outside 0–255, it falls back to
		/// Color.FromName. That fallback uses the text between the first '[' and the last
		/// character.
		/// </summary>
		private Color GetColorFromColorString(string colorString){
			try {
				//Eg. [Color: A=255, R=0, G=0, B=255]
				int start = colorString.IndexOf("A=",0) + 2;
				int length = colorString.IndexOf(",",start) - start;
				string sAlpha = colorString.Substring(start,length);
				start = colorString.IndexOf("R=",0) + 2;
				length = colorString.IndexOf(",",start) - start;
				string sRed = colorString.Substring(start,length);
				start = colorString.IndexOf("G=",0) + 2;
				length = colorString.IndexOf(",",start) - start;
				string sGreen = colorString.Substring(start,length);
				start = colorString.IndexOf("B=",0) + 2;
				length = colorString.IndexOf("]",start) - start;
				string sBlue = colorString.Substring(start,length);
				int red = int.Parse(sRed);
				int green = int.Parse(sGreen);
				int blue = int.Parse(sBlue);
				int alpha = int.Parse(sAlpha);
				return Color.FromArgb(alpha,red,green,blue);
			}
			catch {
				//[Color: DarkRed]
				colorString = colorString.Substring(colorString.IndexOf("[",0)+1,colorString.Length-colorString.IndexOf("[",0)-2);
				return Color.FromName(colorString);
			}
		}
	}
}
