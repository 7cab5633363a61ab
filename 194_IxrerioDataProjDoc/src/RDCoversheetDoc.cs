using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The cover sheet element, holding the estimate facts, addresses, phones and an optional
	/// opening statement.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDCoversheetDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "COVERSHEET" ),
			ATTR_OPEN_STMT = Core.Sys.XMLTagStrings.GetTag( "OPENING_STATEMENT" );

		// dynamic

		private RDEstimateInfoDoc _estimateInfo;
		/// <summary>
		/// These fields cache sub-element wrappers created on first access; DestroySubElements
		/// clears them.
		/// </summary>
		private RDAddressesDoc _addresses;
		private RDPhonesDoc _phones;

		#endregion declarations
        #region constructors
		/// <summary>
		/// Construct a <see cref="RDCoversheetDoc"/>.
		/// </summary>
		public RDCoversheetDoc()
			: base( TAG_NAME )
		{
		}
		
        public RDCoversheetDoc( RDCoversheetDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDCoversheetDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDCoversheetDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region properties
		
        /// <summary>
		/// Gets and sets the Estimate Info.
		/// </summary>
		public RDEstimateInfoDoc EstimateInfo
		{
			// The getter never returns null: the first read creates the sub-element under this
			// cover sheet.
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( null == _estimateInfo )
					_estimateInfo = new RDEstimateInfoDoc( this );
				return _estimateInfo;
			}
			// The setter copies the given values into the existing child instead of replacing the
			// reference, so the cached wrapper stays bound to this parent.
			set { EstimateInfo.Assign( value ); }
		}

		/// <summary>
		/// Gets and sets the addresses .
		/// </summary>
		public RDAddressesDoc Addresses
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( null == _addresses )
					_addresses = new RDAddressesDoc( this );
				return _addresses;
			}
			set { Addresses.Assign( value ); }
		}

		/// <summary>
		/// Gets and sets the phones.
		/// </summary>
		public RDPhonesDoc Phones
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true )]
			get
			{
				if( null == _phones )
					_phones = new RDPhonesDoc( this );
				return _phones;
			}
			set { Phones.Assign( value ); }
		}
		
		/// <summary>
		/// The opening statement for the coversheet.
		/// </summary>
		public string OpeningStatement
		{
			// Rich text of up to 32767 characters, held as an optional sub-element.
			[SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, MaxLength = 32767, Recurrance = Recurrance.ZeroToOne, Documentation = "The opening statement.", RequiresReview=true)]
			get { return ReadEditorText( ATTR_OPEN_STMT ); }
			set { WriteEditorText( ATTR_OPEN_STMT, value ); }
		}


		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion properties
		
		#region methods
		
		//Added once for each constructor
		/// <summary>
		/// Assign values from the <paramref name="peer"/> to this instance.
		/// </summary>
		/// <param name="peer">An instance of the class that will have its values assigned to this instance.</param>
		public void Assign( RDCoversheetDoc peer )
		{
			base.Assign( peer );
		}
		/// <summary>
		/// The cached wrappers are dropped before the base discards the child elements, so no later
		/// getter hands back a wrapper for a removed element; the next access builds a fresh one.
		/// </summary>
		protected override void DestroySubElements()
		{
			_estimateInfo = null;
			_addresses = null;
			_phones = null;
			base.DestroySubElements();
		}
		#endregion methods
	}
}
