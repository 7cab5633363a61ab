using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Container of RDAddressDoc entries; the base container handles adding and listing them.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDAddressesDoc : Core.Sys.XactDocContainer<RDAddressDoc>
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "ADDRESSES" );
		
		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDAddressesDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDAddressesDoc()
			: base( TAG_NAME )
		{
		}

        /// <summary>
        /// Copy constructor; the base copies the contained address elements.
        /// </summary>
        public RDAddressesDoc( RDAddressesDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDAddressesDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDAddressesDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region properties
		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion properties
    }
}
