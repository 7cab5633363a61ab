/*
 * Carries one page of assignment selection items, along with the page index, page count and total
 * item count used for paging.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Data.NetworkingModels
{
    public class AssignmentsResponse : BaseResponse
    {
        public List<AssignmentSmartObjectSelectionItem> AssignmentList { get; set; }

        public int CurrentPageIndex { get; set; }

        public int TotalPages { get; set; }

        public int TotalItems { get; set; }
    }
}
