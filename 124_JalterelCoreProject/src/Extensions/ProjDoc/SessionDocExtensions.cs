/*
 * Copies session fields and computes how long a session ran in whole hours.
 */
using System;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class SessionDocExtensions
    {
        public static void CopyTo(this ISessionDoc source, ISessionDoc dest)
        {
            dest.ID = source.ID;
            dest.UserID = source.UserID;
            dest.XID = source.XID;
            dest.UserName = source.UserName;
            dest.StartTime = source.StartTime;
            dest.EndTime = source.EndTime;
            dest.EndItemCount = source.EndItemCount;
            dest.EndAmount = source.EndAmount;
            dest.Version = source.Version;
            dest.ClosedCleanly = source.ClosedCleanly;
        }

        public static int GetDurationInHours(this ISessionDoc source)
        {
            // A missing or DateTime.MinValue end time counts as an unfinished session and gives 0.
            if (!source.EndTime.HasValue || source.EndTime.Value == DateTime.MinValue)
            {
                return 0;
            }

            var duration = (source.EndTime - source.StartTime);

            // The lifted subtraction is null when either side is null, which also gives 0.
            if (!duration.HasValue)
            {
                return 0;
            }

            // Rounds half to even, so 2.5 hours gives 2 and 3.5 gives 4; an end before the start
            // gives a negative count.
            return (int)Math.Round(duration.Value.TotalHours, 0);
        }
    }
}
