/*
 * Holds one project filter's name and description as a smart-list row. GetColVal maps the "Name"
 * and "Desc" column keys to those two fields, and ColumnKeys reports only the name column as a
 * key.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Model {
    public class ProjectFilterRow : SmartListRow {
        #region Definitions

        internal const string NAME_COL = "Name";
        internal const string DESC_COL = "Desc";

        private static readonly string[] _keyColumns = new string[] {
            NAME_COL
        };
        #endregion

        /// <summary>
        /// Sets the fields directly, so building a row raises no change notification.
        /// </summary>
        public ProjectFilterRow(string name, string desc) {
            _name = name;
            _desc = desc;
        }

        #region Properties

        private string _name;
        public string Name {
            get {
                return _name;
            }
            set {
                // Only a real change calls OnChange with the column name, so assigning the same
                // value again notifies nothing.
                if (value != _name) {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        private string _desc;
        public string Desc {
            get {
                return _desc;
            }
            set {
                if (value != _desc) {
                    _desc = value;
                    OnChange(DESC_COL);
                }
            }
        }
        #endregion

        #region Functions

        public override object GetColVal(string columnName) {
            switch (columnName) {
                case NAME_COL:
                    return _name;
                case DESC_COL:
                    return _desc;
                default:
                    // Any column other than the two defined ones throws rather than returning
                    // null.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys {
            get {
                return _keyColumns;
            }
        }
        #endregion
    }
}
