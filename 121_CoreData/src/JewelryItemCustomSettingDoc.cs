/*
 * Wraps a single customSetting element and reads or writes its text as a bool, parsed on read and
 * written as True or False.
 */
using Core.Sys;


namespace Core.Data
{
	/// <summary>
	/// 	JewelryItemCustomSettingDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryItemCustomSettingDoc : XactDoc
	{
		/// <summary>
		/// Public so the setting document can match child tag names against it without building
		/// this wrapper.
		/// </summary>
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "customSetting" );

		#region Constructors & Destructor -----------------------------------------

		public JewelryItemCustomSettingDoc()
			: base( TAG_NAME )
		{
		}

		public JewelryItemCustomSettingDoc( [NotNull] JewelryItemCustomSettingDoc peer )
			: base( peer )
		{
		}

		public JewelryItemCustomSettingDoc( [NotNull] XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		#endregion

		public	bool	ElementValue
		{
			get
			{
				// Missing or unparseable text reads as false, the same result as a stored False.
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

		public void Assign( [NotNull] JewelryItemCustomSettingDoc peer )
		{
			base.Assign( peer );
		}
	}
}
