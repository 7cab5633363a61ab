/*
 * Holds one assembly row's display text for the smart list. It has nine string properties, each
 * paired with a column-name constant that the model uses as the column id. Every setter stores its
 * value and then calls OnChange with that column's name. GetColVal maps the same names back to the
 * properties, and Code is the sole key column.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.ProjPLShared.Model {
    public class AssemblyItemsRow : SmartListRow {
        private string _code;
        public const string CODE_COL = "Code";
        private string _type;
        public const string TYPE_COL = "Type";
        private string _component;
        public const string COMPONENT_COL = "Component";
        private string _yield;
        public const string YIELD_COL = "Yield";
        private string _directYield;
        public const string DIRYIELD_COL = "DirectYield";
        private string _price;
        public const string PRICE_COL = "Price";
        private string _description;
        public const string DESC_COL = "Description";
        private string _componentCost;
        public const string COMPCOST_COL = "ComponentCost";
        private string _supportingEvent;
        public const string SPT_COL = "SupportingEvent";

        /// <summary>
        /// Shared by all rows. The model's SelectedKeys entries hold one value in the same
        /// position, the row's Code.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { CODE_COL };

        /// <summary>
        /// Code is the identity the model uses to find rows and assembly docs, so changing it
        /// changes which doc the row matches.
        /// </summary>
        public string Code {
            get { return _code; }
            set { _code = value; OnChange(CODE_COL); }
        }

        public string Type {
            get { return _type; }
            set { _type = value; OnChange(TYPE_COL); }
        }

        public string Component {
            get { return _component; }
            set { _component = value; OnChange(COMPONENT_COL); }
        }

        public string Yield {
            get { return _yield; }
            set { _yield = value; OnChange(YIELD_COL); }
        }

        public string DirectYield {
            get { return _directYield; }
            set { _directYield = value; OnChange(DIRYIELD_COL); }
        }

        public string Price {
            get { return _price; }
            set { _price = value; OnChange(PRICE_COL); }
        }

        public string Description {
            get { return _description; }
            set { _description = value; OnChange(DESC_COL); }
        }

        public string ComponentCost {
            get { return _componentCost; }
            set { _componentCost = value; OnChange(COMPCOST_COL); }
        }

        public string SupportingEvent {
            get { return _supportingEvent; }
            set { _supportingEvent = value; OnChange(SPT_COL); }
        }

        /// <summary>
        /// Any name not listed here throws ArgumentException. A new column therefore needs a
        /// constant, a property and a case here before the model can add it.
        /// </summary>
        public override object GetColVal(string columnName) {
            switch (columnName) {
                case CODE_COL:
                    return this.Code;
                case TYPE_COL:
                    return this.Type;
                case COMPONENT_COL:
                    return this.Component;
                case YIELD_COL:
                    return this.Yield;
                case DIRYIELD_COL:
                    return this.DirectYield;
                case PRICE_COL:
                    return this.Price;
                case DESC_COL:
                    return this.Description;
                case COMPCOST_COL:
                    return this.ComponentCost;
                case SPT_COL:
                    return this.SupportingEvent;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys {
            get { return _keyColumns; }
        }

    }
}
