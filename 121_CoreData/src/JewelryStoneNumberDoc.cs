/*
 * Wraps a single number element that stores an integer as text; JewelryStoneItemDoc.Number reads
 * and writes it.
 */
using System;

using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryStoneNumberDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("number");
		public JewelryStoneNumberDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryStoneNumberDoc(JewelryStoneNumberDoc peer)
			: base(peer)
		{
		}

		public JewelryStoneNumberDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public int ElementValue
		{
			get
			{
				// Empty or non-integer text, or a value beyond Int32 range, makes TryParse fail,
				// and the getter then returns 0; "7" reads as 7, "7.0" reads as 0.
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

		public void Assign(JewelryStoneNumberDoc peer)
		{
			base.Assign(peer);
		}
    }
}
