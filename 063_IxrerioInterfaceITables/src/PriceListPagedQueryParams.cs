/*
 * Paged query parameters for price lists, adding a sort field to the base paging.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
    public class PriceListPagedQueryParams : PagedQueryParams
	{
		public PriceListPagedQueryParams()
		{
		}

		public PriceListPagedQueryParams([NotNull] PriceListPagedQueryParams toCopy) : base(toCopy)
		{
			OrderBy = toCopy.OrderBy;
		}

		public PriceListOrderByEnum OrderBy { get; set; }

		/// <summary>
		/// A parameter object of another type sorts as -1; otherwise only OrderBy is compared.
		/// </summary>
		protected override int OnCompareTo(PagedQueryParams other)
		{
			PriceListPagedQueryParams p = other as PriceListPagedQueryParams;
			return p == null ? -1 : OrderBy.CompareTo(p.OrderBy);
		}
	};

}
