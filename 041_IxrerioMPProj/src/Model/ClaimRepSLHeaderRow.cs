/*
 * Holds one claim representative name as a smart-list row. The Name setter notifies only on a real
 * change, and the name is both the only readable column and the row's key.
 */
namespace Ixrerio.MP.Proj.Model
{
    using Core.Data;

    public class ClaimRepSLHeaderRow : SmartListRow
    {
        internal const string NAME_COL = "Name";

        private string _name;

        // Define required members
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        public ClaimRepSLHeaderRow(string name)
        {
            _name = name;
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                // Only "Name" is a valid column; any other name throws ArgumentException.
                case NAME_COL:
                    return _name;
                default:
                    throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        // Required for all recordsets. This string array lists the column names of those columns
        // that make this row unique.
        private static readonly string[] _keyColumns = { NAME_COL };

        /// <summary>
        /// Since the name is the key, rows with equal names have equal keys.
        /// </summary>
        public override string[] ColumnKeys { get { return _keyColumns; } }
    }
}
