/*
 * Holds the display text shared by every component row: code, description, unit, unit price and
 * taxable, each already formatted as a string by the caller. Values are looked up by column name
 * through GetColVal, and a row's key is its Code value alone. Each subclass adds at most one extra
 * column and answers it before delegating here.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Proj.Model
{ 
    public abstract class ComponentSmartListRow : SmartListRow
    {
        #region Constants
        /// <summary>
        /// These names must equal the column names created in ComponentSelectModel.InitColumn,
        /// because the switch in GetColVal matches them exactly and case-sensitively.
        /// </summary>
        internal const string CODE_COL = "Code";
        internal const string DESC_COL = "Description";
        internal const string TAXABLE_COL = "Taxable";
        internal const string UNIT_COL = "Unit";
        internal const string UNITPRICE_COL = "UnitPrice";
        internal const string BSC_HOURS_COL = "BSCHours";
        internal const string CONTRACTOR_SUPPLIED_COL = "ContractorSupplied";

        #endregion
        #region Static Data

        /// <summary>
        /// One shared array is returned by ColumnKeys for every row, so only Code identifies a row
        /// and two rows with the same code have the same key.
        /// </summary>
        static readonly string[] _keyColumns = new string[] { CODE_COL};
        #endregion

        #region Fields

        private string _code;
        private string _description;
        private string _unit;
        private string _unitPrice;
        private string _taxable;

        #endregion

        #region Constructors

        protected ComponentSmartListRow(string code, string description, string unit, string unitPrice, string taxable)
        {
            this._code = code;
            this._description = description;
            this._unit = unit;
            this._unitPrice = unitPrice;
            this._taxable = taxable;
        }

        #endregion

        #region Properties

        public string Code
        {
            get { return this._code; }
            // Raises OnChange with the column name only when the value actually differs, so
            // assigning an equal string sends no notification; the other setters follow the same
            // rule.
            set
            {
                if (value != this._code)
                {
                    this._code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public string Description
        {
            get { return this._description; }
            set
            {
                if (value != this._description)
                {
                    this._description = value;
                    OnChange(DESC_COL);
                }
            }
        }

        public string Unit
        {
            get { return this._unit; }
            set
            {
                if (value != this._unit)
                {
                    this._unit = value;
                    OnChange(UNIT_COL);
                }
            }
        }

        public string UnitPrice
        {
            get { return this._unitPrice; }
            set
            {
                if (value != this._unitPrice)
                {
                    this._unitPrice = value;
                    OnChange(UNITPRICE_COL);
                }
            }
        }

        public string Taxable
        {
            get { return this._taxable; }
            set
            {
                if (value != this._taxable)
                {
                    this._taxable = value;
                    OnChange(TAXABLE_COL);
                }
            }
        }

        #endregion

        #region SmartListRow Members

        /// <summary>
        /// Unknown names throw ArgumentException rather than returning null. BSCHours and
        /// ContractorSupplied also reach this switch unless a subclass handles them first, so
        /// asking an equipment row for either one throws.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;
                case DESC_COL:
                    return Description;
                case TAXABLE_COL:
                    return Taxable;
                case UNIT_COL:
                    return Unit;
                case UNITPRICE_COL:
                    return UnitPrice;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string [] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
        #endregion
    }
}
