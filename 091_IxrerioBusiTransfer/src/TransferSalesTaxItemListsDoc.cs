/*
 * Moves sales tax item lists between a price list's jurisdictions and this container, in both
 * directions. Inbound, AddAllFromPL walks every list in the price list, and AddFromPL fetches one
 * by name and does nothing if it is absent; each wraps the source in a new SalesTaxItemListDoc
 * before passing it to Add. Outbound, PutToPL and PutAllToPL pass lists from this container to the
 * static PutToPL, which adds them to the price list and settles name clashes.
 */
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.Transfer
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class TransferSalesTaxItemListsDoc : SalesTaxItemListsDocShared
	{
		public TransferSalesTaxItemListsDoc() : base()
		{
		}

		public TransferSalesTaxItemListsDoc(TransferSalesTaxItemListsDoc peer) : base(peer)
		{
		}

		public TransferSalesTaxItemListsDoc(XactDoc parent) : base(parent) {
		}

		public void Assign(TransferSalesTaxItemListsDoc peer)
		{
			base.Assign(peer);
		}


		/// <summary>
		/// Only the success flag is used; the found document is discarded.
		/// </summary>
		public bool Contains(string name)
		{
			SalesTaxItemListDoc tmpDoc;
			return base.Get(name, out tmpDoc);
		}

		public void AddAllFromPL(PriceList pl)
		{
			SalesTaxItemListsDoc srcDoc = pl.PLDoc.Jurisdictions.SalesTaxItemLists;

			SalesTaxItemListDoc curDoc;
			if (srcDoc.GetFirst(out curDoc)) {
				do {
					// Add receives a new instance built from curDoc, not curDoc itself, because
					// GetNext(ref curDoc) reassigns curDoc on the next pass.
					SalesTaxItemListDoc nextDoc = new SalesTaxItemListDoc(curDoc);
					AddFromPL(nextDoc);
				} while (srcDoc.GetNext(ref curDoc));
			}
		}

		public void AddFromPL(PriceList pl, string salesTaxItemListName)
		{
			SalesTaxItemListsDoc srcList = pl.PLDoc.Jurisdictions.SalesTaxItemLists;

			SalesTaxItemListDoc srcDoc;
			if (srcList.Get(salesTaxItemListName, out srcDoc))
			{
				SalesTaxItemListDoc nextDoc = new SalesTaxItemListDoc(srcDoc);
				AddFromPL(nextDoc);
			}
	}

		private void AddFromPL(SalesTaxItemListDoc salesTaxItemList)
		{
			this.Add(salesTaxItemList);
	}

		public void PutToPL(PriceList pl, string salesTaxItemListName, DuplicateResolution dr)
		{
			SalesTaxItemListDoc doc;
			if (base.Get(salesTaxItemListName, out doc))
			{
				PutToPL(pl, doc, dr);
	}
		}

		public void PutAllToPL(PriceList pl, DuplicateResolution dr)
		{
			SalesTaxItemListDoc doc;
			if (this.GetFirst(out doc))
			{
				do
				{
					PutToPL(pl, doc, dr);
				} while (base.GetNext(ref doc));
			}
		}

		/// <summary>
		/// On a DuplicateException with no resolver, the list is renamed to the exception's
		/// alternative code and added again. With a resolver, Clone does the same, Replace first
		/// removes the price list's list of that name, UseOriginal keeps the price list as it is,
		/// and AbortProcess throws PutToPLAbortedException. Any other answer adds nothing.
		/// </summary>
		private static void PutToPL(PriceList pl, SalesTaxItemListDoc salesTaxItemList, DuplicateResolution dr)
		{
			try {
				pl.PLDoc.Jurisdictions.SalesTaxItemLists.Add(salesTaxItemList);
			}
			catch (DuplicateException ex) {
				if (dr != null) {
					DuplicateResolutionAnswer drAnswer = dr(ex);
					switch (drAnswer) {
						case DuplicateResolutionAnswer.Clone:
							salesTaxItemList.Name = ex.AlternativeCode;
							pl.PLDoc.Jurisdictions.SalesTaxItemLists.Add(salesTaxItemList);
							break;
						case DuplicateResolutionAnswer.Replace:
							pl.RemoveSalesTaxItemList(salesTaxItemList.Name);
							pl.PLDoc.Jurisdictions.SalesTaxItemLists.Add(salesTaxItemList);
							break;
						case DuplicateResolutionAnswer.UseOriginal:
							break;
						case DuplicateResolutionAnswer.AbortProcess:
							throw new PutToPLAbortedException();
					}
				}
				else {
					salesTaxItemList.Name = ex.AlternativeCode;
					pl.PLDoc.Jurisdictions.SalesTaxItemLists.Add(salesTaxItemList);
				}
			}
		}

	}
}
