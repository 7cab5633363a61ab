/*
 * Holds an estimate's base service charge items as child elements of a BSC_ITEMS element, with two
 * totals stored as attributes beside them. Items enter through Append and are counted through
 * Count. The totals are read and written directly and are never summed from the children here.
 */
using Core.Data;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The container attribute names two item classes, while Append below accepts only
	/// LIBSCItemDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	[SchemaElement(AsContainerInSchemaFor = "GEN:Ixrerio.Data.ProjDoc.GenLIBSCItemDoc|SF:Ixrerio.Data.ProjDoc.LIBSCItemDoc")]
	public class LIBSCItemsDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("BSC_ITEMS");
		internal static readonly XMLTag ATTR_BSC_TOTAL = XMLTagStrings.GetTag("bscTotal");
		internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");

		public LIBSCItemsDoc() : base(TAG_NAME)
		{}
		public LIBSCItemsDoc(LIBSCItemsDoc peer) : base(peer)
		{}
		public LIBSCItemsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		/// <summary>
		/// Number of child items.
		/// </summary>
		public int Count
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		/// <summary>
		/// Total amount for all base service charges.
		/// </summary>
		public double BSCTotal
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				MaxInclusive = 999999999.99,
				FractionDigits = 2,
				Use = SchemaUsage.optional,
				RequiresReview = true,
				Documentation = "Total amount for all Base Service Charges.")]
			get
			{
				return ReadDouble(ATTR_BSC_TOTAL);
			}
			set
			{
				Write(ATTR_BSC_TOTAL, value);
			}
		}

		/// <summary>
		/// Shares the "total" attribute name with the item document's Total but is a separate
		/// field. Unlike BSCTotal, it carries no SchemaMethod attribute.
		/// </summary>
		public double Total
		{
			get { return ReadDouble(ATTR_TOTAL); }
			set { Write(ATTR_TOTAL, value); }
		}


		/// <summary>
		/// EleTag
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Append
		/// </summary>
		public void Append(LIBSCItemDoc bscItem)
		{
			// Adds the item through AppendChild with no null or duplicate check in this method.
			AppendChild(bscItem);
		}

		/// <summary>
		/// Assign
		/// </summary>
		public void Assign(LIBSCItemsDoc peer)
		{
			base.Assign(peer);
		}
	}
}
