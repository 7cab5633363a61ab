using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Carries the state, one resource document and the days document for the resource schedule
    /// manager; it adds no behaviour of its own.
    /// </summary>
    public class ResourceSchedManagerModel : ResourcesBaseModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceSchedManagerModel"/> class.
        /// </summary>
        /// <param name="xm8State">State of the Ixrerio.</param>
        /// <param name="schedResDoc">The sched res doc.</param>
        /// <param name="schedDaysDoc">The sched days doc.</param>
        public ResourceSchedManagerModel([NotNull]IXm8State xm8State,
            [NotNull]SchedulableResourceDoc schedResDoc, [NotNull]SchedulableDaysDoc schedDaysDoc)
        {
            Xm8State = xm8State;
            SchedResDoc = schedResDoc;
            ScheduleDaysDoc = schedDaysDoc;
        }
    }
}
