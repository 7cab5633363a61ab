/*
 * Rewrites a CSV file through a temporary copy whose path is the input path with "out" appended.
 * Expired rows are dropped. Rows whose date column matches one of the given values are either
 * removed or have their IsNew column set to quoted False. DoUpdate checks the input, finds the
 * date and IsNew columns in the header, and streams every row through TryToUpdateThisLine into the
 * copy. PostFileHandling then decides whether the copy replaces the input, the input is deleted,
 * or the copy is discarded. CsvSerializer also uses the static quote helpers to wrap and unwrap
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Shared.CSV
{
    public class CsvUpdate
    {
        /// <summary>
        /// Added around each value and stripped by RemoveTextQualifier.
        /// </summary>
        public const string TextQualifier = "\"";
        public const string OutFileExtension = "out";
        private const string DateTitle = "Date";
        private const string IsNewTitle = "IsNew";
        private const char Separator = ',';
        /// <summary>
        /// Rows dated more than 14 days before now are deleted on every update; this window is
        /// fixed, not configurable.
        /// </summary>
        private const double ExpireDays = -14;
        private const string FalseString = "False";

        public string DatePropertyTitle { get; set; }
        public string IsNewPropertyTitle { get; set; }

        private string _inFileName;
        private string _outFileName;
        /// <summary>
        /// Filled from the header by GetNeededProperties. The two column indexes stay -1 until
        /// found and are then used for every row.
        /// </summary>
        private string[] _headerColumns;

        private int _dateColumn = -1;
        private int _isNewColumn = -1;

        //Use this lock object to make sure no-one else is trying to update the same file at the moment.
        private object _updateLock = new object();

        /// <summary>
        /// The suffix is appended directly, so data.csv gives data.csvout.
        /// </summary>
        public CsvUpdate(string fileName)
        {
            _inFileName = fileName;
            _outFileName = fileName + OutFileExtension;
            DatePropertyTitle = DateTitle;
            IsNewPropertyTitle = IsNewTitle;
        }

        /// <summary>
        /// updates holds date-column values as they appear without quotes, i.e. tick counts.
        /// Matching rows are deleted when isDelete is true and otherwise marked not new. Nothing at
        /// all happens when the path is blank or the file is missing.
        /// </summary>
        public void DoUpdate(List<string> updates, bool isDelete)
        {
            //If the file data is not valid, we won't even try to update it
            if (!IsDataValid())
            {
                return;
            }

            // The lock belongs to this instance, so it only serializes updates made through the
            // same object.
            lock (_updateLock)
            {
                // Removes a leftover copy from an earlier run so the new copy starts empty.
                RemoveExistingOutputFile();

                int lineProcessed = 0;
                bool streamWritten = false;
                try
                {
                    /* To prevent multi-threading editing conficts and GC confilicts */
                    using (var inputReaderStream = new FileStream(_inFileName, FileMode.Open, FileAccess.Read))
                    using (var inputReader = new StreamReader(inputReaderStream))
                    {
                        //First of all, we want to confirm neccessary columns are in the csv file
                        string line = inputReader.ReadLine();
                        if (!GetNeededProperties(line))
                        {
                            return;
                        }

                        using (FileStream outputWrtieStream = new FileStream(_outFileName, FileMode.Create, FileAccess.Write))
                        using (StreamWriter outputWriter = new StreamWriter(outputWrtieStream))
                        {
                            // The header is copied unchanged so the column positions stay valid in
                            // the copy.
                            outputWriter.WriteLine(line);
                            UpdateAllLines(updates, isDelete, inputReader, outputWriter, ref lineProcessed, ref streamWritten);
                        }
                    }
                }
                catch (Exception ex)
                {
                    lineProcessed = 0;
                    throw new Exception(string.Format("Update csv error: {0}", ex.Message));
                }
                finally
                {
                    // Runs even on error; an error resets the count so the input is kept and
                    // the partial output is discarded.
                    PostFileHandling(lineProcessed, streamWritten);
                }
            }
        }

        /// <summary>
        /// Removes at most one double quote from each end, each end checked on its own. The value
        /// must not be empty.
        /// </summary>
        public static string RemoveTextQualifier(string value)
        {
            RemoveTextQualifierFromStringBeginning(ref value);
            RemoveTextQualifierFromStringEnding(ref value);

            return value;
        }

        /// <summary>
        /// For example, False becomes "False"; quotes already inside the value are left as they
        /// are.
        /// </summary>
        public static string AddTextQualifier(string value)
        {
            return string.Format("{0}{1}{2}", CsvUpdate.TextQualifier, value, CsvUpdate.TextQualifier);
        }


        /// <summary>
        /// Reads until ReadLine returns null. That final null is still passed on and ignored like
        /// an empty line.
        /// </summary>
        private void UpdateAllLines(List<string> updates, bool isDelete, StreamReader sr, StreamWriter sw, 
                                    ref int lineProcessed, ref bool streamWritten)
        {
            string line;
            do
            {
                line = sr.ReadLine();
                TryToUpdateThisLine(line, updates, isDelete, sw, ref lineProcessed, ref streamWritten);

            } while (line != null);
        }

        /// <summary>
        /// Each non-empty row goes one of three ways: expired rows are dropped, rows matching an
        /// update go to UpdateThisLine, and all others are copied unchanged. Splitting on commas
        /// relies on values holding no raw commas, as CsvSerializer writes them.
        /// </summary>
        private void TryToUpdateThisLine(string line, List<string> updates, bool isDelete, StreamWriter sw, 
                                         ref int lineProcessed, ref bool streamWritten)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            var values = line.Split(Separator);

            //Delete the expired lines
            if (DeleteOutdatedLine(values))
            {
                // Dropped rows count as processed, which tells PostFileHandling that the file
                // changed.
                lineProcessed++;
                return;
            }

            //Update the line to the output file
            if (SouldThisLineBeUpdated(values, updates))
            {
                UpdateThisLine(values, isDelete, sw, ref line, ref lineProcessed, ref streamWritten);
            }

            //Copy the line to the output file
            else
            {
                sw.WriteLine(line);
                // Tells PostFileHandling that the copy holds at least one data row.
                streamWritten = true;
            }
        }

        /// <summary>
        /// Checks that the input path is set, the file exists and the title strings are not blank.
        /// </summary>
        private bool IsDataValid()
        {
            if (string.IsNullOrWhiteSpace(_inFileName))
            {
                return false;
            }

            //Need to check the input file, which is hopefully exists...
            if (!File.Exists(_inFileName))
            {
                return false;
            }

            if(string.IsNullOrWhiteSpace(DatePropertyTitle) || string.IsNullOrWhiteSpace(IsNewTitle)){
                return false;
            }
            return true;
        }

        private void RemoveExistingOutputFile()
        {
            if (File.Exists(_outFileName))
            {
                File.Delete(_outFileName);
            }
        }

        /// <summary>
        /// Names are compared exactly, so case and quotes must match the titles. For example, the
        /// header Id,Date,IsNew sets the date column to 1 and the IsNew column to 2.
        /// </summary>
        private bool GetNeededProperties(string line)
        {
            int index = 0;
            int hit = 0;
            _headerColumns = line.Split(Separator);
            foreach (string column in _headerColumns)
            {
                if (column.Equals(DatePropertyTitle))
                {
                    _dateColumn = index;
                    hit++;
                }
                else if (column.Equals(IsNewPropertyTitle))
                {
                    _isNewColumn = index;
                    hit++;
                }
                index++;
            }

            return (hit == 2);
        }

        /// <summary>
        /// If no row was processed and the copy exists, the copy is deleted and the input kept.
        /// Otherwise, if any row was written, the copy replaces the input. If no row was written,
        /// for example because every row expired or was deleted, the input is deleted.
        /// </summary>
        private void PostFileHandling(int lineProcessed, bool streamWritten)
        {
            if (lineProcessed == 0 && File.Exists(_outFileName))
            {
                File.Delete(_outFileName);
            }
            else if (streamWritten)
            {
                File.Delete(_inFileName);
                File.Move(_outFileName, _inFileName);
            }
            else
            {
                File.Delete(_inFileName);
            }
        }

        private bool IsDateExpired(DateTime date)
        {
            // ExpireDays is negative, so this is 14 days before now.
            DateTime expired = DateTime.Now.AddDays(ExpireDays);
            return date < expired;
        }

        /// <summary>
        /// The date column must hold a tick count, quoted or not; any other text throws and aborts
        /// the whole update.
        /// </summary>
        private bool DeleteOutdatedLine(string[] values)
        {
            var date = RemoveTextQualifier(values[_dateColumn]);

            return IsDateExpired(new DateTime(long.Parse(date)));
        }

        /// <summary>
        /// The row is counted in both modes. With isDelete it is left out of the copy; otherwise
        /// its IsNew column becomes quoted False and the rebuilt row is written.
        /// </summary>
        private void UpdateThisLine(string[] values, bool isDelete, StreamWriter sw, 
                                    ref string line, ref int lineProcessed, ref bool streamWritten)
        {
            if (isDelete)
            {
                /*lineProcessed only reflect how many lines process in this method, no matter what is updating or deleting, */
                lineProcessed++;
                /* the difference is whether we will copy this line into the output text file.*/
                return;
            }

            values[_isNewColumn] = AddTextQualifier(FalseString);
            line = string.Join(Separator.ToString(), values.ToArray());

            lineProcessed++;
            if (!isDelete)
            {
                sw.WriteLine(line);
                streamWritten = true;
            }
        }

        /// <summary>
        /// A row matches when its unquoted date value equals one of the update strings exactly,
        /// using an ordinal comparison.
        /// </summary>
        private bool SouldThisLineBeUpdated(string[] values, List<string> updates)
        {
            if (updates.Count == 0)
            {
                return false;
            }
            foreach(string date in updates)
            {
                if (date.Equals(RemoveTextQualifier(values[_dateColumn])))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RemoveTextQualifierFromStringBeginning(ref string value)
        {
            // Only a quote at the very first position is removed.
            if (value.IndexOf(TextQualifier) == 0)
            {
                value = value.Substring(1, value.Length - 1);
            }
        }

        private static void RemoveTextQualifierFromStringEnding(ref string value)
        {
            if (value[value.Length - 1].ToString() == TextQualifier)
            {
                value = value.Substring(0, value.Length - 1);
            }
        }
    }
}
