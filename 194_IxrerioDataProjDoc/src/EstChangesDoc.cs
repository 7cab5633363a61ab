/*
 * Holds an estimate's change records: EstChangesDoc is an EST_CHANGES container of EstChangeDoc
 * items, each storing a change type, a reason, and onsite, printed-onsite and confirmed flags as
 * attributes.
 */
using System;
using Core.Sys;
using Core.Interface;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class EstChangesDoc : XactDocContainer<EstChangeDoc>
	{
		/// <summary>
		/// The parent constructor attaches the container under another doc; the contained items
		/// have only a default and a copy constructor.
		/// </summary>
		public EstChangesDoc() : base(TAG_NAME){ }
		public EstChangesDoc(XactDoc parent) : base(parent, TAG_NAME) {}
		public EstChangesDoc(EstChangesDoc peer) : base(peer) { }

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public void Assign(EstChangesDoc peer) { base.Assign(peer); }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EST_CHANGES");
	}

	/// <summary>
	/// EstChangeDoc.ChangeType <- xm8data.estimatechange.type <br/>
	/// EstChangeDoc.Reason <- xm8data.estimatechange.reason
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class EstChangeDoc : XactDocContained
	{
		public EstChangeDoc() : base(TAG_NAME){ }
		public EstChangeDoc(EstChangeDoc peer) : base(peer) { }

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EST_CHANGE");

		/// <summary>
		/// Attribute names for the change type and reason; the three flag tags below are internal
		/// so other code in this assembly can read them directly.
		/// </summary>
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("estChgType");
		private static readonly XMLTag ATTR_REASON = XMLTagStrings.GetTag("estChgReason");

		//These are used by the ConfirmedProjectWrapper.
		internal static readonly XMLTag ATTR_ONSITE = XMLTagStrings.GetTag("onsite");
		internal static readonly XMLTag ATTR_PRINTED_ONSITE = XMLTagStrings.GetTag("printOnsite");
		internal static readonly XMLTag ATTR_CONFIRMED = XMLTagStrings.GetTag("confirmed");

		/// <summary>
		/// Stored as the enum's integer value; the cast back does not check that the number is a
		/// defined EstChangeType member, so unknown values pass through as they are.
		/// </summary>
		public EstChangeType ChangeType { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)] get { return (EstChangeType)this.ReadInt(ATTR_TYPE); } set { this.Write(ATTR_TYPE, (int)value); } }

		public string Reason { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadString(ATTR_REASON); } set { this.Write(ATTR_REASON, value); } }

		public bool IsOnsite
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadBool(ATTR_ONSITE); }
			// The two onsite flags are written with WriteEmptyIsSig, while Confirmed uses plain
			// Write.
			set { this.WriteEmptyIsSig(ATTR_ONSITE, value); }
		}

		public bool IsPrintedOnsite
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadBool(ATTR_PRINTED_ONSITE); }
			set { this.WriteEmptyIsSig(ATTR_PRINTED_ONSITE, value); }
		}

		public bool Confirmed
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadBool(ATTR_CONFIRMED); }
			set { this.Write(ATTR_CONFIRMED, value); }
		}
	}
}
