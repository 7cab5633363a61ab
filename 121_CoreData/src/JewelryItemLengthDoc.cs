/*
 * Wraps a single length element that stores an integer as text, parsing it on read and writing it
 * with ToString.
 */
using System;

using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryItemLengthDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("length");
		public JewelryItemLengthDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryItemLengthDoc(JewelryItemLengthDoc peer)
			: base(peer)
		{
		}

		public JewelryItemLengthDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public int ElementValue
		{
			get
			{
				// Text that Int32.TryParse rejects, such as empty text, "12.5" or a number beyond
				// Int32 range, reads as 0, so a stored 0 cannot be told apart from bad text.
				int result;
			    if (Int32.TryParse(this.Element.Value, out result))
			    {
			        return result;
			    }
			    return 0;
			}
			set
			{
			    this.Element.Value = value.ToString();
			}
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JewelryItemLengthDoc peer)
		{
			base.Assign(peer);
		}
    }
}
