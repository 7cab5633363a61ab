/*
 * Base class for proof-of-loss forms whose XML element name is chosen per instance. Each
 * constructor records the tag in _tagID and EleTag returns it, so one class can serve several
 * forms as well as subclasses such as CombinedProofOfLoss. The properties are thin wrappers over
 * the inherited read and write helpers: short values go in attributes and longer texts in
 * editor-text child elements. Only the parent constructor writes a default, setting
 * AttachedSpecifications when that attribute is missing.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ProofOfLossDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IProofOfLossDoc
	{
		/// <summary>
		/// The field is readonly, so the element name set at construction cannot change for the
		/// life of the instance.
		/// </summary>
		private readonly XMLTag _tagID;

		/// <summary>
		/// These tags are internal so related classes in the assembly can address the attributes
		/// directly. The partialProof name is also used by the combined sections, but on their own
		/// elements.
		/// </summary>
		internal static readonly XMLTag ATTR_AGAINST = XMLTagStrings.GetTag("insuredAgainst");
		internal static readonly XMLTag ATTR_CAUSE = XMLTagStrings.GetTag("causeOfLoss");
		internal static readonly XMLTag ATTR_DISCLAIMER = XMLTagStrings.GetTag("disclaimer");
		internal static readonly XMLTag ATTR_INTRSTS = XMLTagStrings.GetTag("interests");
		internal static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
		internal static readonly XMLTag ATTR_OCCPNCY = XMLTagStrings.GetTag("occupancy");
		internal static readonly XMLTag ATTR_PART_AMT = XMLTagStrings.GetTag("partialAmt");
		internal static readonly XMLTag ATTR_PART_PROOF = XMLTagStrings.GetTag("partialProof");
		internal static readonly XMLTag ATTR_TO = XMLTagStrings.GetTag("toWhom");
		internal static readonly XMLTag ATTR_ADDITIONAL_INTEREST = XMLTagStrings.GetTag("hasAdditionalInterest");
		internal static readonly XMLTag ATTR_ATTACHED_SPECIFICATIONS = XMLTagStrings.GetTag("attachedSpecifications");
		internal static readonly XMLTag ATTR_FILING = XMLTagStrings.GetTag("filing");

		#region Construction

		/// <summary>
		/// The string form converts the name to an XMLTag and chains to the tag constructor, so
		/// both paths store the same value in _tagID.
		/// </summary>
		public ProofOfLossDoc([NotNull] string tag)
			: this(XMLTagStrings.GetTag(tag)) { }
		/// <summary>
		/// Creates a free-standing node; unlike the parent form, it applies no
		/// AttachedSpecifications default.
		/// </summary>
		public ProofOfLossDoc(XMLTag tag) : base(tag) { this._tagID = tag; }
		public ProofOfLossDoc([NotNull] ProofOfLossDoc peer)
			: base(peer) { this._tagID = peer.EleTag; }
		public ProofOfLossDoc(
			[NotNull] XactDoc parent,
			[NotNull] string tag)
			: this(parent, XMLTagStrings.GetTag(tag)) { }
		public ProofOfLossDoc([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{
			this._tagID = tag;
			// Specifications count as attached unless the form says otherwise: the default is
			// written only when the attribute is absent, so a stored false survives a reload.
			if (!AttributeExists(ATTR_ATTACHED_SPECIFICATIONS))
				this.AttachedSpecifications = true;
		}

		#endregion

		#region Schema

		/// <summary>
		/// The editor-text members are element-typed in the schema with Recurrance.One, so each is
		/// a single child element rather than an attribute.
		/// </summary>
		[NotNull]
		public string CauseOfLoss
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_CAUSE); }
			set { this.WriteEditorText(ATTR_CAUSE, value); }
		}
		[NotNull]
		public string Comments
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_NOTES); }
			set { this.WriteEditorText(ATTR_NOTES, value); }
		}
		[NotNull]
		public string Disclaimer
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_DISCLAIMER); }
			set { this.WriteEditorText(ATTR_DISCLAIMER, value); }
		}
		[NotNull]
		public string InsuredAgainst
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadString(ATTR_AGAINST); }
			set { this.Write(ATTR_AGAINST, value); }
		}
		[NotNull]
		public string Interests
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_INTRSTS); }
			set { this.WriteEditorText(ATTR_INTRSTS, value); }
		}
		[NotNull]
		public string Occupancy
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_OCCPNCY); }
			set { this.WriteEditorText(ATTR_OCCPNCY, value); }
		}
		/// <summary>
		/// PartialAmount and PartialProof are independent attributes; setting the flag does not
		/// touch the amount.
		/// </summary>
		public double PartialAmount
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadDouble(ATTR_PART_AMT); }
			set { this.Write(ATTR_PART_AMT, value); }
		}
		public bool PartialProof
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadBool(ATTR_PART_PROOF); }
			set { this.Write(ATTR_PART_PROOF, value); }
		}
		/// <summary>
		/// These three are marked optional in the schema, while the other attributes here are
		/// required. That matters for AttachedSpecifications, since only the parent constructor
		/// fills it in.
		/// </summary>
		public bool HasAdditionalInterest
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return this.ReadBool(ATTR_ADDITIONAL_INTEREST); }
			set { this.Write(ATTR_ADDITIONAL_INTEREST, value); }
		}
		public bool AttachedSpecifications
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return this.ReadBool(ATTR_ATTACHED_SPECIFICATIONS); }
			set { this.Write(ATTR_ATTACHED_SPECIFICATIONS, value); }
		}
		/// <summary>
		/// Initial or additional filing, stored as the text Jalterel's FilingList gives it.
		/// </summary>
		public Jalterel.Core.Project.ClaimDoc.FilingEnum Filing
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return Jalterel.Core.Project.ClaimDoc.FilingList.Filing.GetEnumValue(this.ReadString(ATTR_FILING)); }
			set { this.Write(ATTR_FILING, Jalterel.Core.Project.ClaimDoc.FilingList.Filing.GetDbValue(value)); }
		}
		[NotNull]
		public string ToWhom
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadString(ATTR_TO); }
			set { this.Write(ATTR_TO, value); }
		}

		#endregion

		#region Overridden
		/// <summary>
		/// Returns the per-instance tag rather than a static one; CombinedProofOfLoss overrides
		/// this again with its own TAG_ID.
		/// </summary>
		protected override XMLTag EleTag { get { return this._tagID; } }
		#endregion

	}

}
