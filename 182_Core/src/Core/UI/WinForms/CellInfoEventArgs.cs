/*
 * Pairs a column field name with a DataRow as public fields of an EventArgs; the constructor sets
 * both unchecked, and any handler can overwrite them afterwards.
 */
#region Using Directives

using System;
using System.Data;

#endregion

namespace Core.UI.WinForms
{
    public class CellInfoEventArgs : EventArgs
    {
        #region Properties

        public string ColumnFieldName;
        public DataRow Row;

        #endregion
        #region Constructors

        public CellInfoEventArgs(string columnFieldName, DataRow row)
        {
            ColumnFieldName = columnFieldName;
            Row = row;
        }

        #endregion
    }
}
