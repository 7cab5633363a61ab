/*
 * Holds column and filter settings for a grid-style view. SLColumnInfo carries one column's
 * settings and SLColumnFilterInfo one column name and value pair. SLColumnView appends both to
 * lists in call order. Each shorter AddColumn overload forwards to the next longer one and fills
 * in an empty format string, a null formatter and false for cannotBeHidden. The lists are returned
 * by reference, so callers can also edit or reorder them directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Drawing;

namespace Core.UI.Extended
{
    public class SLColumnInfo
    {
        private string _fieldName;
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        private int _width;
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// Stores the array reference as given, which may be null.
        /// </summary>
        private ColumnStyleEnum[] _styles;
        public ColumnStyleEnum[] Styles
        {
            get { return _styles; }
            set { _styles = value; }
        }
        private Color _borderColor;
        public Color ColumnBorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }
        private string _formatString;
        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; }
        }
        private IFormatProvider _customFormatter;
        public IFormatProvider CustomFormatter
        {
            get { return _customFormatter; }
            set { _customFormatter = value; }
        }
        private bool _cannotBeHidden;
        public bool CannotBeHidden
        {
            get { return _cannotBeHidden; }
            set { _cannotBeHidden = value; }
        }
    }
    public class SLColumnFilterInfo
    {
        private string _columnName;
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        private string _columnValue;
        public string ColumnValue
        {
            get { return _columnValue; }
            set { _columnValue = value; }
        }
    }
    public class SLColumnView
    {
        /// <summary>
        /// Created with the object and has no setter, so the list is never null and cannot be
        /// swapped out, though its contents can change.
        /// </summary>
        private List<SLColumnInfo> _columnInfos = new List<SLColumnInfo>();
        public List<SLColumnInfo> ColumnInfos
        {
            get { return _columnInfos; }
        }
        private List<SLColumnFilterInfo> _columnFilterInfos = new List<SLColumnFilterInfo>();
        public List<SLColumnFilterInfo> ColumnFilterInfos
        {
            get { return _columnFilterInfos; }
        }

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        private string[] _keyFields;
        public string[] KeyFields
        {
            get { return _keyFields; }
            set { _keyFields = value; }
        }

        public SLColumnView(bool readOnly)
        {

        }


        public void AddColumn(string fieldName, string displayName, int width, ColumnStyleEnum[] styles, Color borderColor)
        {
            // Forwards with an empty format string, and the chain then adds a null formatter and
            // false for cannotBeHidden.
            AddColumn(fieldName, displayName, width, styles, borderColor, "", null);
        }

        public void AddColumn(string fieldName, string displayName, int width, ColumnStyleEnum[] styles, Color borderColor, string formatString)
        {
            AddColumn(fieldName, displayName, width, styles, borderColor, formatString, null);
        }

        public void AddColumn(string fieldName, string displayName, int width, ColumnStyleEnum[] styles, Color borderColor, string formatString, IFormatProvider customFormatter)
        {
            AddColumn(fieldName, displayName, width, styles, borderColor, formatString, customFormatter, false);
        }
        /// <summary>
        /// Builds one SLColumnInfo from the arguments and appends it. Field names are not checked,
        /// so a repeated name yields a second column.
        /// </summary>
        public void AddColumn(string fieldName, string displayName, int width, ColumnStyleEnum[] styles, Color borderColor, string formatString, IFormatProvider customFormatter, bool cannotBeHidden)
        {
            SLColumnInfo columnInfo = new SLColumnInfo();
            columnInfo.FieldName = fieldName;
            columnInfo.DisplayName = displayName;
            columnInfo.Width = width;
            columnInfo.Styles = styles;
            // Passing Color.Empty skips the assignment, which leaves the property at its default
            // value.
            if (borderColor != Color.Empty)
                columnInfo.ColumnBorderColor = borderColor;
            columnInfo.FormatString = formatString;
            columnInfo.CustomFormatter = customFormatter;
            columnInfo.CannotBeHidden = cannotBeHidden;
            // Columns stay in the order the calls were made.
            _columnInfos.Add(columnInfo);
        }

        /// <summary>
        /// Appends a name and value pair with no duplicate check, so two calls for one column keep
        /// both entries.
        /// </summary>
        public void AddColumnFilter(string columnName, string columnValue)
        {
            SLColumnFilterInfo columnFilterInfo = new SLColumnFilterInfo();
            columnFilterInfo.ColumnName = columnName;
            columnFilterInfo.ColumnValue = columnValue;
            _columnFilterInfos.Add(columnFilterInfo);
        }
    }
}
