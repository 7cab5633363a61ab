using System.Globalization;

namespace Core.Sys.Windows
{
	/// <summary> Contains string formats that can be used. </summary>
	public class Formats
	{
		/// <summary> Formats a DateTime using the current Culture. </summary>
		/// <value> The date time. </value>
		public static string DateTime
		{
			get
			{
				DateTimeFormatInfo dateTimeInfo = DateTimeFormatInfo.CurrentInfo;
				return string.Format("{0} ({1})", dateTimeInfo.ShortDatePattern, dateTimeInfo.LongTimePattern);
			}
		}

		/// <summary> Formats the short DataTime according to the current culture. </summary>
		/// <value> The date. </value>
		public static string ShortDate
		{
			get { return DateTimeFormatInfo.CurrentInfo.ShortDatePattern; }
		}
	}
}
