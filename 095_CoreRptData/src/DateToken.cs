/*
 * A text token for printing a single date, keeping a per-culture date format string, the date
 * value to print and a print-if-empty switch. Its culture accessors work the same way as the
 * date-time token's. Copy carries all three over, while PopulateFromLookup takes only the format
 * and the print-if-empty switch and leaves DateToPrint as it is.
 */
using System;
using Core.Sys;
using Core.Data;

namespace Core.Rpt.Data
{
	/// <summary>
	/// DateToken.cs print a token with a script evaluator. 
	/// It derives from the TextToken properties
	/// </summary>
	public class DateToken : TextToken
	{
		#region instance variables
		//instance variables
		private string _dateFormat = DateFormat.ShortDateFormat.ToString();
		/// <summary>
		/// Each token starts with its own new XWDateTime rather than null.
		/// </summary>
		private XWDateTime _dateToPrint = new XWDateTime();
		private bool  _printIfEmpty = false;
		#endregion

		#region public instance methods
		//public instance methods
		public DateToken()
		{
			Type = TokenType.Date;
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
			// The stored string holds the format by enum name, so GetString picks this culture's
			// entry and ReportDocExt turns it back into a DateFormat.
			return ReportDocExt.GetDateFormat( MultiLangString.GetString( _dateFormat, cultureName ), cultureName );
		}

		public void SetPrintDateFormat(string cultureName, DateFormat dateFormat )
		{
			MultiLangString.SetString(ref _dateFormat, cultureName ,dateFormat.ToString());
		}

		public XWDateTime DateToPrint
		{
			get
			{
				return _dateToPrint;
			}

			set
			{
				_dateToPrint = value;
			}
		}
		#region protected methods
		protected void CopyValues(DateToken t)
		{
			base.CopyValues(t);
			t._dateFormat = _dateFormat;
			t._dateToPrint = _dateToPrint;
			t._printIfEmpty = _printIfEmpty;
		}
		#endregion
		#region Copy
		public override TokenBase Copy()
		{
			DateToken t = new DateToken();

			CopyValues(t);

			return t;
		}
		#endregion
		#endregion

		#region public instance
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

		public void PopulateFromLookup(DateToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			_dateFormat = relatedToken._dateFormat;
			_printIfEmpty = relatedToken._printIfEmpty;
		}
		#endregion
	}
}
