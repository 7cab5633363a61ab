/*
 * Wraps a single purchaseDate element and converts its text to and from XWDateTime through
 * XWDateTime.FromDb and ToDb.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemPurchaseDateDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemPurchaseDateDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "purchaseDate" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemPurchaseDateDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemPurchaseDateDoc( JewelryItemPurchaseDateDoc peer )
			: base( peer )
		{
		}

		public JewelryItemPurchaseDateDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	XWDateTime	ElementValue
		{
			get
			{
				// Null text gives a new default XWDateTime instead of calling FromDb; any non-null
				// text, including empty, is passed to FromDb.
				if( Element.Value != null ) { XWDateTime t = XWDateTime.FromDb( Element.Value ); return ( t ); } return new XWDateTime();
			}
			set
			{
				// The element holds the ToDb string form, so the raw XML carries that format
				// rather than a display date.
				string tmp = XWDateTime.ToDb( value ); Element.Value = tmp;
			}
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign( JewelryItemPurchaseDateDoc peer )
		{
			base.Assign( peer );
		}
	}
}
