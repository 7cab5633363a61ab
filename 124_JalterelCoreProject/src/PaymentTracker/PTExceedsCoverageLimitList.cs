using System.Collections.Generic;

namespace Jalterel.Core.Project.PaymentTracker
{
	/// <summary>
	/// Stores a list of coverages related to an estimate, but only for coverages that were exceeded.
	/// </summary>
	public class PTExceedsCoverageLimitList
	{
		/// <summary>
		/// Entries keep the order they were added in, and Add can only be called from inside this
		/// assembly.
		/// </summary>
		private List<PTExceedsCoverageLimitInfo> _list = new List<PTExceedsCoverageLimitInfo>();

		public int Count
		{
			get { return _list.Count; }
		}

		public PTExceedsCoverageLimitInfo this[int n]
		{
			get { return _list[n]; }
		}

		internal void Add(PTExceedsCoverageLimitInfo info)
		{
			_list.Add(info);
		}
	}
}
