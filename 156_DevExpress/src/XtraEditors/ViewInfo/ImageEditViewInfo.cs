/*
 * Sizes an image popup editor. The text height is one font line, and the best fit is as wide as
 * the main image list's images and at least one pixel taller than them.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;

	using DevExpress.XtraEditors;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.Persistent;

	public class ImageEditViewInfo : PopupViewInfo
	{
		public ImageEditViewInfo(PersistentBaseEdit persistent) : base(persistent) {
		}
		/// <summary>
		/// Text height
		/// </summary>
		protected override int TextHeightByFont(int calculatedHeight)
		{
			// Ignores the height the base computed.
			return Style.Font.Height;
		}
		protected override Size CalcBestFitCore(Graphics g)
		{
			Size sz = base.CalcBestFitCore(g);
			sz.Width = ((PersistentImageEdit)Persistent).mainImages.ImageSize.Width;
			sz.Height = Math.Max(sz.Height, ((PersistentImageEdit)Persistent).mainImages.ImageSize.Height + 1);
			return sz;
		}
	}
}
