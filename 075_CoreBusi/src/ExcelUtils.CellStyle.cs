using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

using Font = NPOI.SS.UserModel.IFont;

namespace Core.Busi
{
  /// <summary>
  ///   GetCellStyle, which CreateWorkbook and CreatePaymentTrackerWorkbook call and the tree lacks;
  ///   written from its neighbours: one style per GetStyleKey (format, alignment, header row, total
  ///   row, lock, text style), kept in _cellStyles until the workbook is written; the number format
  ///   of GetCellFormat, the alignment of GetCellAlignment, and the header and total rows marked as
  ///   SendToExcelUsingCOM marks them (bold, a line below the header, a double line above the
  ///   total).
  /// </summary>
  public partial class ExcelUtils
  {
    private static ICellStyle GetCellStyle(HSSFWorkbook workbook, ExcelRowDoc row, ExcelCellDoc cell, ref bool lockSheet)
    {
      var key = GetStyleKey(row, cell);
      ICellStyle style;
      if (!_cellStyles.TryGetValue(key, out style))
      {
        style = workbook.CreateCellStyle();
        style.DataFormat = GetCellFormat(cell);
        style.Alignment = GetCellAlignment(cell);
        style.IsLocked = cell.IsLocked;

        Font font = null;
        var textStyle = cell.TextStyle;
        if (row.IsHeaderRow || row.IsTotalRow || (textStyle & ExcelCellTextStyle.Bold) != 0)
        {
          font = GetFont(workbook, font);
          font.Boldweight = (short) FontBoldWeight.Bold;
        }
        if ((textStyle & ExcelCellTextStyle.Underline) != 0)
        {
          font = GetFont(workbook, font);
          font.Underline = FontUnderlineType.Single;
        }
        if ((textStyle & ExcelCellTextStyle.Grey) != 0)
        {
          font = GetFont(workbook, font);
          font.Color = HSSFColor.Grey50Percent.Index;
        }
        if ((textStyle & ExcelCellTextStyle.StrikeThrough) != 0)
        {
          font = GetFont(workbook, font);
          font.IsStrikeout = true;
        }
        if (font != null)
          style.SetFont(font);

        if (row.IsHeaderRow)
          style.BorderBottom = BorderStyle.Thin;
        if (row.IsTotalRow)
          style.BorderTop = BorderStyle.Double;

        _cellStyles.Add(key, style);
      }

      if (cell.IsLocked)
        lockSheet = true;

      return style;
    }
  }
}
