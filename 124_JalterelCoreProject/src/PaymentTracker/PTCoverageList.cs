/*
 * Keeps coverages keyed by coverage ID and makes each added coverage point back to this list.
 * PTCoverageInfo uses that back-reference to sum user-entered amounts and to look up coverages
 * sharing its limit.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.PaymentTracker
{
	//*******************************************************************************************************
	/// <summary>
	/// A list of the coverages in an estimate.
	/// </summary>
	//*******************************************************************************************************
	public class PTCoverageList
	{
		#region Data

		SysSortedList<int,PTCoverageInfo> _list = new SysSortedList<int,PTCoverageInfo>();

		#endregion

		#region Public Properties

		public int Count
		{
			get { return _list.Count; }
		}

		#endregion

		#region Public Methods

		public void Add(PTCoverageInfo info)
		{
			// The back-reference is set before storing, so only coverages added here can reach
			// their siblings.
			info._parentList = this;
			_list.Add(info._coverageID,info);
		}
		public PTCoverageInfo GetNthCoverageInfo(int n)
		{
			return _list.Values[n];
		}
		public PTCoverageInfo GetFromCoverageID(int coverageID)
		{
			PTCoverageInfo info;
			var found = _list.TryGetValue(coverageID,out info);
			// Unknown IDs yield null, which GetAmountAlreadyAppliedIncludingShared skips.
			return (found ? info : null);
		}
		public double TotalUserEnteredAmount()
		{
			var total = 0.0;
			for (var i = 0; i < _list.Count; i++)
				total += _list.Values[i].UserEnteredAmount;

			return total;
		}

		#endregion
	}
}
