/*
 * Holds one row of the group-code list, a display name and a GroupingType, and serves them to the
 * list by column name. Both setters raise a change notification only when the value actually
 * changes. Rows are keyed on the Name column, which matches the description arrays the model puts
 * into SelectedKeys.
 */
using System;

using Core.Data;
using Core.Data.Estimation;

namespace Ixrerio.MP.Proj.Model
{
    public class EstGroupSLRow : SmartListRow
    {
        public const string NAME_COL = "Name";
        public const string TYPE_COL = "Type";

        /// <summary>
        /// Rows are identified by name alone, so two rows with the same name but different types
        /// would share a key.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { "Name" };

        private string _name;
        private GroupingType _type;

        public EstGroupSLRow(string name, GroupingType type)
        {
            _name = name;
            _type = type;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        public GroupingType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnChange(TYPE_COL);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case TYPE_COL:
                    return Type;
            }
            // Any column other than Name or Type throws instead of returning null.
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
