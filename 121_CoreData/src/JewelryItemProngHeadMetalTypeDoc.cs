/*
 * Wraps a single prongHeadMetalType element and passes its text through unchanged as a string that
 * may be null.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemProngHeadMetalTypeDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemProngHeadMetalTypeDoc : XactDoc
	{
		/// <summary>
		/// Public static, so other code can refer to this element's tag without building a wrapper.
		/// </summary>
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "prongHeadMetalType" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemProngHeadMetalTypeDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemProngHeadMetalTypeDoc( [NotNull] JewelryItemProngHeadMetalTypeDoc peer )
			: base( peer )
		{
		}

		public JewelryItemProngHeadMetalTypeDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		/// <summary>
		/// Marked CanBeNull, so callers must handle a null result from the element text.
		/// </summary>
		[CanBeNull]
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

		public void Assign( [NotNull] JewelryItemProngHeadMetalTypeDoc peer )
		{
			base.Assign( peer );
		}
	}
}
