/*
 * Container element that groups the cells of one row, which ExcelRowDoc.Cells creates with the row
 * as its parent.
 */
using Core.Sys;

namespace Core.Data {
	public class ExcelCellsDoc : XactDocContainer<ExcelCellDoc> {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CELLS");

		public ExcelCellsDoc()																		: base(TAG_NAME) { }
		public ExcelCellsDoc([NotNull] ExcelCellsDoc peer)											: base(peer) { }
		public ExcelCellsDoc([NotNull] XactDoc parent)												: base(parent, TAG_NAME) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }
	}
}
