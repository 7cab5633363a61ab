/*
 * Writes objects of type T as comma-separated rows and reads them back, with one column for each
 * public instance property found by reflection in the constructor. Serialize appends one quoted
 * row. When the caller says the file does not exist yet, a header of property names goes first.
 * Commas and line breaks inside values are swapped for substitute characters, so each row stays on
 * one line and splits cleanly. Deserialize reads the header as column names, maps each later row
 * onto a new T, and drops rows that the optional level or expiry filters reject. Dates are written
 * as tick counts and enums as integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.ComponentModel;

namespace Shared.CSV
{
    public class CsvSerializer<T> where T : class, new()
    {
        /// <summary>
        /// These substitutes are turned back into line breaks and commas on read, so a value that
        /// already holds them comes back changed.
        /// </summary>
        private const char NewlineReplacement = 'ɔ';
        private const char SeparatorReplacement = 'ɕ';
        /// <summary>
        /// Negative so that adding it to now gives a cutoff in the past, e.g. now minus 14 days.
        /// </summary>
        private const double ExpireDays = -14;
        private const char Separator = ',';

        private List<PropertyInfo> _properties;
        /// <summary>
        /// When set, a row is dropped on read if this column holds a number below FilterLevelValue.
        /// The column name is matched case-sensitively here, unlike the property lookup.
        /// </summary>
        public string FilterLevelProperty { get; set; }
        public int FilterLevelValue { get; set; }
        /// <summary>
        /// When set, this column is read as a tick count. Rows dated before now plus
        /// FilterExpiredDateValue days are dropped; with -14, a row from 15 days ago is dropped.
        /// </summary>
        public string FilterExpiredDateProperty { get; set; }
        public double FilterExpiredDateValue { get; set; }

        public CsvSerializer()
        {
            //Be default, the data will be kept for 14 days by default
            FilterExpiredDateValue = ExpireDays;

            // This property order fixes both the header order and the value order of every written
            // row. Reading matches columns by header name, not by position.
            PropertyInfo[] reflectedInfo = typeof(T).GetProperties(BindingFlags.Instance | 
                                                                   BindingFlags.Public | 
                                                                   BindingFlags.GetProperty | 
                                                                   BindingFlags.SetProperty);
            _properties = reflectedInfo.ToList();
        }

        /// <summary>
        /// The row always ends with a line break. Disposing the writer at the end also disposes the
        /// passed stream, so the caller cannot write to it afterwards.
        /// </summary>
        public void Serialize(Stream stream, T item, bool fileExists)
        {
            string header = string.Empty;
            List<string> values = new List<string>();
            if (!fileExists)
            {
                header = GetFieldHeaders();
            }

            string data;
            try
            {
                SerializeItem(item, values);
            }
            catch(Exception ex)
            {
                // Only the message of the original exception is carried into the new one.
                throw new Exception(string.Format("Internal csv error: {0}", ex.Message));
            }

            data = string.Join(Separator.ToString(), values.ToArray());

            WriteDataToStreamWriter(stream, header, data);
        }

        /// <summary>
        /// An empty stream has no header line. That failure, like a failure on any row, is reported
        /// as the wrapped error below, and no partial list is returned.
        /// </summary>
        public IList<T> Deserialize(Stream stream)
        {
            List<T> items = new List<T>();
            try
            {
                using (StreamReader streamReader = new StreamReader(stream))
                {
                    //assume header line is the first line
                    string line = streamReader.ReadLine();
                    var columns = line.Split(Separator);
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        T item = DeserializeItem(line, columns);
                        // Null means the row was empty, was filtered out, or matched no property.
                        if (item != null)
                        {
                            items.Add(item);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Internal error: Invlid CSV File.", ex);
            }
            return items;
        }

        /// <summary>
        /// A null property becomes an empty quoted value. Any other value goes through
        /// GetObjectString and the separator and newline substitution, then is wrapped in double
        /// quotes. For example, a string a,b is written quoted, with its comma replaced by the
        /// separator substitute.
        /// </summary>
        private void SerializeItem(T item, List<string> values)
        {
            foreach (var p in _properties)
            {
                var raw = p.GetValue(item);
                var objectString = GetObjectString(raw);
                var updatedValue = raw == null ? "" : SerializeSpecialChars(objectString);
                updatedValue = CsvUpdate.AddTextQualifier(updatedValue);
                values.Add(updatedValue);
            }
        }

        //Write down the csv data to stream
        //Add header if needed, and then the data
        private void WriteDataToStreamWriter(Stream stream, string header, string data)
        {
            using (StreamWriter sw = new StreamWriter(stream))
            {
                if (!string.IsNullOrWhiteSpace(header))
                {
                    sw.WriteLine(header);
                }
                sw.WriteLine(data);
            }
        }

        /// <summary>
        /// Columns are matched to properties by name, ignoring case, and columns with no matching
        /// property are skipped. The filters run before a value is unescaped, so they see the raw
        /// quoted text.
        /// </summary>
        private T DeserializeItem(string line, string[] columns)
        {
            // parse csv values
            string[] values = line.Split(Separator);

            // empty line is error
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }

            // parse values to fields
            T item = new T();
            bool hasData = false;
            for (int i = 0; i < values.Length; ++i)
            {
                var value = values[i];
                var column = columns[i];

                // find property for column
                var p = _properties.FirstOrDefault(a => a.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
                if (p != null)
                {
                    // if the row should be filtered out, we stop processing.
                    if (TheLineShouldFilterOut(column, value))
                    {
                        return null;
                    }

                    //First of all, we want to deserialize our special chars
                    value = DeserializeSpecialChars(value);
                    // Strips the quote added by AddTextQualifier at each end.
                    value = CsvUpdate.RemoveTextQualifier(value);
                    SetValueToItemProperty(p, item, value);
                    hasData = true;
                }
            }

            // if we did not encounter any valid properties, return null
            return hasData ? item : null;
        }

        private string GetFieldHeaders()
        {
            var names = _properties.Select(a => a.Name);
            return string.Join(Separator.ToString(), names.ToArray());
        }

        /// <summary>
        /// Environment.NewLine is replaced before the single characters. On platforms where it is
        /// CR LF, the pair then becomes one substitute rather than two.
        /// </summary>
        private string SerializeSpecialChars(string raw)
        {
            return raw.Replace(Separator.ToString(), SeparatorReplacement.ToString())
                      .Replace(Environment.NewLine, NewlineReplacement.ToString())
                      .Replace("\n", NewlineReplacement.ToString())
                      .Replace("\r", NewlineReplacement.ToString());
        }

        /// <summary>
        /// Every newline substitute becomes Environment.NewLine, so a lone CR or LF written earlier
        /// comes back as the platform line break. Trim runs while the quotes are still on, so it
        /// only strips whitespace outside them.
        /// </summary>
        private string DeserializeSpecialChars(string value)
        {
            return value.Replace(SeparatorReplacement.ToString(), Separator.ToString())
                        .Replace(NewlineReplacement.ToString(), Environment.NewLine)
                        .Trim();
        }

        /// <summary>
        /// Enums become their integer text and DateTime becomes its tick count;
        /// SetValueToItemProperty rebuilds dates from those ticks.
        /// </summary>
        private string GetObjectString(object raw)
        {
            if (raw == null)
            {
                return string.Empty;
            }

            if (raw is Enum)
            {
                return ((int)raw).ToString();
            }
            
            if(raw is DateTime)
            {
                DateTime date = DateTime.Parse(raw.ToString());
                return date.Ticks.ToString();
            }

            return raw.ToString();
        }

        /// <summary>
        /// The level filter is checked before the date filter, and either one alone drops the row.
        /// </summary>
        private bool TheLineShouldFilterOut(string column, string value)
        {
            if (ShouldFilterLevel(column, value))
                return true;

            if (ShouldFilterExpiredDate(column, value))
                return true;

            return false;
        }

        private bool ShouldFilterLevel(string column, string value)
        {
            if (!string.IsNullOrEmpty(FilterLevelProperty) && column.Equals(FilterLevelProperty))
            {
                var rValue = CsvUpdate.RemoveTextQualifier(value);
                // Only values starting with a digit are parsed, so non-numeric levels never
                // filter. With FilterLevelValue 3, a row with level 2 is dropped and one with
                // level 3 is kept.
                if (char.IsDigit(rValue[0]))
                {
                    int level = Convert.ToInt32(rValue);

                    if (level < FilterLevelValue) return true;
                }
            }
            return false;
        }

        private bool ShouldFilterExpiredDate(string column, string value)
        {
            if (!string.IsNullOrEmpty(FilterExpiredDateProperty) && column.Equals(FilterExpiredDateProperty))
            {
                var rValue = CsvUpdate.RemoveTextQualifier(value);
                // The value must be a tick count; any other text throws and fails the whole
                // Deserialize.
                if (IsDateExpired(new DateTime(long.Parse(rValue))))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsDateExpired(DateTime date)
        {
            // With FilterExpiredDateValue at -14 and the time now noon, the cutoff is noon 14 days
            // ago.
            DateTime expired = DateTime.Now.AddDays(FilterExpiredDateValue);
            return date < expired;
        }

        private void SetValueToItemProperty(PropertyInfo p, T item, string value)
        {
            if (!p.CanWrite)
            {
                return;
            }

            // DateTime properties, and DateTime? properties with a non-empty value, are rebuilt
            // from ticks. An empty value for DateTime? goes to the type converter instead.
            if (p.PropertyType == typeof(DateTime) ||
                (p.PropertyType == typeof(DateTime?) && !string.IsNullOrEmpty(value)))
            {
                p.SetValue(item, new DateTime(long.Parse(value)));
            }
            else
            {
                // Any other type is converted from the string by its TypeDescriptor converter. A
                // value the converter rejects throws out of Deserialize.
                object oValue = TypeDescriptor.GetConverter(p.PropertyType).ConvertFrom(value);
                p.SetValue(item, oValue);
            }
        }

    }
}
