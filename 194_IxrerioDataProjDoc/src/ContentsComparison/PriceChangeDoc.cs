/*
 * Holds one PRICE_CHANGE entry: a line number, a description, and original and updated quantity
 * and unit price. Each property maps to exactly one attribute, and nothing here computes totals or
 * differences from the pairs. The four numbers are doubles written with WriteEmptyIsSig and marked
 * required in schema metadata. The line number and description use plain Write and carry no schema
 * metadata. Its single constructor takes no parent, so an instance starts detached.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PriceChangeDoc : XactDocContained
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRICE_CHANGE");
		internal static readonly XMLTag TAG_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		internal static readonly XMLTag TAG_DESCRIPTION = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag TAG_ORIGINAL_QUANTITY = XMLTagStrings.GetTag("origQty");
		internal static readonly XMLTag TAG_UPDATED_QUANTITY = XMLTagStrings.GetTag("updatedQty");
		internal static readonly XMLTag TAG_ORIGINAL_UNITPRICE = XMLTagStrings.GetTag("origUnitPrice");
		internal static readonly XMLTag TAG_UPDATED_UNITPRICE = XMLTagStrings.GetTag("updatedUnitPrice");
		#endregion

		#region Constructors
		//  Constructors
		public PriceChangeDoc() : base(TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Line Number
		//  Line Number
		public int LineNumber
		{
			// LineNumber and Description lack SchemaMethod metadata, unlike the quantity and price
			// properties below.
			get { return base.ReadInt(TAG_LINE_NUMBER); }
			set { base.Write(TAG_LINE_NUMBER, value); }
		}
		#endregion

		#region Description
		//  Description
		public string Description
		{
			get { return base.ReadString(TAG_DESCRIPTION); }
			set { base.Write(TAG_DESCRIPTION, value); }
		}
		#endregion

		#region Original Quantity
		//  Original Quantity
		public double OriginalQuantity
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_ORIGINAL_QUANTITY); }
			// The quantity is held as a double, so fractional quantities such as 2.5 are stored as
			// given.
			set { base.WriteEmptyIsSig(TAG_ORIGINAL_QUANTITY, value); }
		}
		#endregion

		#region Updated Quantity
		//  Updated Quantity
		public double UpdatedQuantity
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_UPDATED_QUANTITY); }
			set { base.WriteEmptyIsSig(TAG_UPDATED_QUANTITY, value); }
		}
		#endregion

		#region Original Unit Price
		//  Original Unit Price
		public double OriginalUnitPrice
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_ORIGINAL_UNITPRICE); }
			// The unit price is a double passed straight to the attribute writer, with no rounding
			// applied in this class.
			set { base.WriteEmptyIsSig(TAG_ORIGINAL_UNITPRICE, value); }
		}
		#endregion

		#region Updated Unit Price
		//  Updated Unit Price
		public double UpdatedUnitPrice
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required)]
			get { return base.ReadDouble(TAG_UPDATED_UNITPRICE); }
			set { base.WriteEmptyIsSig(TAG_UPDATED_UNITPRICE, value); }
		}
		#endregion

	}
}
