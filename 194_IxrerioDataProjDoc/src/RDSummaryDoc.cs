using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The summary element, wrapping a lazily created totals sub-element.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDSummaryDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		private static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "SUMMARY" );

		// dynamic

		private RDSummaryTotalsDoc _totals;

		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDSummaryDoc"/>.
		/// </summary>
		public RDSummaryDoc()
			: base( TAG_NAME )
		{
		}
		
        /// <summary>
        /// Copy constructor; the base copies the element state.
        /// </summary>
        public RDSummaryDoc( RDSummaryDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDSummaryDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDSummaryDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region methods
		//Added once for each constructor
		/// <summary>
		/// Assign values from the <paramref name="peer"/> to this instance.
		/// </summary>
		/// <param name="peer">An instance of the class that will have its values assigned to this instance.</param>
		public void Assign( RDSummaryDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// The cached totals wrapper is cleared before the base removes the children, so the next
		/// access of Totals creates a fresh one.
		/// </summary>
		protected override void DestroySubElements()
		{
			_totals = null;
			base.DestroySubElements();
		}
		#endregion methods

        #region properties
		/// <summary>
		/// Gets and sets the summary.
		/// </summary>
		public RDSummaryTotalsDoc Totals
		{
			// The getter never returns null, creating the totals child on first read. The setter
			// copies the given values into that child rather than replacing the reference.
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( null == _totals )
					_totals = new RDSummaryTotalsDoc( this );
				return _totals;
			}
			set { Totals.Assign( value ); }
		}

		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion properties
	}
}
