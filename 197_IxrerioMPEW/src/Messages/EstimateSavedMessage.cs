/*
 * Defines a messenger message that carries the sender and the GUID of the estimate project that
 * was saved.
 */
using TinyMessenger;

namespace Ixrerio.MP.EW.Messages
{
    public class EstimateSavedMessage : ITinyMessage
    {
        public string ProjectGUID { get; }
        public object Sender { get; }
        public EstimateSavedMessage(object sender, string projectGuid)
        {
            Sender = sender;
            ProjectGUID = projectGuid;
        }
    }
}
