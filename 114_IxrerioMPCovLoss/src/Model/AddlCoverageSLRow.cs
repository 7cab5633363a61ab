using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Grid row for one additional coverage; Code is the key column and Type holds the display
    /// description of the type.
    /// </summary>
    public class AddlCoverageSLRow : SmartListRow
    {
        #region // Column names

        /// <summary>
        /// Column Code data identifier.
        /// </summary>
        public const string COL_CODE = "Code";

        /// <summary>
        /// Column Type data identifier.
        /// </summary>
        public const string COL_TYPE = "Type";
        #endregion


        #region public AddlCoverageSLRow(string code, string type)

        public AddlCoverageSLRow(string code, string type)
        {
            _code = code;
            _type = type;
        }

        #endregion // public AddlCoverageSLRow(string code, string type)

        #region public string Code { get; set; }

        private string _code;

        /// <summary>
        /// Additional coverage code.
        /// </summary>
        public string Code
        {
            get
            {
                return _code;
            }

            set
            {
                // A change is raised only when the value really differs, so setting the same code
                // does not refresh the grid.
                if (value != _code)
                {
                    _code = value;
                    OnChange(COL_CODE);
                }
            }
        }

        #endregion // public string Code { get; }

        #region public string Type { get; set; }

        private string _type;

        /// <summary>
        /// Additional coverage type (not the ID, but the string representation of the Id).
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnChange(COL_TYPE);
                }
            }
        }

        #endregion // public string Type { get; }

        #region public override object GetColVal(string columnName)

        /// <summary>
        /// Method that returns the value for a right column based on the column's name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case AddlCoverageSLRow.COL_CODE:
                    return Code;
                case AddlCoverageSLRow.COL_TYPE:
                    return Type;
                // Only the Code and Type columns exist; any other name throws.
                default:
                    {
                        // if this happens, then we have a programming error
                        throw new ArgumentException(
                            string.Format("Invalid column name: {0}", columnName),
                            "columnName");
                    }
            }
        }

        #endregion // public override object GetColVal(string columnName)

        #region public override string[] ColumnKeys { get; }

        /// <summary>
        /// Code is the only key, so two rows with the same code are the same item.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { COL_CODE };

        /// <summary>
        /// Returns the key column.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion // public override string[] ColumnKeys { get; }
    }
}
