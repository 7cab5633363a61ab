using System;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;

using Ixrerio.Data.Res;

namespace Ixrerio.Busi
{
    /// <summary>
    /// This import adapter is used on Facility IXRERIO to read claim numbers from excel and
    /// verify if they are valid Claim Numbers.
    /// </summary>
    public static class MultipleAdminDownloadImport
    {
        #region ImportClaimNumbersFromExcel
        
        /// <summary>
        /// Verifies if the claim numbers are valid or not and returns the appropriate ImportStatus 
        /// upon completion of this operation.
        /// </summary>
        /// <param name="path">The Excel Path</param>
        /// <param name="validClaimNumbers">The list of valid claim numbers that will be filled with the valid ones</param>
        /// <param name="invalidClaimNumbers">The invalid Claim Number list</param>
        public static ImportStatus ImportClaimNumbersFromExcel(string path, List<string> validClaimNumbers, List<string> invalidClaimNumbers)
        {
            // path is checked for empty or missing before any connection string is built, so a bad
            // path returns UnableToAccessFile rather than an OleDbException mapped to
            // InvalidFormat.
            string filePath = path;

            // double check if file exists.  Just in case.
            if (path.Length == 0 || !File.Exists(path)) {
                return ImportStatus.UnableToAccessFile;
            }

            // IMEX = 1 = read all columns as a string.
            string connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR=No;IMEX=1\"", filePath);
            
            FileInfo fi = new System.IO.FileInfo(filePath);

            // Only the .xlsx extension switches to the ACE provider; every other extension,
            // including .xlsm, stays on the Jet Excel 8.0 provider.
            if (String.Compare(fi.Extension, ".xlsx", true) == 0) {
                connectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=No;IMEX=1\"", filePath);
            }
                        
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand command = connection.CreateCommand())
            {
                // IMEX=1 means that it will read all data as a text in the excel file.
                command.CommandText = "SELECT * FROM [$A1:N9999]";
                OleDbDataReader dr = null;
                try {
                    // Column scan order: start at column 9, then fall back to column 0, then walk
                    // 1, 2, 3 and so on, so column 9 wins over column A, which wins over the rest.
                    bool checkColB = true;
                    int startColumn = 9; // Starting column on excel.
                    
                    connection.Open();
                    dr = command.ExecuteReader();
                    
                    // Each failed attempt needs a fresh reader because a data reader only moves
                    // forward. The limit of 201 stops the loop even when no column ever qualifies;
                    // the import still returns Ok in that case.
                    while (!ReadExcelData(dr, validClaimNumbers, invalidClaimNumbers, startColumn) && startColumn < 201) {
                        dr.Close();
                        dr = command.ExecuteReader(); // need to reopen because the rows cannot be re-read

                        startColumn++; // after going through first column, read each consecutive column
                        //  Don't check this column yet! force break on second row of column B,
                        //  to give column A priority, unless it's broken, then set to false
                        if (checkColB) {
                            // The first failure jumps from column 9 back to 0. checkColB is then
                            // cleared, so later failures only add one to the column.
                            startColumn = 0;
                            checkColB = false; // stop checking after one iteration
                        }
                    }

                    dr.Close();

                } catch (InvalidOperationException) {
                    return ImportStatus.UnableToAccessFile;
                } catch (OleDbException) {
                    return ImportStatus.InvalidFormat;
                } catch (InvalidCastException) {
                    return ImportStatus.InvalidFormat;
                } catch (Exception) {
                    return ImportStatus.InvalidFormat;
                } finally {
                    // The reader may already be closed by the normal path; closing it again here
                    // does nothing, and it covers the exception paths.
                    if (dr != null) {
                        dr.Close();
                    }
                    connection.Close();
                }
            }
            
            return ImportStatus.Ok;
        }

        /// <summary>
        /// Reads the excel data.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <param name="validClaimNumbers">The valid claim numbers.</param>
        /// <param name="invalidClaimNumbers">The invalid claim numbers.</param>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        private static bool ReadExcelData(OleDbDataReader dr, List<string> validClaimNumbers, List<string> invalidClaimNumbers, int column)
        {
            int invalidCount = 0;
            // Returns false when this column should be skipped and true when it is accepted. Both
            // lists are cleared only on the two-invalid rule. Running out of columns leaves
            // whatever this column has added so far.
            while (dr.Read()) {
                // column + 1 is compared, so the last column of the range is never read. With 14
                // fields (A to N), column 13 already returns false.
                if (column + 1 >= dr.FieldCount) {
                    // if we have gone through all the way to the last column, return false
                    //  that all rows were checked at this column and there's still no valid numbers
                    return false;
                }

                string text = SafeGetString(dr[column]).Trim(); 

                if (IsValidSolveLioClaimNumber(text)) {
                    validClaimNumbers.Add(text);
                } else {
                    // Blank cells count toward invalidCount but are not listed as invalid, so two
                    // empty leading rows also reject the column.
                    if (text.Length > 0) {
                        invalidClaimNumbers.Add(text);
                    }
                    invalidCount++;
                }

                // A column is rejected only when its first two non-matching rows come before any
                // valid number. Once one number is valid, later invalid rows are kept and the
                // column is accepted.
                if (invalidCount == 2 && validClaimNumbers.Count == 0) {
                    // no claim numbers were found in the first two rows of this column
                    // move on to the next one
                    invalidClaimNumbers.Clear();
                    validClaimNumbers.Clear();
                    return false;
                }
            }

            return true; // either finished one column or found claim numbers,
        }
        #endregion

        #region SafeGetString
        /// <summary>
        /// Safely gets the string.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns></returns>
        private static string SafeGetString(object o)
        {
            // DBNull is returned for empty cells, and it is mapped to an empty string so that Trim
            // and the Length checks never see null.
            if (o == null || o.GetType() == typeof(DBNull))
                return "";
            return o.ToString();
        }
        #endregion

        #region IsValidSolveLioClaimNumber
        /// <summary>
        /// Checks if a claim number is valid according to the IXRERIO Manual.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private static bool IsValidSolveLioClaimNumber(string text)
        {
            // Accepted format is 11 or 12 characters: NN-XXXX-XXX with an optional 12th
            // alphanumeric, dashes at indexes 2 and 7. For example "12-AB3C-X9Z" is valid and
            // "12-AB3C-X9Z1" is also valid.
            if (text.Length < 11 || text.Length > 12) {
                return false;
            }

            if (text[2] != '-' || text[7] != '-') {
                return false;
            }

            // char.IsLetterOrDigit also accepts non-ASCII letters and digits.
            if (char.IsDigit(text, 0) && char.IsDigit(text, 1) && // (chars 1+2) Catastrophe Code "NN": 
                char.IsLetterOrDigit(text, 3) && char.IsLetterOrDigit(text, 4) &&  // (chars 4+5) Event/year code "AAA9": 
                char.IsLetterOrDigit(text, 5) && char.IsLetterOrDigit(text, 6) &&
                char.IsLetterOrDigit(text, 8) && char.IsLetterOrDigit(text, 9) && char.IsLetterOrDigit(text, 10) ) { // ( chars 9-11) Identifier "AAA": 
                
                if (text.Length == 12 && !char.IsLetterOrDigit(text, 11)) { // (char 12)  is optional, can be alphanumeric
                    return false; // char 12 is optional; if it exists, must be alpha-numeric
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
