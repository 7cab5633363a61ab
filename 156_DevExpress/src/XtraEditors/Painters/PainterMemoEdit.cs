/*
 * Draws memo text from the top-left of the edit rectangle with one shared StringFormat.
 */
namespace DevExpress.XtraEditors.Painters {
	using System;
	using System.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	public class PainterMemoEdit : PainterTextEdit {
		/// <summary>
		/// Static and shared by every instance; trimming adds an ellipsis, and HotkeyPrefix None
		/// shows '&amp;' literally.
		/// </summary>
		static StringFormat memoStringFormat;
		static PainterMemoEdit() {
			memoStringFormat = new StringFormat();
			memoStringFormat.Trimming = StringTrimming.EllipsisCharacter;
			memoStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			memoStringFormat.Alignment = StringAlignment.Near;
			memoStringFormat.LineAlignment = StringAlignment.Near;
		}
		#region PaintEditor
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			// Null text is drawn as an empty string.
			vi.Style.DrawString(g, vi.DisplayText == null ? String.Empty : vi.DisplayText, vi.EditRect,
				vi.Style.Font, vi.ForeBrush, memoStringFormat);
		}
		#endregion
	}
}
