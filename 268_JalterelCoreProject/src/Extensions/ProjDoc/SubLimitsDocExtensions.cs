/*
 * Finds, removes and adds sub-limits, keyed either by numeric ID or by the Feature string. Add
 * stamps each new sub-limit with an ID one above the current highest before appending it, and
 * returns that ID.
 */
using Jalterel.Core.Project.ProjDoc;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SubLimitsDocExtensions
    {
        public static ISubLimitDoc GetByID(this ISubLimitsDoc subLimitsDoc, int id)
        {
            return subLimitsDoc.Items.FirstOrDefault(x => x.ID == id);
        }

        public static ISubLimitDoc Get(this ISubLimitsDoc self, string feature)
        {
            return self.Items.FirstOrDefault(x => x.Feature == feature);
        }

        public static void Remove(this ISubLimitsDoc subLimitsDoc, string feature)
        {
            var x = subLimitsDoc.Items.FirstOrDefault(y => y.Feature == feature);
            // Only the first sub-limit with the given feature is removed; an unknown feature is
            // ignored.
            if (x != null)
                subLimitsDoc.Items.Remove(x);
        }

        public static int Add(this ISubLimitsDoc subLimitsDoc, ISubLimitDoc subLimitDoc)
        {
            subLimitDoc.ID = NextAvailID(subLimitsDoc);
            subLimitsDoc.Items.Add(subLimitDoc);
            return subLimitDoc.ID;
        }

        public static int NextAvailID(this ISubLimitsDoc subLimitsDoc)
        {
            // Concat(new int[1]) adds a 0 to the IDs, so an empty list gives 1 and IDs 2 and 5
            // give 6; gaps are never reused.
            return (subLimitsDoc.Items.Select(subLimitDoc => subLimitDoc.ID).Concat(new int[1])).Max() + 1;
        }
    }
}
