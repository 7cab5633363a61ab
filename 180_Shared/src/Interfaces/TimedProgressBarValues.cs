/*
 * Exposes a settable static ITimedProgressBarValues through Instance, reading and writing the
 * _instance field inherited from StaticStore.
 */
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;

namespace Shared.Interfaces
{
    public class TimedProgressBarValues : StaticStore<ITimedProgressBarValues>
    {
        public static ITimedProgressBarValues Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        public TimedProgressBarValues()
        {
        }
    }
}
