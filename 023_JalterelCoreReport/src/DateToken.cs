/*
 * Text token that prints a single date: it keeps a per-culture date format, the date to print and
 * a print-if-empty flag, and carries them with the base token's settings when copied or populated
 * from a related token.
 */
using System;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class DateToken : TextToken
    {
        /// <summary>
        /// Default is the bare enum name; per-culture values are added by SetPrintDateFormat.
        /// </summary>
        private string _dateFormat = DateFormat.MM_DD_YYYY_SLASH_SEPERATED.ToString();

        public DateToken(OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.Date;
        }

        // Date format is stored as a { "<culture-info-string>" : <DateFormat> } multi-language string.
        public string PrintDateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        public DateFormat GetPrintDateFormat(string cultureName)
        {
            return ReportDocExt.GetDateFormat(MultiLangString.GetString(_dateFormat, cultureName), cultureName);
        }

        public void SetPrintDateFormat(string cultureName, DateFormat dateFormat)
        {
            MultiLangString.SetString(ref _dateFormat, cultureName, dateFormat.ToString());
        }

        /// <summary>
        /// DateTime.MinValue is the starting value until a date is assigned.
        /// </summary>
        private DateTime _dateToPrint = DateTime.MinValue;

        public DateTime DateToPrint
        {
            get { return _dateToPrint; }
            set { _dateToPrint = value; }
        }

        /// <summary>
        /// Copies format, date and print-if-empty into t after the base settings.
        /// </summary>
        protected void CopyValues(DateToken t)
        {
            base.CopyValues(t);
            t._dateFormat = _dateFormat;
            t._dateToPrint = _dateToPrint;
            t._printIfEmpty = _printIfEmpty;
        }

        public override TokenBase Copy()
        {
            DateToken t = new DateToken(OrientationData);
            CopyValues(t);
            return t;
        }

        private bool _printIfEmpty;

        public bool PrintIfEmpty { get => _printIfEmpty; set => _printIfEmpty = value; }

        /// <summary>
        /// Takes only the date format and print-if-empty flag from the related token; DateToPrint
        /// keeps its current value.
        /// </summary>
        public void PopulateFromLookup(DateToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);
            this._dateFormat = relatedToken._dateFormat;
            this._printIfEmpty = relatedToken._printIfEmpty;
        }

    }
}
