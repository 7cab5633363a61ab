/*
 * Holds a TOTALS element of variation figures as double attributes: price-list and estimate
 * totals, their difference, and subtotals for several categories. Nothing here computes them; each
 * property only reads or writes its attribute, so whoever fills the totals must write related
 * figures together.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VarTotalsDoc : XactDoc {
		
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TOTALS");
		internal static readonly XMLTag ATTR_PL_TOTAL = XMLTagStrings.GetTag("priceListTotal");
		internal static readonly XMLTag ATTR_EST_TOTAL = XMLTagStrings.GetTag("estimateTotal");
		internal static readonly XMLTag ATTR_AMT_DIFF = XMLTagStrings.GetTag("amtDiff");
		internal static readonly XMLTag ATTR_BASIC_TOTAL = XMLTagStrings.GetTag("basic");
		/// <summary>
		/// The stored attribute name is the string ncfp, not the letter order of the NFCPTotal
		/// property, so a search of saved XML for nfcp finds nothing.
		/// </summary>
		internal static readonly XMLTag ATTR_NFCP_TOTAL = XMLTagStrings.GetTag("ncfp");
		internal static readonly XMLTag ATTR_NOT_IN_PL_TOTAL = XMLTagStrings.GetTag("notInPL");
		internal static readonly XMLTag ATTR_ITEM_ZERO_TOTAL = XMLTagStrings.GetTag("zero");


		/// <summary>
		/// The default and parent constructors both use TOTALS; the copy constructor leaves the
		/// element to the base peer copy.
		/// </summary>
		public VarTotalsDoc() : base(TAG_ID) { }

		public VarTotalsDoc([NotNull()] VarTotalsDoc peer) : base(peer) { }

		public VarTotalsDoc([NotNull()] XactDoc parent) : base(parent, TAG_ID) {}


		#region Design-time data members (must define Get, Set and document below with XactSchema tags)

		public double PriceListTotal { 
			// Each total is a required attribute that allows negatives, bounded at 999999999.99,
			// so a value such as -1500.25 fits.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_PL_TOTAL));    }
			set { this.Write(ATTR_PL_TOTAL, value); }
		}


		public double EstimateTotal { 
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_EST_TOTAL));    } 
			set { this.Write(ATTR_EST_TOTAL, value); }
		}


		/// <summary>
		/// Not derived here from PriceListTotal and EstimateTotal; the caller writes this value as
		/// well.
		/// </summary>
		public double AmountDifferent {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_AMT_DIFF));    }
			set { this.Write(ATTR_AMT_DIFF, value); }
		}


		public double BasicTotal {
			// This and the three subtotals below carry a schema Documentation note that they are
			// not used by one consumer, yet they remain required attributes.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true, Documentation = "NOT USED BY NORTHWIND")]
			get { return(this.ReadDouble(ATTR_BASIC_TOTAL));    }
			set { this.Write(ATTR_BASIC_TOTAL, value); }
		}


		public double NFCPTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true, Documentation = "NOT USED BY NORTHWIND")]
			get { return(this.ReadDouble(ATTR_NFCP_TOTAL));    }
			set { this.Write(ATTR_NFCP_TOTAL, value); }
		}


		public double ItemZeroTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true, Documentation = "NOT USED BY NORTHWIND")]
			get { return(this.ReadDouble(ATTR_ITEM_ZERO_TOTAL));    }
			set { this.Write(ATTR_ITEM_ZERO_TOTAL, value); }
		}


		public double NotInPLTotal {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, AllowNeg = true, RequiresReview = true, Documentation = "NOT USED BY NORTHWIND")]
			get { return(this.ReadDouble(ATTR_NOT_IN_PL_TOTAL));    }
			set { this.Write(ATTR_NOT_IN_PL_TOTAL, value); }
		}
		#endregion



		#region Protected
		protected override XMLTag EleTag {
			get { return(TAG_ID); }
		}

		
		/// <summary>
		/// Typed overload that forwards to the base Assign; this type keeps no cached child fields
		/// to reset.
		/// </summary>
		public void Assign([NotNull()] VarTotalsDoc peer) {
			base.Assign(peer);
		}
		#endregion
	}
}
