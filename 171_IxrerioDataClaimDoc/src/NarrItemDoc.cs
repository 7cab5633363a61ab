/*
 * Represents one ITEM row of the narrative report's item list, with a description and three
 * numeric amounts stored as attributes of that element. Rows are built standalone by the
 * parameterless constructor, as NarrItemsDoc.CreateItem does, and live in a NarrItemsDoc container
 * whose TotalAmountPaid, TotalEstimatedLoss and TotalInsurance add up the matching property of
 * every row.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Types supported by the Narrative report document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NarrItemDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.INarrItemDoc
	{
		/// <summary>
		/// Each property reads and writes through exactly one of these tags, so renaming a string
		/// here changes the attribute key that ReadDouble, ReadString and Write use.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("ITEM");
		internal static readonly XMLTag	ATTR_DESC		= XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag	ATTR_INS		= XMLTagStrings.GetTag("insurance");
		internal static readonly XMLTag	ATTR_LOSS		= XMLTagStrings.GetTag("estLoss");
		internal static readonly XMLTag	ATTR_PAID		= XMLTagStrings.GetTag("amtPaid");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NarrItemDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NarrItemDoc</c> The document to copy.</param>
		public NarrItemDoc(NarrItemDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Stored under amtPaid; NarrItemsDoc.TotalAmountPaid adds this value for each item it
		/// enumerates, so two items paying 100.5 and 49.5 give a total of 150.
		/// </summary>
		public double AmountPaid
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_double, RequiresReview=true)]
			get
			{
				return ReadDouble(ATTR_PAID);
			}
			set
			{
				Write(ATTR_PAID, value);
			}
		}

		public string Description
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get
			{
				return ReadString(ATTR_DESC);
			}
			set
			{
				Write(ATTR_DESC, value);
			}
		}

		/// <summary>
		/// Stored under estLoss and summed the same way by NarrItemsDoc.TotalEstimatedLoss.
		/// </summary>
		public double EstimatedLoss
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_double, RequiresReview=true)]
			get
			{
				return ReadDouble(ATTR_LOSS);
			}
			set
			{
				Write(ATTR_LOSS, value);
			}
		}

		/// <summary>
		/// Stored under the insurance attribute and summed by NarrItemsDoc.TotalInsurance.
		/// </summary>
		public double Insurance
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_double, RequiresReview=true)]
			get
			{
				return ReadDouble(ATTR_INS);
			}
			set
			{
				Write(ATTR_INS, value);
			}
		}

		/// <summary>
		/// Returns ITEM whichever constructor built the instance.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
