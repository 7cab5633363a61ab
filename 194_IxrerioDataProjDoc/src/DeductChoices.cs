/*
 * Stores a list of deduct choices. DeductChoicesDoc is a container of DeductChoiceDoc children,
 * and each child carries a description and an amount as attributes read and written directly on
 * its element.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public partial class DeductChoicesDoc : XactDocContainer<DeductChoiceDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEDUCT_CHOICES");

		public DeductChoicesDoc() : base(TAG_NAME) {}

		public DeductChoicesDoc(DeductChoicesDoc peer)
			: base(peer) {}

		public DeductChoicesDoc(XactDoc	parent)
			: base(parent, TAG_NAME) {}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// A typed wrapper that defers to the base container Assign, taking the peer's content.
		/// </summary>
		public void Assign(DeductChoicesDoc peer)
		{
			base.Assign(peer);
		}
	}

	public partial class DeductChoiceDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEDUCT_CHOICE");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

		public DeductChoiceDoc() : base(TAG_NAME) {}

		public DeductChoiceDoc(DeductChoiceDoc peer)
			: base(peer) {}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#region Schema Description Methods

		public double Amount
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_double ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadDouble(ATTR_AMOUNT); }
			set { Write(ATTR_AMOUNT, value); }
		}

		public string Description
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute , TypeOfData=TypeOfData.type_string ,
				Use=SchemaUsage.required , RequiresReview=true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
		#endregion

		public void Assign(DeductChoiceDoc peer)
		{
			base.Assign(peer);
		}
	}
}
