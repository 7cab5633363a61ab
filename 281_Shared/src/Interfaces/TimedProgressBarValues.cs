using Shared.Util;

namespace Shared.Interfaces
{
    /// <summary>
    ///     Static variables used to animate the visual progress bar for a long work doc download
    /// </summary>
    public class TimedProgressBarValues : StaticStore<ITimedProgressBarValues>
    {
        /// <summary>
        /// Holds whatever implementation is assigned; null until set.
        /// </summary>
        public static ITimedProgressBarValues Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }
    }
}
