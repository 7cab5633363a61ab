/*
 * Holds the text editor's layout: the text rectangle inside the border, the password masking or
 * case conversion of the display text, and the two-color drawing parameters for incremental
 * search. Offset, Assign, Compare and hit testing all include the text rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.ViewInfo {
	public class TextEditViewInfo : BaseEditViewInfo {
		/// <summary>
		/// Declared with new, so this field hides the base class member of the same name.
		/// </summary>
		public new bool IsTextBoxActive = false;
		public Rectangle EditRect = Rectangle.Empty;
		protected MultiColorDrawStringParams matchedStringParams = null;
		public MultiColorDrawStringParams MatchedStringParams {
			get { return matchedStringParams; }
		}
		protected override void OffsetCore(int x, int y) {
			base.OffsetCore(x, y);
			EditRect.Offset(x, y);
		}
		public override string ToString() {
			return base.ToString() + " EditRect: " + EditRect.ToString();
		}
		
		protected override void SetDisplayText () { 
			base.SetDisplayText ();
			PersistentTextEdit properties = Persistent as PersistentTextEdit;
			// A password character replaces every character, keeping the length. For example,
			// "secret" becomes six mask characters. Casing applies only when no password character
			// is set.
			if (properties.PasswordChar != '\0') 
				displayText = new string(properties.PasswordChar, displayText.Length);
			else {
				switch (properties.CharacterCasing) {
					case CharacterCasing.Upper :
						displayText = displayText.ToUpper();						
						break;
					case CharacterCasing.Lower :
						displayText = displayText.ToLower();						
						break;
				}
			}
		}

		public TextEditViewInfo(PersistentBaseEdit persist) : base(persist) {
			isSupportIncrementalSearch = true;
		}
		protected override void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore(buttons, mousePosition, bounds, calcBrushes);
			// EditRect must be set before the search parameters and the focus rect, because both
			// use it.
			EditRect = this.Persistent.BorderStyleTranslated.TransformRectangle(bounds, BorderIndent);
			// The matched prefix keeps the normal colors and the rest is highlighted. Example:
			// display "Paris" with match "Pa" gives ranges (0,2) and (2,3). Without a match the
			// parameters are cleared to null.
			if (IsSupportIncrementalSearch && MatchedString.Length > 0) {
				matchedStringParams = new MultiColorDrawStringParams();
				matchedStringParams.Font = Style.Font;
				matchedStringParams.Text = DisplayText;
				matchedStringParams.Bounds = EditRect;
				matchedStringParams.BackBrush = Style.BackBrush;
				matchedStringParams.Format = new StringFormat(Style.StrFormat);
				matchedStringParams.Ranges = new CharacterRangeWithFormat[] {
				   new CharacterRangeWithFormat(0, MatchedString.Length, Style.ForeBrush, Style.BackBrush),
				   new CharacterRangeWithFormat(MatchedString.Length, DisplayText.Length - MatchedString.Length, SystemBrushes.HighlightText, SystemBrushes.Highlight)
				};
			} else matchedStringParams = null;
			CalcFocusRect(EditRect);
		}
		/// <summary>
		/// Points inside the text rectangle are reported as Editor; any other point is resolved by
		/// the base hit test.
		/// </summary>
		public override ObjectType HitTestInfo(int x, int y) {
			if (EditRect.Contains(x, y))
				return ObjectType.Editor;
			return base.HitTestInfo (x, y);
		}

		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign(viewInfo);
			TextEditViewInfo vi = viewInfo as TextEditViewInfo;
			if (vi != null) {
				EditRect = vi.EditRect;
				IsTextBoxActive = vi.IsTextBoxActive;
				// The parameters object is shared, not copied.
				matchedStringParams = vi.MatchedStringParams;
			}
		}	
	
		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool res = base.Compare(viewInfo);
			TextEditViewInfo info2 = viewInfo as TextEditViewInfo;
			if (info2 != null && (info2.EditRect != EditRect || 
				info2.DisplayText != DisplayText || info2.IsTextBoxActive != IsTextBoxActive)) {
				// Both the old and the new text rectangles are added to the update region, so a
				// moved text area is repainted at both positions.
				if (UpdateRegion != null) {
					UpdateRegion.Union(info2.EditRect);
					UpdateRegion.Union(this.EditRect);
				}
				res = false;
			}
			return res;
		}		
	}
}
