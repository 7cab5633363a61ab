using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	//*************************************************************************************
	//
	// RDPayTrackTotals
	//
	//*************************************************************************************
	/// <summary>
	/// Declaration and implementation of the RDPayTrackTotals.
	/// </summary>
	///
    public class RDPayTrackTotals : XactDoc
	{
		//---------------------------------------------------------------------------------
		#region Private Members

		static private readonly XMLTag	TAG_NAME	 				= XMLTagStrings.GetTag( "PT_TOTALS" );
        /// <summary>
        /// ALE paid is a double amount and NumPmts is an int count, both held as attributes on the
        /// PT_TOTALS element.
        /// </summary>
        static private readonly XMLTag	ATTR_ALE_PAID		        = XMLTagStrings.GetTag( "ptALEPaid" );
        static private readonly XMLTag	ATTR_NUM_PMTS		        = XMLTagStrings.GetTag( "ptNumPmts" );
		#endregion // Private Members


		/////////////////////////////////////////
		//
		// Methods
		//


		//---------------------------------------------------------------------------------
		#region Constructors

		///
		/// <summary>
		/// Default Constructor for RDPayTrackTotals.
		/// </summary>
		///
        public RDPayTrackTotals() : base( TAG_NAME )
		{
		}

		///
		/// <summary>
		/// Copy constructor for RDPayTrackTotals.
		/// </summary>
		///
        public RDPayTrackTotals( RDPayTrackTotals peer )
            : base( peer )
		{
		}
		
		///
		/// <summary>
		/// A constructor for basing RDPayTrackTotals with a 
		/// parent XactDoc and doc's xml tag name.
		/// </summary>
		///
        public RDPayTrackTotals( XactDoc parent ) : base( parent, TAG_NAME ) { }

		#endregion // Constructors


		//---------------------------------------------------------------------------------
		#region Core Overrides

		///
		/// <summary>
		/// Destroy any sufficiently complex sub-elements to isolate long wait on
		/// garbage collection.
		/// </summary>
		///
		protected override void DestroySubElements()
		{
			// This override releases the payments container but does not call
			// base.DestroySubElements, unlike LIGenItemDoc.
			_payments = null;
		}

		#endregion Core Overrides


		//---------------------------------------------------------------------------------
		#region Payment

		private RDPayTrackPaymentsDoc _payments;

		/// <summary>
		/// Accessor for embedded items.
		/// </summary>
		///
        public RDPayTrackPaymentsDoc Payments
		{
			[SchemaMethod( SchemaType = SchemaType.Element
				, Recurrance = Recurrance.ZeroToMany
				, RequiresReview = true )]
			get
			{
				// The payments container is created lazily with this document as its parent, so
				// Payments never returns null.
				if ( _payments == null )
				{
					_payments = new RDPayTrackPaymentsDoc( this );
				}
				return _payments;
			}
			set
			{
				// The setter copies into the existing container through Assign instead of
				// replacing it, which keeps the parent link made in the getter.
				Payments.Assign( value );
			}
		}
		#endregion Item

		//---------------------------------------------------------------------------------
		#region Value Attributes

        ///
        /// <summary>
        /// ALE paid.
        /// </summary>
        ///
        public double ALEPaid
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute
                , TypeOfData = TypeOfData.type_double
                , Use = SchemaUsage.optional
                , Documentation = "Total amount of ALE paid."
                , RequiresReview = true )]
            get
            {
                return ReadDouble( ATTR_ALE_PAID );
            }
            set
            {
                Write( ATTR_ALE_PAID, value );
            }
        }

        ///
		/// <summary>
		/// Number of non-voided payments in history.
		/// </summary>
		///
		public int NumPmts
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_integer
				, Use = SchemaUsage.optional
				, Documentation = "Number of non-voided payments."
				, RequiresReview = true )]
			get
			{
				// The count covers only non-voided payments, so it is not the number of entries in
				// Payments.
				return ReadInt( ATTR_NUM_PMTS );
			}
			set
			{
				Write( ATTR_NUM_PMTS, value );
			}
		}

		#endregion Value Attributes



	} // RDPayTrackTotals

}
