/*
 * Holds a position and a progress value, both set once in the constructor.
 */
namespace EldeRex.Notifications
{
    public class NotificationProgressPosition
    {
        public int Position { get; private set; }

        public float Progress { get; private set; }

        public NotificationProgressPosition(int position, float progress)
        {
            Position = position;
            Progress = progress;
        }
    }
}
