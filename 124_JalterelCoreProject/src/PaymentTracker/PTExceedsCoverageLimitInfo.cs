using System.Collections.Generic;

namespace Jalterel.Core.Project.PaymentTracker
{
	/// <summary>
	/// Contains a list of line items that composes the latest item that causes the coverage limit
	/// to be exceeded.
	/// </summary>
	public class PTExceedsCoverageLimitInfo
	{
		#region Data

		internal int _covID;
		internal int _subCovID;
		internal double _amount;
		/// <summary>
		/// Stays null when no items exceed a single limit; the count property treats that as zero.
		/// </summary>
		internal List<PTSubCoverageSingleLimitInfo> _itemsExceedingSingleLimit;

		#endregion

		#region Public Properties

		public int CoverageID
		{
			get { return _covID; }
		}
		public int SubCoverageID
		{
			get { return _subCovID; }
		}
		public double Amount
		{
			get { return _amount; }
		}
		public int ItemsExceedingSingleLimitCount
		{
			get 
			{
				if (_itemsExceedingSingleLimit == null)
					return 0;

				return _itemsExceedingSingleLimit.Count; 
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Throws when the list is null, so check ItemsExceedingSingleLimitCount first.
		/// </summary>
		public PTSubCoverageSingleLimitInfo GetNthItemExceedingSingleLimit(int n)
		{
			return _itemsExceedingSingleLimit[n];
		}

		#endregion
	}
}
