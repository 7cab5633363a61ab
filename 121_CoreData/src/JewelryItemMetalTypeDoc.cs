/*
 * Wraps a single metalType element and passes its text through unchanged as a string.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemMetalTypeDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemMetalTypeDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "metalType" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemMetalTypeDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemMetalTypeDoc( JewelryItemMetalTypeDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Binds to a parent under the metalType tag; the setting document calls this lazily from
		/// its MetalType property.
		/// </summary>
		public JewelryItemMetalTypeDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	string	ElementValue
		{
			get
			{
				return Element.Value;
			}
			set
			{
				// The value is stored without trimming or validation.
				Element.Value = value;
			}
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign( JewelryItemMetalTypeDoc peer )
		{
			base.Assign( peer );
		}
	}
}
