/*
 * Wraps the single "transactionId" element and exposes its text as ElementValue. Its parent
 * creates it on demand through the parent constructor.
 */
using Core.Sys;

namespace Core.Data {
	[Sys.ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryTransactionIDDoc : Core.Sys.XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("transactionId");

		#region Constructors
		public JewelryTransactionIDDoc() : base(TAG_NAME) { }
		public JewelryTransactionIDDoc(JewelryTransactionIDDoc peer) : base(peer) { }
		public JewelryTransactionIDDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion
		/// <summary>
		/// Reads and writes the text of the element held by the base class, with no conversion or
		/// checks.
		/// </summary>
		public string ElementValue {
			get { return Element.Value; }
			set { Element.Value = value; }
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(JewelryTransactionIDDoc peer) { base.Assign(peer); }

	}
}
