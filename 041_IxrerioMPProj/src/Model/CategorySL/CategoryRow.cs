/*
 * Holds one category row, made of a code and a description, and serves them to the smart list by
 * column name. The code column is the row's only key.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.CategorySL
{
    public class CategoryRow : SmartListRow
    {
        internal const string CODE_COL = "Code";
        internal const string DESC_COL = "Desc";
        private static readonly string[] _keyColumns = { CODE_COL };

        private string _code;
        private string _desc;

        public CategoryRow([NotNull] string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        /// <summary>
        /// The setters call OnChange with the column name only when the value really differs, so
        /// assigning the same string raises nothing.
        /// </summary>
        public string Code { get { return _code; } set { if (value != _code) { _code = value; OnChange(CODE_COL); } } }
        public string Desc { get { return _desc; } set { if (value != _desc) { _desc = value; OnChange(DESC_COL); } } }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL: return Code;
                case DESC_COL: return Desc;

                // Any name other than Code or Desc throws rather than returning null.
                default: throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            // Every row returns the same static array instance.
            get { return _keyColumns; }
        }
    }
}
