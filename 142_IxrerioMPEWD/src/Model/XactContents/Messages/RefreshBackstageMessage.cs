namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    /// <summary>
    /// Carries no data; the message type alone is the signal.
    /// </summary>
    public class RefreshBackstageMessage
    {
        /// <summary>
        /// Default constructor for RefreshBackstageMessage.
        /// </summary>
        public RefreshBackstageMessage() {}
    }
}
