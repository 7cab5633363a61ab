/*
 * Finds the items attached to one host item. The identifier first narrows the candidate items.
 * Each remaining item is kept only when its host lookup succeeds and returns this item's ID.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.EstimateData.LineItems
{
    public class AttachmentHost
    {
        public AttachmentHost(IItemDoc itemDoc)
        {
            ItemDoc = itemDoc;
        }

        private IItemDoc ItemDoc { get; }
        
        public IEnumerable<IItemDoc> IdentifyMyAttachments(IEnumerable<IItemDoc> theItems,
            IAttachmentIdentifier attachmentIdentifier)
        {
            var itemsToSearch = attachmentIdentifier.LimitSearch(theItems);
            return itemsToSearch.Where(item =>
            {
                var result = attachmentIdentifier.IdentifyHost(item);
                // Failed lookups are dropped, so unattached items never match any host.
                return result.IsSuccess && result.Value == ItemDoc.ID;
            });
        }
    }
}
