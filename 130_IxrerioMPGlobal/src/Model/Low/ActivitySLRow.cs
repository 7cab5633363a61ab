/*
 * A smart-list row that holds one activity's display code and description, keyed on its Code
 * column.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using Core.Data;
    using Core.Sys;

    using Ixrerio.Data.Res;

    public class ActivitySLRow : SmartListRow
    {
        public const string COL_CODE = "Code";
        public const string COL_DESC = "Desc";
        /// <summary>
        /// Code is the single key column, so rows are identified by code alone.
        /// </summary>
        private readonly string[] _keyColumns = { "Code" };

        private string _code;
        private string _desc;

        public ActivitySLRow(string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        /// <summary>
        /// Names must equal one of the two constants, which are also the column names
        /// ActivitySLModel declares; any other name throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_CODE:
                    return Code;
                case COL_DESC:
                    return Desc;
            }

            throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// Both setters raise OnChange only when the new value differs from the stored one.
        /// </summary>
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
                    OnChange("Activity");
                }
            }
        }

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
                    OnChange(COL_CODE);
                }
            }
        }
    }
}
