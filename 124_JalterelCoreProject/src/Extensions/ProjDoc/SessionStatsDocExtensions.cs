using System;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class SessionStatsDocExtensions
    {
        /// <summary>
        /// Replaces every session in dest with fresh copies of the source sessions.
        /// </summary>
        public static void CopyTo(this ISessionStatsDoc source, ISessionStatsDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        /// <summary>
        /// Finds the session for ownership number ownershipNum, counting each change of user
        /// between neighbouring sessions. Returns false when the list is empty, when no
        /// match is found, or when the matching session has ended and is not the last one.
        /// </summary>
        public static bool GetNthOwner(this ISessionStatsDoc source, int ownershipNum, out ISessionDoc startDoc, out ISessionDoc endDoc)
        {
            startDoc = null;
            endDoc = null;
            int counter = 0;
            int itemCount = source.Items.Count;
            int ownerCount = 0;
            bool endFound = false;
            var firstRecord = source.Items.FirstOrDefault();

            if (itemCount > 0)
            {
                var owner = firstRecord.UserID;

                foreach (var t in source.Items)
                {
                    startDoc = t;
                    counter++;

                    // Counts each change of owner; owner holds the previous session's user.
                    if (startDoc.UserID != owner)
                    {
                        ownerCount++;
                        owner = startDoc.UserID;
                    }

                    if (ownershipNum == ownerCount)
                    {
                        endDoc = startDoc;
                        endFound = true;
                        // A finished session that is not last in the list counts as a failure, and
                        // endDoc is cleared.
                        if (startDoc.EndTime != null && counter != itemCount)
                        {
                            endDoc = null;
                            return false;
                        }
                    }

                    if (endFound)
                    {
                        return true;
                    }
                }
            }

            // Both outputs are cleared whenever no period is found.
            startDoc = endDoc = null;
            return false;
        }
    }
}
