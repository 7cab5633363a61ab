/*
 * Carries a row handle and its preview text; the handle is fixed after construction, while a
 * handler may replace the text through PreviewText.
 */
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public class CalcPreviewTextEventArgs : EventArgs {
		private int rowHandle;
		private string previewText;
		public CalcPreviewTextEventArgs(int rowHandle, string previewText) {
			this.rowHandle = rowHandle;
			this.previewText = previewText;
		}
		public int RowHandle { get { return rowHandle; } }
		public string PreviewText { get { return previewText; } set { previewText = value; } }
	}
}
