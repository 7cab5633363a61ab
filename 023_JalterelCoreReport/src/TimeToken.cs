using System;

using Jalterel.Core.Project.Report;


namespace Jalterel.Core.Report
{
	public class TimeToken : TextToken
	{
		TimeFormat _timeFormat;
		/// <summary>
		/// MinValue stands for "no time set"; PrintIfEmpty decides whether such a token still
		/// prints.
		/// </summary>
		DateTime _timeToPrint = DateTime.MinValue;
		private bool _printIfEmpty;

		public TimeToken(OrientationData orientationData) 
			: base(orientationData)
		{
			// Type is set after the TextToken constructor, which first sets it to Text.
			this.Type = TokenType.Time;
		}

		/// <summary>
		/// How to format the TimeToken when it is printed. Short or Long Time format.
		/// </summary>
		public TimeFormat PrintTimeFormat
		{
			get
			{
				return this._timeFormat;
			}
			set
			{
				this._timeFormat = value;
			}
		}

		/// <summary>
		/// The time to be printed instead of the current time. Format is based on PrintTimeFormat enum.
		/// </summary>
		public DateTime TimeToPrint
		{
			get
			{
				return this._timeToPrint;
			}
			set
			{
				this._timeToPrint = value;
			}
		}

		/// <summary>
		/// Text and base values are copied first; the time-specific fields follow.
		/// </summary>
		protected void CopyValues(TimeToken t)
		{
			base.CopyValues(t);
			t._timeFormat = this._timeFormat;
			t._timeToPrint = _timeToPrint;
			t._printIfEmpty = _printIfEmpty;
		}

		public override TokenBase Copy()
		{
			TimeToken t = new TimeToken(base.OrientationData);
			this.CopyValues(t);

			return t;
		}

		/// <summary>
		/// When Printing the time the instance will be printed regardless of Whether TimeToPrint is .MinValue;
		/// </summary>
		public bool PrintIfEmpty
		{
			get
			{
				return this._printIfEmpty;
			}
			set
			{
				this._printIfEmpty = value;
			}
		}

		/// <summary>
		/// Populate the fromLookup token using the attributes from this token using a TimeToken
		/// </summary>
		/// <param name="relatedToken">The token to be populated from</param>
		public void PopulateFromLookup(TimeToken relatedToken)
		{
			// TimeToPrint is not taken from the related token; only the format and print-if-empty
			// setting are.
			base.PopulateFromLookup(relatedToken);
			this._timeFormat	= relatedToken._timeFormat;
			this._printIfEmpty	= relatedToken._printIfEmpty;
		}
	}
}
