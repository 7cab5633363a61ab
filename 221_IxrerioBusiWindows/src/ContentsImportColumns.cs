/*
 * Describes the supported layouts of the contents import template. Each layout class gives the
 * block of cells to read from the sheet and the field that each column of that block holds, in
 * column order. ContentsImportVersions picks one of these classes from the version text in the
 * sheet. XactContentsImport reads that block into an array, and the version data is handed to the
 * row parser along with every row.
 */
using Ixrerio.Data.Res;

using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.Windows
{
    /// <summary>
    /// The block A9 to L5008 spans 5000 rows and 12 columns, A through L, which matches the 12
    /// entries in Columns.
    /// </summary>
    public class ContentsImportV4_1 : IContentsImportVersionData
    {
        public string RangeStart => "A9";

        public string RangeEnd => "L5008";

        public ContentsImportColumns[] Columns { get; } = new[]
        {
            ContentsImportColumns.Number,
            ContentsImportColumns.RoomName,
            ContentsImportColumns.Brand,
            ContentsImportColumns.ModelNumber,
            ContentsImportColumns.Description,
            ContentsImportColumns.QuantityLost,
            ContentsImportColumns.AgeYears,
            ContentsImportColumns.AgeMonths,
            ContentsImportColumns.Use,
            ContentsImportColumns.RCost,
            ContentsImportColumns.TotalCost,
            ContentsImportColumns.Note,
        };
    }

    /// <summary>
    /// Adds OriginalVendor after Description, so the block widens to column M. That gives 13
    /// columns for 13 entries, and every later field sits one column further right than in V4_1.
    /// </summary>
    public class ContentsImportV4_2 : IContentsImportVersionData
    {
        public string RangeStart => "A9";

        public string RangeEnd => "M5008";

        public ContentsImportColumns[] Columns { get; } = new[]
        {
            ContentsImportColumns.Number,
            ContentsImportColumns.RoomName,
            ContentsImportColumns.Brand,
            ContentsImportColumns.ModelNumber,
            ContentsImportColumns.Description,
            ContentsImportColumns.OriginalVendor,
            ContentsImportColumns.QuantityLost,
            ContentsImportColumns.AgeYears,
            ContentsImportColumns.AgeMonths,
            ContentsImportColumns.Use,
            ContentsImportColumns.RCost,
            ContentsImportColumns.TotalCost,
            ContentsImportColumns.Note,
        };
    }

    /// <summary>
    /// Uses the same block and column list as V4_1.
    /// </summary>
    public class ContentsImportV5_0 : IContentsImportVersionData
    {
        public string RangeStart => "A9";

        public string RangeEnd => "L5008";

        public ContentsImportColumns[] Columns { get; } = new[]
        {
            ContentsImportColumns.Number,
            ContentsImportColumns.RoomName,
            ContentsImportColumns.Brand,
            ContentsImportColumns.ModelNumber,
            ContentsImportColumns.Description,
            ContentsImportColumns.QuantityLost,
            ContentsImportColumns.AgeYears,
            ContentsImportColumns.AgeMonths,
            ContentsImportColumns.Use,
            ContentsImportColumns.RCost,
            ContentsImportColumns.TotalCost,
            ContentsImportColumns.Note,
        };
    }
}
