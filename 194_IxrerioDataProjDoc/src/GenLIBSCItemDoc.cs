using System;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;
using Ixrerio.Data;



namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Definition for the derived LIDocItem class for flat fee documents.  Each
	/// instance of this class represents a single base service charge line item.
	/// Note that plsShared does not contain a GenLIItemDoc because it is unclear
	/// how to merge an approval of the delta without invoking incremental cost
	/// approval.
	/// </summary>
	///
	[ClassCertified( NoMonetaryCalculations = true )]
	public class GenLIBSCItemDoc : LIBSCItemDoc
	{

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
        public GenLIBSCItemDoc()
            : base()
        {
        }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		///
		/// <param name="peer">Peer instance of GenLIBSCItemDoc to be
		///		copied.</param>
		///
        public GenLIBSCItemDoc( GenLIBSCItemDoc peer )
            : base( peer )
        {
        }

		/// <summary>
		/// Constructor specifying the LIDocument as the parent.
		/// </summary>
		///
		/// <param name="parent">Parent LIDocument.</param>
		///
		public GenLIBSCItemDoc( XactDoc parent )
			: base( parent )
		{
		}

		#endregion Constructors


		#region Enums

		///
		/// <summary>
		/// BSC Applies Type. Replacement Base Service Charges have
		/// an AppliesType equal to N/A, post-renovation may have
		/// another applies type
		/// </summary>
		///
		public enum BSCAppliesType
		{
			/// <summary>
			/// The integer order is part of the schema, with 0 for N/A, 1 for No, 2 for Yes and 3
			/// for Factored In, so reordering or inserting members changes stored meanings.
			/// </summary>
			NotApplicable,
			No,
			Yes,
			FactoredIn
		}

		#endregion

		#region Xml Attributes

		/// <summary>
		/// The string matches the laborHours tag in LIGenItemDoc, but this is a separate field used
		/// on the base service charge element.
		/// </summary>
		internal static readonly XMLTag ATTR_LABOR_HOURS							= XMLTagStrings.GetTag( "laborHours" );
		internal static readonly XMLTag ATTR_IS_EXEMPT								= XMLTagStrings.GetTag( "isExempt" );
		internal static readonly XMLTag ATTR_IS_NON_OP								= XMLTagStrings.GetTag( "isNonOP" );
		internal static readonly XMLTag ATTR_APPLIES_TYPE							= XMLTagStrings.GetTag( "appliesType" );

		#endregion // Xml Attributes

		#region Value Attributes

		/// <summary>Hour(s) in Base Service Charge.</summary>
		///
		public double LaborHours
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_double
				, Documentation = "Base Service Charge hours."
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadDouble( ATTR_LABOR_HOURS );
			}
			set
			{
				Write( ATTR_LABOR_HOURS, value );
			}
		}


		/// <summary>
		/// Job Script Renovations Specific; Indicates whether overhead and
		/// profit must not be applied to this base service charge.
		/// </summary>
		///
		public bool IsNonOP
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Is Overhead and Profit not applied to this Base Sevice Charge?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_IS_NON_OP );
			}
			set
			{
				Write( ATTR_IS_NON_OP, value );
			}
		}


		/// <summary>
		/// Job Script Renovations Specific; Indicates whether tax must not be
		/// applied to this base service charge.
		/// </summary>
		///
		public bool IsExempt
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_xbool
				, Documentation = "Is this Base Sevice Charge tax exempt?"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				return ReadBool( ATTR_IS_EXEMPT );
			}
			set
			{
				Write( ATTR_IS_EXEMPT, value );
			}
		}


		/// <summary>
		/// Base Service Charges have an AppliesType equal to N/A, manually
		/// created BSCs may have
		/// another applies type
		/// </summary>
		///
		public BSCAppliesType AppliesType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute
				, TypeOfData = TypeOfData.type_integer
				, Documentation = "AppliesType.  \"0\" for N/A, \"1\" for No, \"2\" for Yes, \"3\" for Factored In"
				, Use = SchemaUsage.optional
				, RequiresReview = true )]
			get
			{
				// The stored int is cast straight to the enum without a range check, so a value
				// outside 0 to 3 comes back as an unnamed BSCAppliesType, and an absent attribute
				// becomes whatever ReadInt returns.
				return (BSCAppliesType) ReadInt( ATTR_APPLIES_TYPE );
			}
			set
			{
				// The value is stored as its integer, which is what the byteType schema documents.
				Write( ATTR_APPLIES_TYPE, (int)value );
			}
		}

		#endregion // Value Attributes


	} // class GenLIBSCItemDoc

}
