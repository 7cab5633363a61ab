/*
 * A list row holding a default note's code and description. Its setters raise a change only when
 * the value differs, and its columns are read by name through GetColVal.
 */
using System;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class DefaultNotesRow : SmartListRow
    {

        internal const string CODE_COL = "Code";
        internal const string DESCRIPTION_COL = "Description";

        private static readonly string[] _keyColumns = new[] { CODE_COL };
        private string _code;
        private string _description;

        public DefaultNotesRow(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnChange(DESCRIPTION_COL);
                }
            }
        }

        /// <summary>
        /// Only "Code" and "Description" are valid names; any other name throws an
        /// ArgumentException that names the column.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;
                case DESCRIPTION_COL:
                    return Description;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// The single key column is Code. The same static array is returned for every row, so
        /// changing its contents would affect all rows.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
