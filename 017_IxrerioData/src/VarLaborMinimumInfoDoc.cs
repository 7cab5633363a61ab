/*
 * Holds the description, base amount and adjusted amount of one side of a labour minimum as
 * attributes. The tag is supplied by the caller, so this one type serves as both the PRICE_LIST
 * and the ESTIMATE child of VarLaborMinimumDoc.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VarLaborMinimumInfoDoc : XactDoc
	{
		
		internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag ATTR_BASE_AMT = XMLTagStrings.GetTag("baseAmount");
		internal static readonly XMLTag ATTR_ADJUSTED_AMT = XMLTagStrings.GetTag("adjustedAmount");

		public VarLaborMinimumInfoDoc(XMLTag tag) : base(tag) { }

		public VarLaborMinimumInfoDoc([NotNull()] VarLaborMinimumInfoDoc peer) : base(peer) { }

		/// <summary>
		/// The caller picks the tag, which is how one class can back differently named child
		/// elements.
		/// </summary>
		public VarLaborMinimumInfoDoc([NotNull()] XactDoc parent, XMLTag tagName) : base(parent, tagName) { }

		#region Design-time data members (must define Get, Set and document below with XactSchema tags)
		public string Description {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, MaxLength = 1024, RequiresReview = true)]
			get { return(this.ReadString(ATTR_DESC)); }
			set { this.Write(ATTR_DESC, value); }
		}


		public double BaseAmount {
			// Unlike the amount on VarLaborMinimumDoc, this schema sets no AllowNeg; the upper
			// bound is 999999999.99.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_BASE_AMT)); }
			set { this.Write(ATTR_BASE_AMT, value); }
		}


		public double AdjustedAmount {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, MaxInclusive = 999999999.99, RequiresReview = true)]
			get { return(this.ReadDouble(ATTR_ADJUSTED_AMT)); }
			set { this.Write(ATTR_ADJUSTED_AMT, value); }
		}

		
		#endregion

		#region v3 public methods
		/// <summary>
		/// Typed overload that only passes the peer to the base Assign.
		/// </summary>
		public void Assign([NotNull()] VarLaborMinimumInfoDoc peer) {
			base.Assign(peer);
		}
		#endregion v3 public methods
	}
}
