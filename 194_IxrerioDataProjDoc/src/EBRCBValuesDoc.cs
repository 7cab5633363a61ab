/*
 * Stores two sets of replacement cost, depreciation, net ACV payment and recoverable depreciation
 * figures under one EBRCB_VALUES element: a previously calculated set and a manually overridden
 * set. EBRCBValuesDoc holds the two as lazily built EBRCBValueDoc children, and EBRCBValueDoc
 * carries its element tag per instance, so the one class serves both PREV_CALC and
 * MANUAL_OVERRIDE. Each figure can be read as a property, read together with a found flag, or
 * removed.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class EBRCBValuesDoc : XactDoc
	{
		public EBRCBValuesDoc() : base(TAG_NAME) { }
		public EBRCBValuesDoc(EBRCBValuesDoc peer) : base(peer) { }
		public EBRCBValuesDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		public void Assign(EBRCBValuesDoc peer) { base.Assign(peer); }

		/// <summary>
		/// Drops both cached child wrappers, so the next PreviouslyCalculated or ManuallyOverridden
		/// access builds a fresh one against this element.
		/// </summary>
		protected override void DestroySubElements()
		{
			_prevCalculated = null;
			_manuallyOverridden = null;
		}

		/// <summary>
		/// Only nulls the cached wrapper; the next ManuallyOverridden access constructs a new
		/// EBRCBValueDoc on the MANUAL_OVERRIDE tag under this parent.
		/// </summary>
		public void ClearManualOverrides()
		{
			this._manuallyOverridden = null;
		}

		#region Override Methods
		
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#region Sub Documents

		/// <summary>
		/// Cache for PreviouslyCalculated; null until first access and again after
		/// DestroySubElements.
		/// </summary>
		private EBRCBValueDoc _prevCalculated = null;
		public EBRCBValueDoc PreviouslyCalculated
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_prevCalculated == null)
					_prevCalculated = new EBRCBValueDoc(this, ELE_EBRCB_PREV_CALCULATED);
				return _prevCalculated;
			}
			// The setter goes through the getter, so it assigns the peer's content into the
			// existing or newly built child rather than replacing the cached object.
			set { PreviouslyCalculated.Assign(value); }
		}

		private EBRCBValueDoc _manuallyOverridden = null;
		public EBRCBValueDoc ManuallyOverridden
		{
			// SchemaNameOverride names the same string as ELE_EBRCB_MANUALLY_OVERRIDDEN.
			[SchemaMethod(SchemaType =  SchemaType.Element, SchemaNameOverride = "MANUAL_OVERRIDE", Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_manuallyOverridden == null)
					_manuallyOverridden = new EBRCBValueDoc(this, ELE_EBRCB_MANUALLY_OVERRIDDEN);
				return _manuallyOverridden;
			}
			set { ManuallyOverridden.Assign(value); }
		}
		#endregion

		#region XMLTags

		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EBRCB_VALUES");
		static readonly XMLTag ELE_EBRCB_PREV_CALCULATED = XMLTagStrings.GetTag("PREV_CALC");
		static readonly XMLTag ELE_EBRCB_MANUALLY_OVERRIDDEN = XMLTagStrings.GetTag("MANUAL_OVERRIDE");

		#endregion
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class EBRCBValueDoc : XactDoc
	{
		/// <summary>
		/// Set once in every constructor and returned by EleTag; this is what lets instances of
		/// this type sit under different element names.
		/// </summary>
		private readonly XMLTag _tag;

		public EBRCBValueDoc(XMLTag tag) : base(tag) 
		{
			this._tag = tag;
		}
		/// <summary>
		/// The copy constructor takes _tag from the peer, so copies keep the same element tag.
		/// </summary>
		public EBRCBValueDoc(EBRCBValueDoc peer) : base(peer) { this._tag = peer._tag; }
		public EBRCBValueDoc(XactDoc parent, XMLTag tag) : base(parent, tag) 
		{
			this._tag = tag;
		}

		public void Assign(EBRCBValueDoc peer) { base.Assign(peer); }

		/// <summary>
		/// Each Get returns the flag from the out-overload of ReadDouble together with the value,
		/// for callers that must tell an unset figure apart; each Remove deletes the attribute.
		/// </summary>
		public bool GetReplacementCostValue(out double rcv) { return base.ReadDouble(ATTR_RCV, out rcv); }
		public void RemoveReplacementCostValue() { base.RemoveAttribute(ATTR_RCV); }
		public bool GetDepreciation(out double depr) { return base.ReadDouble(ATTR_DEPRECIATION, out depr); }
		public void RemoveDepreciation() { base.RemoveAttribute(ATTR_DEPRECIATION); }
		public bool GetNetACVPayment(out double netACVPayment) { return base.ReadDouble(ATTR_NET_ACV_PAYMENT, out netACVPayment); }
		public void RemoveNetACVPayment() { base.RemoveAttribute(ATTR_NET_ACV_PAYMENT); }
		public bool GetRecoverableDepreciation(out double recDepr) { return base.ReadDouble(ATTR_RECOVERABLE_DEPRECIATION, out recDepr); }
		public void RemoveRecoverableDepreciation() { base.RemoveAttribute(ATTR_RECOVERABLE_DEPRECIATION); }
		
		#region Override Methods
		
		protected override XMLTag EleTag { get { return _tag; } }

		#endregion

		#region Schema

		private static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
		private static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag("depr");
		private static readonly XMLTag ATTR_NET_ACV_PAYMENT = XMLTagStrings.GetTag("netACVPmt");
		private static readonly XMLTag ATTR_RECOVERABLE_DEPRECIATION = XMLTagStrings.GetTag("recDepr");

		/// <summary>
		/// Setters use WriteEmptyIsSig, unlike the Remove methods, which drop the attribute
		/// outright.
		/// </summary>
		public double ReplacementCostValue { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return base.ReadDouble(ATTR_RCV); } set { base.WriteEmptyIsSig(ATTR_RCV, value); } }

		public double Depreciation { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return base.ReadDouble(ATTR_DEPRECIATION); } set { base.WriteEmptyIsSig(ATTR_DEPRECIATION, value); } }

		public double NetACVPayment { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return base.ReadDouble(ATTR_NET_ACV_PAYMENT); } set { base.WriteEmptyIsSig(ATTR_NET_ACV_PAYMENT, value); } }

		public double RecoverableDepreciation { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return base.ReadDouble(ATTR_RECOVERABLE_DEPRECIATION); } set { base.WriteEmptyIsSig(ATTR_RECOVERABLE_DEPRECIATION, value); } }


		#endregion
	}
}
