/*
 * Payment-tracker totals for one PAYMENT_TRACKER element: estimated value, amount paid,
 * recoverable and non-recoverable depreciation, estimated remaining, and counts of item
 * activities, items with remaining amounts and user overrides. Each property reads and writes one
 * attribute through inherited helpers keyed by a static tag. No property derives its value from
 * another, so every total is stored exactly as set and callers must keep them consistent.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{

	public class RDPayTrackCovAmounts : XactDoc
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "PAYMENT_TRACKER");
		/// <summary>
		/// Every attribute name carries the pt prefix, and each is resolved once for the type.
		/// </summary>
		static readonly XMLTag ATTR_EST_VALUE = XMLTagStrings.GetTag( "ptEstValue");
		static readonly XMLTag ATTR_NUM_ACTS = XMLTagStrings.GetTag( "ptNumItemActs");
		static readonly XMLTag ATTR_ITEMS_WITH_REMAIN = XMLTagStrings.GetTag( "ptItemsWithRemaining");
		static readonly XMLTag ATTR_TOTAL_PAID = XMLTagStrings.GetTag( "ptTotalPaid");
		static readonly XMLTag ATTR_REC_DEP = XMLTagStrings.GetTag( "ptRecoverableDep");
		static readonly XMLTag ATTR_NON_REC_DEP = XMLTagStrings.GetTag( "ptNonRecoverableDep");
		static readonly XMLTag ATTR_EST_REMAIN = XMLTagStrings.GetTag( "ptEstRemaining");
		static readonly XMLTag ATTR_NUM_OVERRIDES = XMLTagStrings.GetTag( "ptNumItemOverrides");
		static readonly XMLTag ATTR_OVERRIDE_AMT = XMLTagStrings.GetTag( "ptItemOverrideAmt");
		/// <summary>
		/// Standalone, copy-from-peer and child-of-parent constructors, all using the
		/// PAYMENT_TRACKER tag except the copy, which defers to the peer.
		/// </summary>
		public RDPayTrackCovAmounts() : base( TAG_NAME) { }
		public RDPayTrackCovAmounts( RDPayTrackCovAmounts peer) : base( peer) { }
		public RDPayTrackCovAmounts( XactDoc parent) : base( parent, TAG_NAME) { }

		public double EstimatedValue
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The estimated value.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_EST_VALUE); }
			set { Write( ATTR_EST_VALUE, value); }
		}
		/// <summary>
		/// Counts are stored through ReadInt and Write as integers, while the money totals use
		/// doubles.
		/// </summary>
		public int NumItemActs
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_integer, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The number of item activities in payment tracker.",
				RequiresReview=true)]
			get { return ReadInt( ATTR_NUM_ACTS); }
			set { Write( ATTR_NUM_ACTS, value); }
		}
		public int ItemsWithRemaining
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_integer, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The number of items with estimated amounts remaining.",
				RequiresReview=true)]
			get { return ReadInt( ATTR_ITEMS_WITH_REMAIN); }
			set { Write( ATTR_ITEMS_WITH_REMAIN, value); }
		}
		public double TotalPaid
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The total paid to date.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_TOTAL_PAID); }
			set { Write( ATTR_TOTAL_PAID, value); }
		}
		public double RecoverableDeprec
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The total recoverable depreciation.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_REC_DEP); }
			set { Write( ATTR_REC_DEP, value); }
		}
		public double NonRecoverableDeprec
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The total non-recoverable depreciation.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_NON_REC_DEP); }
			set { Write( ATTR_NON_REC_DEP, value); }
		}
		/// <summary>
		/// This value is stored as given; it is not computed here from EstimatedValue, TotalPaid or
		/// the depreciation totals.
		/// </summary>
		public double EstimatedRemaining
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The estimated remaining.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_EST_REMAIN); }
			set { Write( ATTR_EST_REMAIN, value); }
		}
		/// <summary>
		/// The override count and the override amount are separate attributes, so changing one
		/// leaves the other untouched.
		/// </summary>
		public int NumItemOverrides
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_integer, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The number of items whose payment amount has been overridden by the user.",
				RequiresReview=true)]
			get { return ReadInt( ATTR_NUM_OVERRIDES); }
			set { Write( ATTR_NUM_OVERRIDES, value); }
		}
		public double ItemOverrideAmt
		{
			[	SchemaMethod(	SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_double, 
				Use=SchemaUsage.required, 
				Documentation=
				@"The total override amount.",
				RequiresReview=true)]
			get { return ReadDouble( ATTR_OVERRIDE_AMT); }
			set { Write( ATTR_OVERRIDE_AMT, value); }
		}
	}
}
