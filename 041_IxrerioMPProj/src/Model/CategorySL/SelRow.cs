/*
 * Holds one row of the item selection list: code, description, unit, activity, unit price and
 * green flag, with change notification through the base OnChange. Rows are created with only the
 * first three filled, and Act, UnitPrice and IsGreen are set afterwards as the grid loads the row.
 * Each setter calls OnChange with the column name only when the new value differs from the stored
 * one.
 */
namespace Ixrerio.MP.Proj.Model.CategorySL
{
    using System;

    using Core.Data;

    // Every recordset must have specified member variables. 3 are required for a selrow recordset and
    // must be declared.
    public class SelRow : SmartListRow
    {
        #region Constructors

        public SelRow(string code, string desc, string unit,
            string act, string unitPrice, bool isGreen)
        {
            _code = code;
            _desc = desc;
            _unit = unit;
            _act = act;
            _unitPrice = unitPrice;
            _isGreen = isGreen;
        }

        #endregion Constructors

        #region Member Properties

        /// <summary>
        /// Code is the only key column, so rows are told apart by their display item code alone.
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public string Desc
        {
            get
            {
                return _desc;
            }
            set
            {
                if (value != _desc)
                {
                    _desc = value;
                    OnChange(DESC_COL);
                }
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (value != _unit)
                {
                    _unit = value;
                    OnChange(UNIT_COL);
                }
            }
        }

        public string Act
        {
            get
            {
                return _act;
            }
            set
            {
                if (value != _act)
                {
                    _act = value;
                    // ACT_PROPERTY_NAME is the same string as ACT_COL, so the notified name serves
                    // as both the property name and the column name.
                    OnChange(ACT_PROPERTY_NAME);
                }
            }
        }

        public string UnitPrice
        {
            get
            {
                return _unitPrice;
            }
            set
            {
                if (value != _unitPrice)
                {
                    _unitPrice = value;
                    OnChange(UNIT_PRICE_PROPERTY_NAME);
                }
            }
        }

        public bool IsGreen
        {
            get
            {
                return _isGreen;
            }
            set
            {
                if (value != _isGreen)
                {
                    _isGreen = value;
                    OnChange(GREEN_COL);
                }
            }
        }

        // Just a pointer to underlying item object.  This row might represent multiple items.
        public string RealCode { get; set; }

        #endregion Member Properties

        #region Member Functions

        /// <summary>
        /// Maps a column name to its backing field. Names must match the constants exactly, since
        /// the switch compares case-sensitively. Any other name, RealCode included, throws
        /// ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return _code;
                case DESC_COL:
                    return _desc;
                case UNIT_COL:
                    return _unit;
                case ACT_PROPERTY_NAME:
                    return _act;
                case UNIT_PRICE_PROPERTY_NAME:
                    return _unitPrice;
                case GREEN_COL:
                    return _isGreen;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        #endregion Member Functions

        #region Member Variables

        /// <summary>
        /// The activity and unit-price columns are named after their properties, so ACT_COL and
        /// UNIT_PRICE_COL equal "Act" and "UnitPrice".
        /// </summary>
        private const string ACT_PROPERTY_NAME = "Act";
        private const string UNIT_PRICE_PROPERTY_NAME = "UnitPrice";

        internal const string CODE_COL = "Code";
        internal const string DESC_COL = "Desc";
        internal const string UNIT_COL = "Unit";
        internal const string ACT_COL = ACT_PROPERTY_NAME;
        internal const string UNIT_PRICE_COL = UNIT_PRICE_PROPERTY_NAME;
        /// <summary>
        /// Public so the model can key its green column by it; the value matches the IsGreen
        /// property name.
        /// </summary>
        public const string GREEN_COL = "IsGreen";

        private string _code;
        private string _desc;
        private string _unit;
        private string _act;
        private string _unitPrice;
        private bool _isGreen;

        #endregion Member Variables

        #region Private Static Data

        /// <summary>
        /// The single key column, shared by every instance and returned by ColumnKeys.
        /// </summary>
        private static readonly string[] _keyColumns = { CODE_COL };

        #endregion Private Static Data

        public override string[] ColumnKeys { get { return _keyColumns; } }
    }
}
