/*
 * Keeps a list of LicenseAssignment child elements, with at most one per user ID when entries go
 * through Add. The list is walked with the GetFirst/GetNext cursor methods, each of which builds a
 * new LicenseAssignmentDoc that the base class fills. Get finds an entry by a linear scan over
 * that cursor. Trim shrinks the list to a LicenseCount limit: it picks the assignments to drop by
 * priority, removes them, and returns them to the caller.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

namespace Core.Data
{
    public class LicenseAssignmentsDoc : XactDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LicenseAssignments");

        public LicenseAssignmentsDoc() : base(TAG_ID) { }

        public LicenseAssignmentsDoc(LicenseAssignmentsDoc peer) : base(peer) { }

        public LicenseAssignmentsDoc(XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag { get { return TAG_ID; } }

        public int Count { get { return GetChildCount(); } }

        public void Assign(LicenseAssignmentsDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(LicenseAssignmentDoc doc)
        {
            // Removing any entry with the same UserID first keeps user IDs unique. A second
            // assignment for the same user replaces the old one and is appended at the end, not
            // put back in the old position.
            Remove(doc.UserID);
            base.AppendChild(doc);
        }

        public void Remove(string userID)
        {
            LicenseAssignmentDoc doc;
            if (Get(userID, out doc))
            {
                Remove(doc);
            }
        }

        public void Remove(LicenseAssignmentDoc doc)
        {
            base.RemoveChild(doc, null);
        }

        public void RemoveAll()
        {
            base.RemoveAllChildren();
        }

        /// <summary>
        /// Returns the assignments it removed; the list is empty when the limit is unlimited or not
        /// exceeded. Victims come first from users who are neither currentUser nor in
        /// loggedInUsers, in document order, then the current user's assignment, then logged-in
        /// users in document order. Example: 5 entries with limit 3, entry 1 the current user and
        /// entries 2 and 4 logged in, gives numberToRemove 2, so entries 3 and 5 are dropped.
        /// </summary>
        public List<LicenseAssignmentDoc> Trim(LicenseCount maxAllowed, SysDictionary<string> loggedInUsers, string currentUser)
        {
            List<LicenseAssignmentDoc> doomedAssignments = new List<LicenseAssignmentDoc>();
            if (maxAllowed.IsUnlimited)
            {
                return doomedAssignments;
            }

            // Value is zero or more here because the unlimited case has already returned, so 7
            // assignments with a limit of 4 give 3 to remove.
            int numberToRemove = checked(Count - maxAllowed.Value);
            if (numberToRemove <= 0)
            {
                return doomedAssignments;
            }

            LicenseAssignmentDoc currentUserAssignment = null;
            List<LicenseAssignmentDoc> loggedInAssignments = new List<LicenseAssignmentDoc>();
            LicenseAssignmentDoc assignment;
            // The walk stops as soon as enough unprotected entries are found, so later entries are
            // never sorted into the current-user or logged-in groups.
            if (doomedAssignments.Count < numberToRemove && GetFirst(out assignment))
            {
                do
                {
                    if (assignment.UserID == currentUser)
                    {
                        currentUserAssignment = assignment;
                    }
                    else if (loggedInUsers != null && loggedInUsers.Contains(assignment.UserID))
                    {
                        loggedInAssignments.Add(assignment);
                    }
                    else
                    {
                        doomedAssignments.Add(assignment);
                        if (doomedAssignments.Count >= numberToRemove)
                        {
                            break;
                        }
                    }
                } while (GetNext(ref assignment));
            }
            // The current user's assignment is given up only when unprotected entries were not
            // enough, and before any other logged-in user's.
            if (doomedAssignments.Count < numberToRemove && currentUserAssignment != null)
            {
                doomedAssignments.Add(currentUserAssignment);
            }
            if (doomedAssignments.Count < numberToRemove)
            {
                foreach(LicenseAssignmentDoc loggedInAssignment in loggedInAssignments)
                {
                    doomedAssignments.Add(loggedInAssignment);
                    if (doomedAssignments.Count >= numberToRemove)
                    {
                        break;
                    }
                }
            }
            // Removal happens only after selection is finished, so the GetNext walk above never
            // steps from a child that has already been removed.
            if (doomedAssignments.Count > 0)
            {
                foreach(LicenseAssignmentDoc x in doomedAssignments)
                {
                    Remove(x);
                }
            }

            return doomedAssignments;
        }

        /// <summary>
        /// Linear scan that compares UserID with ordinal string equality. When nothing matches, doc
        /// ends up null, either from GetFirst on an empty list or from the final GetNext.
        /// </summary>
        public bool Get(string userID, out LicenseAssignmentDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.UserID == userID)
                    {
                        return true;
                    }
                } while(GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Builds a new wrapper and asks the base class to fill it with the nth child. Returns
        /// null, rather than throwing, when GetNthChild reports failure.
        /// </summary>
        public LicenseAssignmentDoc this[int n]
        {
            get
            {
                LicenseAssignmentDoc doc = new LicenseAssignmentDoc();
                if (GetNthChild(n, doc))
                {
                    return doc;
                }
                return null;
            }
        }

        public bool GetFirst(out LicenseAssignmentDoc doc)
        {
            LicenseAssignmentDoc newDoc = new LicenseAssignmentDoc();
            if (GetFirstChild(newDoc))
            {
                doc = newDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(LicenseAssignmentDoc doc, out LicenseAssignmentDoc nextDoc)
        {
            LicenseAssignmentDoc newDoc = new LicenseAssignmentDoc();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Advances in place: doc is passed as the current position and then overwritten with the
        /// next entry, or with null at the end. This is what lets the do/while loops above reuse
        /// one variable.
        /// </summary>
        public bool GetNext(ref LicenseAssignmentDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public bool GetPrev(LicenseAssignmentDoc doc, out LicenseAssignmentDoc prevDoc)
        {
            LicenseAssignmentDoc newDoc = new LicenseAssignmentDoc();
            if (GetPrevChild(doc, newDoc))
            {
                prevDoc = newDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Backward counterpart of GetNext(ref); doc becomes null after the first entry has been
        /// passed.
        /// </summary>
        public bool GetPrev(ref LicenseAssignmentDoc doc)
        {
            return GetPrev(doc, out doc);
        }

    }
}
