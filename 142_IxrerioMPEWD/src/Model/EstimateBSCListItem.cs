/*
 * Represents one row of the base service charge list: a component's ID, display code and
 * description, BSC hours, rate, cost and apply choice. Only BscHours and Apply raise OnChange, and
 * only when the new value differs from the stored one. The owning list model reacts to those two
 * notifications. The other properties change silently. GetColVal maps export column names to
 * property values.
 */
using Core.Data;

namespace Ixrerio.MP.EWD.Model
{
    public class EstimateBSCListItem : EstimateModifiableListItem, IExcelExportable
    {
        private string _apply;
        private double _bscHours;

        public int ID { get; internal set; }

        public string TradeCode { get; internal set; }

        public string Desc { get; set; }

        public double BscHours
        {
            get { return this._bscHours; }
            set
            {
                if (value != this._bscHours)
                {
                    this._bscHours = value;
                    this.OnChange("BscHours");
                }
            }
        }

        public bool BscHoursReadOnly { get; internal set; }

        public double Rate { get; set; }

        public string CostStr { get; set; }
        public double Cost { get; set; }

        public string Apply
        {
            get { return this._apply; }
            set
            {
                if (value != this._apply)
                {
                    this._apply = value;
                    this.OnChange("Apply");
                }
            }
        }

        public object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case "TradeCode":
                    return this.TradeCode;
                case "Desc":
                    return this.Desc;
                case "Apply":
                    return this.Apply;
                // The export column name is "BSCHours", which differs in case from the property
                // name; the switch is case-sensitive.
                case "BSCHours":
                    return this.BscHours;
                case "Rate":
                    return this.Rate;
                case "CostStr":
                    return this.CostStr;
            }
            // An unknown column name yields an empty string, not null.
            return "";
        }
    }
}
