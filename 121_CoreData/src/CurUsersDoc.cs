/*
 * Holds CurUserDoc children under a CURUSERSDOC element and walks them like a cursor: GetFirst and
 * each GetNext or GetPrev create a fresh CurUserDoc wrapper, which the base child-navigation call
 * fills in. Get scans linearly from the first child for a matching application ID and user ID.
 * Remove by ID builds on Get and does nothing when no match exists.
 */
using Core.Sys;

namespace Core.Data
{
    public class CurUsersDoc : XactDoc
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURUSERSDOC");

        public CurUsersDoc()
            : base(TAG_ID)
        {
        }

        public CurUsersDoc(CurUsersDoc peer)
            : base(peer)
        {
        }

        public CurUsersDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public void Add(CurUserDoc appendBeforeDoc, CurUserDoc curUserDoc)
        {
            // A null anchor appends the new user at the end; otherwise the new user is inserted
            // before the anchor.
            if (appendBeforeDoc == null)
            {
                AppendChild(curUserDoc);
                return;
            }
            AddChildBefore(appendBeforeDoc, curUserDoc);
        }

        public void Remove(int appID, string userID)
        {
            CurUserDoc userDoc;
            if (Get(appID, userID, out userDoc))
            {
                Remove(userDoc);
            }
        }

        public void Remove(CurUserDoc doc)
        {
            RemoveChild(doc, null);
        }

        public bool Get(int appID, string userID, out CurUserDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    // UserID uses ordinal, case-sensitive string equality. The first child that
                    // matches both IDs wins, so any later duplicate is never returned.
                    if (appID == doc.AppID && userID == doc.UserID)
                    {
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }
            // When no child matches, the last GetNext has already set doc to null, so a false
            // result always leaves doc null.
            return false;
        }

        public bool GetFirst(out CurUserDoc doc)
        {
            var userDoc = new CurUserDoc();
            if (GetFirstChild(userDoc))
            {
                doc = userDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(CurUserDoc doc, out CurUserDoc nextDoc)
        {
            var userDoc = new CurUserDoc();
            if (GetNextChild(doc, userDoc))
            {
                nextDoc = userDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        public bool GetNext(ref CurUserDoc doc)
        {
            // The current reference is passed by value before the out parameter is written, so the
            // lookup still sees the old child. At the end of the list, doc becomes null.
            return GetNext(doc, out doc);
        }

        public bool GetPrev(CurUserDoc doc, out CurUserDoc prevDoc)
        {
            var userDoc = new CurUserDoc();
            if (GetPrevChild(doc, userDoc))
            {
                prevDoc = userDoc;
                return true;
            }
            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref CurUserDoc doc)
        {
            return GetPrev(doc, out doc);
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int Count
        {
            get { return GetChildCount(); }
        }
    }
}
