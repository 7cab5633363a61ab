/*
 * Wraps a single price element that stores a decimal as text, parsing it on read and writing it
 * with ToString.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryItemPriceDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("price");
		public JewelryItemPriceDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryItemPriceDoc(JewelryItemPriceDoc peer)
			: base(peer)
		{
		}

		public JewelryItemPriceDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public decimal ElementValue
		{
			get
			{
				// Text that decimal.TryParse rejects reads as 0. Parsing and the setter's ToString
				// both use the current culture, so the same stored text can yield different values
				// under different cultures.
				decimal result;
			    if (decimal.TryParse(this.Element.Value, out result))
			    {
			        return result;
			    }
			    return 0M;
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

		public void Assign(JewelryItemPriceDoc peer)
		{
			base.Assign(peer);
		}
    }
}
