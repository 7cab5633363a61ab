using System.Diagnostics.CodeAnalysis;

using Ixrerio.Data.Res;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
{
	/// <summary>
	/// Exception document stores information regarding exceptions items and associalted information.
	/// </summary>
	///
	/// <example> Exception Item Scenario
	/// False construction budget includes framing labor that falls under the Residential Volume Builder exception.
	/// The Residential Volume Builder exception is taxable. 
	/// Document data for this item would be:
	///		This item is exceptioned
	///		Exception Name = Residential Volume Builder
	///		Taxable Flag = Yes
	///
	/// Exception is not taxable example
	///		Exception Name = Public Works
	///		Taxable Flag = No
	///
	/// Exception is taxable only portion in excess amount example; Local exception +$1000 to washington state exception
	///		Exception Name = Public Works
	///		Taxable Flag = Taxable only portion in excess amount
	///		Amount = 1000
	/// </example>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ExceptionDoc : XactDocContained
	{
		#region CLASS CONSTANTS

		// Exception Doc Tags
        private static readonly XMLTag TAG_NAME =   XMLTagStrings.GetTag("EXCEPTION");
        /// <summary>
        /// Key attribute; GetKey turns an empty value into null, so a document without a name has
        /// no key.
        /// </summary>
        private static readonly XMLTag ATTR_EXCEPTION_NAME =   XMLTagStrings.GetTag("exception");

        /// <summary>
        /// Threshold used only when Taxable is TaxableOnlyIf; IsExceptionMoreRestrictive compares
        /// it between two such exceptions.
        /// </summary>
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		/// <summary>
		/// Stored as one of the ATTR_VALUE_TAXABLE_OP_* strings, not as the enum number, so the
		/// stored text must keep matching those constants.
		/// </summary>
		private static readonly XMLTag ATTR_TAXABLE_OP = XMLTagStrings.GetTag("taxableOP");
        /// <summary>
        /// Stored as one of the ATTR_VALUE_PORTION_TAXABLE_* strings; any other text reads back as
        /// FullAmount.
        /// </summary>
        private static readonly XMLTag ATTR_PORTION_TAXABLE = XMLTagStrings.GetTag("portionTaxable");

        // Taxable Types Attribute Values
        private const string ATTR_VALUE_TAXABLE_OP_TAXABLE					= "Taxable";
        /// <summary>
        /// These strings are matched exactly and case-sensitively by the Taxable getter; changing
        /// one makes older stored data read as Taxable.
        /// </summary>
        private const string ATTR_VALUE_TAXABLE_OP_NOT_TAXABLE				= "NotTaxable";
        /// <summary>
        /// The spaces are part of the stored value, unlike the other two values.
        /// </summary>
        private const string ATTR_VALUE_TAXABLE_OP_TAXABLE_ONLY_IF			= "Taxable Only If";

        // Portion Taxable Type Attribute Values
		private const string ATTR_VALUE_PORTION_TAXABLE_FULL				= "Full";
		/// <summary>
		/// Matched exactly by the PortionTaxable getter; anything else falls back to FullAmount.
		/// </summary>
		private const string ATTR_VALUE_PORTION_TAXABLE_EXCESS				= "Excess";

		#endregion

		#region ENUMS

		/// <summary>
		/// This type control whether the exception is to be taxed in full or just the Amount
		/// </summary>
		public enum TaxableType
		{
			/// <summary>
			/// The exception will not be taxed.
			/// </summary>
			NotTaxable = 1,
			/// <summary>
			/// The exception will be fully taxed. This is the typical scenario.
			/// </summary>
			Taxable = 0,
			/// <summary>
			/// Only the portion of the exception above the specified amount will be taxed.
			/// </summary>
			TaxableOnlyIf = 2,
		}

		/// <summary>
		/// This type controls how to determine if the exception ammount is Taxable or not
		/// </summary>
		public enum PortionTaxableType
		{
			/// <summary>
			/// The full amount is taxable
			/// </summary>
			FullAmount = 0,
			/// <summary>
			/// Only the amount in excess (over) the specified amount is taxable
			/// </summary>
			OnlyAmountInExcess = 1,
		}

		#endregion

		/// <summary>
		/// Created lazily by ExceptionItems and dropped by DestroySubElements, so it is rebuilt on
		/// next access.
		/// </summary>
		private ExceptionItemsDoc				_exceptionItems;

		#region COSNTRUCTORS/DISPOSE FUNCTION

		/// <summary>
		/// Creates a <see cref="ExceptionDoc"/> document.
		/// </summary>
		public ExceptionDoc() : base( TAG_NAME )
		{
		}

		/// <summary>
		/// Creates a <see cref="ExceptionDoc"/> document object from a existing  <see cref="ExceptionDoc"/>.
		/// </summary>
		/// <param name="peer">The <see cref="ExceptionDoc"/> document that needs to be copied.</param>
		public ExceptionDoc(
			[NotNull] ExceptionDoc		peer ) : base( peer )
		{
		}

		#endregion

		#region OVERRIDE METHODS

		/// <summary>
		/// Returns the XML tag name.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#region METHODS

		/// <summary>
		/// Copies the attributes and the sub-objects from the passed in document.
		/// </summary>
		/// <param name="peer">The <see cref="ExceptionDoc"/> document that needs to be copied.</param>
		public void Assign(
			[NotNull] ExceptionDoc		peer )
		{
			// No extra state is copied here; _exceptionItems is left to be rebuilt lazily.
			base.Assign( peer );
		}

		#region VelroFenDoc Overrides

		/// <summary>
		/// Clear the list of exception items in the saved XML file
		/// </summary>
		protected override void DestroySubElements() 
		{
			// Only the cached wrapper is released; the next ExceptionItems read creates a fresh
			// ExceptionItemsDoc for this document.
			_exceptionItems = null;
		}

		#endregion


		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets or Sets the exception name for which the system should look into exception item list document.
		/// </summary>
		/// <value>
		/// Since the system works on a key based look-up mechanism, this exception name will be used as 
		/// the look up key. The user must have a exception list document with this name pre-defined. The format
        /// used is â€“ Locality: Exception Name - Invisible Exception Id
		/// </value>
		[ NotNull ]
		public string ExceptionName
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true ) ]
			get { return ReadString( ATTR_EXCEPTION_NAME ); }
			set { Write( ATTR_EXCEPTION_NAME, value ); }
		}

		/// <summary>
		/// Get or Set whether the exception item is to be taxed fully.
		/// </summary>
		/// <value>
		/// The <see cref="TaxableType"/> of the exception item; <see cref="TaxableType.Taxable"/> if not set.
		/// </value>
		public TaxableType Taxable
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true  ) ]
			get
			{
				string	val		= ReadString( ATTR_TAXABLE_OP );

				// A missing, empty or unknown value maps to Taxable, so the getter never throws on
				// bad data.
				switch( val )
				{
					case ATTR_VALUE_TAXABLE_OP_TAXABLE :			return TaxableType.Taxable;
					case ATTR_VALUE_TAXABLE_OP_NOT_TAXABLE :		return TaxableType.NotTaxable;
					case ATTR_VALUE_TAXABLE_OP_TAXABLE_ONLY_IF :	return TaxableType.TaxableOnlyIf;

					default :										return TaxableType.Taxable;
				}
			}
			// An enum value outside the three members writes nothing and leaves the previous
			// stored value.
			set
			{
				// Each member writes its matching string so the getter round-trips it.
				switch( value )
				{
					case TaxableType.Taxable :			Write( ATTR_TAXABLE_OP, ATTR_VALUE_TAXABLE_OP_TAXABLE ); break;
					case TaxableType.NotTaxable :		Write( ATTR_TAXABLE_OP, ATTR_VALUE_TAXABLE_OP_NOT_TAXABLE ); break;
					case TaxableType.TaxableOnlyIf :	Write( ATTR_TAXABLE_OP, ATTR_VALUE_TAXABLE_OP_TAXABLE_ONLY_IF ); break;
				}
			}
		}

		/// <summary>
		/// Gets or Set whether the exception item is to be taxed or not taxed fully or just the Amount
		/// </summary>
		/// <value>
		/// The <see cref="PortionTaxableType"/> of the exception item; <see cref="PortionTaxableType.FullAmount"/> if not set.
		/// </value>
		public PortionTaxableType PortionTaxable
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true  ) ]
			get
			{
				string	val		= ReadString( ATTR_PORTION_TAXABLE );
				switch( val )
				{
					case ATTR_VALUE_PORTION_TAXABLE_FULL :				return PortionTaxableType.FullAmount;
					case ATTR_VALUE_PORTION_TAXABLE_EXCESS :		return PortionTaxableType.OnlyAmountInExcess;

					// A missing or unrecognised value reads as FullAmount.
					default :												return PortionTaxableType.FullAmount;
				}
			}
			// An out-of-range enum value is ignored and the stored value is unchanged.
			set
			{
				switch( value )
				{
					case PortionTaxableType.FullAmount :		Write( ATTR_PORTION_TAXABLE, ATTR_VALUE_PORTION_TAXABLE_FULL ); break;
					case PortionTaxableType.OnlyAmountInExcess :	Write( ATTR_PORTION_TAXABLE, ATTR_VALUE_PORTION_TAXABLE_EXCESS ); break;
				}
			}
		}

		/// <summary>
		/// Gets or Sets the exception item list document.
		/// </summary>
		public ExceptionItemsDoc ExceptionItems
		{
			[ SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true ) ]
			get
			{
				// Lazy creation means the getter never returns null.
				if( _exceptionItems == null )
					_exceptionItems = new ExceptionItemsDoc( this );

				return _exceptionItems;
			}
			set
			{ 
                // Copies into the existing child instead of replacing the reference, so the child
                // keeps this document as its parent; the passed object is not kept.
                ExceptionItems.Assign( value );
			}
		}

		#endregion

		/// <summary>
		/// <see cref="ExceptionDoc"/> is identified by <see cref="ExceptionDoc.ExceptionName"/>.
		/// </summary>
		/// <returns>
		/// <see cref="ExceptionDoc.ExceptionName"/> if length is > 0 otherwise <see langword="null"/>.
		/// </returns>
		public override string GetKey()
		{
			// Empty name gives a null key; GetFromException-style lookups cannot find such a
			// document by key.
			return ( ExceptionName.Length == 0 ) ? (string) null : ExceptionName;
		}

		#region ATTRIBUTE PROPERTIES

		/// <summary>
		/// Gets or Set the exception amount to be used for determining if the item is taxable or only the passed in amount is taxable. 
		/// </summary>
		/// <value>
		/// Exception amount.
		/// </value>
		public double Amount
		{
			// Read through ReadDouble; the value only matters for TaxableOnlyIf exceptions.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDouble( ATTR_AMOUNT ); }
			set { Write( ATTR_AMOUNT, value ); }
		}

		#endregion

		/// <summary>
		/// Is the exception described in given doc more restrictive than this exception
		/// </summary>
		/// <param name="testDoc">Exception to test restriciteness against current exception</param>
		/// <returns><c>True</c> if test doc is more restrictive</returns>
        public bool IsExceptionMoreRestrictive(ExceptionDoc testDoc)
        {
            // With the same type, only TaxableOnlyIf has an ordering: a higher threshold taxes
            // less, e.g. 1000 vs 500 means the 1000 one wins.
            if (Taxable == testDoc.Taxable)
            {
                if (testDoc.Taxable == TaxableType.TaxableOnlyIf)
                    return (testDoc.Amount > Amount);
            }
            else if (Taxable == TaxableType.Taxable)
            {
                   // A fully taxable exception is replaced by a TaxableOnlyIf one; every other
                   // pairing, including anything involving NotTaxable, keeps the current
                   // exception.
                   if (testDoc.Taxable == TaxableType.TaxableOnlyIf)
                       return true;
            }

            // Equal types other than TaxableOnlyIf, and equal amounts, keep the current exception,
            // so the first match found stays.
            return false;
        }
    }
}
