/*
 * Extends BSServicesDoc into an NFIP fee schedule element that stores a fee type, as an integer in
 * nfipFeeType, and a fee amount in nfipFee.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = false )]
	public class BSNfipFeeScheduleDoc : BSServicesDoc, Jalterel.Core.Project.ClaimDoc.IBSNfipFeeScheduleDoc
	{
		/// <summary>
		/// Converts between the local NfipFeeType and the Jalterel one by casting the numeric
		/// value, so both enums must give each member the same number.
		/// </summary>
		Jalterel.Core.Project.NfipFeeType Jalterel.Core.Project.ClaimDoc.IBSNfipFeeScheduleDoc.FeeType { get { return (Jalterel.Core.Project.NfipFeeType)FeeType; } set { FeeType = (NfipFeeType)value; } }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "NFIP_FEE_SCHEDULE" );
		internal static readonly XMLTag ATTR_NFIP_FEE_TYPE = XMLTagStrings.GetTag( "nfipFeeType" );
		internal static readonly XMLTag ATTR_NFIP_FEE = XMLTagStrings.GetTag( "nfipFee" );
		#region constructors
		public BSNfipFeeScheduleDoc()
			: base( TAG_NAME )
		{
		}

		public BSNfipFeeScheduleDoc( [NotNull]BSNfipFeeScheduleDoc peer )
			: base( peer )
		{
		}

		public BSNfipFeeScheduleDoc( [NotNull]XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		#endregion constructors

		#region methods
		#endregion methods


		#region Attributes
		/// <summary>
		/// Stored as the enum's integer value; reading casts back without a check, so an integer
		/// that matches no member still comes back as an NfipFeeType value.
		/// </summary>
		public NfipFeeType FeeType
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return (NfipFeeType)ReadInt( ATTR_NFIP_FEE_TYPE );
			}
			set
			{
				Write( ATTR_NFIP_FEE_TYPE, (int)value );
			}
		}
		public double Fee
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Recurrance = Recurrance.One, Use = SchemaUsage.optional, RequiresReview=true  )]
			get
			{
				return ReadDouble( ATTR_NFIP_FEE );
			}
			set
			{
				Write( ATTR_NFIP_FEE, value );
			}
		}
		#endregion Attributes
	}
}
