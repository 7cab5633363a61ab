/*
 * Holds a chosen cause of loss and a free-text other cause.
 */
namespace Ixdalor.Helpers
{
    public class CauseOfLossData
    {
        public string CauseOfLoss { get; set; }
        public string OtherCause { get; set; }
    }
}
