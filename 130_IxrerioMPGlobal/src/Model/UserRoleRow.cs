/*
 * Holds one list row that pairs a user code with a comma-joined roles string, and hands both to
 * the smart list base through a column-name lookup. Each setter raises the change notification,
 * with its column name, only when the new value differs. Code is the only key column.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Global.Model
{
    public class UserRoleRow : SmartListRow
    {
        #region Private Data Members

        public const string CODE_COL = "Code";
        public const string ROLES_COL = "Roles";
        /// <summary>
        /// This single static array is shared by every row, and ColumnKeys returns this same
        /// instance each time.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { CODE_COL };

        private string _code;
        private string _roles;

        #endregion

        #region Public Methods

        public UserRoleRow(string code, string roles)
        {
            _code = code;
            _roles = roles;
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:      return Code;
                case ROLES_COL:     return Roles;
            }

            // Any other name reaches this line and throws, including null, which matches neither
            // case.
            throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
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
                // The string != operator compares by value, so assigning an equal string raises no
                // change notification.
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public string Roles
        {
            get
            {
                return _roles;
            }
            set
            {
                if (value != _roles)
                {
                    _roles = value;
                    OnChange(ROLES_COL);
                }
            }
        }
        #endregion
    }
}
