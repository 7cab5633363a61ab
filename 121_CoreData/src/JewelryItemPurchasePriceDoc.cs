/*
 * Wraps a single purchasePrice element and exposes its text as a decimal.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemPurchasePriceDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemPurchasePriceDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "purchasePrice" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemPurchasePriceDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemPurchasePriceDoc( JewelryItemPurchasePriceDoc peer )
			: base( peer )
		{
		}

		public JewelryItemPurchasePriceDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	decimal	ElementValue
		{
			get
			{
				// Empty or unparseable text reads as 0; parsing and the setter's ToString both use
				// the current culture, so 12.50m is stored as 12.50 and read back as 12.50.
				decimal t; if ( decimal.TryParse(Element.Value, out t) ) { return t; } return (0);
			}
			set
			{
				// Unlike the exact metal weight, zero is written as 0 rather than as empty text.
				Element.Value = value.ToString();
			}
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign( JewelryItemPurchasePriceDoc peer )
		{
			base.Assign( peer );
		}
	}
}
