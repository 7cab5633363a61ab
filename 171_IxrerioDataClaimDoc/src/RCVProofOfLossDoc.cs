/*
 * Stores a replacement-cost proof-of-loss claim document as XML. Each input value is read and
 * written through the base class's typed helpers, keyed by a tag looked up once into a static
 * field. Most values are optional attributes; the two free-text values are optional child
 * elements. Two read-only properties derive amounts from the stored values, each floored at zero:
 * the actual-cash-value loss is repair cost minus depreciation, and the claim is that loss minus
 * deductibles. The document's own element tag is given to the base by the constructors and
 * returned by the EleTag override.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// RCV Proof of loss doc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RCVProofOfLossDoc : ProofOfLossDoc, Jalterel.Core.Project.ClaimDoc.IRCVProofOfLossDoc
	{
		/// <summary>
		/// Used both by the constructors and by EleTag, so the tag written on creation matches the
		/// one the class reports.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RCV_PROOF_OF_LOSS");
		internal static readonly XMLTag ATTR_OTHER_PERSON = XMLTagStrings.GetTag("otherPerson");
		internal static readonly XMLTag ATTR_CHANGES = XMLTagStrings.GetTag("changes");
		internal static readonly XMLTag ATTR_FULL_RCV = XMLTagStrings.GetTag("fullRCV");
		internal static readonly XMLTag ATTR_REPAIR_COST = XMLTagStrings.GetTag("repairCost");
		internal static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag("depr");
		internal static readonly XMLTag ATTR_DEDUCT = XMLTagStrings.GetTag("deductibles");
		internal static readonly XMLTag ATTR_NUM_DAYS = XMLTagStrings.GetTag("numDays");
		internal static readonly XMLTag ATTR_SUPP_CLAIM = XMLTagStrings.GetTag("suppClaim");
		internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
		internal static readonly XMLTag ATTR_COUNTY = XMLTagStrings.GetTag("county");
		internal static readonly XMLTag ATTR_LOSS_TYPE = XMLTagStrings.GetTag("lossType");
		internal static readonly XMLTag ATTR_VISITED = XMLTagStrings.GetTag("visited");
		public RCVProofOfLossDoc()
			: 
			base(TAG_NAME)
		{
		}

		/// <summary>
		/// Only static fields exist in this class, and every value lives in the XML the base holds,
		/// so no extra state needs copying here.
		/// </summary>
		public RCVProofOfLossDoc(RCVProofOfLossDoc peer)
			: 
			base(peer)
		{
		}

		/// <summary>
		/// Creates the document under a parent document with this document's element tag.
		/// </summary>
		public RCVProofOfLossDoc(XactDoc parent)
			: 
			base(parent, TAG_NAME)
		{
		}

		public string LossType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_LOSS_TYPE); }
			set { Write(ATTR_LOSS_TYPE, value); }
		}

		public Boolean VisitedBefore
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_VISITED); }
			set { Write(ATTR_VISITED, value); }
		}

		public string OtherPerson
		{
			// Stored as a child element through the editor-text helpers rather than as an
			// attribute; Changes below is stored the same way.
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return ReadEditorText(ATTR_OTHER_PERSON); }
			set { WriteEditorText(ATTR_OTHER_PERSON, value); }
		}

		public string Changes
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return ReadEditorText(ATTR_CHANGES); }
			set { WriteEditorText(ATTR_CHANGES, value); }
		}

		/// <summary>
		/// Stored only; neither derived amount below reads it.
		/// </summary>
		public Double FullReplacementCost
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_FULL_RCV); }
			set { Write(ATTR_FULL_RCV, value); }
		}

		public Double RepairCost
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_REPAIR_COST); }
			set { Write(ATTR_REPAIR_COST, value); }
		}

		public Double Depreciation
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEPR); }
			set { Write(ATTR_DEPR, value); }
		}

		/// <summary>
		/// Computed on every read and excluded from the schema, so it is never persisted. Example:
		/// repair 1200, depreciation 300 gives 900; with depreciation 1500 the result would be
		/// -300, which Math.Max turns into 0.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public Double ACVLoss
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return Math.Max(RepairCost - Depreciation, 0.0); }
		}

		public Double Deductibles
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCT); }
			set { Write(ATTR_DEDUCT, value); }
		}

		/// <summary>
		/// Builds on ACVLoss, so the zero floor applies at both steps. Example: repair 1200,
		/// depreciation 300, deductibles 1000 gives 900 - 1000 = -100, returned as 0. Neither
		/// SupplementalClaim nor FullReplacementCost enters this amount.
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		public Double ACVClaim
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return Math.Max(ACVLoss - Deductibles, 0.0); }
		}

		public int NumberOfDays
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_NUM_DAYS); }
			set { Write(ATTR_NUM_DAYS, value); }
		}

		public Double SupplementalClaim
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_SUPP_CLAIM); }
			set { Write(ATTR_SUPP_CLAIM, value); }
		}

		public string State
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_STATE); }
			set { Write(ATTR_STATE, value); }
		}

		public string County
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_COUNTY); }
			set { Write(ATTR_COUNTY, value); }
		}

		/// <summary>
		/// Returns the same tag the constructors pass to the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return RCVProofOfLossDoc.TAG_NAME; }
		}
	}
}
