/*
 * A smart-list row that holds one category's display code and description, keyed on its code
 * column.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using Core.Data;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    using Ixrerio.Data.Res;

    public class CatSLModelRow : SmartListRow
    {
        public const string CODE = "code";
        public const string DESC = "desc";
        private readonly string[] _keyColumns = { "code" };

        private string _code;
        private string _desc;

        public CatSLModelRow(string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        /// <summary>
        /// Names are compared case-sensitively against the lowercase constants, which match the
        /// column names CatSLModel declares; anything else throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CatSLModelRow.CODE:
                    return Code;
                case CatSLModelRow.DESC:
                    return Desc;
            }

            throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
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
                    OnChange("Desc");
                }
            }
        }

        /// <summary>
        /// As with Desc, the setter raises OnChange only when the value actually changes.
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
                    OnChange("Code");
                }
            }
        }
    }
}
