/*
 * Query parameters for paging through deleted estimates, adding a serialized sort order to the
 * base paging options. The copy constructor copies the base state, then the order. Comparison
 * ranks parameters by that order alone.
 */
using Core.Interface.ITables;
using System;
using System.Runtime.Serialization;
using Core.Sys.NoRes;

namespace Ixrerio.Interface.ITables
{
    [DataContract]
    public class DeletedEstimatePagedQueryParams : PagedQueryParams
    {
        public DeletedEstimatePagedQueryParams()
        {
        }

        public DeletedEstimatePagedQueryParams([NotNull] DeletedEstimatePagedQueryParams toCopy)
            : base(toCopy)
        {
            OrderBy = toCopy.OrderBy;
        }

        [DataMember]
        public DeletedEstimateOrderByEnum OrderBy { get; set; }

        protected override int OnCompareTo(PagedQueryParams other)
        {
            var paramsEx = other as DeletedEstimatePagedQueryParams;
            if (paramsEx != null)
                return OrderBy.CompareTo(paramsEx.OrderBy);
            // With parameters of any other type, this instance sorts first.
            return -1;
        }
    }
}
