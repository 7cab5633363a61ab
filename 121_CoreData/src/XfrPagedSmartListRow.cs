/*
 * A data-contract paged row whose comparison returns 0, so every row compares as equal.
 */
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data
{
	[DataContract]
	public class XfrPagedSmartListRow : IPagedSmartListRow
	{
		#region ISmartListRow Implementation

		public int CompareTo([CanBeNull] object obj)
		{
			return 0;
		}

		#endregion
	}
}
