/*
 * Keeps an ordered list of PathDoc entries as the children of a PATHS element, keyed by Name.
 * Lookups walk the children from first to last, fill a fresh PathDoc at each step, and stop at the
 * first exact Name match; Insert and Remove by name both start from that lookup. At either end of
 * the list the navigation methods return false with a null output, which is what ends the scans.
 */
namespace Core.Data
{
    using Core.Sys;
    using System.Collections;

    public class PathsDoc: XactDoc, IEnumerable, VelroFenDocGetFirst<PathDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PATHS");

        public PathsDoc()               : base(TAG_ID)        { }
        public PathsDoc(PathsDoc peer)  : base(peer)          { }
        public PathsDoc(XactDoc parent) : base(parent, TAG_ID){ }
        protected override XMLTag EleTag { get { return TAG_ID; } }

        #region Assign
        public void Assign(PathsDoc peer) { base.Assign(peer); }
        #endregion

        #region Touching

        /// <summary>
        /// Appends at the end even when another entry already has the same Name.
        /// </summary>
        public void Add(PathDoc pathDoc)           { AppendChild(pathDoc); } // Add

        /// <summary>
        /// Places pathDoc next to the entry named name, before or after it as insertBefore says. If
        /// that entry is last and insertBefore is false, the new one is appended at the end. If no
        /// entry has that name, it goes first when insertBefore is set and last otherwise.
        /// </summary>
        public void Insert(PathDoc pathDoc, string name, bool insertBefore)
        {
            PathDoc cur;
            if (Get(name, out cur))
            {
                if (insertBefore)
                {
                    AddChildBefore(cur, pathDoc);
                    return;
                }
                // Otherwise, find the next element
                if (GetNextChild(cur, cur))
                {
                    AddChildBefore(cur, pathDoc);
                    return;
                }
            }
            // New element, add it first
            else if (insertBefore && GetFirst(out cur))
            {
                AddChildBefore(cur, pathDoc);
                return;
            }

            // Add to the end
            AppendChild(pathDoc);
        }

        #endregion
            #region Remove
        /// <summary>
        /// Removes only the first entry with this name. An unknown name changes nothing, and later
        /// duplicates remain.
        /// </summary>
        public void Remove(string name)
        {
            PathDoc cur;
            if (Get(name, out cur))
            {
                Remove(cur);
            }
        } // Remove

        public void Remove(PathDoc doc)
        {
            RemoveChild(doc);
        } // Remove

        public void RemoveAll()
        {
            RemoveAllChildren();
        } // Remove
        #endregion

        #region Getting
        /// <summary>
        /// Compares Name with string ==, so matching is exact and case-sensitive. On a miss doc
        /// ends as null, because GetNext sets its output to null after the last entry.
        /// </summary>
        public bool Get(string name, out PathDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Name == name)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            return false;
        } // Get

        public bool GetFirst(out PathDoc doc)
        {
            // Each call fills a new wrapper, so results from separate calls are distinct objects.
            PathDoc   childDoc = new PathDoc();
            if (GetFirstChild(childDoc))
            {
                doc = childDoc;
                return true;
            }
            doc = null;
            return false;
        } // GetFirst

        public bool GetNext(PathDoc doc, out PathDoc nextDoc)
        {
            PathDoc childDoc = new PathDoc();
            if (GetNextChild(doc, childDoc))
            {
                nextDoc = childDoc;
                return true;
            }
            nextDoc = null;
            return false;
        } // GetNext
        /// <summary>
        /// Overwrites doc with the following entry, or with null and false after the last one. The
        /// old reference is passed as the anchor before it is overwritten.
        /// </summary>
        public bool GetNext(ref PathDoc doc)
        {
            return GetNext(doc, out doc);
        } // GetNext

        public bool GetPrev(PathDoc doc, out PathDoc prevDoc)
        {
            PathDoc childDoc = new PathDoc();
            if (GetPrevChild(doc, childDoc))
            {
                prevDoc = childDoc;
                return true;
            }
            prevDoc = null;
            return false;
        } // GetPrev

        /// <summary>
        /// Steps doc back one entry, or to null before the first one.
        /// </summary>
        public bool GetPrev(ref PathDoc doc)
        {
            return GetPrev(doc, out doc);
        } // GetPrev

        public int GetPosition(PathDoc doc)
        {
            return GetChildPos(doc);
        } // GetPosition

        /// <summary>
        /// Read from the base on every access, not cached.
        /// </summary>
        public int Count => GetChildCount();

        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<PathDoc>(this);
        } // IEnumerable::GetEnumerator

        /// <summary>
        /// Returns null, not an exception, when GetNthChild finds nothing at position n.
        /// </summary>
        public PathDoc this[int n]
        {
            get
            {
                PathDoc childDoc = new PathDoc();
                if (GetNthChild(n, childDoc))
                {
                    return childDoc;
                }
                else
                {
                    return null;
                }
            } // get
        } // this[]

        #endregion
    }
} // Core.Data
