using System;
using Core.Data;

namespace Ixrerio.MP.VelmeRo.Model
{
    public class MessageTemplateRow : SmartListRow
    {
        /// <summary>
        /// These names are both the column keys and the values GetColVal accepts.
        /// </summary>
        internal const string NAME_COL = "Name";
        internal const string DESC_COL = "Description";
        /// <summary>
        /// Shared by every row and returned as is from ColumnKeys, so callers must not change the
        /// array.
        /// </summary>
        private static readonly string[] _keyColumns = new []{ NAME_COL, DESC_COL };
        
        string _description;
        string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageTemplateRow"/> class.
        /// </summary>
        /// <param name="name">Name of the message template.</param>
        /// <param name="description">Description of the message template.</param>
        public MessageTemplateRow(string name, string description)
        {
            _name = name;
            _description = description;
        }
        #region Properties

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // OnChange fires only on a real change; setting the same value does nothing.
                if(value != _description)
                {
                    _description = value;

                    OnChange(DESC_COL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if(value != _name)
                {
                    _name = value;

                    OnChange(NAME_COL);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the column val.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public override object GetColVal(string columnName)
        {
            // Only "Name" and "Description" are valid; any other column name throws.
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case DESC_COL:
                    return Description;
            }
            
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
    }
}
