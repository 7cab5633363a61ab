using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// One coverage entry with its name, id, type and deductible. The deductible is only stored
	/// here, never calculated, which matches NoMonetaryCalculations.
	/// </summary>
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDCoverageDoc : Core.Sys.XactDocContained
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "COVERAGE" ),
			ATTR_DEDUCT = Core.Sys.XMLTagStrings.GetTag( "deductible" ),
			ATTR_COVERAGE_NAME = Core.Sys.XMLTagStrings.GetTag( "coverageName" ),
			ATTR_COVERAGE_TYPE = Core.Sys.XMLTagStrings.GetTag( "coverageType" );
		/// <summary>
		/// The id tag is private, unlike the other attribute tags, so only this class reads or
		/// writes it.
		/// </summary>
		private static readonly Core.Sys.XMLTag 
			ATTR_ID = Core.Sys.XMLTagStrings.GetTag( "id" );

        #endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDCoverageDoc"/>.
		/// </summary>
		//Added once for each constructor
		public RDCoverageDoc()
			: base( TAG_NAME )
		{
		}

        public RDCoverageDoc( RDCoverageDoc peer )
			: base( peer )
		{
		}

		#endregion constructors

        #region properties
		
        
		/// <summary>
		/// Gets and sets the deductible money value.
		/// </summary>
		public double Deductible
		{
			// Monetary value with 2 fraction digits and a maximum of 999999999.99; the value is
			// held as a double, so the schema limits decide what validates.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required,
											 MaxInclusive = 999999999.99, FractionDigits = 2, Documentation = "Deductible for this coverage", RequiresReview=true)]
			get { return ReadDouble( ATTR_DEDUCT ); }
			set { Write( ATTR_DEDUCT, value ); }
		}
		
		
		/// <summary>
		/// Gets and sets the name of the coverage (i.e. Structure, Contents, etc.)
		/// </summary>
        public string CoverageName
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
				MaxLength = 500, Documentation = "The coverage name.", RequiresReview=true)]
			get { return ReadString( ATTR_COVERAGE_NAME ); }
			set { Write( ATTR_COVERAGE_NAME, value ); }
		}


		/// <summary>
		/// Gets and sets the ID for this coverage.
		/// </summary>
        public int CoverageID
		{
			// Required integer id of this coverage.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required,
	            Documentation = "ID for this coverage.", RequiresReview=true)]
			get { return ReadInt( ATTR_ID ); }
			set { Write( ATTR_ID, value ); }
		}

		/// <summary>
		/// Gets and sets the enumerated type of this coverage.
		/// </summary>
		public CovBaseType CoverageType
		{
			// Per the documentation text, 0 is structural, 1 is other structures and 2 is
			// contents; the value is stored as the enum's integer.
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required,
				Documentation = "The type of coverage. \"0\" means structural, \"1\" means other structures, \"2\" means contents.", RequiresReview=true)]
			get { return (CovBaseType)ReadInt( ATTR_COVERAGE_TYPE ); }
			// WriteEmptyIsSig keeps the default value 0 (structural) in the output rather than
			// treating it as empty.
			set { WriteEmptyIsSig( ATTR_COVERAGE_TYPE, (int)value ); }
		}


		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion properties
		
	}
}
