/*
 * Wraps the single "contactEmailAddress" element and exposes its text as ElementValue. Its parent
 * creates it on demand through the parent constructor.
 */
using Core.Sys;

namespace Core.Data {
	[Sys.ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryContactEmailAddressDoc : Core.Sys.XactDoc {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("contactEmailAddress");

		#region Constructors
		public JewelryContactEmailAddressDoc() : base(TAG_NAME) { }
		public JewelryContactEmailAddressDoc(JewelryContactEmailAddressDoc peer) : base(peer) { }
		public JewelryContactEmailAddressDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion
		/// <summary>
		/// Reads and writes the text of the element held by the base class, with no conversion or
		/// checks or format validation.
		/// </summary>
		public string ElementValue {
			get { return Element.Value; }
			set { Element.Value = value; }
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(JewelryContactEmailAddressDoc peer) { base.Assign(peer); }

	}
}
