/*
 * Describes one coverage on the report worksheet. ID, name, limit and deductible are fixed by the
 * constructor, while the sublimit dictionary is created empty and, being exposed directly, is
 * filled by callers after construction.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportWorksheetCoverageData
	{
		//------------------------------------------------------

		public PTReportWorksheetCoverageData(int id, string name, double limit, double deductible)
		{
			_id = id;
			_name = name;
			_limit = limit;
			_deductible = deductible;
		}

		//------------------------------------------------------

		public int ID { get { return _id; } }
		readonly int _id;

		public string Name { get { return _name; } }
		readonly string _name;

		public double Limit { get { return _limit; } }
		readonly double _limit;

		public double Deductible { get { return _deductible; } }
		readonly double _deductible;

		/// <summary>
		/// The property returns the live dictionary, so entries added through it are what the
		/// report reads.
		/// </summary>
		public Dictionary<int, PTReportWorksheetSublimitData> Sublimits { get { return _sublimits; } }
		readonly Dictionary<int, PTReportWorksheetSublimitData> _sublimits = new Dictionary<int, PTReportWorksheetSublimitData>();
	}

	//======================================================

}
