/*
 * Holds MortgageDoc entries together with a NoneChecked flag. The single-value accessors treat the
 * first entry as the mortgage: getters return an empty string when there is none, and setters
 * create that entry first, so a set on an empty container leaves exactly one child. The list
 * methods join every entry's field with a comma and a space.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc {

	public class MortgagesDoc : XactDocContainer<MortgageDoc> {

		private static readonly XMLTag TAG_NAME											= XMLTagStrings.GetTag("MORTGAGES");
		private static readonly XMLTag ATTR_NONE_CHECKED								= XMLTagStrings.GetTag("noneChecked");

		public MortgagesDoc() : base(TAG_NAME) {}
		public MortgagesDoc(MortgagesDoc peer) : base(peer) {}
		public MortgagesDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/////////////////////////////////////////////////////////////////////////
		// VALUES
		/////////////////////////////////////////////////////////////////////////
		public bool NoneChecked {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required)]
			get { return ReadBool(ATTR_NONE_CHECKED); }
			set { Write(ATTR_NONE_CHECKED, value); }
		}


		/////////////////////////////////////////////////////////////////////////
		// CUSTOM BEHAVIOR
		/////////////////////////////////////////////////////////////////////////

		public string GetSingleMortgagee() {
			if (Count > 0) { return this[0].Mortgagee; }
			return "";
		}

		public void SetSingleMortgagee(string mortgagee) {
			if (Count == 0) {
				Add(new MortgageDoc());
			}
			this[0].Mortgagee = mortgagee;
		}

		public string GetSingleLoanNumber() {
			if (Count > 0) { return this[0].LoanNumber; }
			return "";
		}

		public void SetSingleLoanNumber(string loanNumber) {
			if (Count == 0) {
				Add(new MortgageDoc());
			}
			this[0].LoanNumber = loanNumber;
		}

		public string GetMortgageeList() {
			// When NoneChecked is set, the stored entries are ignored and RS.NONE is returned
			// instead; GetLoanNumberList has no such check.
			if (NoneChecked) {
				return RS.NONE;
			}
			
			string list = "";
			MortgageDoc mortgage;
			if (GetFirst(out mortgage)) {
				do {
					// The separator is added only once the list is non-empty, so mortgagees A and
					// B give A, B, and an empty first name means no separator comes before the
					// second.
					if (list.Length > 0) {
						list += ", ";
					}
					list += mortgage.Mortgagee;
				} while (GetNext(ref mortgage));
			}
			return list;
		}

		public string GetLoanNumberList() {
			string list = "";
			MortgageDoc mortgage;
			if (GetFirst(out mortgage)) {
				do {
					if (list.Length > 0) {
						list += ", ";
					}
					list += mortgage.LoanNumber;
				} while (GetNext(ref mortgage));
			}
			return list;
		}
	}
}
