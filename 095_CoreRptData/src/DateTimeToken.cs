/*
 * A text token for printing a date with a time. It holds a date format string that can differ per
 * culture, a time format, a time-before-date switch and a print-if-empty switch. The per-culture
 * accessors work through MultiLangString on the stored format string. Copy and PopulateFromLookup
 * carry all four settings over after the base class has copied its own.
 */
using System;

using Core.Data;
using Core.Sys;

namespace Core.Rpt.Data
{
	/// <summary>
	/// DateTimeToken.cs print a token with a script evaluator. 
	/// It derives from the TextToken properties
	/// </summary>
	public class DateTimeToken : TextToken
	{
		#region instance variables
		//instance variables
		private string _dateFormat = DateFormat.ShortDateFormat.ToString();
		/// <summary>
		/// Starts at the zero value of TimeFormat.
		/// </summary>
		private TimeFormat _timeFormat = 0;
		private bool _timeFirst = false;
		private bool _printIfEmpty = false;
		#endregion

		#region public instance methods
		//public instance methods
		public DateTimeToken()
		{
			Type = TokenType.DateTime;
		}

		public string PrintDateFormat
		{
			get
			{
				return _dateFormat;
			}

			set
			{
				_dateFormat = value;
			}
		}

		public DateFormat GetPrintDateFormat(string cultureName)
		{
			// This culture's entry is pulled from the stored string first, and ReportDocExt then
			// maps it to a DateFormat for that culture.
			return ReportDocExt.GetDateFormat( MultiLangString.GetString( _dateFormat, cultureName ), cultureName );
		}

		public void SetPrintDateFormat(string cultureName, DateFormat dateFormat )
		{
			// Writes the enum's name as this culture's entry, changing the stored string in place
			// through the ref parameter.
			MultiLangString.SetString(ref _dateFormat, cultureName ,dateFormat.ToString());
		}

		public TimeFormat PrintTimeFormat
		{
			get
			{
				return _timeFormat;
			}

			set
			{
				_timeFormat = value;
			}
		}

		public bool PrintTimeFirst
		{
			get
			{
				return _timeFirst;
			}

			set
			{
				_timeFirst = value;
			}
		}

		protected void CopyValues(DateTimeToken t)
		{
			base.CopyValues(t);

			t._dateFormat = _dateFormat;
			t._timeFormat = _timeFormat;
			t._timeFirst = _timeFirst;
			t._printIfEmpty = _printIfEmpty;
		}

		//
		//override method
		//
		public override TokenBase Copy()
		{
			DateTimeToken t = new DateTimeToken();

			CopyValues(t);

			return t;
		}
		#endregion

		#region public intance member
		public bool PrintIfEmpty
		{
			get
			{
				return _printIfEmpty;
			}

			set
			{
				_printIfEmpty = value;
			}
		}

		public void PopulateFromLookup(DateTimeToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			_dateFormat = relatedToken._dateFormat;
			_printIfEmpty = relatedToken._printIfEmpty;
			_timeFirst = relatedToken._timeFirst;
			_timeFormat = relatedToken._timeFormat;
		}
		#endregion
	}
}
