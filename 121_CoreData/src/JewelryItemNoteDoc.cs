/*
 * Wraps a single note element whose text is read and written as a plain string with no conversion.
 * TAG_NAME fixes the element name used by the constructors and by EleTag.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryItemNoteDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("note");
		public JewelryItemNoteDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryItemNoteDoc(JewelryItemNoteDoc peer)
			: base(peer)
		{
		}

		public JewelryItemNoteDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public string ElementValue
		{
			get
			{
				return this.Element.Value;
			}
			set
			{
			    this.Element.Value = value;
			}
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JewelryItemNoteDoc peer)
		{
			base.Assign(peer);
		}
    }
}
