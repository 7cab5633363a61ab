using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Base proof of loss form whose element tag is chosen by the caller, letting several form
	/// variants share these fields.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ProofOfLossDoc : XactDoc
	{
		/// <summary>
		/// Tag given at construction; EleTag returns it so each variant serializes under its own
		/// name.
		/// </summary>
		private readonly XMLTag _tagID;

		internal static readonly XMLTag ATTR_AGAINST = XMLTagStrings.GetTag("insuredAgainst");
		internal static readonly XMLTag ATTR_CAUSE = XMLTagStrings.GetTag("causeOfLoss");
		internal static readonly XMLTag ATTR_DISCLAIMER = XMLTagStrings.GetTag("disclaimer");
		internal static readonly XMLTag ATTR_INTRSTS = XMLTagStrings.GetTag("interests");
		internal static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
		internal static readonly XMLTag ATTR_OCCPNCY = XMLTagStrings.GetTag("occupancy");
		internal static readonly XMLTag ATTR_PART_AMT = XMLTagStrings.GetTag("partialAmt");
		internal static readonly XMLTag ATTR_PART_PROOF = XMLTagStrings.GetTag("partialProof");
		internal static readonly XMLTag ATTR_TO = XMLTagStrings.GetTag("toWhom");

		#region Construction

		public ProofOfLossDoc([NotNull] string tag)
			: this(XMLTagStrings.GetTag(tag)) { }
		/// <summary>
		/// Stores the tag after the base constructor runs, so EleTag is unset while base
		/// construction is in progress.
		/// </summary>
		public ProofOfLossDoc(XMLTag tag) : base(tag) { this._tagID = tag; }
		public ProofOfLossDoc([NotNull] ProofOfLossDoc peer)
			: base(peer) { this._tagID = peer.EleTag; }
		public ProofOfLossDoc(
			[NotNull] XactDoc parent,
			[NotNull] string tag)
			: this(parent, XMLTagStrings.GetTag(tag)) { }
		public ProofOfLossDoc([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag) { this._tagID = tag; }

		#endregion

		#region Schema

		/// <summary>
		/// Rich text fields are child elements read through the editor text helpers, while short
		/// strings such as InsuredAgainst and ToWhom are attributes.
		/// </summary>
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string CauseOfLoss
		{
			get { return this.ReadEditorText(ATTR_CAUSE); }
			set { this.WriteEditorText(ATTR_CAUSE, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string Comments
		{
			get { return this.ReadEditorText(ATTR_NOTES); }
			set { this.WriteEditorText(ATTR_NOTES, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string Disclaimer
		{
			get { return this.ReadEditorText(ATTR_DISCLAIMER); }
			set { this.WriteEditorText(ATTR_DISCLAIMER, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.String,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public string InsuredAgainst
		{
			get { return this.ReadString(ATTR_AGAINST); }
			set { this.Write(ATTR_AGAINST, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string Interests
		{
			get { return this.ReadEditorText(ATTR_INTRSTS); }
			set { this.WriteEditorText(ATTR_INTRSTS, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Element,
			TypeOfData = TypeOfData.RTFText,
			Recurrance = Recurrance.Standard,
			RequiresReview = true)]
		public string Occupancy
		{
			get { return this.ReadEditorText(ATTR_OCCPNCY); }
			set { this.WriteEditorText(ATTR_OCCPNCY, value); }
		}
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.Money,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public double PartialAmount
		{
			// Partial amount is a double money value; it is stored whether or not PartialProof is
			// set.
			get { return this.ReadDouble(ATTR_PART_AMT); }
			set { this.Write(ATTR_PART_AMT, value); }
		}
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.BOOL,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public bool PartialProof
		{
			get { return this.ReadBool(ATTR_PART_PROOF); }
			set { this.Write(ATTR_PART_PROOF, value); }
		}
		[NotNull]
		[SchemaMethod(
			SchemaType = SchemaType.Attribute,
			TypeOfData = TypeOfData.String,
			Use = SchemaUsage.REQUIRED,
			RequiresReview = true)]
		public string ToWhom
		{
			get { return this.ReadString(ATTR_TO); }
			set { this.Write(ATTR_TO, value); }
		}

		#endregion

		#region Overridden
		/// <summary>
		/// Returns the per-instance tag instead of a static one so one class can back several form
		/// elements.
		/// </summary>
		protected override XMLTag EleTag { get { return this._tagID; } }
		#endregion

	}

}
