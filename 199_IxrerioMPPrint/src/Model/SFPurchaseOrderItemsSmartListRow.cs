/*
 * Wraps one purchase-order item document as a smart-list row. Its properties read the document on
 * every call, and quantity and price are also offered as text formatted for the current culture.
 * GetColVal maps column names to those properties for the list's lookups by name, and Refresh
 * raises a change notification with an empty name.
 */
using Core.Data;
using Core.Sys.NoRes;
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderItemsSmartListRow: SmartListRow {
        /// <summary>
        /// These names match the properties the list columns bind to and sort on.
        /// </summary>
        internal const string PROPERTY_NAME_ID = "ID";
        internal const string PROPERTY_NAME_QUANTITY = "Quantity";
        internal const string PROPERTY_NAME_QUANTITY_FORMATTED = "QuantityFormatted";
        internal const string PROPERTY_NAME_UNIT = "Unit";
        internal const string PROPERTY_NAME_DESCRIPTION = "Description";
        internal const string PROPERTY_NAME_SKU_NUMBER = "SkuNumber";
        internal const string PROPERTY_NAME_PRICE = "Price";
        internal const string PROPERTY_NAME_PRICE_FORMATTED = "PriceFormatted";

        [NotNull]
        public PurchaseOrderItemDoc ItemDoc {
            get;
            private set;
        }

        public double Quantity {
            get {
                return ItemDoc.Quantity;
            }
        }

        public string QuantityFormatted {
            get {
                // N uses the current culture's number format and default decimals; under en-US,
                // 2.5 shows as 2.50.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture.NumberFormat, "{0:N}", Quantity);
            }
        }

        public string Unit {
            get {
                return ItemDoc.Unit;
            }
        }

        public string Description {
            get {
                return ItemDoc.Description;
            }
        }

        public string SkuNumber {
            get {
                return ItemDoc.SKUNumber;
            }
        }

        public double Price {
            get {
                return ItemDoc.Price;
            }
        }

        public string PriceFormatted {
            get {
                // C uses the current culture's currency symbol and pattern; under en-US, 12.5
                // shows as $12.50.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture.NumberFormat, "{0:C}", Price);
            }
        }

        /// <summary>
        /// A null item is rejected, and the setter is private, so ItemDoc stays non-null for the
        /// row's lifetime.
        /// </summary>
        public SFPurchaseOrderItemsSmartListRow(PurchaseOrderItemDoc itemDoc) {
            if (itemDoc == null) {
                throw new ArgumentNullException(nameof(itemDoc));
            }

            ItemDoc = itemDoc;
        }

        /// <summary>
        /// Any name other than the seven handled here throws an ArgumentException that names the
        /// column.
        /// </summary>
        public override object GetColVal(string columnName) {
            switch (columnName) {
                case PROPERTY_NAME_QUANTITY: return Quantity;
                case PROPERTY_NAME_QUANTITY_FORMATTED: return QuantityFormatted;
                case PROPERTY_NAME_UNIT: return Unit;
                case PROPERTY_NAME_DESCRIPTION: return Description;
                case PROPERTY_NAME_SKU_NUMBER: return SkuNumber;
                case PROPERTY_NAME_PRICE: return Price;
                case PROPERTY_NAME_PRICE_FORMATTED: return PriceFormatted;
                default: throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), nameof(columnName));
            }
        }

        public override string[] ColumnKeys {
            get {
                return _keyColumns;
            }
        }

        private static readonly string[] _keyColumns = { PROPERTY_NAME_ID, PROPERTY_NAME_QUANTITY, PROPERTY_NAME_QUANTITY_FORMATTED,
            PROPERTY_NAME_UNIT, PROPERTY_NAME_DESCRIPTION, PROPERTY_NAME_SKU_NUMBER, PROPERTY_NAME_PRICE, PROPERTY_NAME_PRICE_FORMATTED };

        public void Refresh() {
            OnChange(string.Empty);
        }
    }
}
