using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Coverage Data for Payment Tracker Reports
	/// </summary>
	public class PTReportWorksheetCoverageData
	{
		/// <summary>
		/// All values are fixed at construction. Only the Sublimits dictionary can change
		/// afterwards.
		/// </summary>
		private readonly Int32 _id;
		private readonly String _name;
		private readonly Double _limit;
		private readonly Double _deductible;

		/// <summary>
		/// The dictionary is keyed by sublimit ID and created empty. Callers fill it through the
		/// Sublimits property.
		/// </summary>
		[NotNull]
		private readonly Dictionary<int, PTReportWorksheetSublimitData> _sublimits = new Dictionary<int, PTReportWorksheetSublimitData>();

		/// <summary>
		/// Creates a new instance of the PTReportWorksheetCoverageData class
		/// </summary>
		public PTReportWorksheetCoverageData(Int32 id, String name, Double limit, Double deductible)
		{
			_id = id;
			_name = name;
			_limit = limit;
			_deductible = deductible;
		}

		/// <summary>
		/// Gets the coverage id
		/// </summary>
		public Int32 ID
		{
			get { return _id; }
		}

		/// <summary>
		/// Gets the name of the coverage
		/// </summary>
		public String Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Gets the limit of the coverage
		/// </summary>
		public Double Limit
		{
			get { return _limit; }
		}

		/// <summary>
		/// Gets the coverage deductible
		/// </summary>
		public Double Deductible
		{
			get { return _deductible; }
		}

		/// <summary>
		/// Gets the sublimits dictionary
		/// </summary>
		[NotNull]
		public Dictionary<Int32, PTReportWorksheetSublimitData> Sublimits
		{
			get { return _sublimits; }
		}
	}
}
