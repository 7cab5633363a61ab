using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Abstract container of RDCoverageDoc entries; a concrete subclass supplies the actual report
    /// section.
    /// </summary>
    [Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public abstract class RDCoveragesDoc : Core.Sys.XactDocContainer<RDCoverageDoc>
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "COVERAGES" );

		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDCoveragesDoc"/>.
		/// </summary>
		//Added once for each constructor
		protected RDCoveragesDoc()
			: base( TAG_NAME )
		{
		}

        /// <summary>
        /// The constructors are protected because the class is abstract; subclasses chain through
        /// them.
        /// </summary>
        protected RDCoveragesDoc( RDCoveragesDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDCoveragesDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        protected RDCoveragesDoc( Core.Sys.XactDoc parent )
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
