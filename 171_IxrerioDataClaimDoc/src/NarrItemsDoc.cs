using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Types supported by the Narrative report document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=false)]
	public class NarrItemsDoc : XactDocContainer<NarrItemDoc>, Jalterel.Core.Project.ClaimDoc.INarrItemsDoc
	{
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.INarrItemDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.INarrItemDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.INarrItemDoc, NarrItemDoc>(this); } }
		Jalterel.Core.Project.ClaimDoc.INarrItemDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.INarrItemDoc>.CreateItem() { return new NarrItemDoc(); }


		/// <summary>
		/// The container element that holds the ITEM children summed below.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("ITEMS");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NarrItemsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NarrItemsDoc</c> The document to copy.</param>
		public NarrItemsDoc(NarrItemsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NarrItemsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// The totals are recomputed on every read from the current items and are never stored, so
		/// they are excluded from the schema.
		/// </summary>
		[MethodCertified]
		public double TotalAmountPaid
		{
			[SchemaMethod(ExcludeFromSchema =true)]
			get
			{
				// An empty container gives 0. Items with, for example, 100.5 and 49.5 paid give
				// 150.0; the double sums are not rounded.
				double	total = 0;
				foreach (NarrItemDoc item in this)
				{
					total += item.AmountPaid;
				}
				return(total);
			}
		}
		
		[MethodCertified]
		public double TotalEstimatedLoss
		{
			[SchemaMethod(ExcludeFromSchema =true)]
			get
			{
				double	total = 0;
				foreach (NarrItemDoc item in this)
				{
					total += item.EstimatedLoss;
				}
				return(total);
			}
		}
		
		[MethodCertified]
		public double TotalInsurance
		{
			[SchemaMethod(ExcludeFromSchema =true)]
			get
			{
				double	total = 0;
				foreach (NarrItemDoc item in this)
				{
					total += item.Insurance;
				}
				return(total);
			}
		}

		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}
	}
}
