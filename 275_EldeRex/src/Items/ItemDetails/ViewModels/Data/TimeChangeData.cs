/*
 * Plain holder for an integer position and a float progress value.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class TimeChangeData : ITimeChangeData
    {
        public int Position { get; set; }
        public float Progress { get; set; }
    }
}
