/*
 * Models the combined proof-of-loss form by extending ProofOfLossDoc with state, county and notary
 * attributes and three child sections (ACV, RCV and ICC). Each child is created under this
 * document on its first read and cached in a field. Setters hand the value to that cached child's
 * Assign instead of replacing the field. DestroySubElements drops the three caches, so the next
 * reads build fresh children, and then runs the inherited cleanup.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class CombinedProofOfLoss : ProofOfLossDoc, Jalterel.Core.Project.ClaimDoc.ICombinedProofOfLoss
	{
		/// <summary>
		/// The explicit interface members return the same cached children as the public properties,
		/// so both views see one object.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.ICombinedACV_POL Jalterel.Core.Project.ClaimDoc.ICombinedProofOfLoss.ACVProofOfLoss { get { return ACVProofOfLoss; } }
		Jalterel.Core.Project.ClaimDoc.ICombinedICC_POL Jalterel.Core.Project.ClaimDoc.ICombinedProofOfLoss.ICCProofOfLoss { get { return ICCProofOfLoss; } }
		Jalterel.Core.Project.ClaimDoc.ICombinedRCV_POL Jalterel.Core.Project.ClaimDoc.ICombinedProofOfLoss.RCVProofOfLoss { get { return RCVProofOfLoss; } }

		/// <summary>
		/// With all three constructors the base's stored tag equals TAG_ID. The peer form reads the
		/// tag from the peer's EleTag, which this class overrides to return TAG_ID.
		/// </summary>
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CombinedPOL");

		private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
		private static readonly XMLTag ATTR_COUNTY = XMLTagStrings.GetTag("county");
		private static readonly XMLTag ATTR_NOTARY = XMLTagStrings.GetTag("notary");

		#region Construction

		public CombinedProofOfLoss()
			: base(TAG_ID) { }
		public CombinedProofOfLoss(CombinedProofOfLoss peer)
			: base(peer) { }
		/// <summary>
		/// Only this constructor reaches the ProofOfLossDoc branch that defaults
		/// AttachedSpecifications to true; the default and peer forms skip it.
		/// </summary>
		public CombinedProofOfLoss(XactDoc parent)
			: base(parent, TAG_ID) { }

		#endregion

		#region Schema

		public string State
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadString(ATTR_STATE);
			}
			set
			{
				Write(ATTR_STATE, value);
			}
		}

		public string County
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadString(ATTR_COUNTY);
			}
			set
			{
				Write(ATTR_COUNTY, value);
			}
		}

		public bool Notary
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_NOTARY);
			}
			set
			{
				Write(ATTR_NOTARY, value);
			}
		}

		private CombinedACV_POL _acvPOL;
		[NotNull]
		public CombinedACV_POL ACVProofOfLoss
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get
			{
				// The first read creates the child with this document as its parent, and later
				// reads return the cached instance.
				if (_acvPOL == null)
					_acvPOL = new CombinedACV_POL(this);

				return _acvPOL;
			}
			// The setter goes through the getter, so an assignment before any read first creates
			// the child and then passes value to its Assign. The field is never swapped for value.
			set { ACVProofOfLoss.Assign(value); }
		}

		private CombinedRCV_POL _rcvPOL;
		[NotNull]
		public CombinedRCV_POL RCVProofOfLoss
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get
			{
				if (_rcvPOL == null)
					_rcvPOL = new CombinedRCV_POL(this);

				return _rcvPOL;
			}
			set { RCVProofOfLoss.Assign(value); }
		}

		private CombinedICC_POL _iccPOL;
		[NotNull]
		public CombinedICC_POL ICCProofOfLoss
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get
			{
				if (_iccPOL == null)
					_iccPOL = new CombinedICC_POL(this);

				return _iccPOL;
			}
			set { ICCProofOfLoss.Assign(value); }
		}

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_ID; } }
		protected override void DestroySubElements()
		{
			_acvPOL = null;
			_rcvPOL = null;
			_iccPOL = null;
			// Clearing the fields makes the next property read build a new child; the base call
			// then runs the inherited cleanup.
			base.DestroySubElements();
		}
		#endregion

	}

}
