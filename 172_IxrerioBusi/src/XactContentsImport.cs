/*
 * Reads a contents inventory workbook through the OLE DB Excel provider and turns its rows into
 * estimate line items. GetMILDataFromExcel first opens the file without header handling to read
 * the template version from the top-left cell. It then reopens the file with header handling
 * suited to that version and hands off to one of two row readers: an enum-driven column map for
 * older layouts, or an ITemplateRowParser for the 3.3 and 4.0 layouts. Both readers fix zero
 * quantities and bad ages and report them as ImportStatus warnings. The public ImportData waits
 * for category and depreciation data, then inserts one item per row, plus an optional note, into
 * groups named after the file and the rooms, and records an audit entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using SearchData = Ixrerio.Busi.Search.SearchData;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;

namespace Ixrerio.Busi {
    /// <summary>
    /// Holds the workbook and the target estimate. An instance reads rows with GetMILDataFromExcel
    /// and inserts them with ImportData; the static helpers keep no state of their own.
    /// </summary>
    public class XactContentsImport {

        #region Member Variables

        /// <summary>
        /// OLE DB exposes each worksheet as a table named after the sheet with a trailing dollar
        /// sign. GetVersion reads the version cell from the Inventory sheet when the workbook has
        /// one, and from the claim-info sheet otherwise.
        /// </summary>
        private const string DETIAL_SHEET_PRE_VERSION_4 = "Claim Info and Instructions$";
        private const string DETAIL_SHEET_VERSION_4 = "Inventory$";
        /// <summary>
        /// Returned by GetVersion when the version cell can't be read or holds text outside
        /// ValidVersions; it selects the MILCol_Unknown column layout.
        /// </summary>
        private const string VERSION_UNKNOWN = "Template Version:1.0";
        private const string VERSION_2 = "Template Version:2.0";
        private const string VERSION_2_1 = "Template Version:2.1";
        private const string VERSION_3 = "Template Version:3.0";
        private const string VERSION_3_1 = "Template Version:3.1";
        private const string VERSION_3_2 = "Template Version:3.2";
        private const string VERSION_3_3 = "Template Version:3.3";
        private const string VERSION_4 = "Template Version:4.0";
        private const string APP_CATEGORY = "APP";
        private const string APM_CATEGORY = "APM";
        /// <summary>
        /// Versions GetVersion accepts after removing spaces after the colon; each one has its own
        /// branch in GetMILDataFromExcel.
        /// </summary>
        private static readonly string[] ValidVersions = { 
            VERSION_2, VERSION_2_1, VERSION_3, VERSION_3_1, VERSION_3_2, VERSION_3_3, VERSION_4 };
        /// <summary>
        /// Tolerance under which quantity, life expectancy and depreciation values count as zero.
        /// </summary>
        private const double EPSILON = 0.0001;
        /// <summary>
        /// Number of decimal places kept when quantities, costs and ages are rounded.
        /// </summary>
        private const int SIGNIF_DIGS_IN_DOUBLE = 2;

        [CanBeNull]
        public TaskScheduler MainTaskScheduler;

        #endregion;

        /// <summary>
        /// Runs the whole Excel read synchronously on the calling thread and returns a task that is
        /// already complete. The task carries the status and the rows, which are null when an
        /// exception stopped the read.
        /// </summary>
        public Task<Tuple<ImportStatus, List<ExcelRowMIL>>> ExtractDataFromExcel() {
            var tcs = new TaskCompletionSource<Tuple<ImportStatus, List<ExcelRowMIL>>>();
            List<ExcelRowMIL> rows;
            var status = GetMILDataFromExcel(out rows);
            tcs.TrySetResult(new Tuple<ImportStatus, List<ExcelRowMIL>>(status, rows));
            return tcs.Task;
        }

        /// <summary>
        /// Returns UnableToAccessFile when the file no longer exists, and InvalidFormat when the
        /// extension is not .xls, .xlsx or .xlsm. The version probe uses a connection with HDR=No
        /// so that the first cell is returned as data rather than as a column name.
        /// </summary>
        public ImportStatus GetMILDataFromExcel(out List<ExcelRowMIL> excelRows)
        {
            excelRows = null;
            string xlsFile = FI.FullName;
            if (!FI.Exists) {
                return ImportStatus.UnableToAccessFile;
            }

            var temp = GetConnString(xlsFile, false);
            if (temp == null) {
                return ImportStatus.InvalidFormat;
            }
            string version = GetVersion(temp);
            // Headers are turned on for the older layouts and off for 3.3 and 4.0, whose parsers
            // skip past their own header row by index.
            temp = GetConnString(xlsFile, FormatHasHeaderRow(version));

            // 3.3 and 4.0 go to parser classes. The older versions and any unrecognized one go to
            // the enum column-map reader, which also receives the version so it can pick its sheet
            // range.
            return version switch
            {
                VERSION_2 => GetMILData<MILCol_2>(temp, version, out excelRows),
                VERSION_2_1 => GetMILData<MILCol_2_1>(temp, version, out excelRows),
                VERSION_3 => GetMILData<MILCol_3>(temp, version, out excelRows),
                VERSION_3_1 => GetMILData<MILCol_3_1>(temp, version, out excelRows),
                VERSION_3_2 => GetMILData<MILCol_3_2>(temp, version, out excelRows),
                VERSION_3_3 => GetMILData<Version3_3TemplateParser>(temp, out excelRows),
                VERSION_4 => GetMILData<Version4_0TemplateRowParser>(temp, out excelRows),
                _ => GetMILData<MILCol_Unknown>(temp, version, out excelRows),
            };
        }

        /// <summary>
        /// Reads rows with a template-specific parser. The parser supplies the query, is given the
        /// filled DataSet in Initialize, and converts one DataRow at a time; a null result marks an
        /// empty row. Unlike the column-map reader, an empty result still ends as Ok here.
        /// </summary>
        private static ImportStatus GetMILData<TTemplateversion>(string connString, out List<ExcelRowMIL> excelRows)
            where TTemplateversion : ITemplateRowParser, new()
        {
            bool missingQty = false;
            bool invalidAge = false;

            try
            {
                TTemplateversion parser = new TTemplateversion();
                using var con = new OleDbConnection(connString);
                using var command = new OleDbDataAdapter(parser.QuryString, con);
                con.Open();

                DataSet ds = new();
                command.Fill(ds);

                // Initialize is given the filled DataSet before any of the parser's row properties
                // are used below.
                parser.Initialize(ds);

                int emptyRowCount = 0;
                excelRows = new List<ExcelRowMIL>(parser.RowCount);
                // Reading stops at RowCount or once EmptyRowTolerance rows have come back null.
                // emptyRowCount counts every null row seen, not just consecutive ones, because it
                // is never reset.
                for (int j = 0; j < parser.RowCount && emptyRowCount < parser.EmptyRowTolerance; j++)
                {                    
                    // Data rows start just below the parser's header row: with HeaderRow 3, row j
                    // = 0 is table row 4.
                    var theRow = ds.Tables[0].Rows[j + parser.HeaderRow + 1];
                    ExcelRowMIL excelRowMil = parser.DataRowToMilRow(theRow);
                    if (excelRowMil == null)
                    {
                        emptyRowCount++;
                        continue;
                    }
                    // A negative total age, for example 0 years and -18 months giving -1.5, is
                    // replaced by zero and reported as InvalidAge. A zero quantity becomes 1 and
                    // is reported as EmptyQty.
                    if (Core.Sys.SysMath.IsNegative(excelRowMil.AgeMonths / 12.0 + excelRowMil.AgeYears))
                    {
                        invalidAge = true;
                        excelRowMil.AgeMonths = 0.0;
                        excelRowMil.AgeYears = 0.0;
                    }
                    if (Math.Abs(excelRowMil.QuantityLost) < EPSILON)
                    {
                        excelRowMil.QuantityLost = 1.0;
                        missingQty = true;
                    }
                    excelRows.Add(excelRowMil);
                }
            }
            catch (InvalidOperationException)
            {
                excelRows = null;
                // An InvalidOperationException is treated as a provider problem when either ProgID
                // can't be resolved on this machine, and as an access failure otherwise.
                var newType = Type.GetTypeFromProgID("Microsoft.Jet.OLEDB.4.0");
                var oldType = Type.GetTypeFromProgID("Microsoft.ACE.OLEDB.12.0");
                if (newType == null || oldType == null)
                {
                    return ImportStatus.MissingProvider;
                }
                return ImportStatus.UnableToAccessFile;
            }
            catch (OleDbException oleEx)
            {
                excelRows = null;
                // One specific provider error code is reported as an access failure; every other
                // OLE DB error counts as a format problem.
                if (oleEx.ErrorCode == -2147467259)
                {
                    return ImportStatus.UnableToAccessFile;
                }
                return ImportStatus.InvalidFormat;
            }
            catch (Exception)
            {
                excelRows = null;
                return ImportStatus.InvalidFormat;
            }

            // Quantity warnings take precedence, so a file with both a zero quantity and a bad age
            // returns EmptyQty. WasImportSuccessful treats both warnings as success.
            return missingQty ? ImportStatus.EmptyQty : invalidAge ? ImportStatus.InvalidAge : ImportStatus.Ok;
        }

        /// <summary>
        /// Reads older layouts by column index. T is an enum whose member names match MILColMaster
        /// and whose values are column positions. Columns that T lacks are only read where the code
        /// uses TryGetValue. A required column missing from T makes the indexer throw, and the
        /// general catch turns that into InvalidFormat.
        /// </summary>
        private static ImportStatus GetMILData<T>([NotNull] string connString, [NotNull] string version, [CanBeNull] out List<ExcelRowMIL> excelRows) where T : struct {
            bool missingQty = false;
            bool invalidAge = false;

            // The count only sizes the list. If the count query fails, the count is 0 and reading
            // still proceeds.
            int rowCount = GetRowCount(connString, version);
            Dictionary<MILColMaster, int> colMapping = GetColumnMap<T>();

            try {
                using (var con = new OleDbConnection(connString)) {
                    using (var command = con.CreateCommand()) {
                        // With HDR on, the first row of each range is taken as column names, so
                        // data begins on the row after it. The 3.2 range starts one row lower and
                        // reads one more column.
                        command.CommandText = "SELECT * FROM [Contents List$A1:Q9999]";
                        if (version == VERSION_3_2) {
                            command.CommandText = "SELECT * FROM [Contents List$A2:R9999]";
                        }
                        else if (version == VERSION_3_3) {
                            command.CommandText = "SELECT * FROM [Contents List$A2:S9999]";
                        }
                        con.Open();
                        using (OleDbDataReader data = command.ExecuteReader()) {
                            excelRows = new List<ExcelRowMIL>(rowCount);
                            if (data == null) {
                                return ImportStatus.UnknownError;
                            }
                            var i = 0;
                            // Reading ends at the end of the sheet or after 50 consecutive rows
                            // with no brand, model or description. Each non-empty row resets i to
                            // 0, so blank gaps of fewer than 50 rows are skipped.
                            while (i < 50 && data.Read()) {
                                var excelRowMil = new ExcelRowMIL {
                                    Brand = SafeGetString(data[colMapping[MILColMaster.Brand]]),
                                    ModelNumber = SafeGetString(data[colMapping[MILColMaster.ModelNumber]]),
                                    Description = SafeGetString(data[colMapping[MILColMaster.Description]])
                                };

                                // A row with none of brand, model or description is treated as
                                // empty and not imported, even if its other cells hold values.
                                if (string.IsNullOrEmpty(excelRowMil.Brand) && string.IsNullOrEmpty(excelRowMil.ModelNumber)
                                    && string.IsNullOrEmpty(excelRowMil.Description)) {
                                    i++;
                                    continue;
                                }

                                i = 0;
                                // The room column is optional in the layout; a row without a room
                                // name goes into the file group.
                                if (colMapping.TryGetValue(MILColMaster.RoomName, out int index)) {
                                    excelRowMil.RoomName = SafeGetString(data[index]);
                                }
                                // Quantity is rounded to two places before the zero test, so 0.004
                                // becomes 0, is then replaced by 1, and the file is flagged
                                // EmptyQty. A blank or unparsable cell also reads as 0.
                                excelRowMil.QuantityLost = SafeGetDouble(data[colMapping[MILColMaster.QuantityLost]], true, SIGNIF_DIGS_IN_DOUBLE);
                                if (Math.Abs(excelRowMil.QuantityLost - 0.0) < EPSILON) {
                                    missingQty = true;
                                    excelRowMil.QuantityLost = 1.0;
                                }
                                bool ageGivenYears;
                                // Age counts as given if either the years cell or the months cell
                                // parsed; the months column is optional.
                                excelRowMil.AgeYears = SafeGetDouble(data[colMapping[MILColMaster.AgeYears]], out ageGivenYears);
                                bool ageGivenMonths;
                                if (colMapping.TryGetValue(MILColMaster.AgeMonths, out index)) {
                                    excelRowMil.AgeMonths = SafeGetDouble(data[index], out ageGivenMonths);
                                    ageGivenYears |= ageGivenMonths;
                                }
                                excelRowMil.HasAge = ageGivenYears;
                                // Example: 2 years and 6 months gives 2.5. If neither cell was
                                // given, or the total is negative, both parts are zeroed and the
                                // file is flagged InvalidAge, so a blank age column alone produces
                                // that warning. HasAge stays true for a negative age, so the item
                                // later gets an age of 0.
                                double age = Core.Sys.SysMath.Round(excelRowMil.AgeYears + excelRowMil.AgeMonths / 12.0, SIGNIF_DIGS_IN_DOUBLE);
                                if (!ageGivenYears || Core.Sys.SysMath.IsNegative(age)) {
                                    excelRowMil.AgeYears = 0;
                                    excelRowMil.AgeMonths = 0;
                                    invalidAge = true;
                                }
                                if (colMapping.TryGetValue(MILColMaster.ValueAtLoss, out index)) {
                                    excelRowMil.ValueAtLoss = SafeGetDouble(data[index], out bool hasValue, true, SIGNIF_DIGS_IN_DOUBLE);
                                    excelRowMil.HasValueAtLoss = hasValue;
                                }

                                // Costs are rounded to cents and capped at 99999999.99. HasOCost
                                // records whether the original-cost cell parsed, because 0 is a
                                // valid value.
                                excelRowMil.RCost = Math.Min(SafeGetDouble(data[colMapping[MILColMaster.RCost]], true, SIGNIF_DIGS_IN_DOUBLE), 99999999.99);
                                excelRowMil.RCostSource = SafeGetString(data[colMapping[MILColMaster.RCostSource]]);
                                excelRowMil.OCost = Math.Min(SafeGetDouble(data[colMapping[MILColMaster.OCost]], out bool origCostGiven, true, SIGNIF_DIGS_IN_DOUBLE), 99999999.99);
                                excelRowMil.HasOCost = origCostGiven;
                                excelRowMil.OCostSource = SafeGetString(data[colMapping[MILColMaster.OCostSource]]);
                                excelRowMil.PayMethod = SafeGetString(data[colMapping[MILColMaster.PayMethod]]);
                                if (colMapping.TryGetValue(MILColMaster.LifeExpectancy, out index)) {
                                    excelRowMil.LifeExpectancy = SafeGetDouble(data[index], out bool lifeExp);
                                    excelRowMil.HasLifeExp = lifeExp;
                                }
                                if (colMapping.TryGetValue(MILColMaster.DeprecPercent, out index)) {
                                    // A depreciation of 0.4 rounds to 0 and so counts as not
                                    // given; 12.6 becomes 13.
                                    double dep = SafeGetDouble(data[index], out bool depGiven);
                                    dep = Core.Sys.SysMath.Round(dep, 0);// always round to integer [TFS 205174]
                                    if (Math.Abs(dep - 0.0) < EPSILON) {// no depr with value of 0 [TFS 201949]
                                        depGiven = false;
                                    }
                                    excelRowMil.DeprecPercent = dep;
                                    excelRowMil.HasDepr = depGiven;
                                }
                                if (colMapping.TryGetValue(MILColMaster.Cat, out index)) {
                                    excelRowMil.Cat = SafeGetString(data[index]);
                                }
                                if (colMapping.TryGetValue(MILColMaster.Use, out index)) {
                                    excelRowMil.Use = SafeGetString(data[index], out bool hasValue);
                                    excelRowMil.HasUse = hasValue;
                                }

                                excelRows.Add(excelRowMil);
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exOp) {
                excelRows = null;
                // This is the same provider check used by the parser reader.
                var newType = Type.GetTypeFromProgID("Microsoft.Jet.OLEDB.4.0");
                var oldType = Type.GetTypeFromProgID("Microsoft.ACE.OLEDB.12.0");
                if (newType == null || oldType == null) {
                    return ImportStatus.MissingProvider;
                }
                _ = exOp.GetType();
                return ImportStatus.UnableToAccessFile;
            }
            catch (OleDbException oleEx) {
                excelRows = null;
                if (oleEx.ErrorCode == -2147467259) {
                    return ImportStatus.UnableToAccessFile;
                }
                return ImportStatus.InvalidFormat;
            }
            catch (Exception ex) {
                excelRows = null;
                _ = ex.GetType();
                return ImportStatus.InvalidFormat;
            }

            // Only this reader reports NoItems. A sheet whose rows were all blank gives an empty
            // list, not null.
            if (excelRows.Count == 0) {
                return ImportStatus.NoItems;
            }
            return missingQty ? ImportStatus.EmptyQty : invalidAge ? ImportStatus.InvalidAge : ImportStatus.Ok;
        }

        /// <summary>
        /// 3.3 and 4.0 templates are opened with HDR=No; every other version, including the unknown
        /// one, is opened with HDR=Yes.
        /// </summary>
        private static bool FormatHasHeaderRow(string version)
        {
            return version != VERSION_4 && version != VERSION_3_3;
        }

        [CanBeNull]
        private static string GetConnString([NotNull] string xlsFile, bool hdr) {
            string strConn;
            var ext = Path.GetExtension(xlsFile) ?? string.Empty;
            var extLower = ext.ToLower();
            if (extLower == ".xls") {
                strConn = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR={1};IMEX=1\"",
                    xlsFile, hdr ? "Yes" : "No");
            }
            else if (extLower == ".xlsx" || extLower == ".xlsm") {
                strConn = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0;HDR={1};IMEX=1\"",
                    xlsFile, hdr ? "Yes" : "No");
            }
            else {
                strConn = null;
            }
            return strConn;
        }

        /// <summary>
        /// Counts rows that have a description, model or brand. The header texts are used as column
        /// names, so this only works with HDR=Yes. The range for each version matches the one the
        /// reader uses.
        /// </summary>
        private static int GetRowCount([NotNull] string connString, [NotNull] string version) {
            var rowCount = 0;
            try {
                using (var con = new OleDbConnection(connString)) {
                    using (OleDbCommand command = con.CreateCommand()) {
                        command.CommandText = "SELECT COUNT(*) FROM [Contents List$A1:Q9999] WHERE [Item Description] <> '' OR [Model#] <> '' OR [Brand or Manufacturer] <> ''";
                        if (version == VERSION_3_2) {
                            command.CommandText = "SELECT COUNT(*) FROM [Contents List$A2:R9999] WHERE [Item Description] <> '' OR [Model#] <> '' OR [Brand or Manufacturer] <> ''";
                        }
                        else if (version == VERSION_3_3) {
                            command.CommandText = "SELECT COUNT(*) FROM [Contents List$A2:S9999] WHERE [Item Description] <> '' OR [Model#] <> '' OR [Brand or Manufacturer] <> ''";
                        }
                        con.Open();
                        using (OleDbDataReader data = command.ExecuteReader()) {
                            if (data != null && data.Read()) {
                                rowCount = SafeGetInt(data[0]);
                            }
                        }
                    }
                }
            }
            catch {
                //count can fail and leave rowCount=0 and import proceeds
            }
            return rowCount;
        }

        /// <summary>
        /// Builds the column map by matching each member name of T to the MILColMaster member with
        /// the same name, and storing T's numeric value as the column index. Example: if T has
        /// Brand = 1, the map holds Brand -&gt; 1. Names in T with no MILColMaster counterpart are
        /// skipped.
        /// </summary>
        [NotNull]
        private static Dictionary<MILColMaster, int> GetColumnMap<T>()
            where T : struct {
            var colMap = new Dictionary<MILColMaster, int>();
            foreach (var indexStr in Enum.GetValues(typeof(T))) {
                MILColMaster milCol;
                if (indexStr != null && Enum.TryParse(indexStr.ToString(), out milCol)) {
                    colMap[milCol] = (int)indexStr;
                }
            }
            return colMap;
        }

        /// <summary>
        /// Lists the workbook's sheets from the schema table so the 4.0 layout can be recognized by
        /// its Inventory sheet before any cell is read, then reads A1 of the chosen sheet. Any
        /// failure returns VERSION_UNKNOWN, including a missing sheet or an empty or non-text first
        /// cell.
        /// </summary>
        [NotNull]
        private static string GetVersion([NotNull] string connString) {
            try {
                using (var con = new OleDbConnection(connString)) {
                    con.Open();
                    DataTable dataTable = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    string sheetName = DETIAL_SHEET_PRE_VERSION_4;
                    IEnumerable<string> dataTableRows = dataTable.Rows.Cast<DataRow>().Select(row => row["TABLE_NAME"].ToString());
                    if (dataTableRows.Contains(DETAIL_SHEET_VERSION_4))
                    {
                        sheetName = DETAIL_SHEET_VERSION_4;
                    }
                    using (OleDbCommand command = con.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM [" + sheetName + "A1:B1]";
                        using (OleDbDataReader data = command.ExecuteReader())
                        {
                            if (data != null && data.Read()) {
                                // Whitespace after the colon is removed, so "Template Version:
                                // 3.1" matches VERSION_3_1. Any other spacing difference still
                                // yields VERSION_UNKNOWN.
                                var version = Regex.Replace(data.GetString(0), @":\s*", ":");
                                return ValidVersions.Contains(version) ? version : VERSION_UNKNOWN;
                            }
                        }
                    }
                }
            }
            catch {
            }
            return VERSION_UNKNOWN;
        }

        /// <summary>
        /// Converts a cell value to int, returning 0 for null, DBNull, empty or unparsable text.
        /// Doubles and decimals are truncated toward zero, so 3.9 gives 3. The checked double cast
        /// throws on values outside the int range, and GetRowCount's catch turns that into a count
        /// of 0.
        /// </summary>
        private static int SafeGetInt([CanBeNull] object o) {
            int result = 0;
            if (o != null && o.GetType() != typeof(DBNull)) {
                if (o is int) {
                    result = (int)o;
                }
                else if (o is double) {
                    result = checked((int)(double)o);
                }
                else if (o is decimal) {
                    result = (int)(decimal)o;
                }
                else {
                    string temp = o.ToString().Trim();
                    if (temp.Length > 0 && int.TryParse(o.ToString(), out int tempInt)) {
                        result = tempInt;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// These are round-to-digits wrappers over the parsing overload below; a value that fails
        /// to parse is 0 and stays 0 after rounding.
        /// </summary>
        private static double SafeGetDouble([CanBeNull] object o, bool round, int digits) {
            return round ? Math.Round(SafeGetDouble(o, out _), digits) : SafeGetDouble(o, out _);
        }

        private static double SafeGetDouble([CanBeNull] object o, out bool hasValue, bool round, int digits) {
            return round ? Math.Round(SafeGetDouble(o, out hasValue), digits) : SafeGetDouble(o, out hasValue);
        }

        /// <summary>
        /// Numeric cell types are returned as they are, with hasValue true. Text is trimmed and
        /// parsed, and hasValue is true only if parsing succeeds. Null, DBNull or blank text give 0
        /// with hasValue false.
        /// </summary>
        private static double SafeGetDouble([CanBeNull] object o, out bool hasValue) {
            hasValue = false;
            double result = 0;
            if (o != null && o.GetType() != typeof(DBNull)) {
                if (o is double) {
                    hasValue = true;
                    return (double)o;
                }
                if (o is int) {
                    hasValue = true;
                    return (int)o;
                }
                if (o is decimal) {
                    hasValue = true;
                    return (double)(decimal)o;
                }

                string temp = o.ToString().Trim();
                if (temp.Length > 0) {
                    // Leading non-digit characters such as a currency sign are removed before
                    // parsing, so "$12.50" gives 12.5. A removed minus sign is kept as the sign
                    // and a decimal point before a digit is kept, so "-3" gives -3 and ".5" 0.5.
                    bool negative = false;
                    // The loop removes every leading symbol, so "$-5" and "-$5" both give -5. Text
                    // with no digits, such as "n/a", is emptied completely and fails to parse.
                    while (temp.Length > 0 && !char.IsDigit(temp[0]) && !(temp[0] == '.' && temp.Length > 1 && char.IsDigit(temp[1]))) {
                        negative |= temp[0] == '-';
                        temp = temp.Substring(1);
                    }
                    try {
                        // Parsing uses the current culture's number format. Only leading
                        // characters are removed, so trailing text such as "12 kg" makes TryParse
                        // fail, giving 0 with hasValue false.
                        hasValue = double.TryParse(temp, out result);
                        return negative ? -result : result;
                    }
                    catch (FormatException) { 
                    }
                    catch (OverflowException) { 
                    }
                }
            }
            return result;
        }

        [NotNull]
        private static string SafeGetString([CanBeNull] object o) {
            return SafeGetString(o, out _);
        }


        /// <summary>
        /// Any value that is not null or DBNull counts as given, even if it is blank after
        /// trimming. Line breaks become spaces, so a multi-line cell becomes one line.
        /// </summary>
        [NotNull]
        private static string SafeGetString([CanBeNull] object o, out bool hasValue) {
            hasValue = false;
            if (o != null && o.GetType() != typeof(DBNull)) {
                hasValue = true;
                return o.ToString().Replace("\r\n", " ").Replace('\n', ' ').Trim();
            }
            return string.Empty;
        }

        #region public properties

        /// <summary>
        /// The workbook to read. Its name without extension also becomes the description of the
        /// group the items go into.
        /// </summary>
        [NotNull]
        public FileInfo FI { get; private set; }

        /// <summary>
        /// The estimate and price list the rows are inserted into. When it is null, ImportData
        /// reports UnknownError without reading anything.
        /// </summary>
        [CanBeNull]
        public EDPL.EDPL EDPL { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// constructor that takes an Excel file, and converts to an EDPL
        /// </summary>
        /// <param name="excelFI"> reference to Excel file/param>
        /// <param name="edpl">The edpl to add the contents to.</param>
        /// <param name="mainTS">Pass on to other async methods that will need to get on UI thread, can be null if not on main thread</param>
        public XactContentsImport([NotNull] FileInfo excelFI, [CanBeNull] EDPL.EDPL edpl, [CanBeNull] TaskScheduler mainTS) {
            FI = excelFI;
            EDPL = edpl;
            MainTaskScheduler = mainTS;
        }

        #endregion;

        /// <summary>
        /// The estimate's contents categories and depreciation list must be loaded first, so the
        /// synchronous import runs inside those two callbacks, and the returned task completes only
        /// when they do. The estimate's UI exchange is detached during the import and put back
        /// afterwards. The estimate is then marked changed whatever the status.
        /// </summary>
        [CanBeNull]
        public Task<Tuple<ImportStatus, SearchData, int>> ImportData([NotNull] List<ExcelRowMIL> excelRows, XactContentsImportOptions options) {
            var tcs = new TaskCompletionSource<Tuple<ImportStatus, SearchData, int>>();
            if (EDPL != null) {
                EstData ed = EDPL.ED;
                MILCatCache.GetCategoriesAsync(ed.Xm8State, milGroups => {
                    ed.EnsureDeprListAsync(() => {
                        CSEstUIExchange prevUiExchange = ed.UIExchange;
                        ed.UIExchange = null;
                        SearchData searchData;
                        int parentGrpId;
                        ImportStatus result = ImportData(excelRows, options, out searchData, out parentGrpId);
                        ed.UIExchange = prevUiExchange;
                        ed.Changed = true;
                        tcs.TrySetResult(new Tuple<ImportStatus, SearchData, int>(result, searchData, parentGrpId));
                    });
                });
            } else {
                // Without an estimate there is nothing to import into, so the result is
                // UnknownError, no search data and group id -1.
                tcs.TrySetResult(new Tuple<ImportStatus, SearchData, int>(ImportStatus.UnknownError, null, -1));
            }

            return tcs.Task;
        }

        /// <summary>
        /// Finds or creates the estimate category for a department name. The code is the first
        /// three letters of the cleaned name; for example, "Home &amp; Garden" cleans to
        /// "homegarden" and gives HOM. Returns null when there is no estimate or no Xm8 tables,
        /// when the cached categories lack the contents group, or when the cleaned name is shorter
        /// than three characters.
        /// </summary>
        [CanBeNull]
        internal static CategoryDoc GetCat([CanBeNull] EDPL.EDPL edpl, [CanBeNull] string dept) {
            CategoryDoc cat = null;
            if (edpl != null && edpl.ED.Xm8Tables != null) {
                MILCatsByGroup groups = MILCatCache.GetCategories(edpl.ED.Xm8State);
                CatCodeAndDescs curGroup;
                if (!groups.TryGetValue(SearchResultItem.GetContentsGroupId(CountryType.USA), out curGroup)) {
                    return null;
                }

                string newCatName = CleanName(dept);
                if (newCatName == null || newCatName.Length < 3) {
                    return null;
                }
                string newCode = newCatName.Substring(0, 3).ToUpper();

                //Category doc-should always return, but just in case check for null and create if necessary
                if (!edpl.ED.Categories.Get(newCode, out cat)) {

                    // These defaults are used for a new category when neither the price list nor
                    // the cache knows the code: taxable, no description, not contents.
                    bool taxable = true;
                    string desc = "";
                    bool isContents = false;

                    //try to get this from the Xact Contents PriceList first
                    Data.PLDoc.CategoryDoc catDoc;
                    // A matching price-list category supplies taxability, description and the
                    // contents flag.
                    if (edpl.PriceListAvailable && edpl.PL != null && edpl.PL.PLDoc.Categories.Get(newCode, out catDoc)
                        && catDoc != null) {
                        taxable = catDoc.Taxable;
                        desc = catDoc.Desc;
                        isContents = catDoc.IsContents;
                    }
                    else {
                        bool nonContentsCat = true;
                        // APP is looked up in the price list as APM. newCode stays APM even if
                        // that lookup fails, so the cache scan and the new category then use APM.
                        if (newCode.ToUpper() == APP_CATEGORY) {
                            newCode = APM_CATEGORY;
                            if (edpl.PriceListAvailable && edpl.PL != null
                                && edpl.PL.PLDoc.Categories.Get(newCode, out catDoc)
                                && catDoc != null) {
                                nonContentsCat = false;
                                taxable = catDoc.Taxable;
                                desc = catDoc.Desc;
                                isContents = true;
                            }
                        }

                        // Otherwise the cached contents group is scanned for the code. The
                        // description stored is the cleaned, lowercased form, and when several
                        // entries share the code the last one wins.
                        if (nonContentsCat && curGroup != null) {
                            foreach (CatCodeAndDesc cnD in curGroup) {
                                string curCatName = CleanName(cnD.Desc);
                                string curCode = cnD.Code;
                                if (curCode != null) {
                                    curCode = curCode.Trim();
                                }
                                if (newCatName.Length >= 3 && curCode == newCode) {
                                    desc = curCatName;
                                    isContents = true;
                                }
                            }
                        }
                    }

                    // The new category is added to the estimate, so later rows with the same
                    // department find it through Categories.Get.
                    cat = new CategoryDoc {
                        Code = newCode,
                        Desc = desc ?? string.Empty,
                        FromMIL = true,
                        MatDist = 100,
                        OPable = false,
                        Taxable = taxable,
                        IsContents = isContents,
                        ShowPrefix = false
                    };

                    edpl.ED.Categories.Add(cat);
                    return cat;
                }
            }
            return cat;
        }

        /// <summary>
        /// Lowercases the name and removes spaces, hyphens, ampersands and commas, so "Lawn &amp;
        /// Garden, Tools" becomes "lawngardentools". Null and empty input come back unchanged.
        /// </summary>
        [CanBeNull]
        private static string CleanName([CanBeNull] string name) {
            if (!string.IsNullOrEmpty(name)) {
                name = name.ToLower();
                name = name.Replace(" ", "");
                name = name.Replace("-", "");
                name = name.Replace("&", "");
                name = name.Replace(",", "");
            }
            return name;
        }

        /// <summary>
        /// EmptyQty and InvalidAge are warnings about rows the readers already corrected, so they
        /// count as success along with Ok.
        /// </summary>
        public static bool WasImportSuccessful(ImportStatus status)
        {
            return status is ImportStatus.Ok or ImportStatus.EmptyQty or ImportStatus.InvalidAge;
        }

        /// <summary>
        /// Maps a status to its user message; Ok and any other status not listed give null.
        /// </summary>
        public string StatusToMessage(ImportStatus status) {
            return status switch {
                ImportStatus.UnableToAccessFile => RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(FI.Name),
                ImportStatus.InvalidFormat or ImportStatus.UnknownError => RS.EWD2_WRONG_FORMAT_MIL,
                ImportStatus.EmptyQty => RS.EWD2_MIL_NO_QUANTITY,
                ImportStatus.MissingProvider => RS.EXCEL_IMPORT_NO_PROVIDER,
                ImportStatus.InvalidAge => RS.EWD2_MIL_INVALID_AGE,
                ImportStatus.NoItems => RS.EWD2_NO_ITEMS_FOUND,
                _ => null,
            };
        }

        /// <summary>
        /// Converts the rows from Excel into items and inserts them into the estimate.
        /// </summary>
        /// <returns>The import status.</returns>
        /// <param name="data"> should be a list of rows with data from Excel</param>
        /// <param name="options">options for how to handle the excel data</param>
        /// <param name="searchData">out parameter that searchData for use in calling code</param>
        /// <param name="parentGrpId"></param>
        private ImportStatus ImportData([NotNull] IEnumerable<ExcelRowMIL> data, XactContentsImportOptions options, [CanBeNull] out SearchData searchData, out int parentGrpId) {
            // The file name without extension becomes the description of a new group under the
            // root. Every row lands in that group or in a room group beneath it.
            string projectName = Path.GetFileNameWithoutExtension(FI.Name);

            searchData = null;
            EstData ed = EDPL.ED;
            // A placeholder audit entry is written first. The finally block follows it with an
            // Excel-import entry holding the count, or removes it if nothing was imported.
            ed.ProjectAuditTrail(AuditType.NoneWithDate, string.Empty, string.Empty, string.Empty, string.Empty);
            int importError = 0;
            int importSuccess = 0;
            try
            {
                // If the root group can't be loaded, nothing is inserted, and the finally block
                // removes the placeholder audit entry.
                if (!ed.Get(ed.RootGrpID, out GroupingDoc parentGroup)) {
                    parentGrpId = ed.RootGrpID;
                    return ImportStatus.UnknownError;
                }
                parentGrpId = parentGroup.ID;
                if (!string.IsNullOrEmpty(projectName))
                {
                    // Group codes are limited to 12 characters and descriptions to 50. If
                    // attaching fails, items go directly under the root group.
                    int newId = ed.NextAvailGrpID;
                    GroupingDoc newGroup = new GroupingDoc
                    {
                        ID = newId,
                        Code = SysString.GetValidCodeFromName(projectName, 12, RS.DEFAULT_START_GROUP_CODE),
                        Desc = GetValidatedString(projectName, 50),
                        Type = GroupingType.Normal,
                        Source = GroupingSource.User,
                        CoverageID = -1,
                        SubcoverageID = 0
                    };
                    if (ed.AttachGroup(ref parentGroup, ref newGroup)) {
                        parentGrpId = newId;
                    }
                }
                // The global search index is initialized only on first use and reused by later
                // imports.
                if (!GlobalXCMILSearch.IsInitialized) {
                    GlobalXCMILSearch.Initialize(ed.Xm8State);
                }

                int insStatus = 0;
                int sgid = 0;
                var calc = new ProjExtendedPriceCalculator(ed);
                var extPrice = new ProjExtendedPriceData();
                // A row with a room name goes to a room group under the file group, found or
                // created by GetOrCreateGroup. A row without one goes to the file group itself.
                foreach (var excelRowMil in data.Where(excelRowMil => excelRowMil != null)) {
                    int groupId;
                    if (string.IsNullOrEmpty(excelRowMil.RoomName)) {
                        groupId = parentGrpId;
                    }
                    else {
                        groupId = GetOrCreateGroup(parentGrpId, excelRowMil.RoomName, ed);
                        if (groupId < 0) {
                            return ImportStatus.UnknownError;
                        }
                    }

                    // The description joins brand, model and description, so "Acme", "X100" and
                    // "Blender" give "Acme X100, Blender". Empty parts are left out along with
                    // their separator.
                    StringBuilder desc = new StringBuilder();
                    AppendString(desc, excelRowMil.Brand, string.Empty);
                    AppendString(desc, excelRowMil.ModelNumber, " ");
                    AppendString(desc, excelRowMil.Description, ", ");

                    // Costs, sources, payment method and notes are gathered into a separate text,
                    // joined with ", ", which becomes an internal note attached after the item.
                    StringBuilder notes = new StringBuilder();
                    if (!string.IsNullOrEmpty(excelRowMil.RCostSource)) {
                        AppendString(notes, RS.XCIMPORT_COST_SOURCE(excelRowMil.RCostSource), ", ");
                    }
                    if (excelRowMil.HasOCost) {
                        AppendString(notes, RS.XCIMPORT_ORIGINAL_COST(excelRowMil.OCost), ", ");
                    }
                    if (excelRowMil.HasValueAtLoss) {
                        AppendString(notes, RS.XCIMPORT_VALUE_AT_TIME_OF_LOSS(excelRowMil.ValueAtLoss), ", ");
                    }
                    if (!string.IsNullOrEmpty(excelRowMil.OCostSource)) {
                        AppendString(notes, RS.XCIMPORT_ORIGINAL_SOURCE(excelRowMil.OCostSource), ", ");
                    }
                    if (!string.IsNullOrEmpty(excelRowMil.PayMethod)) {
                        AppendString(notes, RS.XCIMPORT_PURCHASE_METHOD(excelRowMil.PayMethod), ", ");
                    }
                    if (!string.IsNullOrEmpty(excelRowMil.Notes)) {
                        AppendString(notes, excelRowMil.Notes, ", ");
                    }

                    // convert ExcelRowMIL to TransferItem
                    TransferItemDoc trItem = TransferItemDoc.Create();
                    // The item is built from a search result in the USA contents group with vendor
                    // and item ids of -1. Variation defaults and then the row's own values are
                    // applied on top of it.
                    SearchResultItem sri = new SearchResultItem {
                        GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA),
                        VendorID = -1,
                        ItemID = -1
                    };
                    trItem.GetFromMIL(ed.Xm8State, ed, 0, sri);
                    EDPL.SetVariationDefaults(trItem);

                    // Department text is mapped to a category. When GetCat returns null, the item
                    // keeps the category it already had.
                    if (!string.IsNullOrEmpty(excelRowMil.Cat)) {
                        var cat = GetCat(EDPL, excelRowMil.Cat);
                        if (cat != null) {
                            trItem.Cat = cat.Code;
                            trItem.Taxable = cat.Taxable;
                        }
                    }
                    if (excelRowMil.HasAge) {
                        trItem.Age = Core.Sys.SysMath.Round(excelRowMil.AgeYears + excelRowMil.AgeMonths / 12.0,
                            SIGNIF_DIGS_IN_DOUBLE);
                    }
                    if (excelRowMil.HasUse) {
                        trItem.DeprecUse = GetDeprecUse(excelRowMil.Use);
                    }
                    // A life expectancy from the sheet is used as given; otherwise the estimate
                    // supplies one for the item.
                    double life = excelRowMil.LifeExpectancy;
                    if (excelRowMil.HasLifeExp) {
                        trItem.SetLifeExpectancy(life);
                    }
                    else {
                        ed.SetLifeExpectancy(ed.Xm8State, trItem);
                    }
                    trItem.MaxDeprecPercent = 100;
                    trItem.Desc = desc.ToString();
                    double qty = excelRowMil.QuantityLost;
                    trItem.Qty = qty;
                    trItem.Calc = qty.ToString();
                    trItem.Source = SearchResultItem.SourceEnum.ExcelImport;
                    Tag tag = new Tag {Name = "Source Name", TagStringValue = RS.EXCEL_IMPORT, Type = TagTypeEnum.Text};
                    trItem.Tags.Add(tag);

                    // Depreciation
                    double age = (Math.Abs(life - 0.0) < EPSILON) ? 0.0 : trItem.Age * DeprecUseMethods.GetFactor(trItem.DeprecUse) / life * 100.0; // guard against dividing by zero
                    age = Core.Sys.SysMath.Round(age, 0);
                    double depApprox = excelRowMil.DeprecPercent;
                    // If depreciation is not set globally, then we'll either set by-value or verbatim by %.  Otherwise if globally
                    // set, then we want to set that globally set way as it as prio and if conflict, gives banner warning about values.
                    if (ed.Prm.DefaultDepreciateByValue == DeprecType.Amount || ed.Prm.DefaultDepreciateByValue == DeprecType.Percent || (excelRowMil.HasDepr && !excelRowMil.HasAge) || (excelRowMil.HasDepr && excelRowMil.HasAge && Math.Abs(age - depApprox) > EPSILON)) {
                        // if both age and depreciation approx. are given, checking whether depApprox ~= age (within rounding error).
                        // If so, calculate using value, else use depApprox% as value
                        trItem.DeprecType = DeprecType.Amount; // Used Amount type to display amount.
                        // Example: with 20 computed from age and 25 given, the values differ, so
                        // the type is Amount with Deprec 25. A given depreciation of 0 leaves
                        // Deprec as it was while the type still becomes Amount.
                        if (SysMath.CompareDoubles(depApprox, 0.0) != 0) {
                            trItem.Deprec = depApprox;
                        }
                    }
                    else {
                        // The Age type is kept when no global depreciation type is set and either
                        // no percentage was given or it matches the computed one, for example 20
                        // given and 20 computed.
                        trItem.DeprecType = DeprecType.Age;
                    }
                    trItem.AddDefaultTags(ed.Prm.Tags);
                    // Cost
                    double cost = excelRowMil.RCost;
                    // The reported cost and, when present, the material activity both take the
                    // replacement cost.
                    trItem.ReportedCost = cost;
                    TransferItemActivityDoc matAct = trItem.FindActivity("+");
                    if (matAct != null)
                    {
                        matAct.MatNCS = cost;
                    }

                    // create new Item from row and add to EstDoc
                    if (options.HighlightItems && ShouldSkipItem(trItem, options.HighlightItemsAbove, extPrice, calc))
                    {
                        trItem.Skipped = true;
                        trItem.SkippedUser = ed.Info.LastModifiedUser;
                    }
                    // A failed insert is counted but doesn't stop the loop, and that item's note
                    // is not inserted.
                    if (!EDPL.LIN_InsertItemIgnoreSplit(trItem, insStatus, out sgid, groupId, 0, LinInsertSource.Standard)) {
                        importError++;
                    }
                    else {
                        importSuccess++;
                        // Search data is collected only when requested: for every item when
                        // highlighting is off, and only for skipped items when it is on.
                        if (options.DoSearch) {
                            // set search data
                            if (!options.HighlightItems || trItem.Skipped) {
                                if (searchData == null)
                                {
                                    searchData = new SearchData();
                                }
                                searchData.Add(new SearchItem { ItemID = trItem.RefItemID, Desc = trItem.Desc, CatCode = trItem.Cat});
                            }
                        }
                        // The id returned by each successful insert is passed as insStatus into
                        // the next insert, including the note that follows this item.
                        insStatus = sgid;
                        string notesText = notes.ToString();
                        if (notesText.Length > 0) {
                            // The note is internal, attached and tagged as created by the Excel
                            // import, and it goes into the same group as its item.
                            var trItemNote = TransferItemDoc.Create();
                            trItemNote.Type = Jalterel.Core.Project.TransferItemType.Note;
                            trItemNote.ItemNote.Text = notesText;
                            trItemNote.ItemAutoCreated = ItemAutoCreatedType.ExcelMILItemNote;
                            trItemNote.ItemNote.InternalNote = true;
                            trItemNote.Attached = true;

                            if (!EDPL.LIN_InsertItemIgnoreSplit(trItemNote, insStatus, out sgid, groupId,0, LinInsertSource.Standard)) {
                                importError++;
                            }
                            else {
                                insStatus = sgid;
                            }
                        }
                    }

                }
                // If the parent group has no items, make the first subgroup with items active
                ed.Get(parentGrpId, out GroupingDoc curGrp);
                // If the file group has no direct items, the returned group id moves to the first
                // child group that has items. If no child has items, it stays on the file group.
                if (curGrp != null && !curGrp.Items.Any() && curGrp.GetFirst(out GroupingDoc grp)) {

                    bool hasChildItems;
                    do {
                        hasChildItems = grp.Items.Any();
                        if (hasChildItems) {
                            parentGrpId = grp.ID;
                        }
                    }
                    while (!hasChildItems && curGrp.GetNext(ref grp));
                }
            }
            catch {
                // Any exception ends the import with UnknownError and the root group id. Items
                // inserted before the exception stay, and the finally block still records them.
                parentGrpId = ed.RootGrpID;
                return ImportStatus.UnknownError;
            }
            finally {
                // Runs on every exit, including the early return for a failed room group, so the
                // audit entry counts whatever was inserted. With nothing inserted, the placeholder
                // is removed only if it is still the last entry.
                if (importSuccess > 0) {
                    ed.ProjectAuditTrail(AuditType.XactContentsExcelImport, importSuccess.ToString(), ed.QuickLookup.Total, 
                        string.Empty, string.Empty, string.Empty);
                    ed.Changed = true;
                }
                else if (ed.AuditEntries.GetLast(out AuditEntryDoc last) && last != null && last.Type == AuditType.NoneWithDate) {
                    ed.AuditEntries.Remove(last);
                }
            }
            
            // Any failed item or note insert makes the result UnknownError, even though the other
            // items were imported.
            return importError == 0 ? ImportStatus.Ok : ImportStatus.UnknownError;
        }

        /// <summary>
        /// Finds the room group under the parent by a code built from the room name; the
        /// description is cut to 50 characters and the code to 12. While the code belongs to a
        /// group with a different description, the code is incremented, so two rooms that give the
        /// same code get separate groups. A group with the same code and description is reused. If
        /// attaching a new group fails, the parent id is returned.
        /// </summary>
        private static int GetOrCreateGroup(int contentsParentID, [NotNull] string roomName, [NotNull] EstData ed) {
            int newGrpId = contentsParentID;
            ed.Get(contentsParentID, out GroupingDoc cont);
            string newGrpName = GetValidatedString(roomName, 50);
            string newGrpCode = SysString.GetValidCodeFromName(newGrpName, 12, RS.DEFAULT_START_GROUP_CODE);
            while (cont.GetFromCode(newGrpCode, out GroupingDoc grpDoc) && grpDoc.Desc != newGrpName) {
                newGrpCode = ed.IncrementGroupCode(newGrpCode);
            }
            if (!cont.GetFromCode(newGrpCode, out GroupingDoc roomGrp)) {
                GroupingDoc newGrp = new GroupingDoc {
                    ID = ed.NextAvailGrpID,
                    Code = newGrpCode,
                    Desc = newGrpName,
                    Type = GroupingType.Normal,
                    Source = GroupingSource.User
                };
                if (ed.AttachGroup(ref cont, ref newGrp)) {
                    newGrpId = newGrp.ID;
                }
            }
            else {
                newGrpId = roomGrp.ID;
            }

            return newGrpId;
        }

        /// <summary>
        /// The separator is added only between parts, and is skipped when the builder already ends
        /// with it. Appending "X100" to "Acme" with " " gives "Acme X100", and nothing is added
        /// before the first part. Null or empty text is ignored.
        /// </summary>
        private static void AppendString([CanBeNull] StringBuilder appendTo, [CanBeNull] string textToAppend, [CanBeNull] string separator) {
            if (appendTo != null && !string.IsNullOrEmpty(textToAppend)) {
                separator = separator ?? string.Empty;
                if (appendTo.Length != 0 && !appendTo.ToString().EndsWith(separator)) {
                    appendTo.Append(separator);
                }
                appendTo.Append(textToAppend);
            }
        }

        private static DeprecUse GetDeprecUse([CanBeNull] string useStr) {
            // The result sets the use factor in the depreciation percentage that ImportData
            // computes.
            DeprecUse use = DeprecUse.Normal;
            // The use text is compared exactly with the resource strings. Any other value gives
            // Normal.
            if (useStr == RS.DEPREC_USE_INS_REPLACED) {
                use = DeprecUse.InsReplaced;
            }
            else if (useStr == RS.DEPREC_USE_NEW) {
                use = DeprecUse.New;
            }
            else if (useStr == RS.DEPREC_USE_HEAVY) {
                use = DeprecUse.Heavy;
            }
            else if (useStr == RS.DEPREC_USE_LIGHT) {
                use = DeprecUse.Light;
            }
            return use;
        }

        /// <summary>
        /// Constrain a string to a certain length
        /// </summary>
        /// <param name="name">The string to use</param>
        /// <param name="maxLen">Maximum acceptable string length</param>
        /// <returns>An acceptable string</returns>
        [CanBeNull]
        public static string GetValidatedString([CanBeNull] string name, int maxLen) {
            // Null passes through unchanged; a 60-character room name keeps its first 50
            // characters.
            if (name != null && name.Length > maxLen) {
                // clip to fit in field.
                name = name.Substring(0, maxLen);
            }
            return name;
        }

        /// <summary>
        /// Determines whether [should skip item] [the specified tr item].
        /// </summary>
        /// <param name="trItem">The tr item.</param>
        /// <param name="highlightItemsAbove">The highlight items above.</param>
        /// <param name="extPrice">The ext price.</param>
        /// <param name="extendedPriceCalculator">The extended price calculator.</param>
        /// <returns>
        ///   <c>true</c> if [should skip item] [the specified tr item]; otherwise, <c>false</c>.
        /// </returns>
        public static bool ShouldSkipItem([NotNull] TransferItemDoc trItem, double highlightItemsAbove, [NotNull] ProjExtendedPriceData extPrice,
            [NotNull] ProjExtendedPriceCalculator extendedPriceCalculator)
        {
            // Prices the item as it would appear in the estimate. The item is skipped when the
            // total from GetRcvTotal is at or above the threshold or is effectively zero: with a
            // threshold of 500, totals of 750 and 0 are skipped and 200 is not. If pricing fails,
            // the item is not skipped.
            if (extPrice.GetFromTransferItem(extendedPriceCalculator, trItem, out string errMsg)) {
                double total = extPrice.GetRcvTotal();
                if (SysMathExt.GE(total, highlightItemsAbove) || Math.Abs(total) < 0.000001)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
