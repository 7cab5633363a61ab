/*
 * Defines a history entry that carries one receipts element, and the container element that holds
 * a list of such entries. The entry builds its receipts wrapper on first access and keeps it
 * cached until DestroySubElements clears it, while both classes copy from peers through their base
 * Assign.
 */
using Core.Sys;

namespace Core.Data.SollaTro{
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ReceiptsHistoryEntryDoc:BaseRequestResponseHistoryEntryDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPTS_ENTRY");

		private ReceiptsDoc _receipts;

		public ReceiptsHistoryEntryDoc():base(TAG_NAME) {
		}

		public ReceiptsHistoryEntryDoc(ReceiptsHistoryEntryDoc peer):base(peer) {
		}

		public ReceiptsDoc Receipts {
			[SchemaMethod(
				SchemaType=SchemaType.Element,
				Recurrance=Recurrance.One,
				RequiresReview=true
			)]
			get {
				// Built on first read with this entry as parent, then reused on later reads.
				return _receipts = _receipts ?? new ReceiptsDoc(this);
			}
			set {
				// Setting copies the value into the cached child through Assign instead of
				// replacing the reference.
				Receipts.Assign(value);
			}
		}


		protected override XMLTag EleTag{
			get{ return TAG_NAME; }
		}

		public void Assign(ReceiptsHistoryEntryDoc peer) {
			base.Assign(peer);
		}


		protected override void DestroySubElements() {
			base.DestroySubElements();
			_receipts=null;
		}
	}
	
	
	public partial class ReceiptsHistoryDoc:XactDocContainer<ReceiptsHistoryEntryDoc> {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RECEIPTS_HISTORY");
		public ReceiptsHistoryDoc():base(TAG_NAME) {
		}
		public ReceiptsHistoryDoc(XactDoc parent):base(parent, TAG_NAME) {
		}
		public ReceiptsHistoryDoc(ReceiptsHistoryDoc peer):base(peer) {
		}
		protected override XMLTag EleTag{
			get{ return TAG_NAME; }
		}

		public void Assign(ReceiptsHistoryDoc peer) {
			base.Assign(peer);
		}
	}
}
