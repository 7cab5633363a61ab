/*
 * Wraps a single description element and passes its text through unchanged as a string, with no
 * parsing or defaulting.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemDescriptionDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemDescriptionDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "description" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemDescriptionDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemDescriptionDoc( JewelryItemDescriptionDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Binds the wrapper to a parent document under the description tag; the setting document
		/// builds one this way on first access.
		/// </summary>
		public JewelryItemDescriptionDoc( XactDoc parent )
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

		public void Assign( JewelryItemDescriptionDoc peer )
		{
			base.Assign( peer );
		}
	}
}
