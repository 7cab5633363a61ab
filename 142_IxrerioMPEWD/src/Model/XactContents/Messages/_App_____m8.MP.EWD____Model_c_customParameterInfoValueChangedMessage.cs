/*
 * Empty message type; only its arrival carries meaning to subscribers.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ParameterInfoValueChangedMessage
    {
        public ParameterInfoValueChangedMessage()
        {
        }
    }
}
