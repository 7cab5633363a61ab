/*
 * Empty message type whose delivery alone is the signal to subscribers.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class RefreshDates
    {
        public RefreshDates()
        {
            
        }
    }
}
