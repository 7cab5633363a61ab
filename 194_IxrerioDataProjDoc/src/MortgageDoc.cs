/*
 * Stores one mortgage entry as an XML element with two string attributes, the mortgage holder and
 * the loan number, both required in the schema. It has only the parameterless constructor, so
 * instances are created detached and then added to a MortgagesDoc, as SetSingleMortgagee does.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
	public class MortgageDoc : XactDocContained {

		private static readonly XMLTag TAG_NAME											= XMLTagStrings.GetTag("MORTGAGE");
		private static readonly XMLTag ATTR_MORT_HOLDER									= XMLTagStrings.GetTag("mortgagee");
		private static readonly XMLTag ATTR_MORT_LOAN_NUM								= XMLTagStrings.GetTag("loanNum");

		public MortgageDoc() : base(TAG_NAME) {}

		/////////////////////////////////////////////////////////////////////////
		// VALUES
		/////////////////////////////////////////////////////////////////////////
		public string Mortgagee {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true)]
			get { return ReadString(ATTR_MORT_HOLDER); }
			set { Write(ATTR_MORT_HOLDER, value); }
		}
		public string LoanNumber {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview=true)]
			get { return ReadString(ATTR_MORT_LOAN_NUM); }
			set { Write(ATTR_MORT_LOAN_NUM, value); }
		}
	}
}
