/*
 * Paged query parameters for messages, adding a sort field and a status-ordering flag to the base
 * paging.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
	public class MessagePagedQueryParams : PagedQueryParams
	{
		public MessagePagedQueryParams()
		{
		}

		public MessagePagedQueryParams(MessagePagedQueryParams toCopy) : base(toCopy)
		{
			OrderBy = toCopy.OrderBy;
		}

		public MessageOrderByEnum OrderBy { get; set; }

		public bool OrderByStatus { get; set; }

		/// <summary>
		/// A parameter object of another type sorts as -1; otherwise only OrderBy is compared, so
		/// two objects differing only in OrderByStatus compare as equal here.
		/// </summary>
		protected override int OnCompareTo(PagedQueryParams other)
		{
			MessagePagedQueryParams m = other as MessagePagedQueryParams;
			return m == null ? -1 : OrderBy.CompareTo(m.OrderBy);
		}
	};
}
