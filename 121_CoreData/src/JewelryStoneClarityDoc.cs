/*
 * Wraps a single clarity element whose text is read and written as a plain string with no
 * conversion. TAG_NAME fixes the element name used by the constructors and by EleTag.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryStoneClarityDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("clarity");
		public JewelryStoneClarityDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryStoneClarityDoc(JewelryStoneClarityDoc peer)
			: base(peer)
		{
		}

		public JewelryStoneClarityDoc(XactDoc parent)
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

		public void Assign(JewelryStoneClarityDoc peer)
		{
			base.Assign(peer);
		}
    }
}
