/*
 * Defines an empty message type whose only content is its type.
 */
namespace Ixrerio.Busi.EstimateData
{
    public class RefreshGroupingControlMessage
    {
        public RefreshGroupingControlMessage() : base() { }
    }
}
