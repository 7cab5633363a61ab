using System.Collections.Generic;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class XCRefreshMessage
    {
        /// <summary>
        /// If true - just the line items of the estimate will be refreshed.  No new calculations made to the project.
        /// This will still update the total price displayed
        /// </summary>
        public bool OnlyLineItems { get; private set; }

        /// <summary>
        /// The lineitem ids to be refreshed.
        /// </summary>
        public IEnumerable<int> LineItemIds { get; private set; }

        /// <summary>
        /// Settable after construction, unlike the other flags, so a sender can defer the refresh.
        /// </summary>
        public bool RefreshWhenNextVisited { get; set; }

        /// <summary>
        /// A null id list leaves the choice of rows to the receiver.
        /// </summary>
        public XCRefreshMessage(bool onlyLineItems = false, IEnumerable<int> lineItemIds = null)
        {
            OnlyLineItems = onlyLineItems;
            LineItemIds = lineItemIds;
        }
    }
}
