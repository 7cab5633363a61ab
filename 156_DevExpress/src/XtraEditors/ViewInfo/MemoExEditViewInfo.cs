/*
 * Sizes a memo popup editor like the image editor: one font line tall and as wide as its main
 * image list's images. Its text is shown on one line.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;

	using DevExpress.XtraEditors;
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraEditors.Persistent;

	public class MemoExEditViewInfo : PopupViewInfo
	{

		public MemoExEditViewInfo(PersistentBaseEdit persistent) : base(persistent) {
		}
		/// <summary>
		/// Text height
		/// </summary>
		protected override int TextHeightByFont(int calculatedHeight)
		{
			return Style.Font.Height;
		}
		protected override Size CalcBestFitCore(Graphics g)
		{
			Size sz = base.CalcBestFitCore(g);
			sz.Width = ((PersistentMemoExEdit)Persistent).mainImages.ImageSize.Width;
			sz.Height = Math.Max(sz.Height, ((PersistentMemoExEdit)Persistent).mainImages.ImageSize.Height + 1);
			return sz;
		}
		protected override void SetDisplayText() {
			base.SetDisplayText();
			// Each carriage return and line feed becomes a space, so a CRLF pair shows as two
			// spaces.
			this.displayText = this.displayText.Replace('\r', ' ').Replace('\n', ' ');
		}
	}
}
