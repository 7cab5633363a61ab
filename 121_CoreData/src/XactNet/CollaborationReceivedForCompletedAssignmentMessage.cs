/*
 * Message object holding one read-only stamp string, set once by its constructor.
 */
using Core.Sys;
namespace Core.Data.XactNet
{
  public class CollaborationReceivedForCompletedAssignmentMessage : XactMessage
  {
    public readonly string Stamp;
    public CollaborationReceivedForCompletedAssignmentMessage(string stamp)
    {
      this.Stamp = stamp;
    }
  }
}
