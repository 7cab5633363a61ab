/*
 * Represents one entry of GenericListModel's pick lists as a code string plus display text, read
 * by column name. The property setters raise OnChange with the column name only when the new
 * string differs. Value is the sole key column, so selections are matched on the code alone.
 */
using Core.Data;
using Core.Sys;
using System;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class GenericListRow : SmartListRow
    {
        public const string VALUE_COL = "Value";
        public const string DESCRIPTION_COL = "Description";

        [CanBeNull]
        private string _value;

        [CanBeNull]
        private string _description;

        /// <summary>
        /// Assigns the fields directly, so building a row raises no change notification.
        /// </summary>
        public GenericListRow([CanBeNull] string value, [CanBeNull] string description)
        {
            _value = value;
            _description = description;
        }

        [CanBeNull]
        public string Value
        {
            get { return _value; }
            set
            {
                // String inequality compares contents, so assigning an equal string raises no
                // OnChange.
                if (value != _value)
                {
                    _value = value;
                    OnChange(VALUE_COL);
                }
            }
        }

        [CanBeNull]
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

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case VALUE_COL:
                    return _value;
                case DESCRIPTION_COL:
                    return _description;
                default:
                    // Column names must match VALUE_COL or DESCRIPTION_COL exactly;
                    // GenericListModel's columns use these constants.
                    throw new ArgumentException("Invalid column name: " + columnName, nameof(columnName));
            }
        }

        /// <summary>
        /// A single static array is shared by every row, holding just the Value column as the key.
        /// </summary>
        private static readonly string[] _keyColumns = { VALUE_COL };
        public override string[] ColumnKeys => _keyColumns;
    }
}
