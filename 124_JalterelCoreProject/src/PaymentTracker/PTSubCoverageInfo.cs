/*
 * Holds the limits, applied amounts and outstanding amounts for one subcoverage, plus the items
 * found above its single limit. Values are written through the public fields and read through the
 * properties, and a zero limit means there is no limit of that kind.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTSubCoverageInfo
    {

		public int _subCoverageID;
		public string _subCoverageName;
		public double _singleLimit;
		public double _aggregateLimit;
		public double _amountAlreadyApplied;
		public double _amountAlreadyAppliedForDeferred;

		public double _outstandingACV;
		public double _outstandingDeferred;
		public double _userEnteredAmount;

		/// <summary>
		/// Created on the first AddItemExceedingSingleLimit call; it is null until then, and
		/// ItemsExceedingSingleLimitCount reports that as 0.
		/// </summary>
		public List<PTSubCoverageSingleLimitInfo> _itemsExceedingSingleLimit;

		#region Properties

		public int SubCoverageID
		{
			get
			{
				return _subCoverageID;
			}
		}

		public string SubCoverageName
		{
			get
			{
				return _subCoverageName;
			}
		}

		public bool NoSingleLimit
		{
			get
			{
				return _singleLimit == 0;
			}
		}

		public double SingleLimit
		{
			get
			{
				return _singleLimit;
			}
		}

		public bool NoAggregateLimit
		{
			get
			{
				return _aggregateLimit == 0;
			}
		}

		public double AggregateLimit
		{
			get
			{
				return _aggregateLimit;
			}
		}

		public double AmountAlreadyApplied
		{
			get
			{
				return _amountAlreadyApplied;
			}
		}

		public double AmountAlreadyAppliedForDeferred
		{
			get
			{
				return _amountAlreadyAppliedForDeferred;
			}
		}

		public double OutstandingACV
		{
			get
			{
				return _outstandingACV;
			}
		}

		public double OutstandingDeferred
		{
			get
			{
				return _outstandingDeferred;
			}
		}

		public double TotalOutstanding
		{
			get
			{
				// Rounded to cents: 100.25 plus 50.10 gives 150.35.
				return SysMath.Round(_outstandingACV + _outstandingDeferred, 2);
			}
		}

		public double WarnPast
		{
			get
			{
				// Aggregate room left: a limit of 1000 with 400 applied gives 600, and the result
				// goes negative once the applied amount passes the limit. With no aggregate limit
				// it returns MaxValue, so no finite amount exceeds it.
				if (!NoAggregateLimit)
				{
					return AggregateLimit - AmountAlreadyApplied;
				}
				else
				{
					return double.MaxValue;
				}
			}
		}

		public double UserEnteredAmount
		{
			get
			{
				return _userEnteredAmount;
			}

			set
			{
				_userEnteredAmount = value;
			}
		}

		public int ItemsExceedingSingleLimitCount
		{
			get
			{
				if (_itemsExceedingSingleLimit == null)
				{
					return 0;
				}
				else
				{
					return _itemsExceedingSingleLimit.Count;
				}
			}
		}

		#endregion

		/// <summary>
		/// n must be below ItemsExceedingSingleLimitCount; the list is indexed directly.
		/// </summary>
		public PTSubCoverageSingleLimitInfo GetNthItemExceedingSingleLimit(int n)
		{
			return _itemsExceedingSingleLimit[n];
		}

		public void AddItemExceedingSingleLimit(PTSubCoverageSingleLimitInfo info)
		{
			if (_itemsExceedingSingleLimit == null)
			{
				_itemsExceedingSingleLimit = new List<PTSubCoverageSingleLimitInfo>();
			}

			_itemsExceedingSingleLimit.Add(info);
		}
	}
}
