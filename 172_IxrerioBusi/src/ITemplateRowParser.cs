/*
 * Contract that takes a DataSet through Initialize and converts each DataRow to an ExcelRowMIL.
 */
using System;
using Core.Data;
using System.Data;

namespace Ixrerio.Busi
{
    internal interface ITemplateRowParser
    {
        ExcelRowMIL DataRowToMilRow(DataRow dataRow);
        void Initialize(DataSet data);
        String QuryString { get; }
        Int32 HeaderRow { get; }
        Int32 RowCount { get; }
        Int32 EmptyRowTolerance { get; }
    }
}
