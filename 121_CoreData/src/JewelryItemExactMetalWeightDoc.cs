/*
 * Wraps a single exactMetalWeight element and exposes its text as a decimal, with zero stored as
 * empty text.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemExactMetalWeightDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemExactMetalWeightDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "exactMetalWeight" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemExactMetalWeightDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemExactMetalWeightDoc( JewelryItemExactMetalWeightDoc peer )
			: base( peer )
		{
		}

		public JewelryItemExactMetalWeightDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	decimal	ElementValue
		{
			get
			{
				// Empty or unparseable text reads as 0m, so zero round-trips: 0 is written as
				// empty text and read back as 0.
				decimal t; if ( decimal.TryParse(Element.Value, out t) ) { return t; } return (0.0m);
			}
			set
			{
				// Decimal equality ignores scale, so 0.00m also writes empty text.
				Element.Value = value == new decimal(0) ? string.Empty : value.ToString();
			}
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign( JewelryItemExactMetalWeightDoc peer )
		{
			base.Assign( peer );
		}
	}
}
