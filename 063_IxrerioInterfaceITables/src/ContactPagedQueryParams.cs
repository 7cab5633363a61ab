/*
 * Paging parameters for contact queries, which add a sort order to the shared paged-query
 * settings.
 */
using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
   public class ContactPagedQueryParams : PagedQueryParams
   {
      public ContactPagedQueryParams()
      {
      }

      public ContactPagedQueryParams( ContactPagedQueryParams toCopy ) : base( toCopy )
      {
         OrderBy = toCopy.OrderBy;
      }

      public ContactOrderByEnum OrderBy { get; set; }

      /// <summary>
      /// Only OrderBy is compared; a null or any other parameter type yields -1.
      /// </summary>
      protected override int OnCompareTo( PagedQueryParams other )
      {
         var otherT = other as ContactPagedQueryParams;
         if( otherT != null )
            return OrderBy.CompareTo( otherT.OrderBy );

         return -1;
      }
   }
}
