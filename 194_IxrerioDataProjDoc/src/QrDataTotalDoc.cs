/*
 * Represents one TOTAL element of subtotal data: which subtotal it is, its RCV, depreciation and
 * ACV amounts, and an integer reason. The two static helpers translate between a reason number and
 * resource text, and the meaning of the number depends on the subtotal type. GetKey returns the
 * type's integer value as text.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Container for Quick Revise subtotal data
	/// </summary>
	public partial class QrDataTotalDoc : XactDocContained
	{
		#region Construction	

		public QrDataTotalDoc() : base(TAG_NAME) {}
		public QrDataTotalDoc( QrDataTotalDoc peer ) : base( peer ) {}

		#region Schema

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "TOTAL" );
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag( "idNum" );
		/// <summary>
		/// Stored as the enum's integer value; any integer read back is cast without checking.
		/// </summary>
		public QRDataResultType ID
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return (QRDataResultType)ReadInt( ATTR_ID ); }
			set { Write( ATTR_ID, (int)value ); }
		}

		static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag( "rcv" );
		public double RCV
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDouble( ATTR_RCV ); }
			set { Write( ATTR_RCV, value ); }
		}

		static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag( "dep" );
		public double Depreciation
		{
			[SchemaMethod(		SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDouble( ATTR_DEPRECIATION ); }
			set { Write( ATTR_DEPRECIATION, value ); }
		}

		static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag( "acv" );
		public double ACV
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadDouble( ATTR_ACV ); }
			set { Write( ATTR_ACV, value ); }
		}

		/// <summary>
		/// Holds reason the subtotal changed 
		/// </summary>
		static readonly XMLTag ATTR_REASON = XMLTagStrings.GetTag( "reason" );
		/// <summary>
		/// A raw integer whose meaning depends on ID. The helpers below read it as a BSC, sales
		/// tax, overhead or profit reason enum.
		/// </summary>
		public int Reason
		{
			[SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
							Use = SchemaUsage.required, RequiresReview = true )]
			get { return ReadInt( ATTR_REASON ); }
			set { Write( ATTR_REASON, value ); }
		}

		#endregion

		#endregion
		#region Public Method(s)

		/// <returns>the subtotal type as key value</returns>
		public override string GetKey() { return ((int)ID).ToString(); }

		public string GetReasonDescription()
		{
			return GetSubtotalReasonDesc( ID, Reason );
		}

		/// <summary>
		/// Picks the reason enum that fits type, casts reason to it and returns the matching
		/// resource string. For example, a Profit total with a reason equal to ProfitModification
		/// yields RS.QR_PROFIT_MODIFICATION. Each type's EstimateChanges maps to the same shared
		/// string, RS.QR_EST_CHANGES.
		/// </summary>
		public static string GetSubtotalReasonDesc( QRDataResultType type, int reason )
		{
			switch( type )
			{
				case QRDataResultType.BSC:
				{
					switch( (QRBSCReasonType)reason )
					{
						case QRBSCReasonType.BSCModification:
							return RS.QR_BSC_MODIFICATION;
						case QRBSCReasonType.EstimateChanges:
							return RS.QR_EST_CHANGES;
					}
					break;
				}
				case QRDataResultType.SalesTax:
				{
					switch( (QRSalesTaxReasonType)reason )
					{
						case QRSalesTaxReasonType.SalesTaxModification:
							return RS.QR_SALES_TAX_MODIFICATION;
						case QRSalesTaxReasonType.EstimateChanges:
							return RS.QR_EST_CHANGES;
					}
					break;
				}
				case QRDataResultType.Overhead:
				{
					switch( (QROverHeadReasonType)reason )
					{
						case QROverHeadReasonType.OverheadModification:
							return RS.QR_OVERHEAD_MODIFICATION;
						case QROverHeadReasonType.EstimateChanges:
							return RS.QR_EST_CHANGES;
					}
					break;
				}
				case QRDataResultType.Profit:
				{
					switch( (QRProfitReasonType)reason )
					{
						case QRProfitReasonType.ProfitModification:
							return RS.QR_PROFIT_MODIFICATION;
						case QRProfitReasonType.EstimateChanges:
							return RS.QR_EST_CHANGES;
					}
					break;
				}

			}
			// Reached for any other result type, or for a reason that is not one of the two values
			// handled for its type.
			return string.Empty;
		}

		/// <summary>
		/// Works in reverse of GetSubtotalReasonDesc: it compares desc exactly against the resource
		/// strings for the given type and returns the matching enum value as an integer. A
		/// description produced by GetSubtotalReasonDesc therefore maps back to the same reason for
		/// every pair handled there. Because RS.QR_EST_CHANGES is shared, the type decides which
		/// EstimateChanges value comes back.
		/// </summary>
		public static int GetSubtotalReasonValue( QRDataResultType type, string desc )
		{
			switch( type )
			{
				case QRDataResultType.BSC:
				{
					if( desc == RS.QR_BSC_MODIFICATION )
						return (int)QRBSCReasonType.BSCModification;
					else if( desc == RS.QR_EST_CHANGES )
						return (int)QRBSCReasonType.EstimateChanges;
					break;
				}
				case QRDataResultType.SalesTax:
				{
					if( desc == RS.QR_SALES_TAX_MODIFICATION )
						return (int)QRSalesTaxReasonType.SalesTaxModification;
					else if( desc == RS.QR_EST_CHANGES )
						return (int)QRSalesTaxReasonType.EstimateChanges;
					break;
				}
				case QRDataResultType.Overhead:
				{
					if( desc == RS.QR_OVERHEAD_MODIFICATION )
						return (int)QROverHeadReasonType.OverheadModification;
					else if( desc == RS.QR_EST_CHANGES )
						return (int)QROverHeadReasonType.EstimateChanges;
					break;
				}
				case QRDataResultType.Profit:
				{
					if( desc == RS.QR_PROFIT_MODIFICATION )
						return (int)QRProfitReasonType.ProfitModification;
					else if( desc == RS.QR_EST_CHANGES )
						return (int)QRProfitReasonType.EstimateChanges;
					break;
				}

			}
			// 0 is returned for an unhandled type or for text that matches neither string.
			return 0;
		}
		#endregion
	}
}
