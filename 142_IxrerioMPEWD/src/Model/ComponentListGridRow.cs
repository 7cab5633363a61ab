using System;
using System.ComponentModel;
using Core.Data;


namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// data model for each row in the component list
    /// this does a nice job caching and passing in all kinds of info
    /// about the row
    /// </summary>
    public class ComponentListGridRow : EstimateModifiableListItem, IExcelExportable
    {
        private Action<ComponentListGridRow> _unitPriceChanged;

        private double _unitPrice;

        //Models are allowed to listen to this event in order to react to it.
        /// <summary>
        /// The row's unit price has been modified.
        /// </summary>
        internal event Action<ComponentListGridRow> UnitPriceChanged
        {
            // Adding and removing handlers goes through the private delegate field; the setter
            // below invokes that field directly.
            add { _unitPriceChanged += value; }
            remove { _unitPriceChanged -= value; }
        }


        #region Data

        public int ID { get; set; }

        public string LaborCode { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string TaxStatus { get; set; }
        public string ContractorSupplied { get; set; }

        public double Quantity { get; set; }
        public string Unit { get; set; }

        //Public properties can listen for this value to know when this property has changed.
        /// <summary>
        /// The unit price of this component in the estimate.
        /// </summary>
        public double UnitPrice
        {
            get { return _unitPrice; }
            set
            {
                // The event fires only on an actual change, and it fires before any binding
                // refresh. No PropertyChanged is raised for UnitPrice, so the grid sees only the
                // value it wrote itself.
                if (value != _unitPrice)
                {
                    _unitPrice = value;
                    //Invoke the event to notify subscribers.
                    if (_unitPriceChanged != null)
                        _unitPriceChanged(this);
                }
            }
        }

        /// <summary>
        /// The total cost for this component based on quantity and unit price.
        /// </summary>
        public double Total { get; set; }
        /// <summary>
        /// This is the formatted total and may end with "*" when the rounded and exact totals
        /// differ. The export uses this string, not the numeric Total.
        /// </summary>
        public string TotalStr { get; set; }
        public int UnitPriceDecPlaces { get; internal set; }

        #endregion

        #region IExportable Members

        /// <summary>
        /// Unknown column names, including "Total" and "LaborCode", export as an empty string
        /// rather than failing.
        /// </summary>
        public object GetColVal(string colName)
        {
            switch (colName)
            {
                case "Code":
                    return Code;
                case "Description":
                    return Description;
                case "TaxStatus":
                    return TaxStatus;
                case "ContractorSupplied":
                    return ContractorSupplied;
                case "Quantity":
                    return Quantity;
                case "Unit":
                    return Unit;
                case "UnitPrice":
                    return UnitPrice;
                case "TotalStr":
                    return TotalStr;
                default:
                    return "";
            }
        }
        #endregion
    }
}
