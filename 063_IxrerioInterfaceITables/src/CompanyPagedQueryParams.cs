/*
 * Paging parameters for company queries, which add a sort order to the shared paged-query
 * settings.
 */
using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
   public class CompanyPagedQueryParams : PagedQueryParams
   {
      public CompanyPagedQueryParams()
      {
      }

      public CompanyPagedQueryParams( CompanyPagedQueryParams toCopy ) : base( toCopy )
      {
         OrderBy = toCopy.OrderBy;
      }

      public CompanyOrderByEnum OrderBy { get; set; }

      /// <summary>
      /// Only OrderBy is compared; when other is null or not a CompanyPagedQueryParams the result
      /// is -1.
      /// </summary>
      protected override int OnCompareTo( PagedQueryParams other )
      {
         var otherT = other as CompanyPagedQueryParams;
         if( otherT != null )
            return OrderBy.CompareTo( otherT.OrderBy );

         return -1;
      }
   }
}
