/*
 * Collection of secondary occupancies that can nest, because each child exposes its own
 * occupancies collection through AdditionalOccupanciesUses. The counting and lookup methods walk
 * the whole tree depth-first, visiting an occupancy, then its nested ones, then its next sibling.
 * Get picks a node by its position in that order, GetByNth by its stored Number, and GetCount
 * counts every node. The GetFirst, GetNext, GetNth and GetPrev wrappers, like Add and Remove, act
 * on direct children only. Matches are handed back by cloning a reference into the caller's
 * object.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVSecondaryOccupanciesDoc : XactDoc
    {
        public XVSecondaryOccupanciesDoc()
            : base(TAG_NAME)
        {
        }

        public XVSecondaryOccupanciesDoc([NotNull] XVSecondaryOccupanciesDoc peer)
            : base(peer)
        {
        }

        public XVSecondaryOccupanciesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        public void Add([NotNull] XVSecondaryOccupancyDoc doc)
        {
            base.AppendChild(doc);
        }

        public void Assign([NotNull] XVSecondaryOccupanciesDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Position is zero-based in depth-first order: the counter starts at -1 and is incremented
        /// before each comparison, so the first node visited is 0. Example: with top-level A
        /// holding nested A1, then top-level B, Get(0)=A, Get(1)=A1 and Get(2)=B. An index past the
        /// end or below 0 returns false.
        /// </summary>
        public bool Get(int index, XVSecondaryOccupancyDoc doc)
        {
            var nr = -1;
            return (GetRecursively(index, ref nr, this, ref doc));
        }

        /// <summary>
        /// docCount is shared across all recursion levels by ref, so numbering continues through
        /// nested collections instead of restarting. The first match ends every level by returning
        /// true up the stack.
        /// </summary>
        private static bool GetRecursively(int index, ref int docCount,
            [NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies, [NotNull] ref XVSecondaryOccupancyDoc doc)
        {
            // Each level gets a fresh cursor, because the outer level's loopDoc must keep its
            // place while the nested walk runs.
            var loopDoc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(loopDoc))
            {
                do
                {
                    docCount += 1;
                    if (index == docCount)
                    {
                        // The match is copied into the caller's object rather than returning
                        // loopDoc, since loopDoc is advanced in place by the loop.
                        doc.CloneReferenceFrom(loopDoc);
                        return (true);
                    }

                    XVSecondaryOccupanciesDoc oocupanciesDoc = loopDoc.AdditionalOccupanciesUses;

                    if (GetRecursively(index, ref docCount, oocupanciesDoc, ref doc))
                    {
                        return (true);
                    }
                } while (secondaryOccupancies.GetNext(loopDoc, loopDoc));
            }
            return (false);
        }

        /// <summary>
        /// Matches each occupancy's Number value, not its position, searching depth-first. With
        /// duplicate numbers the first one visited wins, and false means no node in the tree has
        /// that number.
        /// </summary>
        public bool GetByNth(int n, XVSecondaryOccupancyDoc doc)
        {
            return (GetByNthRecursively(n, this, ref doc));
        }

        private static bool GetByNthRecursively(int n, [NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies,
            [NotNull] ref XVSecondaryOccupancyDoc doc)
        {
            var loopDoc = new XVSecondaryOccupancyDoc();
            if (secondaryOccupancies.GetFirst(loopDoc))
            {
                do
                {
                    if (n == loopDoc.Number)
                    {
                        doc.CloneReferenceFrom(loopDoc);
                        return (true);
                    }
                    XVSecondaryOccupanciesDoc oocupanciesDoc = loopDoc.AdditionalOccupanciesUses;

                    if (GetByNthRecursively(n, oocupanciesDoc, ref doc))
                    {
                        return (true);
                    }
                } while (secondaryOccupancies.GetNext(loopDoc, loopDoc));
            }
            return (false);
        }

        /// <summary>
        /// Counting reuses the positional walk with index -1. That index never matches, because the
        /// counter starts at 0 here and only rises, so the whole tree is visited; for A, A1, B the
        /// result is 3.
        /// </summary>
        public int GetCount()
        {
            var doc = new XVSecondaryOccupancyDoc();
            int count = 0;
            GetRecursively(-1, ref count, this, ref doc);
            return (count);
        }

        /// <summary>
        /// These wrappers see only direct children; nested occupancies are reached through each
        /// child's AdditionalOccupanciesUses.
        /// </summary>
        public bool GetFirst([NotNull] XVSecondaryOccupancyDoc doc)
        {
            return (base.GetFirstChild(doc));
        }

        public bool GetNext([NotNull] XVSecondaryOccupancyDoc doc, [NotNull] XVSecondaryOccupancyDoc nextDoc)
        {
            return (base.GetNextChild(doc, nextDoc));
        }

        public bool GetNth(int n, [NotNull] XVSecondaryOccupancyDoc doc)
        {
            return (base.GetNthChild(n, doc));
        }

        public bool GetPrev([NotNull] XVSecondaryOccupancyDoc doc, [NotNull] XVSecondaryOccupancyDoc prevDoc)
        {
            return (base.GetPrevChild(doc, prevDoc));
        }

        public void AddChildAfter([NotNull] XVSecondaryOccupancyDoc afterDoc, [NotNull] XVSecondaryOccupancyDoc doc)
        {
            base.AddChildAfter(afterDoc, doc);
        }

        public
            void AddChildBefore([NotNull] XVSecondaryOccupancyDoc beforeDoc, [NotNull] XVSecondaryOccupancyDoc doc)
        {
            base.AddChildBefore(beforeDoc, doc);
        }

        public void Remove(XVSecondaryOccupancyDoc doc)
        {
            RemoveChild(doc);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_SECONDARY_OCCUPANCIES");
    }
}
