using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Replacement cost section of the combined form, owned by CombinedProofOfLoss.
	/// </summary>
	public class CombinedRCV_POL : XactDoc
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RCV_POL");

		private static readonly XMLTag ATTR_PARTIAL_PROOF = XMLTagStrings.GetTag("partialProof");
		private static readonly XMLTag ATTR_PARTIAL_PROOF_AMOUNT = XMLTagStrings.GetTag("partialProofAmount");
		private static readonly XMLTag ATTR_CHANGES = XMLTagStrings.GetTag("changes");
		private static readonly XMLTag ATTR_OTHER_INTEREST = XMLTagStrings.GetTag("otherInterest");
		private static readonly XMLTag ATTR_SUPP_CLAIM = XMLTagStrings.GetTag("suppClaim");
		private static readonly XMLTag ATTR_SUPP_CLAIM_AMOUNT = XMLTagStrings.GetTag("suppClaimAmount");
		private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");

		private static readonly XMLTag ATTR_FILED_UNITS = XMLTagStrings.GetTag("filedUnits");


		#region Construction

		public CombinedRCV_POL()
			: base(TAG_ID) { }
		public CombinedRCV_POL([NotNull] CombinedRCV_POL peer)
			: base(peer) { }
		public CombinedRCV_POL(
			[NotNull] XactDoc parent)
			: base(parent, TAG_ID) { }

		#endregion

		#region Schema

		/// <summary>
		/// Built once per instance and reused; maps the enum to stored strings and display
		/// resources.
		/// </summary>
		private EnumDbUIList<FiledUnitsEnum> _filedUnitsList;
		/// <summary>
		/// Lookup helper only, so it stays out of the schema.
		/// </summary>
		[SchemaMethod(
			ExcludeFromSchema = true
		)]
		public EnumDbUIList<FiledUnitsEnum> FiledUnitsList
		{
			get
			{
				// Stored values are "Days" and "Months"; renaming them breaks reading of saved
				// documents.
				if (this._filedUnitsList == null)
					this._filedUnitsList = new EnumDbUIList<FiledUnitsEnum>(
					default(FiledUnitsEnum), new[] {
					new EnumDbUI<FiledUnitsEnum>(FiledUnitsEnum.Days, "Days" , RS.CLMDOC_DAYS),
					new EnumDbUI<FiledUnitsEnum>(FiledUnitsEnum.Months, "Months", RS.CLMDOC_MONTHS),
				});
				return this._filedUnitsList;
			}
		}
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.BOOL,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public bool PartialProof
		{
			get
			{
				return ReadBool(ATTR_PARTIAL_PROOF);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF, value);
			}
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Money,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public double PartialProofAmount
		{
			get
			{
				return ReadDouble(ATTR_PARTIAL_PROOF_AMOUNT);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF_AMOUNT, value);
			}
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.String,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public string Changes
		{
			get
			{
				return ReadString(ATTR_CHANGES);
			}
			set
			{
				Write(ATTR_CHANGES, value);
			}
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.String,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public string OtherInterested
		{
			get
			{
				return ReadString(ATTR_OTHER_INTEREST);
			}
			set
			{
				Write(ATTR_OTHER_INTEREST, value);
			}
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Integer,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public int SuppClaim
		{
			get
			{
				// SuppClaim is an integer count, separate from the money value in SuppClaimAmount.
				return ReadInt(ATTR_SUPP_CLAIM);
			}
			set
			{
				Write(ATTR_SUPP_CLAIM, value);
			}
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Money,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public double SuppClaimAmount
		{
			get
			{
				return ReadDouble(ATTR_SUPP_CLAIM_AMOUNT);
			}
			set
			{
				Write(ATTR_SUPP_CLAIM_AMOUNT, value);
			}
		}

		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string Comments
		{
			get { return this.ReadEditorText(ATTR_COMMENTS); }
			set { this.WriteEditorText(ATTR_COMMENTS, value); }
		}

		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Enumerated,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public FiledUnitsEnum FiledUnits
		{
			// Enum goes through FiledUnitsList, so the XML holds the stored string rather than the
			// enum's number.
			get { return FiledUnitsList.GetEnumValue(this.ReadString(ATTR_FILED_UNITS)); }
			set { this.Write(ATTR_FILED_UNITS, FiledUnitsList.GetDbValue(value)); }
		}

		#endregion
	}

}
