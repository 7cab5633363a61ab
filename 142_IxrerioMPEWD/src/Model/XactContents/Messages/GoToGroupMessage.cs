using System;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Sends a message to the item list that it should scroll to a specific grid section
    /// </summary>
    public class GoToGroupMessage
    {
        /// <summary>
        /// ID of the grid section to scroll to
        /// </summary>
        public int GroupID { get; private set; }

        /// <summary>
        /// XCItemId of the grid row to scroll to
        /// </summary>
        public int LineNumber { get; private set; }
         
        /// <summary>
        /// Action to execute when scroll has complete
        /// </summary>
        public Action OnComplete { get; private set; }

        /// <summary>
        /// Sends a message to the item list that it should scroll to a specific grid section
        /// </summary>
        /// <param name="groupID">ID of the grid section to scroll to</param>
        /// <param name="lineNumber">Sort order number associated with the grid section to scroll to</param>
        /// <param name="onComplete">Action to execute when scroll has complete</param>
        public GoToGroupMessage(int groupID, int lineNumber, Action onComplete)
        {
            // The group ID picks the section and the line number the row within it.
            GroupID = groupID;
            LineNumber = lineNumber;
            // May be null; the receiver decides whether and when this runs after scrolling.
            OnComplete = onComplete;
        }

    }
}
