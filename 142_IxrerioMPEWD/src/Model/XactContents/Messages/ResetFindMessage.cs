/*
 * Message with no data; its type alone is the signal.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ResetFindMessage
    {
    }
}
