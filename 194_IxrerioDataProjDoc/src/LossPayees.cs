using System;

using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	public class LossPayeesDoc : XactDocContainer<LossPayeeDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LOSSPAYEES");
		/// <summary>
		/// When noneChecked is set, report text shows RS.NONE whatever payees are stored.
		/// </summary>
		private static readonly XMLTag ATTR_NONE_CHECKED = XMLTagStrings.GetTag("noneChecked");

		public LossPayeesDoc() : base(TAG_NAME) {}

		public LossPayeesDoc(LossPayeesDoc peer)
			: base(peer) {}

		public LossPayeesDoc(XactDoc	parent)
			: base(parent, TAG_NAME) {}

		public bool NoneChecked
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_xbool ,
				Use=SchemaUsage.required)]
			get { return ReadBool(ATTR_NONE_CHECKED); }
			set { Write(ATTR_NONE_CHECKED, value); }
		}

		/// <summary>
		/// The single-payee helpers treat only the first entry, returning "" when the list is
		/// empty.
		/// </summary>
		public string GetSingleLossPayee()
		{
			if (Count > 0)
				return this[0].LossPayee;
			else
				return "";
		}

		/// <summary>
		/// An empty entry is appended when the list is empty so that index 0 always exists before
		/// the write.
		/// </summary>
		public void SetSingleLossPayee(string mortgagee)
		{
			if (Count == 0)
				Add(new LossPayeeDoc());

			this[0].LossPayee = mortgagee;
		}

		public string GetSingleLoanNumber()
		{
			if (Count > 0)
				return this[0].LoanNumber;
			else
				return "";
		}
		public void SetSingleLoanNumber(string loanNumber)
		{
			if (Count == 0)
				Add(new LossPayeeDoc());

			this[0].LoanNumber = loanNumber;
		}


		/// <summary>This method is used in reporting to get a list of losspayee names.</summary>
		/// <returns>The name passed in against the property that hold the payee
		/// list or "NONE" if the property has no payees.</returns>
		public string GetLossPayeeList()
		{
			if (this.NoneChecked)
				return RS.NONE;

			string MtgList = "";
			LossPayeeDoc doc;
			if(GetFirst(out doc))
			do
			{
				if (MtgList.Length > 0)
					MtgList += ", ";
				MtgList += doc.LossPayee;
			}
			while(GetNext(ref doc));

			return MtgList;
		}

		/// <summary>This method is used in reporting to get a list of loss payee number.</summary>
		/// <returns>The number passed in against the property that hold the payee
		/// list or "" if the property has no payees.</returns>
		public string GetLoanNumberList()
		{
			string MtgNumList = "";
			LossPayeeDoc doc;
			if(GetFirst(out doc))
				do
				{
					if (MtgNumList.Length > 0)
						MtgNumList += ", ";
					MtgNumList += doc.LoanNumber;
				}
				while(GetNext(ref doc));

			return MtgNumList;
		}
	}

	public class LossPayeeDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LOSSPAYEE");
		private static readonly XMLTag ATTR_LOSS_PAYEE = XMLTagStrings.GetTag("payee");
		private static readonly XMLTag ATTR_MORT_LOAN_NUM = XMLTagStrings.GetTag("loanNum");

		public LossPayeeDoc() : base(TAG_NAME) {}

		public string LossPayee
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadString(ATTR_LOSS_PAYEE); }
			set { Write(ATTR_LOSS_PAYEE, value); }
		}

		public string LoanNumber
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadString(ATTR_MORT_LOAN_NUM); }
			set { Write(ATTR_MORT_LOAN_NUM, value); }
		}
	}
}
