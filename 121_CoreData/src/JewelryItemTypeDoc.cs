/*
 * Wraps a single type element and passes its text through unchanged as a string.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemTypeDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemTypeDoc : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "type" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemTypeDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemTypeDoc( JewelryItemTypeDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Binds to a parent under the type tag; the setting document builds one lazily on first
		/// Type access.
		/// </summary>
		public JewelryItemTypeDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	string	ElementValue
		{
			get
			{
				return this.Element.Value;
			}
			set
			{
				// Stored as given, with no validation.
				this.Element.Value = value;
			}
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign( JewelryItemTypeDoc peer )
		{
			base.Assign( peer );
		}
	}
}
