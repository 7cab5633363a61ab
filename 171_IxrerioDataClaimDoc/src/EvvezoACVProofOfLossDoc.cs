/*
 * Extends the ACV proof of loss with repair cost, depreciation, deductibles and building and
 * contents ACV figures, all stored as attributes of a fixed element, and derives the net claim
 * from them. RepairCost and Depreciation feed ACVLoss. NetAmtClaimed then subtracts Deductibles
 * from ACVLoss and caps the result by the inherited CoverageAmt, which depends on the blanket,
 * building and contents amounts of the base class. Every derived property is recomputed on each
 * read and is excluded from the schema.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;
namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Document class to reflect an ACV Proof of Loss Document
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class EvvezoACVProofOfLossDoc : ACVProofOfLossDoc, Jalterel.Core.Project.ClaimDoc.IEvvezoACVProofOfLossDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EVVEZO_ACV_PROOF_OF_LOSS");

		internal static readonly XMLTag ATTR_BLDG_ACV = XMLTagStrings.GetTag( "buildingACV");
		internal static readonly XMLTag ATTR_CNTS_ACV = XMLTagStrings.GetTag( "contentsACV");
		internal static readonly XMLTag ATTR_DEDUCT = XMLTagStrings.GetTag( "deductibles");
		internal static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag( "depr");
		internal static readonly XMLTag ATTR_REPAIR_COST = XMLTagStrings.GetTag( "repairCost");
		internal static readonly XMLTag ATTR_LOSS_TYPE = XMLTagStrings.GetTag( "lossType");
		internal static readonly XMLTag ATTR_VISITED = XMLTagStrings.GetTag( "visited");

		/// <summary>
		/// Create.
		/// </summary>
		public EvvezoACVProofOfLossDoc() : base(TAG_NAME)
		{
			// Empty.
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public EvvezoACVProofOfLossDoc([NotNull] EvvezoACVProofOfLossDoc peer) : base (peer)
		{
			// Empty.
		}

		/// <summary>
		/// Create an ACV doc in the specified element of the parent.
		/// </summary>
		/// <param name="parent">The Parent Doc</param>
		public EvvezoACVProofOfLossDoc( [NotNull] XactDoc parent) : base( parent, TAG_NAME)
		{
			// Empty.
		}
		
		#region SCHEMA REFLECTION
		public string LossType { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadString( ATTR_LOSS_TYPE); } set { Write( ATTR_LOSS_TYPE, value); } }
		public bool VisitedBefore { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_VISITED); } set { Write( ATTR_VISITED, value); } }
		#endregion
		
		/// <summary>
		/// The loss is floored at zero, so depreciation beyond the repair cost yields no negative
		/// loss. For example, 8000 repair and 9000 depreciation give max(-1000, 0) = 0.
		/// </summary>
		[MethodCertified]
		public double ACVLoss { [SchemaMethod(ExcludeFromSchema=true)] get {double result = RepairCost - Depreciation;  return Math.Max(result, 0.0d); } }
		
		/// <summary>
		/// Adds the stored building and contents ACV figures. Neither ACVLoss nor NetAmtClaimed
		/// reads this sum.
		/// </summary>
		[MethodCertified]
		public double AllPropertyACV{
			[SchemaMethod(ExcludeFromSchema=true)]
			get{return BuildingACV+ContentsACV;}
		}

		public double BuildingACV{[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get{return ReadDouble(ATTR_BLDG_ACV);} set{Write(ATTR_BLDG_ACV, value);}}

		public double ContentsACV{[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get{return ReadDouble(ATTR_CNTS_ACV);} set{Write(ATTR_CNTS_ACV, value);}}
		
		/// <summary>
		/// A single combined deductible amount, subtracted from ACVLoss in NetAmtClaimed.
		/// </summary>
		public double Deductibles {[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble(ATTR_DEDUCT); } set { Write(ATTR_DEDUCT, value); } }
		
		public double Depreciation{[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get {return ReadDouble(ATTR_DEPR);} set{Write(ATTR_DEPR, value);}}
		
		[MethodCertified]
		public double NetAmtClaimed{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// Worked example: repair 10000 and depreciation 2500 give an ACVLoss of 7500. Less
				// 1000 in deductibles leaves 6500, and with a CoverageAmt of 5000 the result is
				// 5000. Deductibles above 7500 bring the result to 0.
				double result = ACVLoss-Deductibles;
				//Clamp to be at least zero
				result = Math.Max(result, 0d);
				//Clamp to be at most the coverage amount
				result = Math.Min(result, CoverageAmt);
				// The coverage cap is applied after the zero floor, so the cap decides the result
				// whenever it is below the floored amount.
				return result;
			}}
		
		public double RepairCost{[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble(ATTR_REPAIR_COST);} set{Write(ATTR_REPAIR_COST, value);}}

		/// <summary>
		/// Always reports the fixed tag, so the tag the base class stores from its constructor is
		/// not the one this type reports.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
	}
}
