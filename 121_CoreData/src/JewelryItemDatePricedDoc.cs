/*
 * Wraps a single date element, converting between XWDateTime and the stored text through
 * XWDateTime.FromDb and XWDateTime.ToDb; TAG_NAME fixes the element name for every constructor and
 * for EleTag.
 */
using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryItemDatePricedDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("datePriced");
		public JewelryItemDatePricedDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryItemDatePricedDoc(JewelryItemDatePricedDoc peer)
			: base(peer)
		{
		}

		public JewelryItemDatePricedDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public XWDateTime ElementValue
		{
			get
			{
			    // An element with no value reads as a default XWDateTime instead of calling FromDb
			    // with null.
			    if (this.Element.Value != null)
			    {
			        XWDateTime result = XWDateTime.FromDb(this.Element.Value);
			        return result;
			    }
			    return new XWDateTime();
			}
			set
			{
			    string dbDateFormat = XWDateTime.ToDb(value);
			    this.Element.Value = dbDateFormat;
			}
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JewelryItemDatePricedDoc peer)
		{
			base.Assign(peer);
		}
    }
}
