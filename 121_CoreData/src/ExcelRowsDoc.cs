/*
 * Container element that groups a worksheet's rows, which ExcelWorksheetDoc.Rows creates with the
 * worksheet as its parent.
 */
using Core.Sys;

namespace Core.Data {
	public class ExcelRowsDoc : XactDocContainer<ExcelRowDoc> {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROWS");

		public ExcelRowsDoc()																		: base(TAG_NAME) { }
		public ExcelRowsDoc([NotNull] ExcelRowsDoc peer)											: base(peer) { }
		public ExcelRowsDoc([NotNull] XactDoc parent)												: base(parent, TAG_NAME) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }
	}
}
