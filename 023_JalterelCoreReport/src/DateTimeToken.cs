/*
 * Text token that prints a date together with a time: it keeps a per-culture date format, a time
 * format, whether the time comes first and whether to print when the value is empty, and carries
 * these settings along with the base token's when copied or populated.
 */
using System;
using System.Text;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class DateTimeToken : TextToken
    {
        /// <summary>
        /// Starts as the bare enum name rather than a culture-keyed string; SetPrintDateFormat
        /// stores values per culture through MultiLangString.
        /// </summary>
        private string _dateFormat = DateFormat.MM_DD_YYYY_SLASH_SEPERATED.ToString();
        private TimeFormat _timeFormat;
        private bool _timeFirst;
        private bool _printIfEmpty;

        public DateTimeToken(OrientationData orientationData)
            : base(orientationData)
        {
            Type = TokenType.DateTime;
        }

        // Date format is stored as a { "<culture-info-string>" : <DateFormat> } multi-language string.
        public string PrintDateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        /// <summary>
        /// Picks this culture's entry from the multi-language string and converts it with
        /// ReportDocExt.GetDateFormat, which also receives the culture.
        /// </summary>
        public DateFormat GetPrintDateFormat(string cultureName)
        {
            return ReportDocExt.GetDateFormat(MultiLangString.GetString(_dateFormat, cultureName), cultureName);
        }

        public void SetPrintDateFormat(string cultureName, DateFormat dateFormat)
        {
            MultiLangString.SetString(ref _dateFormat, cultureName, dateFormat.ToString());
        }
        
        public TimeFormat PrintTimeFormat
        {
            get { return _timeFormat; }
            set { _timeFormat = value; }
        }

        public bool PrintTimeFirst
        {
            get { return _timeFirst; }
            set { _timeFirst = value; }
        }

        /// <summary>
        /// Copies this token's settings into t, the reverse direction of PopulateFromLookup, which
        /// copies from the related token into this one.
        /// </summary>
        protected void CopyValues(DateTimeToken t)
        {
            base.CopyValues(t);
            t._dateFormat = _dateFormat;
            t._timeFormat = _timeFormat;
            t._timeFirst = _timeFirst;
            t._printIfEmpty = _printIfEmpty;
        }

        /// <summary>
        /// The copy is built with the same OrientationData and then takes every setting through
        /// CopyValues.
        /// </summary>
        public override TokenBase Copy()
        {
            DateTimeToken t = new DateTimeToken(OrientationData);
            CopyValues(t);
            return t;
        }

        public bool PrintIfEmpty { get => _printIfEmpty; set => _printIfEmpty = value; }

        /// <summary>
        /// Takes all four date and time settings from the related token after the base fields.
        /// </summary>
        public void PopulateFromLookup(DateTimeToken relatedToken)
        {
            base.PopulateFromLookup(relatedToken);
            this._dateFormat = relatedToken._dateFormat;
            this._printIfEmpty = relatedToken._printIfEmpty;
            this._timeFirst = relatedToken._timeFirst;
            this._timeFormat = relatedToken._timeFormat;
        }

    }
}
