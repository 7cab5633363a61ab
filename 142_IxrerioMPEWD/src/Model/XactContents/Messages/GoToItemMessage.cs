namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Sends a message to the item list that it should scroll a grid row into view
    /// </summary>
    public class GoToItemMessage
    {
        /// <summary>
        /// XcItemId of the grid row to scroll to
        /// </summary>
        public int LineNumber { get; private set; }

        /// <summary>
        /// Sends a message to the item list that it should scroll a grid row into view
        /// </summary>
        /// <param name="lineNumber">XcItemId of the grid row to scroll to</param>
        public GoToItemMessage(int lineNumber)
        {
            // Despite the name, this holds an XcItemId rather than a visual row index.
            LineNumber = lineNumber;
        }
    }
}
