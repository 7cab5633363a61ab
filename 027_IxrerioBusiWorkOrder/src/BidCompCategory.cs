using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Core.Interface.ITables;

namespace Ixrerio.Busi.WorkOrder
{
    /// <summary>
    /// One category of the bid comparison: its rows plus the category total for the estimate and
    /// for each work order.
    /// </summary>
    public class BidCompCategory : ItemList, WorkOrderCategoryListItem
	{
		private string _cat;
		private string _desc;
		private int _compCount;
        /// <summary>
        /// Totals for the estimate.
        /// </summary>
        private double _estimateTotal;
		private double[] _compTotals;

		public BidCompCategory(int compCount, string cat, string desc)
		{
			_cat = cat;
			_desc = desc;
			_compCount = compCount;
			_compTotals = new double[_compCount];
		}

        override public string ToString()
        {
            // Rule width is the description width plus 50 for the estimate columns plus 37 per
            // work order, matching BidCompItem rows.
            string result = string.Format("{0}\n{1}\n{2}",
                new string('_', (int)Data.Limits.MAX_DESC_LENGTH + 50 + 37 * _compCount),
                Cat,
                new string('-', (int)Data.Limits.MAX_DESC_LENGTH + 50 + 37 * _compCount));

            int count = Count;

            for (int i = 0; i < count; i++)
            {
                result += this[i].ToString();
            }

            string total = string.Format("{0,"+(Data.Limits.MAX_DESC_LENGTH + 50).ToString()+"}", EstimateTotal);
            for (int i = 0; i < _compCount; i++)
            {
                total += string.Format("{0,37}", _compTotals[i]);
            }

            result += string.Format("{0}\n{1}\n",
                new string('_', (int)Data.Limits.MAX_DESC_LENGTH + 50 + 37 * _compCount),
                total);

            return result;
        }

        public string Cat
		{
			get { return _cat; }
			set { _cat = value; }
        }
        public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
        /// <summary>
        /// Totals for the estimate
        /// </summary>
        public double EstimateTotal
		{
			get { return _estimateTotal; }
			set { _estimateTotal = value; }
		}

		public int GetNextCompID(int prevCompID)
		{
			// Same iteration rule as BidCompItem.GetNextCompID: -1 ends the walk.
			return prevCompID < 0 && _compCount > 0 ? 0 :
				prevCompID + 1 < _compCount ? prevCompID + 1 : -1;
		}
		public bool GetNextCompTotal(int prevCompID, out double compTotal)
		{
			int nextCompCatID = GetNextCompID(prevCompID);
			if (nextCompCatID < 0)
			{
				// compTotal is set to 0 on the false path because out parameters must always be
				// assigned.
				compTotal = 0.0;
				return false;
			}

			compTotal = _compTotals[nextCompCatID];
			return true;
		}
		/// <summary>
		/// Get the category extended price totals for each compansation point.
		/// </summary>
		/// <param name="compID">compID in 0 .. (WO count-1) returns the total for the WO in compDatas.
		/// </param>
		/// <param name="compTotal"></param>
		/// <returns>true if compID is valid; false if compID is out of range.</returns>
		public bool GetCompTotal(int compID, out double compTotal)
		{
			if (compID >= 0 && compID < _compCount)
			{
				compTotal = _compTotals[compID];
				return true;
			}
			compTotal = 0;
			return false;
		}
		/// <summary>
		/// Set the category extended price totals for each compansation point.
		/// </summary>
		/// <param name="compID">compID in 0 .. (WO count - 1) sets the total for the WO in compDatas.
		/// </param>
		/// <param name="compTotal"></param>
		/// <returns>true if compID is valid; false if compID is out of range.</returns>
		public bool SetCompTotal(int compID, double compTotal)
		{
			if (compID >= 0 && compID < _compCount)
			{
				_compTotals[compID] = compTotal;
				return true;
			}
			return false;
		}
    } // class BidCompCategory
}
