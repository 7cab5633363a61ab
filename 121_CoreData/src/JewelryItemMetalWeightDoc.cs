/*
 * Wraps a single metalWeight element and passes its text through as a string; unlike the exact
 * metal weight, no numeric parsing happens here.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemMetalWeightDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemMetalWeightDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "metalWeight" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemMetalWeightDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemMetalWeightDoc( JewelryItemMetalWeightDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Binds to a parent under the metalWeight tag; used lazily by the setting document's
		/// MetalWeight property.
		/// </summary>
		public JewelryItemMetalWeightDoc( XactDoc parent )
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

		public void Assign( JewelryItemMetalWeightDoc peer )
		{
			base.Assign( peer );
		}
	}
}
