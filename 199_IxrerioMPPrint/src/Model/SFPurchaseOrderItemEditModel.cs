/*
 * Edits one purchase-order item through a copy of its fields. The constructor reads quantity,
 * unit, description, SKU, price and comment from the item, and only Save writes them back, so
 * dropping the model without saving leaves the item unchanged.
 */
using System;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using System.ComponentModel;
using NodaTime;
using Ixrerio.MP.Low;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Core.Sys.NoRes;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderItemEditModel: IModel {
        [NotNull]
        private readonly PurchaseOrderItemDoc _itemDoc;

        public double Quantity { get; set; }
        public string Unit { get; set; }
        public string Description { get; set; }
        public string SkuNumber { get; set; }
        public double Price { get; set; }
        public string Comment { get; set; }

        public SFPurchaseOrderItemEditModel([NotNull] PurchaseOrderItemDoc itemDoc) {
            if (itemDoc == null) {
                throw new ArgumentNullException(nameof(itemDoc));
            }

            _itemDoc = itemDoc;

            Quantity = itemDoc.Quantity;
            Unit = itemDoc.Unit;
            Description = itemDoc.Description;
            SkuNumber = itemDoc.SKUNumber;
            Price = itemDoc.Price;
            Comment = itemDoc.Comment;
        }

        /// <summary>
        /// Writes all six fields back to the item it was built from, whether or not they changed.
        /// </summary>
        public void Save() {
            PurchaseOrderItemDoc item = _itemDoc;

            item.Quantity = Quantity;
            item.Unit = Unit;
            item.Description = Description;
            item.SKUNumber = SkuNumber;
            item.Price = Price;
            item.Comment = Comment;
        }
    }
}
