/*
 * Event data naming a row and a column index, plus a public val field that starts null and that
 * any handler may set.
 */
#region Using Directives

using System;
using System.Data;

#endregion

namespace Core.UI.WinForms
{
    public class DrawNullCellEventArgs : EventArgs
    {
        #region properties
        public object val;
        public DataRow DataRow { get; private set; }
        public int Column { get; private set; }

        #endregion

        #region constructors

        public DrawNullCellEventArgs(DataRow dataRow, int column)
        {
            DataRow = dataRow;
            Column = column;
        }

        #endregion
    }
}
