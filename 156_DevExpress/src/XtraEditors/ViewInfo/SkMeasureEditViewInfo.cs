/*
 * Adjusts the popup view info for a measure editor. Text height comes directly from the font
 * height. The best-fit width is taken from the image list's image size, and the best-fit height is
 * at least one pixel more than the image height.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.About;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Calc;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.NewCalc;
using DevExpress.Skins.Info;
using DevExpress.Skins.XtraForm;
using DevExpress.XtraEditors.Internal;

namespace DevExpress.XtraEditors.ViewInfo {
	public class SkMeasureEditViewInfo : PopupViewInfo {
		public SkMeasureEditViewInfo(PersistentBaseEdit persistent) : base(persistent) {
		}
		
		/// <summary>
		/// The height passed in is ignored; the style font height is always returned.
		/// </summary>
		protected override int TextHeightByFont(int calculatedHeight) {
			return Style.Font.Height;
		}
		
		protected override Size CalcBestFitCore(Graphics g) {
			Size sz = base.CalcBestFitCore(g);
			PersistentSkMeasureEdit properties = Persistent as PersistentSkMeasureEdit;
			// The base width is replaced, not widened. Only the height keeps the larger of the
			// text-based and image-based values.
			sz.Width = properties.mainImages.ImageSize.Width;
			sz.Height = Math.Max(sz.Height, properties.mainImages.ImageSize.Height+1);
			return sz;
		}
		
		protected override void SetDisplayText() { 
			base.SetDisplayText ();
		}
	}
}
