/*
 * Gives the memo editor a height from its line count. It also lets a layout ask how tall the text
 * needs to be at a given width.
 */
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ViewInfo {
	using System.Drawing;
	using DevExpress.XtraEditors;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.Persistent;

	public class MemoEditViewInfo : TextEditViewInfo, IHeightAdaptable {

		public MemoEditViewInfo(PersistentBaseEdit persistent) : base(persistent) {
		}
		/// <summary>
		/// Text height
		/// </summary>
		protected override int TextHeightByFont(int calculatedHeight)
		{
			// A positive LinesCount fixes the height at that many font lines; for example, 3 lines
			// at font height 13 give 39. Zero or less keeps the computed height.
			if (((PersistentMemoEdit)Persistent).LinesCount > 0) {
				return Style.Font.Height * ((PersistentMemoEdit)Persistent).LinesCount;
			}
			return calculatedHeight;
		}

		int IHeightAdaptable.CalcHeight(Graphics g, int width)
		{
			// Without a Graphics the text cannot be measured, so -1 is returned. Otherwise the
			// width is reduced by the border before measuring.
			if(g == null) return -1;
			Size s = new Size(width, 0);
			s = Persistent.BorderStyleTranslated.TransformSize(s, -BorderIndent);
			width = s.Width;
			s = CalcTextSize(g, width);
			return s.Height;
		}
	}
}
