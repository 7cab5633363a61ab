/*
 * Represents one row of a sales tax smart list, holding its five values as display strings. Each
 * setter stores the new value and raises OnChange with its column key only when the value differs,
 * so assigning an equal string raises nothing. GetColVal maps each column key constant back to its
 * property and throws ArgumentException for any other name. ColumnKeys reports only the row-number
 * column as a key.
 */
using Core.Data;

namespace Ixrerio.MP.Proj.Model
{
    public class SalesTaxRow : SmartListRow
    {
        #region Sales Tax SmartList Key Columns
        /// <summary>
        /// These constants are both the names passed to OnChange and the keys GetColVal accepts, so
        /// a rename must keep the two in step.
        /// </summary>
        public const string COL_ROWNUM = "RowNum";
        public const string COL_TYPE = "Type";
        public const string COL_TAXBASE = "TaxBase";
        public const string COL_TAXRATE = "TaxRate";
        public const string COL_TAXAMOUNT = "TaxAmount";

        private string _rowNum;
        private string _type;
        private string _taxBase;
        private string _taxRate;
        private string _taxAmount;

        public SalesTaxRow(string rowNum, string type, string taxBase, string taxRate, string taxAmount)
        {
            _rowNum = rowNum;
            _type = type;
            _taxBase = taxBase;
            _taxRate = taxRate;
            _taxAmount = taxAmount;
        }

        public string RowNum
        {
            get { return _rowNum; }
            set
            {
                // Strings are compared by value, so assigning an equal string, or null over null,
                // raises no change notification.
                if (value != _rowNum)
                {
                    _rowNum = value;
                    OnChange(COL_ROWNUM);
                }
            }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnChange(COL_TYPE);
                }
            }
        }

        public string TaxBase
        {
            get { return _taxBase; }
            set
            {
                if (value != _taxBase)
                {
                    _taxBase = value;
                    OnChange(COL_TAXBASE);
                }
            }
        }

        public string TaxRate
        {
            get { return _taxRate; }
            set
            {
                if (value != _taxRate)
                {
                    _taxRate = value;
                    OnChange(COL_TAXRATE);
                }
            }
        }

        public string TaxAmount
        {
            get { return _taxAmount; }
            set
            {
                if (value != _taxAmount)
                {
                    _taxAmount = value;
                    OnChange(COL_TAXAMOUNT);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_ROWNUM:
                    return RowNum;
                case COL_TYPE:
                    return Type;
                case COL_TAXAMOUNT:
                    return TaxAmount;
                case COL_TAXBASE:
                    return TaxBase;
                case COL_TAXRATE:
                    return TaxRate;
            }
            // This line is reached only when no case matched, including a null column name,
            // because every case returns.
            throw new System.ArgumentException(
                string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        /// <summary>
        /// The array is static, so every row returns the same instance; its single entry names the
        /// row-number column.
        /// </summary>
        private static readonly string[] _keyColumns = new string[]
            {
                "RowNum"
            };

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
        #endregion
    }
}
