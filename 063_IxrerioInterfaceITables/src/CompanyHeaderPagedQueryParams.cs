/*
 * Paging parameters for company-header queries, which add a sort order and an optional list of
 * profiles to search to the shared paged-query settings.
 */
using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
   public class CompanyHeaderPagedQueryParams : PagedQueryParams
   {
      public CompanyHeaderPagedQueryParams()
      {
      }

      public CompanyHeaderPagedQueryParams(CompanyHeaderPagedQueryParams toCopy)
         : base(toCopy)
      {
         OrderBy = toCopy.OrderBy;
         // The array is copied by reference, so the copy and the original share one
         // ProfilesToSearch array.
         ProfilesToSearch = toCopy.ProfilesToSearch;
      }

      public CompanyHeaderOrderByEnum OrderBy { get; set; }
      public string[] ProfilesToSearch { get; set; }

      /// <summary>
      /// Only OrderBy decides the order, and ProfilesToSearch plays no part; a null or any other
      /// parameter type gives -1.
      /// </summary>
      protected override int OnCompareTo( PagedQueryParams other )
      {
         var otherT = other as CompanyHeaderPagedQueryParams;
         if( otherT != null )
            return OrderBy.CompareTo( otherT.OrderBy );

         return -1;
      }
   }
}
