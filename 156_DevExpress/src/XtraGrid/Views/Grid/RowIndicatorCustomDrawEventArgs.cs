/*
 * Extends the row custom-draw arguments with an image index, indicator text and a read-only flag
 * saying whether a row indicator is drawn. ImageIndex and Text are settable by a handler.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
namespace DevExpress.XtraGrid.Views.Grid {
	public class RowIndicatorCustomDrawEventArgs :  RowCustomDrawEventArgs {
		private int imageIndex;
		private bool isRowIndicator;
		private string text;
		public RowIndicatorCustomDrawEventArgs(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, ViewStyle style, int rowHandle, int 
			imageIndex, bool isRowIndicator, string text) : base(graphics, bounds, style, rowHandle) {
			this.imageIndex = imageIndex;
			this.isRowIndicator = isRowIndicator;
			this.text = text;
		}
		public bool IsRowIndicator { get { return isRowIndicator; } }
		public int ImageIndex { 
			get { return imageIndex; } 
			set { 
				// Any negative input collapses to -1, so setting -5 stores -1, while zero and
				// above are kept.
				if(value < 0)
					value = -1;
				imageIndex = value; 
			} 
		}
		public string Text { get { return text; } set { text = value; } }
	}
}
