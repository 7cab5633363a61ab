/*
 * Finds an attachment's host by its position in a grouping's item list. An attached item belongs
 * to the nearest summary-reference item before it. LimitSearch keeps only the leading run of
 * attached, non-summary items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.EstimateData.LineItems
{
    public class LegacyAttachmentIdentifier : IAttachmentIdentifier
    {
        public LegacyAttachmentIdentifier(IGroupingDoc grouping)
        {
            Items = grouping.Items.Items.ToArray();
        }
        
        private IItemDoc[] Items { get; }

        public Result<int> IdentifyHost(IItemDoc attachment)
        {
            var result = Result<int>.Fail();
            if (!attachment.Attached) return result;
            {
                // If the attachment is not in the snapshot, IndexOf gives -1, Take yields nothing
                // and the result stays failed.
                var currentIndex = Array.IndexOf(Items, attachment);
                // Example: for items [S1, A, S2, B], B's predecessors reversed are S2, A, S1, so
                // S2 is the host.
                var itemThatCanHost = Items
                        .Take(currentIndex)
                        .Reverse()
                        .FirstOrDefault(item => item.Type == ItemDocType.SummaryRef);

                if (itemThatCanHost != null)
                    result = itemThatCanHost.ID.ToResult();
            }
            return result;
        }

        public IEnumerable<IItemDoc> LimitSearch(IEnumerable<IItemDoc> potentialAttachments)
        {
            return potentialAttachments.TakeWhile(item => item.Type != ItemDocType.SummaryRef && item.Attached);
        }
    }
}
