/*
 * Holds one grouping's running quantity Total and its Index; the copy constructor copies both
 * values.
 */
namespace Ixrerio.Busi.EstimateData
{

	public class QuickLookupGrp
	{
		internal double _total;
		internal int _index;

		public QuickLookupGrp()
		{ }

		public QuickLookupGrp(QuickLookupGrp peer)
		{
			_total = peer._total;
			_index = peer._index;
		}

		public double Total
		{
			get { return _total; }
			set { _total = value; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
	}

}
