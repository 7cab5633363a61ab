/*
 * Wraps a single caratWeight element that stores a decimal as text;
 * JewelryStoneItemDoc.CaratWeight reads and writes it.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryStoneCaratWeightDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("caratWeight");
		public JewelryStoneCaratWeightDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryStoneCaratWeightDoc(JewelryStoneCaratWeightDoc peer)
			: base(peer)
		{
		}

		public JewelryStoneCaratWeightDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public decimal ElementValue
		{
			get
			{
				// Text that decimal.TryParse rejects reads as 0. Both the parse and the setter's
				// ToString follow the current culture, so text written under one culture may read
				// back differently under another.
				decimal result;
			    if (decimal.TryParse(this.Element.Value, out result))
			    {
			        return result;
			    }
			    return 0.0M;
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

		public void Assign(JewelryStoneCaratWeightDoc peer)
		{
			base.Assign(peer);
		}
    }
}
