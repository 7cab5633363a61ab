/*
 * Wraps a single purchasedInUK element and reads or writes its text as a bool, written as True or
 * False.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemPurchasedInUKDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemPurchasedInUKDoc : XactDoc
	{
		/// <summary>
		/// Public so the setting document's existence check can match child tags against it.
		/// </summary>
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "purchasedInUK" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemPurchasedInUKDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemPurchasedInUKDoc( JewelryItemPurchasedInUKDoc peer )
			: base( peer )
		{
		}

		public JewelryItemPurchasedInUKDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	bool	ElementValue
		{
			get
			{
				// Absent or unparseable text reads as false, indistinguishable from a stored
				// False.
				bool t; if ( bool.TryParse(Element.Value, out t) ) { return t; } return false;
			}
			set
			{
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

		public void Assign( JewelryItemPurchasedInUKDoc peer )
		{
			base.Assign( peer );
		}
	}
}
