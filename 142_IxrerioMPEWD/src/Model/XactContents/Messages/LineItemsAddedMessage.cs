using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Message sent on the estimate's messenger once a run of line items has been inserted, carrying
    /// the IDs of the items added.
    /// </summary>
    public class LineItemsAddedMessage
    {
        /// <summary>
        /// IDs of the line items added, in the order they were inserted.
        /// </summary>
        public IDRefList NewItemIds { get; private set; }

        public LineItemsAddedMessage(IDRefList newItemIds)
        {
            NewItemIds = newItemIds;
        }
    }
}
