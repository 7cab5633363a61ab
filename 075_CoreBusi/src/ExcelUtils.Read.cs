// Written for the build: reads a workbook's first sheet as text, column by column (041's ECS import reads project names
// from it: ECSHelper.LoadECSDataFromFileAsync, which takes each inner array as one column). Named by 041, which no
// version of the class held.
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using NPOI.SS.UserModel;

namespace Core.Busi
{
  public partial class ExcelUtils
  {
    /// <summary>
    /// The cells of the first sheet as displayed text, one array per column (data[column][row]);
    /// a missing cell reads as an empty string. Returns false, with data null, when the file
    /// cannot be opened as an .xls or .xlsx workbook.
    /// </summary>
    public static bool ReadInExcelData([NotNull] string fileName, [CanBeNull] out string[][] data)
    {
      data = null;
      IWorkbook workbook;
      try
      {
        using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {
          workbook = WorkbookFactory.Create(file);
        }
      }
      catch (Exception)
      {
        return false;
      }

      var columns = new List<List<string>>();
      var formatter = new DataFormatter();
      ISheet sheet = workbook.NumberOfSheets > 0 ? workbook.GetSheetAt(0) : null;
      int rowCount = sheet == null ? 0 : sheet.LastRowNum + 1;
      for (int r = 0; r < rowCount; r++)
      {
        IRow row = sheet.GetRow(r);
        if (row == null)
          continue;
        for (int c = 0; c < row.LastCellNum; c++)
        {
          while (columns.Count <= c)
            columns.Add(new List<string>());
          ICell cell = row.GetCell(c);
          // Rows are padded so that index r stays the same row in every column.
          while (columns[c].Count < r)
            columns[c].Add(string.Empty);
          columns[c].Add(cell == null ? string.Empty : formatter.FormatCellValue(cell));
        }
      }

      data = new string[columns.Count][];
      for (int c = 0; c < columns.Count; c++)
        data[c] = columns[c].ToArray();
      return true;
    }
  }
}
