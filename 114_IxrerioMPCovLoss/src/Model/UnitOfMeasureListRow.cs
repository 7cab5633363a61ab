/*
 * Defines the list row for the unit-of-measure list and, through a subclass with no extra members,
 * for the type-of-loss list. Code and Description are exposed as change-notifying properties and
 * as cell values looked up by column name.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.CovLoss.Model
{
    public class UnitOfMeasureListRow : SmartListRow
    {
        #region Private fields

        private const string CodePropertyName = "Code";
        private const string DescPropertyName = "Description";

        private string _code;
        private string _desc;

        #endregion

        #region Internal Constants

        internal const string CODE_COL = "Code";
        internal const string DESC_COL = "Description";

        #endregion

        #region Constructor

        public UnitOfMeasureListRow()
        {
        }

        public UnitOfMeasureListRow(string code, string desc)
        {
            _code = code;
            _desc = desc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both setters raise a change only when the new value differs from the current one.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnChange("Code");
                }
            }
        }

        public string Description
        {
            get { return _desc; }
            set
            {
                if (_desc != value)
                {
                    _desc = value;
                    OnChange("Description");
                }
            }
        }

        #endregion

        /// <summary>
        /// Accepts only "Code" and "Description"; any other column name throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case "Code":
                    return Code;

                case "Description":
                    return Description;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        #region Private Methods

        /// <summary>
        /// One static array shared by all rows marks Code as the only key column.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { "Code" };

        public override string[] ColumnKeys { get { return _keyColumns; } }

        #endregion
    }

    /// <summary>
    /// Adds no members, but its distinct type is what the type-of-loss model's as-casts and Cast
    /// calls rely on.
    /// </summary>
    public class TypeOfLossListRow : UnitOfMeasureListRow
    {
        #region Constructor

        public TypeOfLossListRow(string code, string desc) : base(code,desc)
        {
        }

        #endregion
    }
}
