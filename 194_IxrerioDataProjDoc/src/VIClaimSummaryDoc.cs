/*
 * Represents the claim summary element: flags, text fields and a last-viewed date stored as
 * attributes, plus four child sections for the detail list, notes, risk review and subrogation.
 * Attribute properties read and write through the base on every access. Each child section is
 * wrapped on its first get and cached in a private field, with this document as its parent.
 * Setting a section passes the given document to Assign on that cached wrapper instead of
 * replacing the field. DestroySubElements drops the cached wrappers so the next access builds them
 * again.
 */
using Core.Sys;
using System;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SystemDoc;
namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class VIClaimSummaryDoc : XactDoc
	{
		/// <summary>
		/// Being internal, the element name is visible to other types in this assembly.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VI_CLAIM_SUMMARY");
		private static readonly XMLTag ATTR_DRAFT_REQUEST = XMLTagStrings.GetTag("draftRequest");
		private static readonly XMLTag ATTR_SUPPLEMENT_ESTIMATE = XMLTagStrings.GetTag("supplementEst");
		private static readonly XMLTag ATTR_ADDITIONAL_PAYEE = XMLTagStrings.GetTag("addlPayee");
		private static readonly XMLTag ATTR_LIEN_HOLDER = XMLTagStrings.GetTag("lienHolder");
		private static readonly XMLTag ATTR_SECOND_LIEN_HOLDER = XMLTagStrings.GetTag("secondLienHolder");
		private static readonly XMLTag ATTR_RISK_REVIEW_SEEN = XMLTagStrings.GetTag("riskReviewSeen");
		private static readonly XMLTag ATTR_SUBROGATION_SEEN = XMLTagStrings.GetTag("subrogationSeen");
		private static readonly XMLTag ATTR_SALVAGE_SEEN = XMLTagStrings.GetTag("salvageSeen");
		private static readonly XMLTag ATTR_NO_RISK_REVIEW = XMLTagStrings.GetTag("noRiskReview");
		private static readonly XMLTag ATTR_NO_SUBROGATION = XMLTagStrings.GetTag("noSubrogation");
		private static readonly XMLTag ATTR_NO_SALVAGE = XMLTagStrings.GetTag("noSalvage");
		private static readonly XMLTag ATTR_FOOD_LOSS_ONLY_CLAIM = XMLTagStrings.GetTag("foodLossOnlyClaim");
		private static readonly XMLTag ATTR_LAST_VIEWED_DATE = XMLTagStrings.GetTag("lastViewedDate");
		private static readonly XMLTag ATTR_DETAIL_NOTES = XMLTagStrings.GetTag("detailNotes");
		private static readonly XMLTag ATTR_RR_COMMENTS = XMLTagStrings.GetTag("riskReviewComments");
		/// <summary>
		/// Stored with inverted meaning; the AutoUpdate property exposes its negation. It is
		/// internal like TAG_NAME, so other code in the assembly can address the raw attribute.
		/// </summary>
		internal static readonly XMLTag ATTR_DO_NOT_AUTO_UPDATE = XMLTagStrings.GetTag("doNotAutoUpdate");
		/// <summary>
		/// Cached child wrappers stay null until their property is first read, and
		/// DestroySubElements resets them to null.
		/// </summary>
		private VIClaimSummaryDetailsDoc _claimSummaryDetails;
		private VINoteDoc _notes;
		private PropertyRiskCategoriesDoc _riskReview;
		private VISubrogationDoc _subrogation;
		/// <summary>
		/// Never returns null, because the getter creates the wrapper on first use. The NotNull
		/// marker depends on this.
		/// </summary>
		[NotNull]
		public VIClaimSummaryDetailsDoc ClaimSummaryDetails
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._claimSummaryDetails == null)
					this._claimSummaryDetails = new VIClaimSummaryDetailsDoc(this);
				return this._claimSummaryDetails;
			}
			// Assigns into the existing wrapper, creating it first through the getter if needed.
			// References obtained earlier from the getter therefore keep pointing at the same
			// object.
			set
			{
				this.ClaimSummaryDetails.Assign((XactDoc) value);
			}
		}
		public VINoteDoc Notes
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._notes == null)
					this._notes = new VINoteDoc(this);
				return this._notes;
			}
			set
			{
				this.Notes.Assign((XactDoc) value);
			}
		}
		public PropertyRiskCategoriesDoc RiskReview
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._riskReview == null)
					this._riskReview = new PropertyRiskCategoriesDoc(this);
				return this._riskReview;
			}
			set
			{
				this.RiskReview.Assign(value);
			}
		}
		public VISubrogationDoc Subrogation
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._subrogation == null)
					this._subrogation = new VISubrogationDoc(this);
				return this._subrogation;
			}
			set
			{
				this.Subrogation.Assign((XactDoc) value);
			}
		}
		/// <summary>
		/// DraftRequest and SupplementEstimate are independent flags with schema default 0, read
		/// and written unchanged.
		/// </summary>
		public bool DraftRequest
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_DRAFT_REQUEST);
			}
			set
			{
				this.Write(ATTR_DRAFT_REQUEST, value);
			}
		}
		public bool SupplementEstimate
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_SUPPLEMENT_ESTIMATE);
			}
			set
			{
				this.Write(ATTR_SUPPLEMENT_ESTIMATE, value);
			}
		}
		public string AdditionalPayee
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_ADDITIONAL_PAYEE);
			}
			set
			{
				this.Write(ATTR_ADDITIONAL_PAYEE, value);
			}
		}
		public string LienHolder
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_LIEN_HOLDER);
			}
			set
			{
				this.Write(ATTR_LIEN_HOLDER, value);
			}
		}
		public string SecondLienHolder
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_SECOND_LIEN_HOLDER);
			}
			set
			{
				this.Write(ATTR_SECOND_LIEN_HOLDER, value);
			}
		}
		/// <summary>
		/// The Seen and No flags come in pairs for risk review, subrogation and salvage. Each is
		/// its own attribute, and nothing in this class keeps a pair consistent.
		/// </summary>
		public bool RiskReviewSeen
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_RISK_REVIEW_SEEN);
			}
			set
			{
				this.Write(ATTR_RISK_REVIEW_SEEN, value);
			}
		}
		public bool SubrogationSeen
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_SUBROGATION_SEEN);
			}
			set
			{
				this.Write(ATTR_SUBROGATION_SEEN, value);
			}
		}
		public bool SalvageSeen
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_SALVAGE_SEEN);
			}
			set
			{
				this.Write(ATTR_SALVAGE_SEEN, value);
			}
		}
		public bool NoRiskReview
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_NO_RISK_REVIEW);
			}
			set
			{
				this.Write(ATTR_NO_RISK_REVIEW, value);
			}
		}
		public bool NoSubrogation
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_NO_SUBROGATION);
			}
			set
			{
				this.Write(ATTR_NO_SUBROGATION, value);
			}
		}
		public bool NoSalvage
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_NO_SALVAGE);
			}
			set
			{
				this.Write(ATTR_NO_SALVAGE, value);
			}
		}
		public bool FoodLossOnlyClaim
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_FOOD_LOSS_ONLY_CLAIM);
			}
			set
			{
				this.Write(ATTR_FOOD_LOSS_ONLY_CLAIM, value);
			}
		}
		/// <summary>
		/// Optional date attribute, read with ReadDateTime as an XWDateTime and written back with
		/// the same type.
		/// </summary>
		public XWDateTime LastViewedDate
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadDateTime(ATTR_LAST_VIEWED_DATE);
			}
			set
			{
				this.Write(ATTR_LAST_VIEWED_DATE, value);
			}
		}
		public string DetailNotes
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_DETAIL_NOTES);
			}
			set
			{
				this.Write(ATTR_DETAIL_NOTES, value);
			}
		}
		public string RiskReviewComments
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_RR_COMMENTS);
			}
			set
			{
				this.Write(ATTR_RR_COMMENTS, value);
			}
		}
		/// <summary>
		/// Exposes the inverse of the stored doNotAutoUpdate attribute. For example, setting
		/// AutoUpdate = true writes false to doNotAutoUpdate. A stored 0, which is the declared
		/// default, reads back as AutoUpdate true.
		/// </summary>
		public bool AutoUpdate
		{
			[SchemaMethod(Default="0", RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return !this.ReadBool(ATTR_DO_NOT_AUTO_UPDATE);
			}
			set
			{
				this.Write(ATTR_DO_NOT_AUTO_UPDATE, !value);
			}
		}
		public VIClaimSummaryDoc() : 
				base(VIClaimSummaryDoc.TAG_NAME)
		{
		}
		public VIClaimSummaryDoc(VIClaimSummaryDoc peer) : 
				base(peer)
		{
		}
		public VIClaimSummaryDoc(XactDoc parent) : 
				base(parent, VIClaimSummaryDoc.TAG_NAME)
		{
		}
		/// <summary>
		/// Clears the four cached child wrappers, so later property reads construct fresh ones
		/// bound to this document. Any new child section with a cached field must also be cleared
		/// here, or its getter keeps returning the old wrapper.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._claimSummaryDetails = null;
			this._notes = null;
			this._riskReview = null;
			this._subrogation = null;
		}
	}
}
