/*
 * Queries and copies a summary-activities document's Items, and orders two such documents item by
 * item. Compare walks both lists in step and hands each pair to the single-activity Compare.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumActivitiesDocExtensions
    {
        public static IEnumerable<ISumActivityDoc> GetSumActsUsingPhase(this ISumActivitiesDoc sumActivitiesDoc, int phaseId)
        {
            return sumActivitiesDoc.Items.Where(sumActivityDoc => sumActivityDoc.PhaseID == phaseId);
        }

        public static ISumActivityDoc Get(this ISumActivitiesDoc sumActivitiesDoc, string act)
        {
            // Ordinal comparison makes the match case-sensitive and culture-independent;
            // GetSumActivityByActivity gives the same match using ==.
            return  sumActivitiesDoc.Items.FirstOrDefault( sumActivityDoc => string.Compare( sumActivityDoc.Act, act, System.StringComparison.Ordinal ) == 0 );
        }

        public static void CopyTo(this ISumActivitiesDoc source, ISumActivitiesDoc dest)
        {
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                var xmlDoc = dest.CreateItem();
                item.CopyTo(xmlDoc);
                dest.Items.Add(xmlDoc);
            }
        }

        public static int Compare(this ISumActivitiesDoc self, ISumActivitiesDoc peer)
        {
            var code = 0;

            // Zip stops at the shorter list, so only the common prefix is compared here, and the
            // first unequal pair decides the result.
            foreach (var tup in self.Items.Zip(peer.Items, System.Tuple.Create))
            {
                code = tup.Item1.Compare(tup.Item2);
                if (code != 0)
                    return code;
            }
            // When the common prefix is equal, the shorter list sorts first: two items against
            // three gives a negative result.
            return peer.Items.Count != self.Items.Count ? self.Items.Count.CompareTo(peer.Items.Count) : code;
        }

        public static ISumActivityDoc GetSumActivityByActivity(this ISumActivitiesDoc self, string activity)
        {
            return self.Items.FirstOrDefault( x => x.Act == activity );
        }
    }
}
