/*
 * Vendor XML importer that discounts each new line item and records the discount as a note. The
 * decision on how to discount is injected as a converter.
 */
using System;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;

namespace Ixrerio.Busi.VendorExchange
{
    public class VXImportAllowDiscount : ImportVendorXml
    {
        private Func<ImportItemDoc, TransferItemDoc, IDiscountable> ConvertToDiscountable { get; }

        public VXImportAllowDiscount(Func<ImportItemDoc, TransferItemDoc, IDiscountable> convertToDiscountable)
        {
            ConvertToDiscountable = convertToDiscountable;
        }

        protected override TransferItemDoc CreateNewLineItem(Ixrerio.Data.ProjDoc.GroupingDoc grouping, ImportItemDoc itemDoc, ImportVendorStatus status)
        {
            // The base item is built first, so the discount reduces the prices the base import
            // assigned.
            var newItem = base.CreateNewLineItem(grouping, itemDoc, status);

            DiscountTransferItem(itemDoc, newItem);
            foreach (var note in new DiscountNotes(itemDoc.Discount).AsNoteDocs())
            {
                // Notes are added to the import item, not to the created transfer item.
                itemDoc.Notes.Add(note);
            }

            return newItem;
        }

        public void DiscountTransferItem(ImportItemDoc itemDoc, TransferItemDoc transferItem)
        {
            // The injected converter chooses the IDiscountable, and with it whether any price
            // actually changes.
            var discountable = ConvertToDiscountable(itemDoc, transferItem);
            discountable.ApplyDiscount(itemDoc.Discount);
        }
    }
}
