/*
 * Defines a list row for an estimate selector entry: an integer ID, several strings, a unit price
 * and a green flag. Each property pairs a public column constant with a backing field, and its
 * setter calls OnChange with that constant only when the value actually changes. GetColVal turns
 * the same constants back into values, boxing the int, double and bool ones. ID and Selector form
 * the key columns. CreateEmptyInstance builds the neutral row: ID 0, price 0.0, IsGreen false and
 * every string empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class EstimateSelectorSLRow : SmartListRow
    {
        /// <summary>
        /// Fields are assigned directly rather than through the setters, so no OnChange is raised
        /// while a row is being built.
        /// </summary>
        public EstimateSelectorSLRow(int id, [NotNull] string selector, [NotNull] string description, [NotNull] string unit, [NotNull] string activity, double unitPrice, bool isGreen, [NotNull] string div, [NotNull] string code)
        {
            _id = id;
            _selector = selector;
            _description = description;
            _unit = unit;
            _activity = activity;
            _unitPrice = unitPrice;
            _isGreen = isGreen;
            _div = div;
            _code = code;
        }

        /// <summary>
        /// Argument order must match the constructor exactly: id, selector, description, unit,
        /// activity, unitPrice, isGreen, div, code.
        /// </summary>
        public static EstimateSelectorSLRow CreateEmptyInstance()
        {
            return new EstimateSelectorSLRow
            (
                0,
                "",
                "",
                "",
                "",
                0.0,
                false,
                "",
                ""
            );
        }

        /// <summary>
        /// Value-typed columns come back boxed: ID as int, UnitPrice as double and IsGreen as bool.
        /// Callers must unbox them to those exact types. An unknown or null column name throws
        /// ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case ID_PROPERTY_COL:
                    return ID;
                case SELECTOR_COL:
                    return Selector;
                case DESCRIPTION_COL:
                    return Description;
                case UNIT_COL:
                    return Unit;
                case ACTIVITY_COL:
                    return Activity;
                case UNIT_PRICE_COL:
                    return UnitPrice;
                case GREEN_COL:
                    return IsGreen;
                case DIV_COL:
                    return Div;
                case CODE_COL:
                    return Code;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// The same static array is returned to every caller and is shared by all rows of this
        /// type.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #region Properties

        /// <summary>
        /// Each column constant serves both as the key GetColVal accepts and as the name passed to
        /// OnChange, so renaming one affects both paths.
        /// </summary>
        public const string ID_PROPERTY_COL = "ID";

        private int _id;
        public int ID
        {
            get { return _id; }
            set
            {
                // Setting the same ID again raises nothing, while setting 5 over 0 stores 5 and
                // calls OnChange with "ID".
                if (value != _id)
                {
                    _id = value;
                    OnChange(ID_PROPERTY_COL);
                }
            }
        }

        public const string SELECTOR_COL = "Selector";

        [NotNull]
        private string _selector;
        [NotNull]
        public string Selector
        {
            get { return _selector; }
            set
            {
                if (value != _selector)
                {
                    _selector = value;
                    OnChange(SELECTOR_COL);
                }
            }
        }

        public const string DESCRIPTION_COL = "Description";

        [NotNull]
        private string _description;
        [NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnChange(DESCRIPTION_COL);
                }
            }
        }

        public const string UNIT_COL = "Unit";
        [NotNull]
        private string _unit;
        [NotNull]
        public string Unit
        {
            get { return _unit; }
            set
            {
                if (value != _unit)
                {
                    _unit = value;
                    OnChange(UNIT_COL);
                }
            }
        }

        public const string ACTIVITY_COL = "Activity";

        [NotNull]
        private string _activity;
        [NotNull]
        public string Activity
        {
            get { return _activity; }
            set
            {
                if (value != _activity)
                {
                    _activity = value;
                    OnChange(ACTIVITY_COL);
                }
            }
        }

        public const string UNIT_PRICE_COL = "UnitPrice";

        private double _unitPrice;
        public double UnitPrice
        {
            get { return _unitPrice; }
            set
            {
                // A change is detected through SysMath.CompareDoubles rather than the != operator.
                // OnChange fires only when that call reports a non-zero result.
                if (SysMath.CompareDoubles(value, _unitPrice) != 0)
                {
                    _unitPrice = value;
                    OnChange(UNIT_PRICE_COL);
                }
            }
        }

        public const string GREEN_COL = "IsGreen";

        private bool _isGreen;
        public bool IsGreen
        {
            get { return _isGreen; }
            set
            {
                // A bool has only two values, so only a real flip of the flag raises OnChange with
                // "IsGreen".
                if (value != _isGreen)
                {
                    _isGreen = value;
                    OnChange(GREEN_COL);
                }
            }
        }

        public const string DIV_COL = "Div";

        [NotNull]
        private string _div;
        [NotNull]
        public string Div
        {
            get { return _div; }
            set
            {
                if (value != _div)
                {
                    _div = value;
                    OnChange(DIV_COL);
                }
            }
        }

        public const string CODE_COL = "Code";

        [NotNull]
        private string _code;
        [NotNull]
        public string Code
        {
            get { return _code; }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        #endregion /properties

        #region Implementation

        /// <summary>
        /// Key order is ID first, then Selector.
        /// </summary>
        private static readonly string[] _keyColumns = { ID_PROPERTY_COL, SELECTOR_COL };

        #endregion /implementation
    }
}
