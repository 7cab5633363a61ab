/*
 * Container of worksheets that ExcelReportDoc.Sections creates with the report as its parent. It
 * also carries a title attribute.
 */
using Core.Sys;

namespace Core.Data {
	public class ExcelWorkSheetsDoc : XactDocContainer<ExcelWorksheetDoc> {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SECTIONS");
		internal static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");

		public ExcelWorkSheetsDoc() : base(TAG_NAME) { }
		/// <summary>
		/// The cast selects the base container copy constructor for the peer.
		/// </summary>
		public ExcelWorkSheetsDoc([NotNull] ExcelWorkSheetsDoc peer) : base((XactDocContainer<ExcelWorksheetDoc>)peer) { }
		public ExcelWorkSheetsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		
		public string Title { get { return ReadString(ATTR_TITLE); } set { Write(ATTR_TITLE, value); } }
	}
}
