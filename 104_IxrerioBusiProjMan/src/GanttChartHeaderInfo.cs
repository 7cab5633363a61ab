using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjMan
{
	/// <summary>
	///  <para>Information about one section of the top header of the gantt chart</para>
	/// </summary>
	public class GanttChartHeaderInfo
	{
		#region Public Members

		/// <summary>
		///  <para>Initializes itself with the first day</para>
		/// </summary>
		/// <param name="firstDay">The first day of this info</param>
		public GanttChartHeaderInfo([NotNull] XWDateTime firstDay)
		{
			// The first day is fixed for the life of this header section; DaysInMonth is left at
			// zero until a caller fills it in.
			FirstDay = firstDay;
		}

		#endregion
		/// <summary>
		///  <para>The number of days in that month</para>
		/// </summary>
		public int DaysInMonth;

		/// <summary>
		///  <para>The day this month starts</para>
		/// </summary>
		public readonly XWDateTime FirstDay;
	}
}
