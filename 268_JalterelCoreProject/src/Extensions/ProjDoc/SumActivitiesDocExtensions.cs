/*
 * Looks up, deep-copies and orders collections of activity summaries. Compare walks both lists in
 * step and returns the first nonzero item comparison; if every pair ties, it falls back to list
 * length.
 */
using System;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumActivitiesDocExtensions
    {
        public static ISumActivityDoc Get(this ISumActivitiesDoc sumActivitiesDoc, string act)
        {
            // The match uses ordinal comparison, so case and culture are not ignored.
            return sumActivitiesDoc.Items.FirstOrDefault(sumActivityDoc => String.Compare(sumActivityDoc.Act, act, StringComparison.Ordinal) == 0);
        }

        public static void CopyTo(this @ISumActivitiesDoc source, @ISumActivitiesDoc dest)
        {
            dest.Items.Clear();
            foreach (var sumActivity in source.Items)
            {
                var newSumActivity = dest.CreateItem();
                sumActivity.CopyTo(newSumActivity);
                dest.Items.Add(newSumActivity);
            }
        }

        public static int Compare(this ISumActivitiesDoc self, ISumActivitiesDoc peer)
        {
            var cmp = 0;

            // Zip stops at the shorter list. For example, [A] against [A, B] ties on A, and the
            // count check then returns -1.
            foreach (var pair in self.Items.Zip(peer.Items, Tuple.Create))
            {
                cmp = pair.Item1.Compare(pair.Item2);
                if (cmp != 0)
                    return cmp;
            }
            if (peer.Items.Count != self.Items.Count)
                return self.Items.Count.CompareTo(peer.Items.Count);
            return cmp;
        }

        public static ISumActivityDoc GetSumActivityByActivity(this ISumActivitiesDoc self, string activity)
        {
            // String == is also an ordinal equality test, so this finds the same item as Get.
            return self.Items.FirstOrDefault(x => x.Act == activity);
        }
    }
}
