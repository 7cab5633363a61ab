using Claims.Services.FormBuilder.Data.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VALDANOR.Forms.Busi.Fields;

namespace VALDANOR.Forms.Busi.Calc.Evaluation
{
    /// <summary>
    /// The outcome of one FormsLang expression. Value is null, a double, a string, a bool or a
    /// list; the As methods turn it into what a field holds.
    /// </summary>
    public class FormsLangResult
    {
        public FormsLangResult(object value, FormsLangResultStatus status)
        {
            Value = value;
            Status = status;
        }

        public object Value { get; private set; }

        public FormsLangResultStatus Status { get; private set; }

        /// <summary>
        /// Only a true bool counts as true.
        /// </summary>
        public bool AsBoolean()
        {
            return Value is bool b && b;
        }

        /// <summary>
        /// A number, or text that reads as an invariant-culture number; anything else is null.
        /// </summary>
        public double? AsDouble()
        {
            if (Value is double d)
            {
                return d;
            }
            if (Value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return null;
        }

        /// <summary>
        /// A date, or text in ISO 8601 form such as a date token's value; date-only formats drop
        /// the parts they do not show.
        /// </summary>
        public DateTime? AsDateTime(FormatType format)
        {
            DateTime value;
            if (Value is DateTime dateTime)
            {
                value = dateTime;
            }
            else if (!(Value is string s) || !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value))
            {
                return null;
            }

            if (format == FormatType.Date || format == FormatType.MonthYear || format == FormatType.Year)
            {
                return DateHelpers.GetFormattedDateOnlyValue(value, format);
            }
            return value;
        }

        /// <summary>
        /// Text picks the option whose name, rendered in the logic culture, matches, else the
        /// option with that id; a number picks the option with that number value.
        /// </summary>
        public FieldOption AsSingleSelectOption(List<FieldOption> options, string cultureCode)
        {
            if (Value is string s)
            {
                return options.FirstOrDefault(option => option.Name.Render(cultureCode) == s)
                    ?? options.FirstOrDefault(option => option.Id == s);
            }
            if (Value is double d)
            {
                return options.FirstOrDefault(option => option.NumberValue == d);
            }
            return null;
        }
    }
}
