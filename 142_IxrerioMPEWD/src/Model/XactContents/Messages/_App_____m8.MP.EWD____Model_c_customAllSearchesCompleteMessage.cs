namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// The intent of this message is to notify the UI that our current search is completely over.
    /// </summary>
    public class AllSearchesCompleteMessage
    {
        /// <summary>
        /// Required messageless constructor per MVVM.
        /// </summary>
        public AllSearchesCompleteMessage()
        {
        }
    }
}
