/*
 * Builds an XLS workbook with ExcelUtils.CreateWorkbook from a two-row grid whose first row is the
 * header. It reads the workbook back with NPOI's HSSFWorkbook and checks the sheet name, a bold
 * header with a thin bottom border, and plain string and numeric values below it.
 */
using System.IO;
using Core.Busi;
using Core.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Ixrerio.Tests
{
    public class ExcelUtilsTests
    {
        [Fact]
        public void GridBecomesAnXlsWithABoldHeaderRowAndTheValues()
        {
            // The true flag marks the first row of the grid as the header.
            var sheet = new ExcelWorksheetDoc(new object[,] { { "Item", "Qty" }, { "Mug", 3 } }, true);

            var bytes = ExcelUtils.CreateWorkbook(sheet);

            var workbook = new HSSFWorkbook(new MemoryStream(bytes));
            var read = workbook.GetSheet("Sheet1");
            var header = read.GetRow(0).GetCell(0);
            Assert.Equal("Item", header.StringCellValue);
            Assert.True(header.CellStyle.GetFont(workbook).IsBold);
            Assert.Equal(BorderStyle.Thin, header.CellStyle.BorderBottom);
            Assert.Equal("Mug", read.GetRow(1).GetCell(0).StringCellValue);
            // The integer 3 from the grid comes back as a numeric cell, not as text.
            Assert.Equal(3, read.GetRow(1).GetCell(1).NumericCellValue);
            Assert.False(read.GetRow(1).GetCell(0).CellStyle.GetFont(workbook).IsBold);
        }
    }
}
