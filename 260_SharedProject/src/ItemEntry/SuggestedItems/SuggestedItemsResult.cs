/*
 * Carries the outcome of a suggested-items lookup back to the UI. A failure sets Exception and
 * leaves Items null, an empty Items list means no items to show, and null Items without an
 * exception means no recent item to base suggestions on.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    public class SuggestedItemsResult
    {
        public List<TransferItemDoc> Items { get; set; }
        public List<SuggestedItemsCategory> RankedCategories { get; set; }
        public Exception Exception { get; set; }
        
        public SuggestedItemsResult(List<TransferItemDoc> items, 
                                    List<SuggestedItemsCategory> rankedCategories, 
                                    Exception exception = null)
        {
            Items = items;
            RankedCategories = rankedCategories;
            Exception = exception;
        }
    }
}
