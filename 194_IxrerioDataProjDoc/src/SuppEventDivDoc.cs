/*
 * Holds one division's supplemental events as child elements kept in ascending order of
 * SuppEventDoc.Compare. Add inserts each event before the first child that compares greater, or
 * swaps out a child that compares equal. Exists and Find rely on that order to stop early.
 * HighestID scans every child, so SuppEventsDoc can derive its next free ID from it.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.SuppEventDoc"), ClassCertified(NoMonetaryCalculations = true)]
    public class SuppEventDivDoc : XactDoc
    {
        public SuppEventDivDoc(XMLTag tag) : base(tag) { }
        public SuppEventDivDoc(SuppEventDivDoc peer) : base(peer) { }
        public SuppEventDivDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }
        internal SuppEventDivDoc(int empty) : base(0) { }

        public int Count { [SchemaMethod(ExcludeFromSchema=true)] get { return (GetChildCount()); } }
        public int HighestID
        {
            [SchemaMethod(ExcludeFromSchema=true)]
            get
            {
                // Starts at 0, so an empty division, or one holding only IDs of 0 or less, reports
                // 0. With IDs 4, 9 and 2 it returns 9.
                int highest = 0, indx;
                SuppEventDoc doc = new SuppEventDoc(0);
                if (GetFirstChild(doc))
                {
                    // One wrapper is rebound to each child in turn, because GetNextChild is given
                    // the same object as both source and target.
                    do
                    {
                        indx = doc.ID;
                        if (indx > highest)
                        {
                            highest = indx;
                        }
                    } while (GetNextChild(doc, doc));
                }
                return (highest);
            }
        }
        /// <summary>
        /// Keeps the sort order. With children A and C and a new B, A compares below B and is
        /// passed over, while C compares above B, so B goes in before C. A child that compares
        /// equal is replaced by the new event, so no duplicate remains.
        /// </summary>
        public void Add(SuppEventDoc suppEventDoc)
        {
            SuppEventDoc doc = new SuppEventDoc(0);
            if (GetFirstChild(doc))
            {
                do
                {
                    int c = doc.Compare(suppEventDoc);
                    if (c == 0)
                    {
                        AddChildBefore(doc, suppEventDoc);
                        // After the insert, doc is still bound to the old child, so this removes
                        // the replaced entry and not the new one.
                        RemoveChild(doc);    // get rid of it
                        return;
                    }
                    else if (c > 0)
                    {
                        AddChildBefore(doc, suppEventDoc);
                        return;
                    }
                } while (GetNextChild(doc, doc));
            }
                // Reached when the division is empty or every child compares below the new event,
                // so the event belongs at the end.
                AppendChild(suppEventDoc);
        }
        /// <summary>
        /// id is reset to 0 first, so it is 0 whenever false is returned.
        /// </summary>
        public bool Exists(SuppEventDoc suppEventDoc, out int id)
        {
            id = 0;
            SuppEventDoc doc = new SuppEventDoc(0);
            if (GetFirstChild(doc))
            {
                do
                {
                    int c = doc.Compare(suppEventDoc);
                    if (c == 0)
                    {
                        id = doc.ID;
                        return true;
                    }
                    else if (c > 0)
                    {
                        // Children are sorted, so once a child compares greater, no later child
                        // can match.
                        return false;
                    }
                } while (GetNextChild(doc, doc));
            }
            return false;
        }
        public void Remove(SuppEventDoc doc)
        {
            RemoveChild(doc);
        }
        public void RemoveAll()
        {
            RemoveAllChildren();
        }
        /// <summary>
        /// A linear scan that ignores the sort order and compares Code with case-sensitive string
        /// equality. When nothing matches, doc ends as null, because the final GetNext clears it.
        /// </summary>
        public bool GetFromCode(string code, out SuppEventDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }
            return false;
        }
        public bool GetFirst(out SuppEventDoc doc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }
            doc = null;
            return false;
        }
        public bool GetNext(SuppEventDoc doc, out SuppEventDoc nextDoc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }
            nextDoc = null;
            return false;
        }
        /// <summary>
        /// Overwrites the caller's variable with the next child, or with null at the end, so a loop
        /// can advance one variable.
        /// </summary>
        public bool GetNext(ref SuppEventDoc doc)
        {
            return (GetNext(doc, out doc));
        }
        public bool GetPrev(SuppEventDoc doc, out SuppEventDoc prevDoc)
        {
            SuppEventDoc d = new SuppEventDoc(0);
            if (GetPrevChild(doc, d))
            {
                prevDoc = d;
                return true;
            }
            prevDoc = null;
            return false;
        }
        public bool GetPrev(ref SuppEventDoc doc)
        {
            return (GetPrev(doc, out doc));
        }
        public bool HasChildren()
        {
            return (base.HasChildren());
        }
        public bool Find(SuppEventDoc suppEvent, out int id)
        {
            id = 0;
            SuppEventDoc doc = new SuppEventDoc(0);
            if (GetFirstChild(doc))
            {
                do
                {
                    int c = doc.Compare(suppEvent);
                    if (c == 0)
                    {
                        id = doc.ID;
                        return true;
                    }
                    else if (c > 0)
                    {
                        return false;
                    }
                } while (GetNextChild(doc, doc));
            }
            return false;
        }
}
}
