/*
 * Defines a history entry that holds one reports element and a visited flag, and the container
 * element listing such entries. Unlike the receipts entry, the reports child is created without a
 * parent and then bound to the XML tree by the getter. DestroySubElements drops the cache, so the
 * next access repeats that step.
 */
using Core.Sys;

namespace Core.Data.SollaTro{
	public partial class ReportsHistoryEntryDoc:BaseHistoryEntryDoc{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPORTS_ENTRY");
	  	private static readonly XMLTag VISITED = XMLTagStrings.GetTag("VISITED");
		private ReportsDoc _reports;

		public ReportsHistoryEntryDoc():base(TAG_NAME) {
		}
			
		public ReportsHistoryEntryDoc(ReportsHistoryEntryDoc peer):base(peer) {
		}

		public ReportsDoc Reports {
			[SchemaMethod(
				SchemaType=SchemaType.Element,
				Recurrance=Recurrance.One,
				RequiresReview=true
			)]
			get {
				if (_reports == null) {
					_reports = new ReportsDoc();
					// If GetFirstChildCheckTag returns false, the new reports element is appended
					// as this entry's child, so a first read can add an element to the document.
					if(!GetFirstChildCheckTag(_reports)) {
						AppendChild(_reports);
					}
				}
				return _reports;
			}
			set {
				Reports.Assign(value);
			}
		}

		protected override XMLTag EleTag{
			get{ return TAG_NAME; }
		}

		public bool Visited{
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadBool(VISITED);
			}
			set {
				Write(VISITED,value);
			}
		}
		public void Assign(ReportsHistoryEntryDoc peer) {
			base.Assign(peer);
		}

		protected override void DestroySubElements() {
			base.DestroySubElements();
			_reports = null;
		}
	}
	
	
	public partial class ReportsHistoryDoc:XactDocContainer<ReportsHistoryEntryDoc> {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPORTS_HISTORY");
		public ReportsHistoryDoc():base(TAG_NAME) {
		}
		public ReportsHistoryDoc(XactDoc parent):base(parent, TAG_NAME) {
		}
		public ReportsHistoryDoc(ReportsHistoryDoc peer):base(peer) {
		}
		protected override XMLTag EleTag{
			get{ return TAG_NAME; }
		}

		public void Assign(ReportsHistoryDoc peer) {
			base.Assign(peer);
		}
	}
}
