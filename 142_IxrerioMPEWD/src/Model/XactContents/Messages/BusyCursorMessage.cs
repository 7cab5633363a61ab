namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Message that causes the busy cursor to be displayed or hidden
    /// </summary>
    public class BusyCursorMessage
    {
        /// <summary>
        /// Determines whether the busy cursor should be displayed - true to display, false to hide 
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// The flag is fixed at construction, so showing and hiding the cursor takes two separate
        /// messages.
        /// </summary>
        public BusyCursorMessage(bool isBusy)
        {
            IsBusy = isBusy;
        }

    }
}
